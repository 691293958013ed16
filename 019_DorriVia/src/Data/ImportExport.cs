/*
 * Metadata for an import/export package is written and read with XmlSerializer, with one container
 * record describing the export and one item record per exported database. Versions and the
 * database type are stored as text and turned into typed values on request.
 * ShouldSerializeDataSchemaVersion returns false, so XmlSerializer skips the typed version
 * property and writes only its text form.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using DorriVia;
using DorriVia.Database.SqlClient;

namespace DorriVia.Data
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Serializable()]
	public sealed class ImportExportItemMetadata
	{
		public string DataSchemaVersionText { get; set; }
		public DBVersion DataSchemaVersion
		{
			get
			{
				return new DBVersion(this.DataSchemaVersionText);
			}
			set
			{
				// A null version is stored as the text of a default DBVersion.
				if (value == null)
					value = new DBVersion();
				this.DataSchemaVersionText = value.ToString();
			}
		}

		public string ContentItemName { get; set; }
		public string ServerName { get; set; }

		[XmlElement("DatabaseType")]
		public string DatabaseTypeText { get; set; }
		[XmlIgnore]
		public SqlDBType DatabaseType
		{
			get
			{
				// The text "EstimateDB" maps to Estimate, and other text is parsed as an enum name
				// or number. Text that neither matches yields the value -1 cast to SqlDBType.
				if (DatabaseTypeText == "EstimateDB")
					return SqlDBType.Estimate;

				if (Enum.TryParse(this.DatabaseTypeText, out SqlDBType result))
					return result;

				return (SqlDBType)(-1);
			}
		}

		public string DatabaseName { get; set; }
		public string EstimateName { get; set; }

		public bool ShouldSerializeDataSchemaVersion()
		{
			return false;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Serializable()]
	public sealed class ImportExportMetadata
	{
		List<ImportExportItemMetadata> items = new List<ImportExportItemMetadata>();
		string metadataVersionText = ImportExportMetadata.CurrentMetadataVersion.ToString(4);

		/// <summary>
		/// Gets the metadata version.
		/// </summary>
		public string MetadataVersionText { get => metadataVersionText; set => metadataVersionText = value; }

		public Version MetadataVersion
		{
			get
			{
				// The Version constructor throws on null or malformed text.
				return new Version(this.MetadataVersionText);
			}
		}

		public string ExportedFromMachineName { get; set; }
		public DateTime ExportDate { get; set; }
		public string UserName { get; set; }

		static internal Version CurrentMetadataVersion
		{
			get
			{
				return new Version(1, 0, 0, 2);
			}
		}

		public string Description { get; set; }

		[XmlArray("Items")]
		public ImportExportItemMetadata[] ItemsForSerialization
		{
			get
			{
				// The getter returns a copy, so edits to the array never reach the list.
				return items.ToArray();
			}
			set
			{
				// A missing Items element leaves an empty list rather than null.
				if (value == null)
					value = new ImportExportItemMetadata[0];
				items = new List<ImportExportItemMetadata>(value);
			}
		}

		[XmlIgnore]
		public IList<ImportExportItemMetadata> Items
		{
			get
			{
				// The live list is returned, so callers add items through it.
				return items;
			}
		}
	}
}
