namespace DorriVia.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DBActivationStrings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal DBActivationStrings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DorriVia.Resources.DBActivationStrings", typeof(DBActivationStrings).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>The activation code must not be zero.</summary>
        internal static string ActivationCodeNonZeroMsg {
            get { return ResourceManager.GetString("ActivationCodeNonZeroMsg", resourceCulture); }
        }
        /// <summary>The database could not be activated: {0}</summary>
        internal static string DBExceptionMsg {
            get { return ResourceManager.GetString("DBExceptionMsg", resourceCulture); }
        }
        /// <summary>The database is not activated.</summary>
        internal static string DBNotActivatedMsg {
            get { return ResourceManager.GetString("DBNotActivatedMsg", resourceCulture); }
        }
        /// <summary>The environment check failed.</summary>
        internal static string EnvironmentMsg {
            get { return ResourceManager.GetString("EnvironmentMsg", resourceCulture); }
        }
        /// <summary>The activation code is not valid.</summary>
        internal static string InvalidActivationCodeMsg {
            get { return ResourceManager.GetString("InvalidActivationCodeMsg", resourceCulture); }
        }
        /// <summary>The activation checksum is not valid.</summary>
        internal static string InvalidChecksumMsg {
            get { return ResourceManager.GetString("InvalidChecksumMsg", resourceCulture); }
        }
        /// <summary>The database activation information is not valid.</summary>
        internal static string InvalidDBActivationInfoMsg {
            get { return ResourceManager.GetString("InvalidDBActivationInfoMsg", resourceCulture); }
        }
        /// <summary>The database identifier is not valid.</summary>
        internal static string InvalidGlobalDataSourceIdMsg {
            get { return ResourceManager.GetString("InvalidGlobalDataSourceIdMsg", resourceCulture); }
        }
        /// <summary>The database publisher is not valid.</summary>
        internal static string InvalidPublisherMsg {
            get { return ResourceManager.GetString("InvalidPublisherMsg", resourceCulture); }
        }
        /// <summary>{0} is not authorized to activate the database.</summary>
        internal static string NotAuthorizedMsg {
            get { return ResourceManager.GetString("NotAuthorizedMsg", resourceCulture); }
        }
        /// <summary>The product is not registered.</summary>
        internal static string NotRegisteredMsg {
            get { return ResourceManager.GetString("NotRegisteredMsg", resourceCulture); }
        }
        /// <summary>{0} has no rights to reactivate the database.</summary>
        internal static string ReactiveNoRightsMsg {
            get { return ResourceManager.GetString("ReactiveNoRightsMsg", resourceCulture); }
        }
        /// <summary>The registration name is blank.</summary>
        internal static string RegistrationNameBlankMsg {
            get { return ResourceManager.GetString("RegistrationNameBlankMsg", resourceCulture); }
        }
        /// <summary>The serial number is blank.</summary>
        internal static string SerialNumberBlankMsg {
            get { return ResourceManager.GetString("SerialNumberBlankMsg", resourceCulture); }
        }
        /// <summary>Database version {0} is not supported.</summary>
        internal static string UnsupportedVersionMsg {
            get { return ResourceManager.GetString("UnsupportedVersionMsg", resourceCulture); }
        }
        internal static string ELHValue {
            get { return ResourceManager.GetString("ELHValue", resourceCulture); }
        }
    }
}
