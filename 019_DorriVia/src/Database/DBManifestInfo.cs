using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;

namespace DorriVia.Database
{
	/// <summary>Defines the installable database manifest information.</summary>
	/// <threadsafety static="true" instance="false" />
	/// <remarks>Database manifest information provides a distinctive name and other pertinent information used
	/// to find the database package in the manifest and install it.</remarks>
	[XmlRoot(ElementName = "DBManifestInfo", Namespace = "")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class DBManifestInfo
	{
		#region Public properties

		/// <summary>Gets or sets the name of the database for the database type (database kind).</summary>
		/// <value>A string representing the name of the database for the database type.</value>
		[XmlAttribute(AttributeName = "Name")]
		public string Name { get; set; }

		/// <summary>Gets or sets the string representation of the eight digit serial number.</summary>
		/// <value>A string representing the eight digit serial number.</value>
		[XmlAttribute(AttributeName = "SerialNumber")]
		public string SerialNumber { get; set; }

		/// <summary>Gets or sets the default database name.</summary>
		/// <value>A string representing the default database name.</value>
		[XmlAttribute(AttributeName = "DefaultDatabaseName")]
		public string DefaultDatabaseName { get; set; }

		/// <summary>Gets or sets the DBPackage enumeration value of the database package.</summary>
		/// <value>An integer representing a database package.</value>
		[XmlAttribute(AttributeName = "Package")]
		public int Package { get; set; }

		/// <summary>DBKind enumeration value of the database.</summary>
		/// <value>An integer representing a database kind.</value>
		[XmlAttribute(AttributeName = "DatabaseType")]
		public int DatabaseType { get; set; }

		/// <summary>Gets or sets the file name of the database installable package.</summary>
		/// <value>A string representing the name of the database installable package.</value>
		[XmlAttribute(AttributeName = "PackageFileName")]
		public string PackageFileName { get; set; }
		#endregion


		#region Public overrides

		/// <summary>Returns a <see cref="String" /> that represents the current object.</summary>
		/// <returns>A <see cref="String" /> that represents the current object.</returns>
		public override string ToString()
		{
			// Omits the serial number, package and default name; only name, kind and package file
			// name appear.
			return string.Format(CultureInfo.CurrentCulture,
				"<DBManifestInfo> Name='{0}', DatabaseType='{1}', PackageFileName='{2}'", Name, DatabaseType,
				PackageFileName);
		}
		#endregion
	}
}
