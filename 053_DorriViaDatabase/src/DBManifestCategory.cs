using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace DorriVia.Database
{
	/// <summary>
	/// Produces a reference to database packaging assemblies (i.e. Standard, Estimate and AddressBook)
	/// </summary>
	[XmlRoot("DBManifestCategory", Namespace = "")]
	public class DBManifestCategory
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DBManifestCategory()
		{
			// Starts empty, so a category with no DBManifestInfo children still enumerates without
			// a null check.
			DBManifests = new Collection<DBManifestInfo>();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DBManifestCategory(
			string name,
			string assembly,
			bool isInstallable)
		{
			Name = name;
			Assembly = assembly;
			IsInstallable = isInstallable;
			DBManifests = new Collection<DBManifestInfo>();
		}

		/// <summary>
		/// Name property
		/// </summary>
		[XmlAttribute("Name")]
		public string Name { get; set; }

		/// <summary>
		/// Assembly property
		/// </summary>
		[XmlAttribute("Assembly")]
		public string Assembly { get; set; }

		/// <summary>
		/// IsInstallable property
		/// </summary>
		[XmlAttribute("IsInstallable")]
		public bool IsInstallable { get; set; }

		/// <summary>
		/// DBManifests property
		/// </summary>
		[XmlElement("DBManifestInfo")]
		public Collection<DBManifestInfo> DBManifests { get; set; }

		/// <summary>
		/// Gets whether or not the database package file is available on disk
		/// </summary>
		[XmlIgnore]
		public bool ArePackagesAvailable
		{
			get
			{
				// Yields null when Assembly is null or empty. The check below treats that as
				// unavailable instead of passing it to File.Exists.
				var fullPathDatabaseAssemblyDll = DBPackageHelper.DatabasePackageAssemblyFullPath(Assembly);
				// This only checks that the DLL file exists. It does not load the DLL or look for
				// the packages listed in DBManifests.
				return !string.IsNullOrEmpty(fullPathDatabaseAssemblyDll) && System.IO.File.Exists(fullPathDatabaseAssemblyDll);
			}
		}

		/// <summary>
		/// Converts the value of this instance to a String
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return
				string.Format(
					CultureInfo.CurrentCulture,
					"<DBManifestCategory> Name='{0}', Assembly='{1}', IsInstallable={2}",
					Name,
					Assembly,
					IsInstallable);
		}
	}
}
