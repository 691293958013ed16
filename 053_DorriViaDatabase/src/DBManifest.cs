using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

namespace DorriVia.Database
{
	/// <summary>
	/// Holds reference to Database manifest information
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class is used to describe the DatabasePackagesManifest.xml file.  The DBManifest
	/// must contain a version entry for the Standard, Estimate and AddressBook databases at a minimum.
	/// In the XML a DBManifest element defines a list of DBManifestCategory elements.  A DBManifestCategory
	/// flags a database assembly.  In the XML a DBManifestCategory defines a list of DBManifestInfo elements.
	/// A DBManifestInfo describes the actual database within the database assembly.
	/// </para>
	/// </remarks>
	[XmlRoot("DBManifest", Namespace = "")]
	public sealed class DBManifest
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DBManifest()
		{
			// XmlSerializer uses this constructor. The collection starts empty, so a manifest with
			// no categories still enumerates without a null check.
			DBManifestCategories = new Collection<DBManifestCategory>();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DBManifest(
			DBVersion standardDBVersion,
			DBVersion estimateDBVersion,
			DBVersion addressBookDBVersion,
			string localeId)
		{
			// All three versions are required. localeId is stored as given and may be null.
			if (standardDBVersion == null)
			{
				throw new ArgumentNullException("standardDBVersion");
			}
			if (estimateDBVersion == null)
			{
				throw new ArgumentNullException("estimateDBVersion");
			}
			if (addressBookDBVersion == null)
			{
				throw new ArgumentNullException("addressBookDBVersion");
			}

			// Versions are kept as strings because they are written as XML attributes.
			// DBManifestManager turns them back into DBVersion with new DBVersion(string).
			StandardDBVersion = standardDBVersion.ToString();
			EstimateDBVersion = estimateDBVersion.ToString();
			AddressBookDBVersion = addressBookDBVersion.ToString();
			LocaleId = localeId;
			// Categories start empty here too, so HasAvailablePackages and the lookups in
			// DBManifestManager can enumerate without a null check.
			DBManifestCategories = new Collection<DBManifestCategory>();
		}

		/// <summary>
		/// StandardDBVersion property
		/// </summary>
		[XmlAttribute("StandardDBVersion")]
		public string StandardDBVersion { get; set; }

		/// <summary>
		/// EstimateDBVersion property
		/// </summary>
		[XmlAttribute("EstimateDBVersion")]
		public string EstimateDBVersion { get; set; }

		/// <summary>
		/// AddressBookDBVersion property
		/// </summary>
		[XmlAttribute("AddressBookDBVersion")]
		public string AddressBookDBVersion { get; set; }

		/// <summary>
		/// LocaleId property
		/// </summary>
		[XmlAttribute("LocaleId")]
		public string LocaleId { get; set; }

		/// <summary>
		/// DBManifestCategories property
		/// </summary>
		[XmlArrayItem(ElementName = "DBManifestCategory")]
		public Collection<DBManifestCategory> DBManifestCategories { get; set; }

		/// <summary>
		/// Gets whether or not this DBManifest instance has packages for download
		/// </summary>
		[XmlIgnore]
		public bool HasAvailablePackages => DBManifestCategories.SelectMany(category => category.DBManifests,
				(category, databaseManifestInfo) => new {category, databaseManifestInfo})
			.Where(ab =>
				DBPackageHelper.DatabasePackageAvailable(ab.databaseManifestInfo.Package)).Select(ab => ab.databaseManifestInfo).ToList().Count > 0;

		/// <summary>
		/// Converts the value of this instance to a String
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return
				string.Format(
					CultureInfo.CurrentCulture,
					"<DBManifest> StandardDBVersion='{0}', EstimateDBVersion='{1}', AddressBookDBVersion='{2}', LocaleId='{3}'",
					StandardDBVersion, EstimateDBVersion, AddressBookDBVersion, LocaleId);
		}
	}
}
