using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DorriVia.Database
{
    /// <summary>
    /// The serializable object class to manage an individual database names from the embedded content database
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [XmlRoot(Namespace = "", ElementName = "DBEmbeddedManifestInfo")]
    public class DBEmbeddedManifestInfo
    {
        /// <summary>
        /// The database name to reference to install this embedded database
        /// </summary>
        [XmlAttribute("Name")]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// The embedded database version
        /// </summary>
        [XmlAttribute("Version")]
        public string Version { get; set; } = string.Empty;

        /// <summary>
        /// The database name the user wants to install into
        /// </summary>
        [XmlAttribute("DefaultDatabaseName")]
        public string DefaultDatabaseName { get; set; } = string.Empty;

        /// <summary>
        /// The embedded database serial number
        /// </summary>
        [XmlAttribute("SerialNumber")]
        public string SerialNumber { get; set; } = string.Empty;

        /// <summary>
        /// The embedded database type as an integer value
        /// </summary>
        [XmlAttribute("DatabaseType")]
        public int DatabaseType { get; set; } = -1;

        /// <summary>
        /// The package identifier withing the embedded rar file
        /// </summary>
        [XmlAttribute("Package")]
        public int Package { get; set; } = 0;

        /// <summary>
        /// The embedded content file from within the rar file that contains this embedded database
        /// </summary>
        [XmlAttribute("DataContentFileName")]
        public string DataContentFileName { get; set; } = string.Empty;

        /// <summary>
        /// The fixed file name for a db's manifest.xml that should be extracted from a embedded content database
        /// when detected in standard/premier/advanced integration content files.
        /// </summary>
        public static string DatabaseEmbeddedManifestFileName 
        { 
            // Returns a new literal on every call rather than storing it in a field, so the name
            // is not written to or read from the manifest by the XML serializer, because it has no
            // setter and is static.
            get { return "manifest.xml";  }
        }
        
        /// <summary>
        /// Return if for getting an overview to the embedded database manifest definition
        /// </summary>
        public override string ToString()
        {
            // Package and DatabaseType are not included in the summary, and neither is
            // DataContentFileName. Properties still at their defaults show as empty quotes, for
            // example Name=''. A null set explicitly also prints as empty, since string.Format
            // writes null arguments as nothing.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "<DBEmbeddedManifestInfo> Name='{0}', Version='{1}', SerialNumber='{2}', DefaultDatabaseName='{3}'",
                this.Name, this.Version, this.SerialNumber, this.DefaultDatabaseName);
        }
    }
}
