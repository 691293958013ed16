using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace DorriVia.Database
{
	/// <summary>Defines a category for the installable database manifest.</summary>
	/// <threadsafety static="true" instance="false" />
	/// <remarks>Install categories are used to group multiple instances of similar databases at install time.</remarks>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[XmlRoot(ElementName = "DBManifestCategory", Namespace = "")]
	public class DBManifestCategory
	{
		#region Constructors

		/// <summary>Initializes a new instance of the DBManifestCategory class.</summary>
		public DBManifestCategory()
		{
		}

		/// <summary>Initializes a new instance of the DBManifestCategory class.</summary>
		/// <param name="name">The category name.</param>
		/// <param name="assembly">The path to the assembly containing the database packages.</param>
		/// <param name="isInstallable">Indicates whether this manifest can be used to install multiple databases.</param>
		public DBManifestCategory(string name, string assembly, bool isInstallable)
		{
			// No validation is done here. A null or empty Assembly makes ArePackagesAvailable
			// return false.
			Name = name;
			Assembly = assembly;
			IsInstallable = isInstallable;
		}
		#endregion


		#region Public properties

		/// <summary>Gets or sets the database package information.</summary>
		/// <value>The database package information.</value>
		[XmlElement("DBManifestInfo")]
		public Collection<DBManifestInfo> DBManifests { get; set; } = new Collection<DBManifestInfo>();

		/// <summary>Gets or sets the category name.</summary>
		/// <value>The category name.</value>
		[XmlAttribute(AttributeName = "Name")]
		public string Name { get; set; }

		/// <summary>Gets or sets the assembly name.</summary>
		/// <value>The assembly name.</value>
		/// <remarks>Packaging assemblies must be in the same directory as this assembly.</remarks>
		[XmlAttribute("Assembly")]
		public string Assembly { get; set; }

		/// <summary>Gets or sets a value indicating whether this instance is installable.</summary>
		/// <value><see langword="true" /> if this instance is installable; otherwise, <see langword="false" />.</value>
		[XmlAttribute("IsInstallable")]
		public bool IsInstallable { get; set; }
		#endregion


		#region Public methods

		/// <summary>Gets a value indicating whether packages are available for the assembly.</summary>
		/// <value><see langword="true" /> if packages are available for the assembly; otherwise,
		/// <see langword="false" />.</value>
		[XmlIgnore()]
		public bool ArePackagesAvailable
		{
			get
			{
				// False when the path cannot be resolved or the file is missing on disk.
				string packageFullPath = DBPackageHelper.DatabasePackageAssemblyFullPath(Assembly);
				return !string.IsNullOrEmpty(packageFullPath) && File.Exists(packageFullPath);
			}
		}
		#endregion


		#region Public overrides

		/// <summary>Returns a <see cref="String" /> that represents the current object.</summary>
		/// <returns>A <see cref="String" /> that represents the current object.</returns>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture,
				"<DBManifestCategory> Name='{0}', Assembly='{1}', IsInstallable={2}", Name, Assembly, IsInstallable);
		}
		#endregion
	}
}
