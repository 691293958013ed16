/*
 * Holds descriptive metadata for an import/export item in a form XmlSerializer can read and write.
 * Every value is stored as plain text or a string list. Typed views such as DataSchemaVersion and
 * DatabaseType are worked out from that stored text on each read. BranchNames is reached through
 * an array property that is used only for XML.
 */
namespace DorriVia.ImportExport
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Serialization;

    [Serializable()]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ImportExportItemMetadata
    {
        #region Xml data members

        [XmlElement("DataSchemaVersionText")]
        public string DataSchemaVersionText
        {
            get
            {
                return dataSchemaVersionText;
            }
            set
            {
                // A null value is stored as an empty string, so the getter never returns null.
                // Every string setter in this class follows the same rule.
                dataSchemaVersionText = value ?? string.Empty;
            }
        }

        [XmlIgnore]
        public DBVersion DataSchemaVersion
        {
            get
            {
                // Builds a new DBVersion from the stored text on every read. Changing the returned
                // object does not write back; only assigning the property updates
                // DataSchemaVersionText.
                return new DBVersion(DataSchemaVersionText);
            }
            set
            {
                // A null value is replaced with a default DBVersion. The text then holds that
                // default's ToString output instead of becoming empty.
                if (value == null)
                    value = new DBVersion();
                DataSchemaVersionText = value.ToString();
            }
        }

        [XmlElement("ContentItemName")]
        public string ContentItemName
        {
            get
            {
                return contentItemName;
            }
            set
            {
                contentItemName = value ?? string.Empty;
            }
        }

        [XmlElement("ServerName")]
        public string ServerName
        {
            get
            {
                return serverName;
            }
            set
            {
                serverName = value ?? string.Empty;
            }
        }

        /// <summary>
        /// This is public only for serialization, prefer DatabaseType.
        /// </summary>
        [XmlElement("DatabaseType")]
        public string DatabaseTypeText
        {
            get
            {
                return databaseTypeText;
            }
            set
            {
                databaseTypeText = value ?? string.Empty;
            }
        }

        [XmlIgnore]
        public EstimatingDBKind DatabaseType
        {
            get
            {
                // The text "EstimateDB" maps to Estimate before parsing. Other text goes through
                // Enum.TryParse, which is case-sensitive here: "Estimate" gives Estimate, but
                // "estimate" or an empty string gives Undefined.
                if (DatabaseTypeText == "EstimateDB")
                    return EstimatingDBKind.Estimate;
                return Enum.TryParse(DatabaseTypeText, out EstimatingDBKind dbType)
                    ? dbType
                    : EstimatingDBKind.Undefined;
            }
        }

        [XmlElement("DatabaseName")]
        public string DatabaseName
        {
            get
            {
                return databaseName;
            }
            set
            {
                databaseName = value ?? string.Empty;
            }
        }

        [XmlElement("EstimateName")]
        public string EstimateName
        {
            get
            {
                return estimateName;
            }
            set
            {
                estimateName = value ?? string.Empty;
            }
        }

        [XmlIgnore]
        public IList<string> BranchNames { get; internal set; } = new List<string>();

        /// <summary>
        /// This is public only for serialization, prefer BranchNames.
        /// </summary>
        [XmlArray("BranchNames")]
        [XmlArrayItem("BranchName")]
        public string[] SerializeBranchNames
        {
            get
            {
                // Returns a copy, so changes made to the returned array do not reach BranchNames.
                return BranchNames.ToArray();
            }
            set
            {
                // A null array becomes an empty list. The setter always replaces BranchNames with
                // a new list built from the incoming array.
                if (value == null)
                    value = Array.Empty<string>();
                BranchNames = new List<string>(value);
            }
        }
        #endregion


        #region private instance members

        /// <summary>
        /// These fields start empty, so the getters return empty strings, not null, even before any
        /// setter runs.
        /// </summary>
        private string dataSchemaVersionText = String.Empty;

        private string contentItemName = String.Empty;

        private string serverName = String.Empty;

        private string databaseTypeText = String.Empty;

        private string databaseName = String.Empty;

        private string estimateName = String.Empty;

        #endregion
    }
}
