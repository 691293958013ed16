using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DorriVia.ImportExport
{
    /// <summary>
    /// A metadata object that describes the contents of an import/export file created by the
    /// <see cref="DorriVia.ImportExport.Export"/> API.
    /// </summary>
    /// <remarks>
    /// <para>This class is used internally.</para>
    /// </remarks>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)] // ReSharper disable MemberHidesStaticFromOuterClass
    public sealed class ImportExportMetadata
    {
        /// <summary>
        /// Gets or sets the SDK Metadata version number expressed as a string.
        /// </summary>
        public string MetadataVersionText
        {
            get { return metadataVersionText; }
            set { metadataVersionText = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets the SDK Metadata version number for the current file version.
        /// </summary>
        internal static Version CurrentMetadataVersion
        {
            // A new instance is built on each read, so callers can't change a shared value.
            get { return new Version(1, 0, 0, 2); }
        }

        /// <summary>
        /// Gets the metadata version number expressed as a <see cref="Version"/>.
        /// </summary>
        public Version MetadataVersion
        {
            // Parses on every read; empty or malformed text throws here instead of when the text
            // is set.
            get { return new Version(MetadataVersionText); }
        }

        /// <summary>
        /// Gets or sets the name of the Windows machine name used to export the database.
        /// </summary>
        public string ExportedFromMachineName
        {
            get { return exportedFromMachineName; }
            set { exportedFromMachineName = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the UTC date and time used to export the database.
        /// </summary>
        public DateTime ExportDate { get; set; }

        /// <summary>
        /// Gets or sets the Windows user name used to export the database.
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets information about the database that was exported.
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value ?? string.Empty; }
        }

        /// <summary>
        /// Collection of the tables in the export file.
        /// </summary>
        [XmlIgnore]
        public IList<ImportExportItemMetadata> Items
        {
            // The live list is returned, so callers add items directly; the serialization property
            // copies it.
            get { return items; }
        }

        /// <summary>
        /// This property is used internally to facilitate serialization of the <see cref="Items"/> collection.
        /// </summary>
        [XmlArray("Items")]
        public ImportExportItemMetadata[] ItemsForSerialization
        {
            // XmlSerializer works through this array copy; a null array on deserialize becomes an
            // empty list, so Items is never null.
            get { return items.ToArray(); }
            set
            {
                if (value == null)
                    value = new ImportExportItemMetadata[0];
                items = new List<ImportExportItemMetadata>(value);
            }
        }

        private List<ImportExportItemMetadata> items = new List<ImportExportItemMetadata>();
        /// <summary>
        /// ToString(4) keeps all four parts, so the text matches the format the Version constructor
        /// parses.
        /// </summary>
        private string metadataVersionText = CurrentMetadataVersion.ToString(4);
        private string exportedFromMachineName = string.Empty;
        private string userName = string.Empty;
        private string description = string.Empty;
    }
}
