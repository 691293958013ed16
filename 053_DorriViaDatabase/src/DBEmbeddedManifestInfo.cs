using System;
using System.Globalization;
using System.Xml.Serialization;

namespace DorriVia.Database
{
	/// <summary>
	/// Holds reference to embedded manifest information
	/// </summary>
	[XmlRoot("DBEmbeddedManifestInfo", Namespace = "")]
	public class DBEmbeddedManifestInfo
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DBEmbeddedManifestInfo()
		{
			// Every string starts empty, never null. XmlSerializer sets only the attributes
			// present in the document, so a missing attribute keeps this "" and ToString shows ''
			// for it.
			Name = string.Empty;
			Package = 0;
			Version = string.Empty;
			DefaultDatabaseName = string.Empty;
			SerialNumber = string.Empty;
			// -1 is the value left in place when the manifest has no DatabaseType attribute.
			// Package stays 0 in the same case.
			DatabaseType = -1;
			DataContentFileName = string.Empty;
		}

		/// <summary>
		/// The database embedded manifest file name
		/// </summary>
		public static string DatabaseEmbeddedManifestFileName => "manifest.xml";

		/// <summary>
		/// Name property
		/// </summary>
		[XmlAttribute("Name")]
		public string Name { get; set; }

		/// <summary>
		/// Package property
		/// </summary>
		[XmlAttribute("Package")]
		public int Package { get; set; }

		/// <summary>
		/// Version property
		/// </summary>
		[XmlAttribute("Version")]
		public string Version { get; set; }

		/// <summary>
		/// The DefaultDatabaseName property
		/// </summary>
		[XmlAttribute("DefaultDatabaseName")]
		public string DefaultDatabaseName { get; set; }

		/// <summary>
		/// SerialNumber property
		/// </summary>
		[XmlAttribute("SerialNumber")]
		public string SerialNumber { get; set; }

		/// <summary>
		/// DatabaseType property
		/// </summary>
		[XmlAttribute("DatabaseType")]
		public int DatabaseType { get; set; }

		/// <summary>
		/// DataContentFileName property
		/// </summary>
		[XmlAttribute("DataContentFileName")]
		public string DataContentFileName { get; set; }

		/// <summary>
		/// Converts the value of this instance to a String
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Package, DatabaseType and DataContentFileName are left out of this text.
			return string.Format(
				CultureInfo.CurrentCulture,
				"<DBEmbeddedManifestInfo> Name='{0}', Version='{1}', SerialNumber='{2}', DefaultDatabaseName='{3}'",
				Name, Version, SerialNumber, DefaultDatabaseName);
		}
	}
}
