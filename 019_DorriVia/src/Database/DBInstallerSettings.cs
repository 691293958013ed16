using System.ComponentModel;
using System.Globalization;
using DorriVia.Resources;

namespace DorriVia.Database
{
	/// <summary>Provides the settings for the database installer.</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class DBInstallerSettings
	{
		#region Public properties

		/// <summary>Gets the package.</summary>
		/// <value>The package.</value>
		public DBPackage Package { get; set; }

		/// <summary>Gets the branch path.</summary>
		/// <value>The branch path.</value>
		public string BranchPath { get; set; } = string.Empty;

		/// <summary>Gets the connection info.</summary>
		/// <value>The connection info.</value>
		public DBConnectionInfo ConnectionInfo { get; set; }

		/// <summary>Gets or sets the registration name.</summary>
		/// <value>The registration name.</value>
		public string RegistrationName { get; set; } = string.Empty;

		/// <summary>Gets or sets the activation code.</summary>
		/// <value>The activation code.</value>
		public uint ActivationCode { get; set; }

		/// <summary>Indicates whether the installer supports merging estimates.</summary>
		/// <value><see langword="true" /> if the installer supports merging estimates; otherwise, <see langword=
		/// "false" />.</value>
		public bool SupportsMergingEstimates { get; set; }

		/// <summary>Indicates whether the installer supports changing the system address book.</summary>
		/// <value><see langword="true" /> if the installer supports changing the system address book; otherwise,
		/// <see langword="false" />.</value>
		public bool SupportsChangeSystemAddressBook { get; set; }

		/// <summary>Indicates whether the installer supports invalid database names.</summary>
		/// <value><see langword="true" /> if the installer supports invalid database names; otherwise,
		/// <see langword="false" />.</value>
		internal bool SupportsInvalidDBNames { get; set; }

		/// <summary>Validates the settings.</summary>
		/// <exception cref="DBInstallerException">A setting is not specified or a package is not available.</exception>
		public void Validate()
		{
			// Checked first, so an unspecified package never reaches the availability lookup.
			if (Package == DBPackage.None) {
				throw new DBInstallerException(Strings.DBPackageNotSpecifiedMsg);
			}

			// The manifest is read only to put a display name in the message. An unknown package
			// leaves that name empty.
			if (!DBPackageHelper.DatabasePackageAvailable((int)Package)) {
				string displayName = string.Empty;
				DBManifestInfo manifestInfo = DBManifestManager.ReadDBManifestInfo((int)Package);
				if (manifestInfo != null) {
					displayName = manifestInfo.Name;
				}

				throw new DBInstallerException(string.Format(
					CultureInfo.CurrentCulture,
					Strings.DBPackageNotAvailableMsg,
					displayName));
			}

			// Install uses ConnectionInfo in its finally block, so a null value must fail here.
			if (ConnectionInfo == null) {
				throw new DBInstallerException(Strings.DBInstallerConnectionNullMsg);
			}
		}

		/// <summary>Returns a deep copy of this instance.</summary>
		/// <returns>A clone of this instance.</returns>
		public DBInstallerSettings DeepCopy()
		{
			// MemberwiseClone shares reference members. ConnectionInfo is copied separately
			// because Install changes its name and can replace it.
			var dbInstallerSettings = (DBInstallerSettings)MemberwiseClone();
			dbInstallerSettings.ConnectionInfo = (DBConnectionInfo)ConnectionInfo.DeepCopy();

			return dbInstallerSettings;
		}
		#endregion
	}
}
