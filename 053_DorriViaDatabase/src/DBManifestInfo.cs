using System.Globalization;
using System.Xml.Serialization;

namespace DorriVia.Database
{
	/// <summary>
	/// Holds package directory/file information
	/// </summary>
	[XmlRoot("DBManifestInfo", Namespace = "")]
	public class DBManifestInfo
	{
		/// <summary>
		/// Name property
		/// </summary>
		[XmlAttribute("Name")]
		public string Name { get; set; }

		/// <summary>
		/// SerialNumber property
		/// </summary>
		[XmlAttribute("SerialNumber")]
		public string SerialNumber { get; set; }

		/// <summary>
		/// The DefaultDatabaseName property
		/// </summary>
		[XmlAttribute("DefaultDatabaseName")]
		public string DefaultDatabaseName { get; set; }

		/// <summary>
		/// Package property
		/// </summary>
		[XmlAttribute("Package")]
		public int Package { get; set; }

		/// <summary>
		/// DatabaseType property
		/// </summary>
		[XmlAttribute("DatabaseType")]
		public int DatabaseType { get; set; }

		/// <summary>
		/// PackageFileName property
		/// </summary>
		[XmlAttribute("PackageFileName")]
		public string PackageFileName { get; set; }

		/// <summary>
		/// Converts the value of this instance to a String
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Package and SerialNumber are left out. PackageFileName is the suffix DBPackageTool
			// appends to the resource prefix when it looks up the embedded package.
			return
				string.Format(
					CultureInfo.CurrentCulture,
					"<DBManifestInfo> Name='{0}', DatabaseType='{1}', PackageFileName='{2}'",
					Name,
					DatabaseType,
					PackageFileName);
		}
	}
}
