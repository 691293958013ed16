using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

namespace DorriVia.Database
{
	/// <summary>Defines the manifest for the databases that ship in the current release package.</summary>
	/// <threadsafety static="true" instance="false"/>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[XmlRoot(ElementName = "DBManifest", Namespace = "")]
	public sealed class DBManifest
	{
		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="DBManifest" /> class.</summary>
		public DBManifest()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="DBManifest" /> class.</summary>
		/// <param name="standardDBVersion">The standard database version.</param>
		/// <param name="estimateDBVersion">The estimate database version.</param>
		/// <param name="addressBookDBVersion">The address book database version.</param>
		/// <param name="localeId">The locale identifier.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="standardDBVersion"/> is a <see langword="null"/> reference. -or- <paramref name="estimateDBVersion"/> is a <see langword="null"/> reference.-or- <paramref name="addressBookDBVersion"/> is a <see langword="null"/> reference.
		/// </exception>
		public DBManifest(
			DBVersion standardDBVersion, DBVersion estimateDBVersion, DBVersion addressBookDBVersion, string localeId)
		{
			// The checks run in parameter order, so only the first null argument is reported.
			if (standardDBVersion == null) {
				throw new ArgumentNullException(nameof(standardDBVersion));
			}
			else if (estimateDBVersion == null) {
				throw new ArgumentNullException(nameof(estimateDBVersion));
			}
			else if (addressBookDBVersion == null) {
				throw new ArgumentNullException(nameof(addressBookDBVersion));
			}

			// Versions are stored as strings so they serialize as XML attributes.
			StandardDBVersion = standardDBVersion.ToString();
			EstimateDBVersion = estimateDBVersion.ToString();
			AddressBookDBVersion = addressBookDBVersion.ToString();
			LocaleId = localeId;
		}
		#endregion


		#region Public properties

		/// <summary>Gets or sets the standard database category.</summary>
		/// <value>The standard database category.</value>
		[XmlArrayItem(ElementName = "DBManifestCategory")]
		public Collection<DBManifestCategory> DBManifestCategories { get; set; } =
			new Collection<DBManifestCategory>();

		/// <summary>Gets or sets the version number of the standard database manifest.</summary>
		/// <value>A string representation of a standard database <see cref="DBVersion" /> .</value>
		/// <remarks>
		/// 	<note type="inheritinfo">When overridden in a derived class, gets or sets the version number
		/// of the derived Standard database manifest.</note>
		/// </remarks>
		[XmlAttribute(AttributeName = "StandardDBVersion")]
		public string StandardDBVersion { get; set; }

		/// <summary>Gets or sets the version number of the estimate database manifest.</summary>
		/// <value>A string representation of an estimate database <see cref="DBVersion" /> .</value>
		/// <remarks>
		/// 	<note type="inheritinfo">When overridden in a derived class, gets or sets the version number
		/// of the derived Estimate database manifest.</note>
		/// </remarks>
		[XmlAttribute(AttributeName = "EstimateDBVersion")]
		public string EstimateDBVersion { get; set; }

		/// <summary>Gets or sets the version number of the address book database manifest.</summary>
		/// <value>A string representation of an address book database <see cref="DBVersion" /> .</value>
		/// <remarks>
		/// 	<note type="inheritinfo">When overridden in a derived class, gets or sets the version number
		/// of the derived Address Book database manifest.</note>
		/// </remarks>
		[XmlAttribute(AttributeName = "AddressBookDBVersion")]
		public string AddressBookDBVersion { get; set; }

		/// <summary>Gets or sets the database locale identifier.</summary>
		/// <value>A string representing a database locale identifier that indicates the language of the database.</value>
		/// <remarks>
		/// 	<note type="inheritinfo">When overridden in a derived class, gets or sets a database locale
		/// identifier that indicates the language of the database.</note>
		/// </remarks>
		[XmlAttribute(AttributeName = "LocaleId")]
		public string LocaleId { get; set; }
		#endregion


		#region Public methods

		/// <summary>Gets a value indicating whether the new release package has database packages available.</summary>
		/// <value><see langword="true" /> if the new release package has database packages available; otherwise,
		/// <see langword="false" />.</value>
		[XmlIgnore()]
		public bool HasAvailablePackages
		{
			get
			{
				// True when any package in any category is available. A manifest with no
				// categories, or only empty ones, returns false.
				return DBManifestCategories.SelectMany(category => category.DBManifests,
					(category, databaseManifestInfo) => new
					{
						category,
						databaseManifestInfo
					}
					).Where(a => DBPackageHelper.DatabasePackageAvailable(a.databaseManifestInfo.Package)).Select(
					a => a.databaseManifestInfo).ToList().Count > 0;
			}
		}
		#endregion


		#region Public overrides

		/// <summary>Returns a <see cref="String" /> that represents the current object.</summary>
		/// <returns>A <see cref="String" /> that represents the current object.</returns>
		public override string ToString()
		{
			// Uses the current culture, so this text is meant for display and logs, not for
			// parsing.
			return string.Format(CultureInfo.CurrentCulture,
				"<DBManifest> StandardDBVersion='{0}', EstimateDBVersion='{1}', AddressBookDBVersion='{2}', " +
				"LocaleId='{3}'", StandardDBVersion, EstimateDBVersion, AddressBookDBVersion, LocaleId);
		}
		#endregion
	}
}
