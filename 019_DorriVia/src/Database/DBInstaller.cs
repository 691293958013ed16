/*
 * Installs a packaged estimating database into a SQL Server instance. Validate checks the shipped
 * manifest's versions against the supported schema versions. Install extracts the selected package
 * into a random temporary folder, checks the embedded version and activation, then either creates
 * a new database or merges estimates into the active estimate database. CreateDatabase fills a new
 * database from the extracted data file, upgrades it, records build info, activates it and
 * reindexes it. Older estimate packages go through a temporary database that is exported and
 * reimported. The instance caches database names across calls and tracks the name created in the
 * current call, so a failed Standard or AddressBook install can be dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using DorriVia.Algorithms;
using DorriVia.Catalog;
using DorriVia.Data;
using DorriVia.ImportExport;
using DorriVia.Licensing;
using DorriVia.Licensing.Internal;
using DorriVia.Resources;
using Sage.Database.SqlClient;

namespace DorriVia.Database
{
	/// <summary>Provides installation of Estimating databases.</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class DBInstaller : IDisposable
	{
		#region Constructors

		/// <summary>Initializes a new instance of the DBInstaller class.</summary>
		public DBInstaller()
		: base()
		{
			// The server authentication object is built by the field initializer and set up here;
			// each Install call authenticates the client against it before doing any work.
			m_serverAuthentication.Setup();
		}
		#endregion


		#region Public methods

		/// <summary>Validates the database installer.</summary>
		/// <remarks>To install databases in future versions of the estimating suite, 
		/// all instances of the installer must be upgraded.</remarks>
		/// <exception cref="DBInstallerException">When the installer cannot install databases of the current version.</exception>
		[SuppressMessage("Microsoft.Design", "CA1061:DoNotHideBaseClassMethods")]
		public static void Validate()
		{
			// Manifest validation runs first, so the version properties read below come from a
			// manifest that has already been checked.
			DBManifestManager.Validate();

			// Determine if the databases in the DB manifest are supported.
			// A manifest has the most recent version of each database installable via the package tool (.dbpkg). 
			// Validate by examining each package database version to determine if it is supported.
			ValidateVersions(
				EstimatingDBKind.Standard,
				DBManifestManager.DBManifestStandardDBVersion,
				SqlDBEstimatingEnvironment.CurrentStandardDBSchemaVersion,
				Strings.DBManifestUnsupportedStandardDBVersionMsg);

			// Kinds are checked in the order Standard, Estimate, AddressBook; the first
			// unsupported version throws, so later kinds are not examined.
			ValidateVersions(
				EstimatingDBKind.Estimate,
				DBManifestManager.DBManifestEstimateDBVersion,
				SqlDBEstimatingEnvironment.CurrentEstimateDBSchemaVersion,
				Strings.DBManifestUnsupportedEstimateDBVersionMsg);

			ValidateVersions(
				EstimatingDBKind.AddressBook,
				DBManifestManager.DBManifestAddressBookDBVersion,
				SqlDBEstimatingEnvironment.CurrentAddressBookDBSchemaVersion,
				Strings.DBManifestUnsupportedAddressBookDBVersionMsg);

			// Check that package files exist before starting an installation.
			if (!DBManifestManager.DBManifest.HasAvailablePackages) {
				// Supported versions are not enough on their own: at least one package file listed
				// in the manifest must be available before an install can start.
				throw new DBInstallerException(Strings.DBNoPackagesAvailableMsg);
			}
		}

		/// <summary>Installs a database.</summary>
		/// <param name="settings">
		/// The DB installer settings. The connection information is modified upon successful installation.
		/// </param>
		/// <param name="instanceConnectionInfo">The connection information of the instance.</param>
		/// <param name="estimateDBName">Specifies the DB name of a whole-DB estimate to include on install.</param>
		/// <returns>The connection information of the added estimate databases.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="settings"/> is <see langword="null"/>.</exception>
		/// <exception cref="DBInstallerException">
		/// An error occurred selecting a package or the connection is not valid.
		/// -and-
		/// The installer cannot install the specified database version.
		/// </exception>
		public IEnumerable<ConnectionInfo> Install(
			DBInstallerSettings settings, InstanceConnectionInfo instanceConnectionInfo, string estimateDBName)
		{
			// Client authentication runs before the argument checks, so it happens even when a
			// null argument is about to be rejected.
			m_serverAuthentication?.AuthenticateClient();

			if (settings == null) {
				throw new ArgumentNullException(nameof(settings));
			}

			if (instanceConnectionInfo == null) {
				throw new ArgumentNullException(nameof(instanceConnectionInfo));
			}

			var sw = new Stopwatch();
			sw.Start();

			// Settings validation sits outside the try block, so a missing package or a null
			// ConnectionInfo throws before any temporary folder or rollback logic is involved; the
			// finally block below relies on ConnectionInfo being non-null.
			settings.Validate();
			// Only a random folder path is chosen here; ExtractPackage writes into it and the
			// finally block deletes it if it exists.
			FullPathTempFolder =
				Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetRandomFileName()));
			var success = false;
			// Cleared for every call so that a name created by an earlier call on this instance
			// cannot trigger a rollback.
			m_createdDBName = null;
			// Stays Undefined if extraction fails, so the finally block then drops nothing.
			var embeddedInfoDatabaseType = EstimatingDBKind.Undefined;

			try {
				DBEmbeddedManifestInfo embeddedInfo = ExtractPackage(settings);

				var embeddedInfoVersion = new DBVersion(embeddedInfo.Version);
				embeddedInfoDatabaseType = (EstimatingDBKind)embeddedInfo.DatabaseType;
				// The package's embedded schema version must be one the upgrader can handle; the
				// message shows the current schema version for that kind followed by the package
				// version.
				if (!SqlDBUpgrader.IsDBPackageSchemaVersionSupported(embeddedInfoDatabaseType, embeddedInfoVersion)) {
					DBVersion currentVersionForType = SqlDBEstimatingEnvironment.GetCurrentDBSchemaVersion(
						embeddedInfoDatabaseType);
					throw new DBInstallerException(
						string.Format(
							CultureInfo.CurrentCulture,
							Strings.DBManifestUnsupportedVersionMsg,
							currentVersionForType,
							embeddedInfoVersion));
				}

				// Only Standard packages need licensing. A publisher serial number has its
				// supplied activation code validated. A user-defined serial gets an activation
				// code computed and stored in settings, which ActivateDatabase uses later.
				if (embeddedInfoDatabaseType == EstimatingDBKind.Standard) {
					if (!DBActivation.IsUserDefinedSerialNumber(embeddedInfo.SerialNumber)) {
						DBActivation.Validate(settings.RegistrationName, embeddedInfo.SerialNumber,
							settings.ActivationCode, EstimatingSecurity.SageDBPublisherName);
					}
					else {
						settings.ActivationCode = EstimatingSecurity.CalcActivationCode(
							embeddedInfo.SerialNumber, settings.RegistrationName, publisherName: null);
					}
				}

				var importedConnections = new List<ConnectionInfo>();

				// A merge-enabled estimate package at the current schema version is imported
				// straight from the extracted data file into the active estimate DB. Every other
				// package first gets a database of its own.
				if (settings.SupportsMergingEstimates &&
					embeddedInfoDatabaseType == EstimatingDBKind.Estimate &&
					embeddedInfoVersion == SqlDBEstimatingEnvironment.CurrentEstimateDBSchemaVersion) {
					IEnumerable<EstimateConnectionInfo> importedEstimates =
						ImportEstimatesFromFileToActiveEstimateDB(settings, embeddedInfo, instanceConnectionInfo,
							estimateDBName);
					importedConnections.AddRange(importedEstimates);
				}
				else {
					// When the system address book is being replaced, the new address book
					// receives an empty estimate DB name, so CreateDatabase skips the
					// database-owner step for it.
					string dbName = settings.SupportsChangeSystemAddressBook &&
						embeddedInfoDatabaseType == EstimatingDBKind.AddressBook
							? string.Empty
							: estimateDBName;
					// CreateDatabase may rename settings.ConnectionInfo.Name to a unique name, so
					// the connection is added only after it returns.
					CreateDatabase(settings, embeddedInfo, dbName);
					importedConnections.Add(settings.ConnectionInfo);
				}

				// An older estimate package has just been created and upgraded as a temporary
				// database; its estimates are now moved into the active estimate DB.
				if (settings.SupportsMergingEstimates &&
					embeddedInfoDatabaseType == EstimatingDBKind.Estimate &&
					embeddedInfoVersion != SqlDBEstimatingEnvironment.CurrentEstimateDBSchemaVersion) {
					IEnumerable<EstimateConnectionInfo> importedEstimates =
						ImportEstimatesFromTemporaryDBToActiveEstimateDB(settings, instanceConnectionInfo, estimateDBName);
					importedConnections.AddRange(importedEstimates);
				}
				else if (settings.SupportsChangeSystemAddressBook &&
					embeddedInfoDatabaseType == EstimatingDBKind.AddressBook) {
					// The active estimate DB's catalog is pointed at the newly created address
					// book by its final, possibly renamed, name.
					var estimateDBConnectionInfo = new EstimateDBConnectionInfo(
						instanceConnectionInfo, estimateDBName);
					var catalogDBService = new CatalogDBService(estimateDBConnectionInfo);
					catalogDBService.ChangeSystemAddressBook(settings.ConnectionInfo.Name);
				}

				// Runs for every path; in the direct-merge path settings.ConnectionInfo has
				// already been replaced with the active estimate DB.
				DBService.PropagateSecurity(settings.ConnectionInfo, estimateDBName);
				// Set only after every step has finished; the finally block reads it to decide on
				// rollback.
				success = true;
				sw.Stop();
				return importedConnections;
			}
			catch (DBActivationException) {
				// Installer-specific exceptions pass through unchanged; only other exceptions are
				// wrapped below.
				throw;
			}
			catch (DBInstallerException) {
				throw;
			}
			catch (DBPackageException) {
				throw;
			}
			catch (Exception ex) {
				// Wraps the failure in a DBInstallerException, with the inner message inserted
				// into the resource text and the original kept as the inner exception.
				throw new DBInstallerException(string.Format(
					CultureInfo.CurrentCulture, Strings.DBInstallerExceptionMsg, ex.Message), ex);
			}
			finally {
				// The extracted package and any export file are removed recursively on both
				// success and failure.
				if (Directory.Exists(FullPathTempFolder)) {
					Directory.Delete(FullPathTempFolder, true);
				}

				var dbService = new DBService(settings.ConnectionInfo.InstanceConnectionInfo);

				// Rollback applies only when the call failed after CreateDatabase chose a name,
				// and only for Standard or AddressBook packages; a temporary estimate DB is
				// dropped by its own finally block instead.
				if (!success && m_createdDBName != null &&
					(embeddedInfoDatabaseType == EstimatingDBKind.Standard ||
						embeddedInfoDatabaseType == EstimatingDBKind.AddressBook)
					) {
					if (dbService.DBExists(settings.ConnectionInfo.Name)) {
						dbService.DeleteDB(settings.ConnectionInfo.Name, true);
					}
				}

				// Cleared so that no folder path carries over between calls.
				FullPathTempFolder = string.Empty;
			}
		}
		#endregion


		#region Private methods


		/// <summary>
		/// Authenticates as the packager client, then extracts the package identified by the
		/// settings' enum value into the temporary folder. Returns the embedded manifest info that
		/// Install and CreateDatabase read.
		/// </summary>
		private DBEmbeddedManifestInfo ExtractPackage(DBInstallerSettings settings)
		{
			using (var installer = new DBPackageTool()) {
				using (var clientAuthentication = ClientAuthentication.BuildSqlDBPackagerClient()) {
					clientAuthentication.Authenticate();

					return installer.Extract((int)settings.Package, FullPathTempFolder);
				}
			}
		}

		private void CreateDatabase(
			DBInstallerSettings settings, DBEmbeddedManifestInfo embeddedInfo, string estimateDBName)
		{
			InstanceConnectionInfo instanceConnection =
				ConnectionInfoNavigator.GetInstanceConnectionInfo(settings.ConnectionInfo);

			// Initialize the cache in a single instance. Any database created by this instance is added to the cache.
			if (m_databaseNames == null) {
				// Loaded only on the first call for this instance; databases created later by
				// other means are not seen by this cache.
				m_databaseNames = DatabaseNameHelper.GetDatabaseNames(instanceConnection);
			}

			// Picks a name based on the requested name and database kind that is not in the cache.
			// It is written back to settings so callers see the final name, and kept in
			// m_createdDBName for rollback.
			settings.ConnectionInfo.Name = DatabaseNameHelper.CreateValidName(
				settings.ConnectionInfo.Name, m_databaseNames, (EstimatingDBKind)embeddedInfo.DatabaseType);
			m_createdDBName = settings.ConnectionInfo.Name;

			var version = new DBVersion(embeddedInfo.Version);
			// Creates the database at the package's own schema version; the upgrade after the data
			// import brings it up to the current schema.
			SqlDBCreator.CreateDatabase(
				instanceConnection,
				settings.ConnectionInfo.Name,
				(EstimatingDBKind)embeddedInfo.DatabaseType,
				estimateDBName,
				version);

			// The data content file sits inside the extracted temporary folder, under the name
			// given in the embedded manifest.
			string fullPathDataContentFile = Path.Combine(FullPathTempFolder, embeddedInfo.DataContentFileName);
			UploadTables(settings, fullPathDataContentFile);

			// Note: Post data exporting and importing upgrade.
			SqlDBUpgrader.Upgrade(instanceConnection, settings.ConnectionInfo.Name, true);

			// With an estimate DB name, the new database is stamped with that estimate DB's GUID
			// as owner.
			if (!string.IsNullOrEmpty(estimateDBName)) {
				Guid dbGuid = SqlUtilities.GetDatabaseGuid(
					new EstimateDBConnectionInfo(instanceConnection, estimateDBName));
				using (SqlConnection connection = settings.ConnectionInfo.CreateOpenConnection()) {
					SqlUtilities.SetDatabaseOwner(connection, dbGuid);
				}
			}

			// Add a row to the dicBuildInfo table.
			AddBuildInfoRow(settings.ConnectionInfo);

			// Activate the database if one is specified.
			ActivateDatabase(settings, embeddedInfo, settings.ConnectionInfo as StandardDBConnectionInfo);

			// Add the database name to the cache.
			if (!m_databaseNames.Contains(settings.ConnectionInfo.Name)) {
				// Recording the name keeps later installs on this instance from picking it again.
				m_databaseNames.Add(settings.ConnectionInfo.Name);
			}

			// Estimate databases are not reindexed; all other kinds have every table reindexed.
			if (!(settings.ConnectionInfo is EstimateDBConnectionInfo)) {
				using (SqlConnection connection = settings.ConnectionInfo.CreateOpenConnection()) {
					SqlCommands.DBReindexAllTables(connection);
				}
			}
		}

		/// <summary>
		/// Throws with the current environment version and the manifest version, in that order,
		/// formatted into the given message.
		/// </summary>
		private static void ValidateVersions(
			EstimatingDBKind databaseType,
			DBVersion packageManifestVersion,
			DBVersion schemaVersion,
			string errorMessageFormat)
		{
			if (!SqlDBUpgrader.IsDBPackageSchemaVersionSupported(databaseType, packageManifestVersion)) {
				string currentEnvironmentDBVersion = schemaVersion.ToString();
				string manifestDBVersion = packageManifestVersion.ToString();

				throw new DBInstallerException(string.Format(
					CultureInfo.CurrentCulture,
					errorMessageFormat,
					currentEnvironmentDBVersion,
					manifestDBVersion));
			}
		}

		/// <summary>
		/// Does nothing unless the package is Standard and the connection really is a
		/// StandardDBConnectionInfo. The publisher is empty for a user-defined serial, matching the
		/// code Install computed with no publisher.
		/// </summary>
		private static void ActivateDatabase(
			DBInstallerSettings settings, DBEmbeddedManifestInfo embeddedInfo, StandardDBConnectionInfo connectionInfo)
		{
			if ((EstimatingDBKind)embeddedInfo.DatabaseType == EstimatingDBKind.Standard && connectionInfo != null) {
				using (var databaseActivation = new DBActivation()) {
					using (var clientAuthentication = ClientAuthentication.BuildSqlDBRegistrationClient()) {
						clientAuthentication.Authenticate();

						var publisherName = DBActivation.IsUserDefinedSerialNumber(embeddedInfo.SerialNumber)
							? string.Empty
							: EstimatingSecurity.SageDBPublisherName;
						databaseActivation.Activate(
							connectionInfo,
							settings.RegistrationName,
							embeddedInfo.SerialNumber,
							settings.ActivationCode,
							publisherName);
					}
				}
			}
		}

		/// <summary>
		/// A non-estimate database gets its build-info defaults set once. An estimate database gets
		/// them per estimate, with each estimate locked while it is stamped.
		/// </summary>
		private static void AddBuildInfoRow(ConnectionInfo connectionInfo)
		{
			// Get the login name for the connection to record in the dicBuildInfo row.
			var instanceService = new InstanceService(ConnectionInfoNavigator.GetInstanceConnectionInfo(connectionInfo));
			// The login name is read once and reused for every build-info row.
			string loginName = instanceService.ReadLoginName();

			using (var serviceStrategyFactory = new Data.SqlClient.SqlServiceStrategyFactory()) {
				var estimateDBConnectionInfo = connectionInfo as EstimateDBConnectionInfo;
				if (estimateDBConnectionInfo == null) {
					var cacheSet = new EntityReadCacheSet(connectionInfo, null);
					var strategy = new Data.SqlClient.SqlDBServiceStrategyBase(
						serviceStrategyFactory, connectionInfo, null, cacheSet);
					strategy.SetBuildInfoDefaults(loginName);

					return;
				}

				foreach (Tuple<int, string> estimateIdentifierAndName in
					GetEstimateIdentifiersAndNames(connectionInfo)) {
					var estimateConnectionInfo = new EstimateConnectionInfo(estimateDBConnectionInfo)
					{
						Identity = estimateIdentifierAndName.Item1,
						Name = estimateIdentifierAndName.Item2
					};

					var cacheSet = new EntityReadCacheSet(estimateConnectionInfo, null);
					var strategy = new Data.SqlClient.SqlDBServiceStrategyBase(
						serviceStrategyFactory, estimateConnectionInfo, null, cacheSet);

					using (strategy.LockEstimateTemporarily(EstimateLockState.Locked)) {
						strategy.SetBuildInfoDefaults(loginName);
					}
				}
			}
		}

		/// <summary>
		/// The query reads the Estimate table only when it exists as a table or view; otherwise no
		/// rows are read and the result is empty.
		/// </summary>
		private static IEnumerable<Tuple<int, string>> GetEstimateIdentifiersAndNames(ConnectionInfo connectionInfo)
		{
			using (SqlConnection connection = connectionInfo.CreateOpenConnection()) {
				using (SqlCommand command = connectionInfo.CreateCommand(connection)) {
					command.CommandText =
@"
IF (EXISTS(
    SELECT
        [TABLE_NAME]
    FROM
        [INFORMATION_SCHEMA].[TABLES]
    WHERE
        [TABLE_SCHEMA] = N'dbo' AND
        [TABLE_NAME] = N'Estimate' AND
        [TABLE_TYPE] IN (N'BASE TABLE', N'VIEW')))
BEGIN
    SELECT
        [EstimateId],
        [Name]
    FROM
        [dbo].[Estimate];
END";
					using (SqlDataReader reader = command.ExecuteReader()) {
						// Results are collected into a list before the reader and connection are
						// disposed, so callers can enumerate them after this method returns.
						var results = new List<Tuple<int, string>>();

						while (reader.Read()) {
							int identifier = reader.GetInt32(0);
							string name = reader.GetString(1);

							results.Add(Tuple.Create(identifier, name));
						}

						return results;
					}
				}
			}
		}

		// Note: 'maxLength' must not exceed the DB schema.
		private static string GetUniqueName(ICollection<string> knownNames, string candidateName, int maxLength)
		{
			// The maximum suffix count comes from a resource string, parsed with the invariant
			// culture; its digit count sets the suffix width. For example, a maximum of 999 gives
			// width 3, the format "_{0:D3}" and tries "_000" through "_998".
			int max = Convert.ToInt32(Strings.DatabaseNameMaximumUniqueNumber, CultureInfo.InvariantCulture);

			int numberWidth = max.ToString(CultureInfo.InvariantCulture).Length;

			// Truncation leaves room for the underscore and digits. With maxLength 100 and width
			// 3, at most 96 characters are kept, so results never exceed 100.
			int length = Math.Min(candidateName.Length, maxLength - numberWidth - 1);

			candidateName = candidateName.Substring(0, length);

			string format = "_{0:D" + numberWidth.ToString(CultureInfo.InvariantCulture) + "}";

			for (var i = 0; i < max; i++) {
				string suffix = string.Format(CultureInfo.InvariantCulture, format, i);
				string possibleName = candidateName + suffix;
				if (!knownNames.Contains(possibleName)) {
					return possibleName;
				}
			}

			// Returns null once every suffix is taken; callers then leave the name unrecorded.
			return null;
		}

		/// <summary>
		/// Metadata and every item are read from one stream in sequence, so items must be imported
		/// in metadata order. A timeout of 0 is passed for each item.
		/// </summary>
		private static void UploadTables(DBInstallerSettings settings, string fullPathDataContentFile)
		{
			using (var fs = File.OpenRead(fullPathDataContentFile)) {
				ImportExportMetadata importMetadata = ImportHelper.ReadMetadata(fs);
				foreach (ImportExportItemMetadata sourceItem in importMetadata.Items) {
					ConnectionInfo targetConnectionInfo = GetImportConnectionInfo(settings.ConnectionInfo, sourceItem);
					ImportHelper.Import(fs, sourceItem, targetConnectionInfo, 0, Guid.Empty);
				}
			}
		}

		private static ConnectionInfo GetImportConnectionInfo(
			DBConnectionInfo settingConnectionInfo, ImportExportItemMetadata sourceItem)
		{
			// Non-estimate databases receive every item directly. For an estimate database, each
			// item targets an estimate named after the item's source estimate.
			if (!(settingConnectionInfo is EstimateDBConnectionInfo dbConnectionInfo)) {
				return settingConnectionInfo;
			}

			return new EstimateConnectionInfo(dbConnectionInfo)
			{
				Name = sourceItem.EstimateName
			};
		}

		private static IList<EstimateConnectionInfo> ImportEstimates(
			InstanceConnectionInfo instanceConnectionInfo, string estimateDBName, FileStream readStream)
		{
			// A non-positive configured upload timeout falls back to the default.
			var uploadTimeout = SqlDBSettings.Settings.UploadTimeout;
			if (uploadTimeout <= 0) {
				uploadTimeout = SqlDBSettings.DefaultUploadTimeout;
			}

			var estimateDBConnectionInfo = new EstimateDBConnectionInfo(instanceConnectionInfo, estimateDBName);
			var dbService = new EstimateDBService(estimateDBConnectionInfo);
			// Existing estimate names in the target DB form the set that imported names must not
			// collide with.
			HashSet<string> estimateNames = dbService.ReadEstimatesInfo().Select(x => x.Name).ToHashSet();

			ImportExportMetadata importMetadata = ImportHelper.ReadMetadata(readStream);
			var estimateConnections = new List<EstimateConnectionInfo>();
			foreach (ImportExportItemMetadata sourceItem in importMetadata.Items) {
				string estimateName = sourceItem.EstimateName;

				// A clashing name gets a numbered suffix, for example "Bid" becomes "Bid_000" when
				// that name is free, cut to fit 100 characters.
				if (estimateNames.Contains(estimateName)) {
					estimateName = GetUniqueName(estimateNames, estimateName, 100);
				}

				if (estimateName != null) {
					// Each chosen name is added so that later items in the same file cannot reuse
					// it.
					estimateNames.Add(estimateName);
				}

				EstimateConnectionInfo targetConnectionInfo = new EstimateConnectionInfo(estimateDBConnectionInfo)
				{
					Identity = 1,
					Name = estimateName,
				};

				ImportHelper.Import(
					readStream,
					sourceItem,
					targetConnectionInfo,
					uploadTimeout,
					Guid.Empty);

				estimateConnections.Add(targetConnectionInfo.DeepCopy());
			}

			return estimateConnections;
		}

		private IEnumerable<EstimateConnectionInfo> ImportEstimatesFromFileToActiveEstimateDB(
			DBInstallerSettings settings,
			DBEmbeddedManifestInfo embeddedInfo,
			InstanceConnectionInfo instanceConnectionInfo,
			string estimateDBName)
		{
			// Imports from the extracted data file into the active estimate DB, then locks all
			// imported estimates while their build-info defaults are set.
			string fullPathDataContentFile = Path.Combine(FullPathTempFolder, embeddedInfo.DataContentFileName);

			using (var serviceStrategyFactory = new Data.SqlClient.SqlServiceStrategyFactory()) {
				var instanceService = new InstanceService(instanceConnectionInfo);
				string loginName = instanceService.ReadLoginName();

				using (var readStream = File.OpenRead(fullPathDataContentFile)) {
					IList<EstimateConnectionInfo> estimateConnections =
						ImportEstimates(instanceConnectionInfo, estimateDBName, readStream);

					var estimateDBConnectionInfo = new EstimateDBConnectionInfo(instanceConnectionInfo, estimateDBName);
					// Replacing the settings connection makes Install's security propagation and
					// cleanup use the active estimate DB; m_createdDBName stays null on this path,
					// so nothing is rolled back.
					settings.ConnectionInfo = estimateDBConnectionInfo;

					using (var locker = new EstimateTemporaryLocker(estimateDBConnectionInfo)) {
						locker.LockEstimates(estimateConnections);
						foreach (EstimateConnectionInfo estimateConnectionInfo in estimateConnections) {
							var cacheSet = new EntityReadCacheSet(estimateConnectionInfo, null);
							var strategy = new Data.SqlClient.SqlDBServiceStrategyBase(
								serviceStrategyFactory, estimateConnectionInfo, null, cacheSet);
							strategy.SetBuildInfoDefaults(loginName);
						}
					}
					return estimateConnections;
				}
			}
		}

		/// <summary>
		/// settings.ConnectionInfo here is the temporary estimate DB that CreateDatabase just built
		/// and upgraded. Its estimates are exported to a random file in the temporary folder and
		/// imported into the active DB. The temporary DB is then dropped, even on failure.
		/// </summary>
		private IEnumerable<EstimateConnectionInfo> ImportEstimatesFromTemporaryDBToActiveEstimateDB(
			DBInstallerSettings settings, InstanceConnectionInfo instanceConnectionInfo, string estimateDBName)
		{
			string fileBaseName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
			string fullPathExportFile = Path.Combine(FullPathTempFolder, fileBaseName);

			string temporaryEstimateDBName = string.Empty;

			try {
				var temporaryDBConnectionInfo = (EstimateDBConnectionInfo)settings.ConnectionInfo;
				temporaryEstimateDBName = temporaryDBConnectionInfo.Name;
				var estimateDBService = new EstimateDBService(temporaryDBConnectionInfo);
				var temporaryEstimateConnections = estimateDBService.ReadEstimatesInfo()
					.Select(estimateInfo => (ConnectionInfo)estimateInfo.ConnectionInfo).ToList();

				using (var exportStream = new FileStream(fullPathExportFile, FileMode.Create)) {
					// Export estimates from the temporary DB.
					ExportHelper.Export("Temp", temporaryEstimateConnections, exportStream);
				}

				using (var readStream = File.OpenRead(fullPathExportFile)) {
					// Import estimates to the active estimate DB.
					return ImportEstimates(instanceConnectionInfo, estimateDBName, readStream);
				}
			}
			finally {
				var service = new DBService(settings.ConnectionInfo.InstanceConnectionInfo);
				if (service.DBExists(temporaryEstimateDBName)) {
					service.DeleteDB(temporaryEstimateDBName);
				}
			}
		}
		#endregion


		#region Private properties

		/// <summary>Gets or sets the temporary path.</summary>
		private string FullPathTempFolder { get; set; }
		#endregion


		#region Private fields

		/// <summary>
		/// Built once per installer; Install authenticates against it and Dispose releases it.
		/// </summary>
		private readonly ServerAuthentication m_serverAuthentication =
			ServerAuthentication.BuildSqlDBInstallerServer();

		// Gets the list of names from the instance connection information at the start the operation. The set is
		// updated after databases are created.
		// This avoids connecting to the database server for each new database creation.
		private ISet<string> m_databaseNames;

		// The unique name chosen by CreateDatabase during the current install; null until then.
		private string m_createdDBName;
		#endregion


		#region IDisposable implementation

		/// <summary>Releases all managed and unmanaged resources.</summary>
		/// <remarks>Dispose is implemented to allow disposal of resources.</remarks>
		public void Dispose()
		{
			// Repeated calls do nothing after the first one.
			if (m_disposed) {
				return;
			}

			if (m_serverAuthentication != null) {
				m_serverAuthentication.Dispose();
			}

			m_disposed = true;
		}

		private bool m_disposed;
		#endregion
	}
}
