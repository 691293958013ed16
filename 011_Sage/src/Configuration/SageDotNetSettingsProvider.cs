using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Sage.Platform.EventLogging;
using System.Collections.Specialized;

namespace Sage.Configuration
{
    /// <summary>
    /// Custom SettingsProvider that saves the User Preference values to the user preferences directory.
    /// </summary>
    public class SageDotNetSettingsProvider : SettingsProvider, IApplicationSettingsProvider
    {
        #region Public Properties

        /// <summary>
        /// Gets the extension of the file in which the settings are stored.
        /// </summary>
        public static string SettingsFileExtension
        {
            get { return ".xds"; } //X=XML, D=data, S=settings
        }

        /// <summary>
        /// Gets the name of the SettingsClass that SettingsManager is dealing with.
        /// </summary>
        /// <remarks>Virtual so that this can be overridden in a descendant class.</remarks>
        public virtual string SettingsClassName
        {
            get { return "AppSettings"; }
        }

        /// <summary>
        /// Gets the filename of the file where the user settings are saved.
        /// </summary>
        /// <remarks>Virtual so that this can be overridden in a descendant class.</remarks>
        public virtual string FileName
        {
            get
            {
                if (filename == null)
                    filename = FormatFileName(Assembly.GetEntryAssembly()?.GetName().Name);

                return filename;
            }
        }

        /// <summary>
        /// Gets the directory where the settings file resides.
        /// </summary>
        /// <remarks>Virtual so that this can be overridden in a descendant class.</remarks>
        public virtual string Directory
        {
            get { return directory ?? (directory = LibraryManager.UserPreferencesRoamingDirectory); }
        }

        /// <summary>
        /// Gets the full path of where the Xml settings are stored.
        /// </summary>
        /// <value>The full path of where the Xml settings are stored.</value>
        public string FullPathXmlFile => fullPathXmlFile ?? (fullPathXmlFile = Path.Combine(Directory, FileName));

        #endregion

        #region Overrides of SettingsProvider

        /// <summary>
        /// Gets the name of the currently running application.
        /// </summary>
        /// <returns>A <see cref="T:System.String"/> containing the name of the currently executing application.</returns>
        public override string ApplicationName
        {
            get
            {
                var assembly = Assembly.GetExecutingAssembly();
                // This is the assembly containing the provider, while FileName is built from the
                // entry assembly, so the two names can differ.
                return assembly.GetName().Name;
            }
            set
            {
                // we don't allow people to change the application name
            }
        }

        /// <summary>
        /// Gets the friendly name of the provider.
        /// </summary>
        /// <returns>A descriptive name for the provider suitable for presentation to a user.</returns>
        public override string Name => "SageDotNetSettingsProvider";

        #endregion

        #region Constants

        private static string XmlRootElementName => "configuration";

        private static string ConfigSectionsElementName => "configSections";

        private static string SectionGroupElementName => "sectionGroup";

        private static string UserSettingsElementName => "userSettings";

        private static string UpdateRequiredPropertyName => "UpdateRequired";

        private static string VersionAttributeName => nameof(Version);

        #endregion

        #region Fields

        private static Version requiredXmlSchemaVersion;
        private string settingsClassElementName;
        private string filename;
        private string directory;
        private string fullPathXmlFile;
        private bool xmlVersionValidated;
        private bool hasLoggedXmlVersionEventLog;
        private XmlDocument settingsXmlDocument;

        #endregion

        #region Properties

        /// <summary>
        /// Created on first use. The same instance is written into new documents and compared
        /// against loaded ones.
        /// </summary>
        private static Version RequiredXmlSchemaVersion => requiredXmlSchemaVersion ?? (requiredXmlSchemaVersion = new Version("1.0.0.0"));

        /// <summary>
        /// Gets the SettingsClassElementName based on the local var.
        /// </summary>
        private string SettingsClassElementName => settingsClassElementName ?? (settingsClassElementName = (SettingsClassName + ".Properties.Settings").Trim());

        private XmlDocument Document
        {
            get
            {
                if (settingsXmlDocument != null)
                    return settingsXmlDocument;

                // The field is assigned before loading so that ValidateXmlVersion,
                // SetupNewXmlDocument and CheckUpgradeRequiredProperty, which all read Document,
                // get this instance back instead of re-entering the getter.
                settingsXmlDocument = new XmlDocument();

                if (File.Exists(FullPathXmlFile))
                {
                    // have to open the xml file with a XMLTextReader so that external entities are not resolved
                    try
                    {
                        using (var textReader = new XmlTextReader(FullPathXmlFile))
                        {
                            textReader.XmlResolver = null;
                            settingsXmlDocument.Load(textReader);
                            ValidateXmlVersion();
                        }
                    }
                    catch
                    {
                        //this is here on purpose in case there are instance where the xml
                        // document cannot be created because it is invalid
                        settingsXmlDocument = new XmlDocument();
                        // A file that fails to parse, or whose Version attribute is not a valid
                        // version string, is replaced in memory by a fresh document. That document
                        // marks the schema version as valid, so the next save overwrites the file.
                        SetupNewXmlDocument();
                    }
                }
                else
                    SetupNewXmlDocument();

                // This runs on every load, so the UpdateRequired entry exists before any caller
                // reads or writes settings.
                CheckUpgradeRequiredProperty();

                return settingsXmlDocument;
            }
        }

        #endregion

        #region Overridden Methods of SettingsProvider

        /// <summary>
        /// Initializes the provider.
        /// </summary>
        /// <param name="name">The friendly name of the provider.</param>
        /// <param name="config">A collection of the name/value pairs representing the provider-specific attributes specified in the configuration for this provider.</param>
        /// <exception cref="T:System.InvalidOperationException">
        /// An attempt is made to call <see cref="M:System.Configuration.SettingsProvider.Initialize(System.String,System.Collections.Specialized.NameValueCollection)"/> on the provider after the provider has already been initialized.
        /// </exception>
        /// <exception cref="T:System.ArgumentNullException">
        /// The name of the provider is null.
        /// </exception>
        /// <exception cref="T:System.ArgumentException">
        /// The name of the provider has a length of zero.
        /// </exception>
        public override void Initialize(string name, NameValueCollection config)
        {
            // The configured name is ignored. The base class is always initialized with
            // ApplicationName, which is never empty.
            base.Initialize(ApplicationName, config);
        }

        /// <summary>
        /// Sets the values of the specified group of property settings.
        /// </summary>
        /// <param name="context">A <see cref="T:System.Configuration.SettingsContext"/> describing the current application use.</param>
        /// <param name="collection">A <see cref="T:System.Configuration.SettingsPropertyValueCollection"/> representing the group of property settings to set.</param>
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            if (collection != null)
            {
                // iterate through the settings to be stored
                foreach (SettingsPropertyValue propVal in collection)
                    SetValue(propVal);
            }

            // Values are applied to the in-memory document first, so this session still sees them
            // even when the file's schema version blocks saving.
            if (!xmlVersionValidated)
                //return if the xml version number doesn't match
                return;

            // XmlTextWriter cannot create the file if its folder does not exist yet.
            if (!System.IO.Directory.Exists(Directory))
                System.IO.Directory.CreateDirectory(Directory);

            // This replaces the whole file with the current document, including the UpdateRequired
            // entry.
            using (var textWriter = new XmlTextWriter(FullPathXmlFile, System.Text.Encoding.Unicode))
            {
                textWriter.Formatting = Formatting.Indented;
                Document.Save(textWriter);
            }
        }

        /// <summary>
        /// Returns the value of the specified group of property settings.
        /// </summary>
        /// <param name="context">A <see cref="T:System.Configuration.SettingsContext"/> describing the current application usage.</param>
        /// <param name="collection">A <see cref="T:System.Configuration.SettingsPropertyCollection"/> containing the settings property group whose values are to be retrieved.</param>
        /// <returns>
        /// A <see cref="T:System.Configuration.SettingsPropertyValueCollection"/> containing the values for the specified settings property group.
        /// </returns>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            // get the value for each setting that we've been asked to retrieve
            var values = new SettingsPropertyValueCollection();

            if (collection != null)
            {
                foreach (SettingsProperty setting in collection)
                {
                    var value = GetValue(setting);
                    values.Add(value);
                }
            }

            return values;
        }

        /// <summary>
        /// Returns the collection of settings property values for the specified application instance and settings property group.
        /// </summary>
        /// <param name="context">A <see cref="T:System.Configuration.SettingsContext"/> describing the current application usage.</param>
        /// <param name="property">The instance of the <see cref="T:System.Configuration.SettingsProperty"/> for which to return the previous version.</param>
        /// <returns>
        /// A <see cref="T:System.Configuration.SettingsPropertyValue"/> representing the most recent previously stored value for the application.
        /// </returns>
        public SettingsPropertyValue GetPreviousVersion(SettingsContext context, SettingsProperty property)
        {
            // Returning null means no earlier stored value is offered for any property.
            return null;
        }

        /// <summary>
        /// Resets any stored settings associated with the specified application and instance of the provider to their initial values.
        /// </summary>
        /// <param name="context">A <see cref="T:System.Configuration.SettingsContext"/> describing the current application usage.</param>
        public void Reset(SettingsContext context)
        {
            //reset the doc
            settingsXmlDocument = null;

            //delete the file
            if (File.Exists(FullPathXmlFile))
                File.Delete(FullPathXmlFile);

            OnReset(context);
        }

        /// <summary>
        /// Returns the collection of settings property values for the specified application instance and settings property group.
        /// </summary>
        /// <param name="context">A <see cref="T:System.Configuration.SettingsContext"/> describing the current application usage.</param>
        /// <param name="properties">A <see cref="T:System.Configuration.SettingsPropertyCollection"/> containing the settings property group whose values are to be retrieved.</param>
        public void Upgrade(SettingsContext context, SettingsPropertyCollection properties)
        {
            // The derived hook runs before the flag is cleared, so if it throws, UpdateRequired
            // stays true. The flag is set only in memory and is saved with the next
            // SetPropertyValues.
            OnUpgrade(context, properties);

            // Set UpgradeRequired to false
            var prop = new SettingsProperty(UpdateRequiredPropertyName) { SerializeAs = SettingsSerializeAs.String, PropertyType = typeof(bool), DefaultValue = true };
            var propVal = new SettingsPropertyValue(prop) { SerializedValue = bool.FalseString };
            SetValue(propVal);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Formats the filename with the settings file extension.
        /// </summary>
        /// <param name="fileNameNoExtension"></param>
        /// <returns></returns>
        protected static string FormatFileName(string fileNameNoExtension)
        {
            return "DotNetSettings_" + fileNameNoExtension + SettingsFileExtension;
        }

        /// <summary>
        /// Called on a reset. This is here for the derived classes to override.
        /// </summary>
        protected virtual void OnReset(SettingsContext context)
        {
        }

        /// <summary>
        /// Called for an upgrade. This is here for the derived classes to override.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="properties"></param>
        protected virtual void OnUpgrade(SettingsContext context, SettingsPropertyCollection properties)
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// See if the XMLSchema version number of the doc matches the
        /// one we expect from this version of the code.
        /// </summary>
        /// <remarks>
        /// If the version number doesn't match, the settings are not saved.
        /// </remarks>
        private void ValidateXmlVersion()
        {
            if (Document.SelectSingleNode(XmlRootElementName) is XmlElement root && root.HasAttribute(VersionAttributeName))
            {
                var documentVersion = new Version(root.GetAttribute(VersionAttributeName));
                // Version equality compares all four parts. A stored "1.0" parses with an
                // undefined build and revision, so it does not equal the required 1.0.0.0. A root
                // with no Version attribute leaves this flag false, and SetPropertyValues then
                // skips writing the file.
                xmlVersionValidated = documentVersion == RequiredXmlSchemaVersion;
                // The warning is written at most once per provider instance, however often the
                // document is reloaded.
                if (!xmlVersionValidated && !hasLoggedXmlVersionEventLog)
                {

                    var msg = string.Format(CultureInfo.CurrentCulture, Strings.DotNetSettingsVersionUnsupportedMsg, FullPathXmlFile, RequiredXmlSchemaVersion, documentVersion);
                    EventLogger.WriteMessage("Estimating Settings", msg, EventLogMessageType.Warning);
                    hasLoggedXmlVersionEventLog = true;
                }
            }
        }

        /// <summary>
        /// The base Xml document we use to store all user settings
        /// </summary>
        private void SetupNewXmlDocument()
        {
            //append the element for the xml declaration
            // <?xml version="1.0" encoding="utf-8" ?>
            var declaration = Document.CreateXmlDeclaration("1.0", "utf-8", null);
            Document.AppendChild(declaration);

            //set up the base root element
            //<configuration>
            var rootElement = Document.CreateElement(XmlRootElementName);
            Document.AppendChild(rootElement);
            rootElement.SetAttribute(VersionAttributeName, RequiredXmlSchemaVersion.ToString(4));

            // setup the config hierarchy
            //<configSections>
            //  <sectionGroup name="userSettings" type="System.Configuration.UserSettingsGroup">
            //    <section name="$elementName$" type="System.Configuration.ClientSettingsSection">
            var configSectionsElement = Document.CreateElement(ConfigSectionsElementName);
            // configSections must be the first child of configuration. It is prepended here, and
            // userSettings is appended later, to keep that order.
            Document.DocumentElement?.PrependChild(configSectionsElement);

            var sectionGroupTopNodeElement = Document.CreateElement(SectionGroupElementName);
            sectionGroupTopNodeElement.SetAttribute("name", UserSettingsElementName);
            sectionGroupTopNodeElement.SetAttribute("type", "System.Configuration.UserSettingsGroup");
            configSectionsElement.AppendChild(sectionGroupTopNodeElement);

            var sectionALElement = Document.CreateElement("section");
            sectionALElement.SetAttribute("name", SettingsClassElementName);
            sectionALElement.SetAttribute("type", "System.Configuration.ClientSettingsSection");
            sectionGroupTopNodeElement.AppendChild(sectionALElement);

            // setup element for the settings
            //<userSettings>
            //  <$elementName$>
            var userSettingsElement = Document.CreateElement(UserSettingsElementName);
            Document.DocumentElement?.AppendChild(userSettingsElement);

            var classNameElement = Document.CreateElement(SettingsClassElementName);
            userSettingsElement.AppendChild(classNameElement);
            // A document built here already carries RequiredXmlSchemaVersion, so it may be saved.
            xmlVersionValidated = true;
        }

        /// <summary>
        /// Checks if the upgrade required value is missing and then sets it to true.
        /// </summary>
        private void CheckUpgradeRequiredProperty()
        {
            // Check if Upgrade Required.
            var prop = new SettingsProperty(UpdateRequiredPropertyName) { SerializeAs = SettingsSerializeAs.String, PropertyType = typeof(bool) };
            var propVal = GetValue(prop);
            if (propVal.SerializedValue == null || string.IsNullOrEmpty(propVal.SerializedValue.ToString()))
            {
                // The value needs to be set to true
                propVal.IsDirty = false;
                // A document without the flag, including a newly created one, is marked as needing
                // an upgrade. This only changes the in-memory document. It reaches disk on the
                // next SetPropertyValues.
                propVal.SerializedValue = bool.TrueString;
                SetValue(propVal);
            }
        }

        /// <summary>
        /// Gets the value for the setting.
        /// </summary>
        /// <param name="setting"></param>
        private SettingsPropertyValue GetValue(SettingsProperty setting)
        {
            // Gets the value from the XmlDocument for the specified setting.
            // The method is much like the Load (as in loading settings) method in that it reconstitutes the settings from the xml store

            var propValue = new SettingsPropertyValue(setting) { IsDirty = false };
            var deserialized = false;

            try
            {
                // The setting name goes straight into the XPath expression. Any failure to select
                // is caught below and handled as "not stored", so the default value is used. A
                // setting element with no child also counts as not stored.
                if (Document.SelectSingleNode("//setting[@name='" + setting.Name + "']") is XmlNode node && node.FirstChild != null)
                {
                    if (setting.SerializeAs == SettingsSerializeAs.String)
                    {
                        propValue.SerializedValue = node.FirstChild.InnerText;
                        deserialized = true;
                    }
                    else
                    {
                        propValue.SerializedValue = node.FirstChild.InnerXml;
                        deserialized = true;
                    }
                }
            }
            catch
            {
            }
            if (!deserialized)
            {
                // In Xml mode the default text is parsed as an element fragment and deserialized,
                // and SerializedValue holds the default text itself.
                if (setting.DefaultValue != null)
                {
                    if (setting.SerializeAs == SettingsSerializeAs.String)
                        propValue.SerializedValue = setting.DefaultValue.ToString();
                    else
                    {
                        var stringValue = setting.DefaultValue.ToString();

                        var serializer = new XmlSerializer(setting.PropertyType);
                        using (var textReader = new XmlTextReader(stringValue, XmlNodeType.Element, null))
                            serializer.Deserialize(textReader);
                        propValue.SerializedValue = stringValue;
                    }
                }
                else //ie non specified value = non specified type, therefore default action is serialize as string
                    propValue.SerializedValue = string.Empty;
            }

            return propValue;
        }

        /// <summary>
        /// Sets the value for the setting in the Xml document.
        /// </summary>
        private void SetValue(SettingsPropertyValue propVal)
        {
            XmlNode targetNode = null;
            XmlElement settingsElement;
            try
            {
                settingsElement = ((XmlElement)Document.SelectSingleNode("//setting[@name='" + propVal.Name + "']"));
                if (settingsElement != null)
                {
                    targetNode = settingsElement.FirstChild;
                }
            }
            catch (System.Exception)
            {
                targetNode = null;
            }

            // when settings have already been persisted in a previous session, reuse the existing XmlElement
            if (targetNode != null)
            {
                if (propVal.Property.SerializeAs == SettingsSerializeAs.String)
                    targetNode.InnerText = propVal.SerializedValue?.ToString() ?? string.Empty;
                else
                    targetNode.InnerXml = StringHelper.Replace(propVal.SerializedValue?.ToString(), "<?xml version=\"1.0\" encoding=\"utf-16\"?>", string.Empty);
            }
            else // else create the element for the setting
            {

                // first time around, the "settingClassElementName" node will not exist, therefore the document will be recreated.
                var baseTargetNode = Document.SelectSingleNode("//" + SettingsClassElementName);
                // Replacing the document here discards anything loaded from the file that lacks
                // the settings class element. Only the new setting ends up in the rebuilt
                // structure.
                if (baseTargetNode == null)
                {
                    settingsXmlDocument = new XmlDocument();
                    SetupNewXmlDocument();

                    baseTargetNode = Document.SelectSingleNode("//" + SettingsClassElementName);
                    if (baseTargetNode == null)
                    {
                        //surely an exception here, can't allow the program to crash however
                        return;
                    }
                }

                // create an element in the XmlDocument for this setting
                // (i.e. take an element and insert it beneath the "classname" node)
                var settingNode = Document.CreateElement("setting");
                settingNode.SetAttribute("name", propVal.Name);
                // Any mode other than String is recorded as "Xml" and written through InnerXml.
                settingNode.SetAttribute("serializeAs", propVal.Property.SerializeAs == SettingsSerializeAs.String ? "String" : "Xml");
                baseTargetNode.AppendChild(settingNode);

                // add the value for the specified setting
                var valueElement = Document.CreateElement("value");
                if (propVal.Property.SerializeAs == SettingsSerializeAs.String)
                    valueElement.InnerText = propVal.SerializedValue?.ToString() ?? string.Empty;
                else
                    valueElement.InnerXml =
                        StringHelper.Replace(propVal.SerializedValue?.ToString(), "<?xml version=\"1.0\" encoding=\"utf-16\"?>", string.Empty);
                settingNode.AppendChild(valueElement);
            }
        }

        #endregion
    }
}
