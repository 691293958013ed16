/*
 * Exports standard DBs and estimates to a stream through ExportHelper, reads the metadata header
 * of such a stream, and imports the data back into SQL databases. Importing a standard DB creates
 * a new database at the exported schema version, loads it, upgrades it if needed and ties it to
 * the estimate DB as its owner. Importing estimates first picks the items to load
 * (GetEstimateDataForImport). When the stream's schema is older than the current one,
 * CreateImportEstimateStream loads the items into a temporary DB, upgrades it and re-exports them
 * to a memory stream. ImportEstimates then writes each item into the destination with a unique
 * name, a branch, remapped address book IDs and external reporting entries. Each estimate import
 * step goes through ReportProgressCheckForCancel, and failures delete any database the step
 * created.
 */
using DorriVia.Database;
using DorriVia.Data;
using DorriVia.DataAccess;
using DorriVia.Diagnostics;
using DorriVia.Resources;
using Sage.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using DorriVia.Data.SqlClient;
using DorriVia.Windows;

namespace DorriVia.ImportExport
{
    /// <summary>
    /// Provides functionality to export/import data to/from a stream.
    /// </summary>
    public static class ImportExportService
    {
        /// <summary>
        /// Exports a standard DB to a stream.
        /// </summary>
        /// <param name="info">Defines export parameters.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="info"/> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="info"/> is not valid.</exception>
        public static void ExportStandardDB(ExportStandardDBInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            if (!info.IsValid)
            {
                throw new ArgumentException(Strings.ImportExportDataInvalidInfo, "info");
            }

            // ExportHelper.Export takes a collection of connections, so the single standard DB
            // connection is wrapped in a one-element array.
            var connectionInfos = new ConnectionInfo[] { info.StandardDBConnectionInfo };
            ExportHelper.Export(info.Description, connectionInfos, info.Stream);
        }

        /// <summary>
        /// Exports estimates to a stream.
        /// </summary>
        /// <param name="info">Defines export parameters.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="info"/> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="info"/> is not valid.</exception>
        public static void ExportEstimates(ExportEstimatesInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            if (!info.IsValid)
            {
                throw new ArgumentException(Strings.ImportExportDataInvalidInfo, "info");
            }

            // Each requested estimate is cast to its base ConnectionInfo, and the result is
            // materialized once so the export works on a fixed list.
            var connectionInfos = info.Estimates.Cast<ConnectionInfo>().ToList();
            ExportHelper.Export(info.Description, connectionInfos, info.Stream);
        }

        /// <summary>
        /// Reads the kind of data from an exported data stream.
        /// The stream is left unchanged at the position when the method was called.
        /// </summary>
        /// <param name="stream">Stream containing the exported DB.</param>
        /// <returns>Metadata for the exported data.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="stream"/> is <c>null</c>.</exception>
        public static ExportDataKind ReadExportDataKind(Stream stream)
        {
            var metadata = ImportHelper.ReadMetadata(stream);
            // An export with no items has no kind to report.
            if (metadata.Items.Count == 0)
            {
                return ExportDataKind.None;
            }

            // Only the first item is inspected, so the kind of the whole export is taken from it.
            var databaseType = metadata.Items[0].DatabaseType;

            if (databaseType == EstimatingDBKind.Estimate)
            {
                return ExportDataKind.Estimate;
            }

            if (databaseType == EstimatingDBKind.Standard)
            {
                return ExportDataKind.StandardDB;
            }

            // Any other database kind in the first item is reported as None.
            return ExportDataKind.None;
        }

        /// <summary>
        /// Reads the metadata for an exported standard DB.
        /// The stream is left unchanged at the position when the method was called.
        /// </summary>
        /// <param name="stream">Stream containing the exported DB.</param>
        /// <returns>Metadata for the exported data.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="stream"/> is <c>null</c>.</exception>
        public static ExportedStandardDBMetadata ReadExportedStandardDBMetadata(Stream stream)
        {
            var metadata = ImportHelper.ReadMetadata(stream);

            // When the export holds no items, an empty item metadata object stands in, so the
            // properties below read its defaults instead of failing on a missing item.
            var itemMetadata = metadata.Items.FirstOrDefault() ?? new ImportExportItemMetadata();
            // The substitute version is used only in the RequiresUpgrade comparison;
            // IsSchemaSupported and DBSchemaVersion still receive the raw value, which may be
            // null.
            var dbSchemaVersion = itemMetadata.DataSchemaVersion ?? new DBVersion();

            return new ExportedStandardDBMetadata
            {
                InstanceName = itemMetadata.ServerName,
                IsSchemaSupported = !NonupgradableDBVersionRange.IsNonupgradeableDBVersion(EstimatingDBKind.Standard, itemMetadata.DataSchemaVersion),
                DBSchemaVersion = itemMetadata.DataSchemaVersion,
                RequiresUpgrade = (SqlDBEstimatingEnvironment.CurrentStandardDBSchemaVersion > dbSchemaVersion),
                DBName = itemMetadata.DatabaseName,
                ExportedFromMachine = metadata.ExportedFromMachineName,
                ExportedOn = metadata.ExportDate,
                ExportedByUserName = metadata.UserName,
                Description = metadata.Description,
                ExportDataKind = ExportDataKind.StandardDB
            };
        }

        /// <summary>
        /// Reads the metadata for an exported estimate.
        /// The stream is left unchanged at the position when the method was called.
        /// </summary>
        /// <param name="stream">Stream containing the exported DB.</param>
        /// <returns>Metadata for the exported data.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="stream"/> is <c>null</c>.</exception>
        public static ExportedEstimatesMetadata ReadExportedEstimateMetadata(Stream stream)
        {
            var metadata = ImportHelper.ReadMetadata(stream);

            var itemMetadata = metadata.Items.FirstOrDefault() ?? new ImportExportItemMetadata();
            var dbSchemaVersion = itemMetadata.DataSchemaVersion ?? new DBVersion();

            // Unlike the standard DB case, every item is handed to the result, because an estimate
            // export can contain several estimates.
            return new ExportedEstimatesMetadata(metadata.Items)
            {
                InstanceName = itemMetadata.ServerName,
                IsSchemaSupported = !NonupgradableDBVersionRange.IsNonupgradeableDBVersion(EstimatingDBKind.Estimate, itemMetadata.DataSchemaVersion),
                DBSchemaVersion = itemMetadata.DataSchemaVersion,
                RequiresUpgrade = (SqlDBEstimatingEnvironment.CurrentEstimateDBSchemaVersion > dbSchemaVersion),
                DBName = itemMetadata.DatabaseName,
                ExportedFromMachine = metadata.ExportedFromMachineName,
                ExportedOn = metadata.ExportDate,
                ExportedByUserName = metadata.UserName,
                Description = metadata.Description,
                ExportDataKind = ExportDataKind.Estimate
            };
        }

        /// <summary>
        /// Imports standard DB data from a stream into a standard DB.
        /// </summary>
        /// <param name="info">Defines import parameters.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="info"/> is <c>null</c>.</exception>
        /// <exception cref="ImportException">The data could not be imported.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="info"/> is not valid.</exception>
        /// <returns>Connection info for the imported DB.</returns>
        public static StandardDBConnectionInfo ImportStandardDB(ImportStandardDBInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            if (!info.IsValid)
            {
                throw new ArgumentException(Strings.ImportExportDataInvalidInfo, "info");
            }

            var metadata = ImportHelper.ReadMetadata(info.Stream);
            // A standard DB export is treated as holding one database, described by the first
            // item.
            var itemMetadata = metadata.Items[0];

            // The version check runs before any database is created, so a stream newer than this
            // code supports fails with nothing to clean up.
            RaiseExceptionIfVersionTooLarge(itemMetadata.DataSchemaVersion, SqlDBEstimatingEnvironment.CurrentStandardDBSchemaVersion);

            // The new database is created on the same SQL instance as the estimate DB and at the
            // exported schema version, so the imported rows match its tables before any upgrade.
            SqlDBCreator.CreateDatabase(info.EstimateDBConnectionInfo.InstanceConnectionInfo, info.StandardDBName,
                EstimatingDBKind.Standard, info.EstimateDBConnectionInfo.Name, itemMetadata.DataSchemaVersion);

            var standardDBConnectionInfo = new
                StandardDBConnectionInfo(info.EstimateDBConnectionInfo.InstanceConnectionInfo, info.StandardDBName);

            // From here on the new database exists; any failure in the block deletes it again and
            // rethrows the original exception.
            try
            {
                ImportHelper.Import(info.Stream, itemMetadata, standardDBConnectionInfo, 0, Guid.Empty);

                // The upgrade runs only after the data is loaded, and only when the exported
                // schema is older than the current standard DB schema.
                if (SqlDBEstimatingEnvironment.CurrentStandardDBSchemaVersion > itemMetadata.DataSchemaVersion)
                {
                    SqlDBUpgrader.Upgrade(standardDBConnectionInfo.InstanceConnectionInfo, standardDBConnectionInfo.Name);
                }

                // One connection is switched between databases: the estimate DB's GUID is read
                // first, then recorded as the owner of the new standard DB. The same owner-GUID
                // link is what ReadCurrentUserAddressBookInfo matches when it looks for an
                // estimate DB's address book.
                using (var connection = standardDBConnectionInfo.InstanceConnectionInfo.CreateOpenConnection())
                {
                    connection.ChangeDatabase(info.EstimateDBConnectionInfo.Name);
                    var sourceGuid = connection.GetDatabaseGuid();

                    connection.ChangeDatabase(standardDBConnectionInfo.Name);
                    connection.SetDatabaseOwner(sourceGuid);
                    // After the owner is recorded, the new database gets a freshly generated GUID
                    // of its own.
                    connection.SetDatabaseGuid(Guid.NewGuid());
                }

                // Reactivation runs last, after the data, the upgrade and the ownership are all in
                // place.
                EstStoredProcs.ReactivateDB(standardDBConnectionInfo);

                return standardDBConnectionInfo;
            }
            catch
            {
                // The delete swallows its own errors, so the exception that is rethrown is always
                // the one that caused the failure.
                DeleteDBNoThrow(standardDBConnectionInfo.InstanceConnectionInfo, standardDBConnectionInfo.Name);
                throw;
            }
        }

        /// <summary>
        /// Imports estimates from a stream.
        /// </summary>
        /// <param name="info">Defines import parameters.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="info"/> is <c>null</c>.</exception>
        /// <exception cref="ImportException">The data could not be imported.</exception>
        /// <exception cref="System.ArgumentException"><paramref name="info"/> is not valid.</exception>
        /// <returns>Metadata describing the imported estimates.</returns>
        public static ImportedEstimateInfoCollection ImportEstimates(ImportEstimatesInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            if (!info.IsValid)
            {
                throw new ArgumentException(Strings.ImportExportDataInvalidInfo, "info");
            }

            DBVersion estimateDBVersion;
            IList<Tuple<ConnectionInfo, ImportExportItemMetadata>> toImport;
            // Reads the stream metadata and builds one (destination connection, item metadata)
            // pair per estimate to import. estimateDBVersion is non-null only when the stream must
            // go through the temporary-DB upgrade.
            GetEstimateDataForImport(info, out estimateDBVersion, out toImport);

            IDictionary<string, OriginalMetadata> contentMap;
            // Item1 is the stream to import from and Item2 tells whether it is a temporary memory
            // stream owned here. contentMap maps each item's original ContentItemName to the name
            // and branch names to use in that stream.
            var importStreamInfo = CreateImportEstimateStream(info, estimateDBVersion, toImport, out contentMap);
            // The result list is sized up front to the number of items being imported.
            var importedEstimateInfoCollection = new ImportedEstimateInfoCollection { ItemsList = { Capacity = toImport.Count } };

            // This is null when the estimate DB has an empty GUID or no address book on the
            // instance names it as owner.
            var addressBookDBConnectionInfo = ReadCurrentAddressBookDBConnectionInfo(info.EstimateDBConnectionInfo);

            // Maps of merged (deleted) company and person IDs from the address book; both are
            // empty when there is no address book, so the rewrite callback below then has nothing
            // to replace.
            IDictionary<Guid, Guid> mergedCompanyIds = ReadDeletedIdMap(
                addressBookDBConnectionInfo,
                SqlAddressBookDuplicateCompanyAndPersonHelper.ReadDeletedCompanyIdMap);

            IDictionary<Guid, Guid> mergedPersonIds = ReadDeletedIdMap(
                addressBookDBConnectionInfo,
                SqlAddressBookDuplicateCompanyAndPersonHelper.ReadDeletedPersonIdMap);

            // The permission and the external report configurations are read once, before the
            // loop, and reused for every estimate.
            var canCreateBranches = ReadCanCreateBranches(info.EstimateDBConnectionInfo);

            var externalRprEstimateDBConfigurations =
                ReportingService.ReadExternalReportDBConfigurations(info.EstimateDBConnectionInfo);

            // Only a temporary memory stream is disposed here. When the caller's stream is used
            // directly the using target is null, which C# allows, and the caller's stream stays
            // open.
            using (importStreamInfo.Item2 ? importStreamInfo.Item1 : null)
            {
                var exportedEstimatesService = new EstimateDBService(info.EstimateDBConnectionInfo);
                var estimateDBConnectionInfo = info.EstimateDBConnectionInfo;
                var requestedEstimates = info.Estimates.Where(e => e != null).ToList();
                for (int index = 0; index < toImport.Count; index++)
                {
                    ReportProgressCheckForCancel(
                        info,
                        true,
                        ImportEstimatesOperation.WriteEstimateDataToDestinationDB,
                        index);

                    var connectionInfoMetadataPair = toImport[index];

                    // With no explicit request the branch names come from the export. Otherwise
                    // requestedEstimates[index] lines up with toImport[index], because
                    // GetEstimateDataForImport adds exactly one item per non-null requested
                    // estimate, in the same order.
                    var branchNames = ((requestedEstimates.Count == 0)
                        ? connectionInfoMetadataPair.Item2.BranchNames
                        : requestedEstimates[index].BranchNames);

                    // New branches may be created only when the caller asks for it and the current
                    // user has the permission read above.
                    var branch = CreateBranchIfNeededAndPossible(
                        estimateDBConnectionInfo,
                        (info.CreateBranches && canCreateBranches),
                        info.ImportEstimatesIntoExistingBranches,
                        branchNames);

                    // Name uniqueness is checked within the chosen branch; with a null branch the
                    // check is made with no branch.
                    var uniqueEstimateName = GetUniqueEstimateName(
                        connectionInfoMetadataPair.Item2.EstimateName,
                        exportedEstimatesService,
                        branch);

                    // Item1 was built as an EstimateConnectionInfo in GetEstimateDataForImport.
                    // Its Name is changed in place, so the result below carries the final unique
                    // name.
                    var connectionInfo = (EstimateConnectionInfo)connectionInfoMetadataPair.Item1;
                    connectionInfo.Name = uniqueEstimateName;

                    // The original content name is saved before the metadata is overwritten, so
                    // the result still reports the name found in the caller's stream.
                    var originalContentItemName = connectionInfoMetadataPair.Item2.ContentItemName;

                    var originalMetadata = contentMap[connectionInfoMetadataPair.Item2.ContentItemName];
                    // When a temporary stream was built, its content items have different names
                    // than in the caller's stream. Rewriting the metadata from contentMap lets
                    // ImportHelper find the item in importStreamInfo.Item1. Without an upgrade the
                    // map returns the same values.
                    connectionInfoMetadataPair.Item2.ContentItemName = originalMetadata.ContentItemName;
                    connectionInfoMetadataPair.Item2.BranchNames = originalMetadata.BranchNames;

                    // The load uses the destination instance's command timeout, the branch ID
                    // (Guid.Empty when no branch) and the current schema version. It rewrites
                    // company and person IDs in each loaded data set through the merged-ID maps,
                    // and observes the caller's cancellation token.
                    ImportHelper.Import(importStreamInfo.Item1, connectionInfoMetadataPair.Item2, connectionInfo,
                        estimateDBConnectionInfo.InstanceConnectionInfo.CommandTimeoutSeconds,
                        branch == null ? Guid.Empty : branch.Id, SqlDBEstimatingEnvironment.CurrentEstimateDBSchemaVersion,
                        dataSet =>
                        {
                            SqlAddressBookDuplicateCompanyAndPersonHelper.UpdateCompanyAndPersonIdsInEstimate(dataSet,
                                mergedCompanyIds, mergedPersonIds, RtfHelper.Concatenate);
                        }, info.CancellationToken);

                    // The branch names recorded come from the metadata after the rewrite above,
                    // serialized into a new collection.
                    var importedEstimateInfo = new ImportedEstimateInfo(
                        new ExportedEstimateMetadata(
                            originalContentItemName,
                            uniqueEstimateName,
                            new Collection<string>(connectionInfoMetadataPair.Item2.SerializeBranchNames)),
                        connectionInfo,
                        branch);
                    importedEstimateInfoCollection.Add(importedEstimateInfo);
                    // Auto-add the imported estimate to all external reporting configurations (if any are configured)
                    if (!info.SkipAutoAddToExternalReportConfigurations)
                    {
                        // Every external reporting configuration gets an entry for the new
                        // estimate. The configurations are written back after each estimate rather
                        // than once at the end.
                        foreach (var rprConfig in externalRprEstimateDBConfigurations)
                        {
                            rprConfig.Estimates.Add(new ExternalReportDBEstimateEntity
                            {
                                EstimateConnectionInfo = importedEstimateInfo.ConnectionInfo
                            });
                        }

                        exportedEstimatesService.WriteEntities(externalRprEstimateDBConfigurations);
                    }

                    // The end-of-step report carries the imported estimate, so a listener can see
                    // each result as soon as it exists.
                    ReportProgressCheckForCancel(
                        info,
                        false,
                        ImportEstimatesOperation.WriteEstimateDataToDestinationDB,
                        index,
                        importedEstimateInfo);
                }

                return importedEstimateInfoCollection;
            }
        }

        private static Tuple<Stream, bool> CreateImportEstimateStream(ImportEstimatesInfo info,
            DBVersion tempEstimateDBVersion, IList<Tuple<ConnectionInfo, ImportExportItemMetadata>> toImport,
            out IDictionary<string, OriginalMetadata> contentMap)
        {
            // A null version means the stream is already at the current schema. The caller's
            // stream is used as is (flag false, so it is never disposed here), and each content
            // name maps to its own metadata.
            if (tempEstimateDBVersion == null)
            {
                contentMap = toImport.ToDictionary(i => i.Item2.ContentItemName, i => new OriginalMetadata(i.Item2));
                return Tuple.Create(info.Stream, false);
            }

            // The timeout is changed on a deep copy, so the caller's instance connection info
            // keeps its own setting.
            var instanceConnectionInfo = info.EstimateDBConnectionInfo.InstanceConnectionInfo.DeepCopy();
            instanceConnectionInfo.CommandTimeoutSeconds = 0;

            const bool isTempDB = true;
            // Creates the temporary DB, loads every item into it at the stream's schema version,
            // upgrades it and returns its connection info; it deletes the DB itself if that fails.
            var tempEstimateDBInfo = ImportEstimatesIntoTempDB(info, instanceConnectionInfo,
                                                                tempEstimateDBVersion, toImport);

            // Tracks whether the temporary DB is already gone, so the catch block below does not
            // delete it a second time.
            bool isTempDBDeleted = false;
            MemoryStream temp = null;
            try
            {
                var exportToTempDBService = new EstimateDBService(tempEstimateDBInfo);
                var tempDBExportedEstimateInfos = exportToTempDBService.ReadEstimatesInfo();
                var exportedEstimateMap =
                    tempDBExportedEstimateInfos.ToDictionarySetCapacity(e => e.Branch?.Name);

                // Connections are collected in toImport order, so the re-exported items come out
                // in that order too.
                var connectionInfos = toImport.Select(i => (ConnectionInfo)exportedEstimateMap[i.Item2.ContentItemName].ConnectionInfo).ToList();

                temp = new MemoryStream();
                // The callback runs as each estimate starts serializing and reports the previous
                // estimate's end and the current one's start. The last estimate's end is reported
                // after the export: with 3 estimates the callback starts 0, then ends 0 and starts
                // 1, then ends 1 and starts 2, and the following call ends 2.
                ExportHelper.Export(string.Empty, connectionInfos, temp, 
                    i =>
                    {
                        OnSerializingToStream(info, i);
                    });
                ReportProgressCheckForCancel(info, false, ImportEstimatesOperation.ExportEstimateDataFromTemporaryDB,
                    connectionInfos.Count - 1);

                ReportProgressCheckForCancel(info, true, ImportEstimatesOperation.DeleteTemporaryDB);
                // The temporary DB is no longer needed once its data is in the memory stream.
                DeleteDBNoThrow(tempEstimateDBInfo.InstanceConnectionInfo, tempEstimateDBInfo.Name);
                isTempDBDeleted = true;
                ReportProgressCheckForCancel(info, false, ImportEstimatesOperation.DeleteTemporaryDB);

                // The stream is rewound so its metadata header can be read from the start.
                temp.Position = 0;
                var metadataItems = ImportHelper.ReadMetadata(temp).Items;
                // The re-exported stream must hold exactly one item per requested estimate;
                // otherwise the index pairing below would be wrong.
                if (metadataItems.Count != toImport.Count)
                {
                    throw new ImportException(string.Format(CultureInfo.CurrentCulture,
                        Strings.ImportDataTempEstimateDBModified, toImport.Count, metadataItems.Count));
                }

                contentMap = new Dictionary<string, OriginalMetadata>(toImport.Count);
                // Pairs by position, relying on the export preserving toImport order. Each
                // original content name is mapped to the name and branch names the item has in the
                // new stream.
                for (int i = 0; i < metadataItems.Count; i++)
                {
                    var key = toImport[i].Item2.ContentItemName;
                    contentMap[key] = new OriginalMetadata(metadataItems[i]);
                }

                // Rewound again so the import loop reads the memory stream from its start.
                temp.Position = 0;
                return new Tuple<Stream, bool>(temp, isTempDB);
            }
            catch
            {
                // On failure the memory stream is released and the temporary DB is deleted if the
                // export step had not already done so.
                temp?.Dispose();
                if (!isTempDBDeleted)
                {
                    DeleteDBNoThrow(tempEstimateDBInfo.InstanceConnectionInfo, tempEstimateDBInfo.Name);
                }
                throw;
            }
        }

        private static void OnSerializingToStream(ImportEstimatesInfo info, int estimateIndex)
        {
            if (estimateIndex > 0)
            {
                ReportProgressCheckForCancel(info, false, ImportEstimatesOperation.ExportEstimateDataFromTemporaryDB, estimateIndex - 1);
            }
            ReportProgressCheckForCancel(info, true, ImportEstimatesOperation.ExportEstimateDataFromTemporaryDB, estimateIndex);
        }
        
        private static EstimateDBConnectionInfo ImportEstimatesIntoTempDB(ImportEstimatesInfo info, 
                                                                          InstanceConnectionInfo instanceConnectionInfo,
                                                                          DBVersion estimateDBVersion,
                                                                          IList<Tuple<ConnectionInfo, ImportExportItemMetadata>> toImport)
        {
            ReportProgressCheckForCancel(info, true, ImportEstimatesOperation.CreateTemporaryDB);
            // The temporary DB is created at the stream's older schema version, so the exported
            // data loads unchanged before being upgraded.
            var name = SqlDBCreator.CreateTempImportEstimateDB(instanceConnectionInfo, estimateDBVersion);

            try
            {
                ReportProgressCheckForCancel(info, false, ImportEstimatesOperation.CreateTemporaryDB);

                // Maps each estimate's identity in the temporary DB to the branch created for it.
                var branchMap = new Dictionary<int, Guid>(toImport.Count);
                var tempEstimateDBConnectionInfo = new EstimateDBConnectionInfo(instanceConnectionInfo, name);

                for (int index = 0; index < toImport.Count; index++)
                {
                    ReportProgressCheckForCancel(
                        info,
                        true,
                        ImportEstimatesOperation.WriteEstimateDataToTemporaryDB,
                        index);

                    var connectionInfoMetadataPair = toImport[index];

                    // A deep copy is modified here, so toImport keeps its destination connection
                    // info for the later import into the real DB.
                    var connectionInfo = (EstimateConnectionInfo)connectionInfoMetadataPair.Item1.DeepCopy();
                    var dbConnectionInfo = connectionInfo.DBConnectionInfo;

                    // Each estimate gets its own new branch, whose name lets
                    // CreateImportEstimateStream find the estimate again after the upgrade.
                    var branchId = Guid.NewGuid();

                    using (SqlConnection cnn = tempEstimateDBConnectionInfo.CreateOpenConnection())
                    using (SqlCommand cmd = tempEstimateDBConnectionInfo.CreateCommand(cnn))
                    {
                        // Inserts the branch row directly: the item's ContentItemName as the name,
                        // the estimate branch type and a new global row identifier.
                        cmd.CommandText = @"
INSERT INTO [Security].[Branch]
(
    [ID],
    [Name],
    [BranchType],
    [GlobalRowIdentifier]
)
VALUES
(
    @ID,
    @Name,
    @BranchType,
    @GlobalRowIdentifier
);";
                        cmd.Parameters.AddWithValue("@ID", branchId);
                        cmd.Parameters.AddWithValue("@Name", connectionInfoMetadataPair.Item2.ContentItemName);
                        cmd.Parameters.AddWithValue("@BranchType", (int)DorriVia.Catalog.CatalogBranchType.Estimate);
                        cmd.Parameters.AddWithValue("@GlobalRowIdentifier", Guid.NewGuid());

                        cmd.ExecuteNonQuery();
                    }

                    // Points the copied connection at the temporary database and the copied
                    // instance.
                    dbConnectionInfo.Name = name;
                    dbConnectionInfo.InstanceConnectionInfo.Name = instanceConnectionInfo.Name;

                    // Loads the item at its own schema version into the new branch, with no data
                    // set callback.
                    ImportHelper.Import(info.Stream, connectionInfoMetadataPair.Item2, connectionInfo, 0, branchId,
                        connectionInfoMetadataPair.Item2.DataSchemaVersion, null, info.CancellationToken);

                    // Identity is read after the import; a duplicate identity would make Add
                    // throw.
                    branchMap.Add(connectionInfo.Identity, branchId);

                    ReportProgressCheckForCancel(
                        info,
                        false,
                        ImportEstimatesOperation.WriteEstimateDataToTemporaryDB,
                        index);
                }

                ReportProgressCheckForCancel(info, true, ImportEstimatesOperation.UpgradeTemporaryDB);

                // Brings the temporary DB, with all items loaded, up to the current estimate
                // schema.
                SqlDBUpgrader.Upgrade(tempEstimateDBConnectionInfo.InstanceConnectionInfo, tempEstimateDBConnectionInfo.Name);

                // Runs after the upgrade, so the estimate-to-branch links are checked against the
                // upgraded schema.
                EnsureEstimateInBranches(tempEstimateDBConnectionInfo, branchMap);

                ReportProgressCheckForCancel(info, false, ImportEstimatesOperation.UpgradeTemporaryDB);

                return tempEstimateDBConnectionInfo;
            }
            catch
            {
                // Any failure after the DB was created deletes it before rethrowing.
                DeleteDBNoThrow(instanceConnectionInfo, name);
                throw;
            }
        }

        /// <summary>
        /// Writes the estimate-to-branch link for every mapped estimate, unless the first estimate
        /// already reports a branch. That one estimate decides for all of them.
        /// </summary>
        private static void EnsureEstimateInBranches(EstimateDBConnectionInfo estimateDBConnectionInfo, IDictionary<int, Guid> mapping)
        {
            if (mapping.Count == 0)
            {
                return;
            }

            var service = new EstimateDBService(estimateDBConnectionInfo);
            var estimateInfo = service.ReadEstimateInfoInternal(mapping.Keys.First());
            if (estimateInfo.Branch != null)
            {
                return;
            }

            foreach (var kvp in mapping)
            {
                var estimateService = new EstimateService(new EstimateConnectionInfo(estimateDBConnectionInfo) { Identity = kvp.Key });
                // The branch entity carries only the ID and is marked Unchanged, so the branch row
                // itself is not rewritten, only the estimate's link to it.
                var branchEntity = new BranchEntity(new Data.EntityValues.BranchValues { ID = kvp.Value }, Data.EntityState.Unchanged);
                estimateService.WriteEstimateBranch(branchEntity);
            }
        }

        /// <summary>
        /// Deletes a database and swallows every exception. Cleanup paths call it from catch
        /// blocks, where a second error would otherwise hide the first.
        /// </summary>
        private static void DeleteDBNoThrow(InstanceConnectionInfo connectionInfo, string databaseName)
        {
            try
            {
                var instanceDBService = new DBService(connectionInfo);
                instanceDBService.DeleteDB(databaseName, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Throws an ImportException when the exported schema is newer than the current one. Equal
        /// or older versions pass.
        /// </summary>
        private static void RaiseExceptionIfVersionTooLarge(DBVersion desiredVersion, DBVersion maximmAllowedVersion)
        {
            if (desiredVersion > maximmAllowedVersion)
            {
                throw new ImportException(string.Format(CultureInfo.CurrentCulture,
                    Strings.ImportDataNewSchemaVersionErrorMsg, desiredVersion, maximmAllowedVersion));
            }
        }

        private static void GetEstimateDataForImport(ImportEstimatesInfo info,
            out DBVersion estimateDBVersion, out IList<Tuple<ConnectionInfo, ImportExportItemMetadata>> items)
        {
            // These defaults are what the caller gets when the export has no items: no upgrade and
            // nothing to import.
            estimateDBVersion = null;
            items = new List<Tuple<ConnectionInfo, ImportExportItemMetadata>>();

            ReportProgressCheckForCancel(info, true, ImportEstimatesOperation.ReadMetadata);
            var metadata = ImportHelper.ReadMetadata(info.Stream);
            ReportProgressCheckForCancel(info, false, ImportEstimatesOperation.ReadMetadata);

            var itemMetadata = metadata.Items.FirstOrDefault();
            if (itemMetadata == null)
            {
                return;
            }

            // The first item's schema version is taken as the version of the whole stream.
            RaiseExceptionIfVersionTooLarge(itemMetadata.DataSchemaVersion, SqlDBEstimatingEnvironment.CurrentEstimateDBSchemaVersion);

            var importStreamRequiresUpgrade = (SqlDBEstimatingEnvironment.CurrentEstimateDBSchemaVersion >
                                               itemMetadata.DataSchemaVersion);
            // NOTE: must be set to null, otherwise the import will attempt to upgrade the temporary estimate DB.
            estimateDBVersion = importStreamRequiresUpgrade ? itemMetadata.DataSchemaVersion : null;

            // Exported items are keyed by content item name, with duplicate names ignored.
            var exportedEstimateMap = metadata.Items.ToDictionarySetCapacityIgnoreDuplicates(e => e.ContentItemName);
            var requestedEstimates = info.Estimates.Where(e => e != null).ToList();
            // Requesting no estimates means importing every item in the export.
            if (requestedEstimates.Count == 0)
            {
                requestedEstimates.AddRange(metadata.Items.Select(i => new ExportedEstimateMetadata(i)));
            }

            foreach (var importedEstimate in requestedEstimates)
            {
                ImportExportItemMetadata importExportItemMetadata;
                // A requested estimate is matched by its Id's string form against the content item
                // name. An ID missing from the export fails the whole import before anything is
                // written.
                if (!exportedEstimateMap.TryGetValue(importedEstimate.Id.ToString(), out importExportItemMetadata))
                {
                    throw new ImportException(string.Format(CultureInfo.CurrentCulture,
                        Strings.UnknownImportEstimateErrorMsg, importedEstimate.Id));
                }

                // Each destination connection targets the caller's estimate DB under the requested
                // name. The name may later be changed in ImportEstimates to keep it unique.
                var connectionInfo = new EstimateConnectionInfo(info.EstimateDBConnectionInfo)
                {
                    Name = importedEstimate.Name,
                };

                items.Add(new Tuple<ConnectionInfo, ImportExportItemMetadata>(connectionInfo, importExportItemMetadata));
            }
        }

        /// <summary>
        /// Without security installed anyone may create branches. Otherwise the current user needs
        /// some role linked to a feature with IsEditSharedCatalog set.
        /// </summary>
        private static bool ReadCanCreateBranches(EstimateDBConnectionInfo connectionInfo)
        {
            var securityService = new SecurityService(connectionInfo);
            if (!securityService.ReadIsSecurityInstalled())
            {
                return true;
            }

            var currentUser = securityService.ReadCurrentUser();
            var roleSet = securityService.ReadRoleUserRelations().Where(ru => ru.User.Equals(currentUser))
                .Select(ru => ru.Role.Id).ToHashSet();
            return securityService.ReadRoleFeatureRelations().Any(rf => rf.Feature.IsEditSharedCatalog
                && roleSet.Contains(rf.Role.Id));
        }

        /// <summary>
        /// Returns null for an empty branch path, or when no existing branch matches and creation
        /// is not allowed. An existing matching branch is preferred over creating one when matching
        /// is enabled.
        /// </summary>
        private static BranchEntity CreateBranchIfNeededAndPossible(EstimateDBConnectionInfo connectionInfo,
            bool createBranchesIfNeeded, bool matchExistingBranches, ICollection<string> branchNames)
        {
            if (branchNames.Count == 0)
            {
                return null;
            }

            var service = new BranchService(connectionInfo);

            if (matchExistingBranches)
            {
                var existingBranch = service.ReadBranch(branchNames);
                if (existingBranch != null)
                {
                    return existingBranch;
                }
            }

            if (createBranchesIfNeeded)
            {
                return service.WriteOrReadBranches(branchNames);
            }

            return null;
        }

        /// <summary>
        /// Returns the candidate if it is free in the branch. Otherwise it appends 0, 1, 2, ... and
        /// truncates the base so the result stays within 100 characters. For example "Bid" taken
        /// gives "Bid0", and if that is also taken "Bid1". A 100-character name keeps 99 characters
        /// plus "0".
        /// </summary>
        private static string GetUniqueEstimateName(string candidateName, EstimateDBService service, BranchEntity branch)
        {
            const int maxEstimateNameLength = 100;
            if (!service.EstimateExists(candidateName, branch))
            {
                return candidateName;
            }

            int suffix = 0;
            while (true)
            {
                var sufixString = suffix.ToString(CultureInfo.InvariantCulture);
                var appendBaseName = new string(candidateName.Take(maxEstimateNameLength - sufixString.Length).ToArray());
                var uniqueName = appendBaseName + sufixString;
                if (!service.EstimateExists(uniqueName, branch))
                {
                    return uniqueName;
                }
                suffix++;
            }
        }

        /// <summary>
        /// Overload for steps not tied to one estimate; it reports index -1.
        /// </summary>
        private static void ReportProgressCheckForCancel(ImportEstimatesInfo info, bool isOperationStart, ImportEstimatesOperation operation)
        {
            ReportProgressCheckForCancel(info, isOperationStart, operation, -1, null);
        }

        private static void ReportProgressCheckForCancel(ImportEstimatesInfo info, bool isOperationStart, ImportEstimatesOperation operation, int estimateIndex, ImportedEstimateInfo importedEstimateInfo = null)
        {
            // Checks for cancellation before reporting, so every progress point is also a point
            // where the import can be stopped with an OperationCanceledException.
            info.CancellationToken.ThrowIfCancellationRequested();

            var state = new ImportEstimatesState
            {
                IsOperationStart = isOperationStart,
                IsOperationEnd = !isOperationStart,
                Operation = operation,
                EstimateIndex = estimateIndex,
                ImportedEstimateInfo = importedEstimateInfo
            };

            // Progress reporting is optional; with no Progress set only the cancellation check has
            // an effect.
            info.Progress?.Report(state);
        }
        
        /// <summary>
        /// Returns an empty map when there is no address book; otherwise it runs the supplied
        /// reader on a connection that is disposed afterwards.
        /// </summary>
        private static IDictionary<Guid, Guid> ReadDeletedIdMap(AddressBookDBConnectionInfo addressBookDBConnectionInfo,
            Func<SqlConnection, IDictionary<Guid, Guid>> readDeletedObjectIdMapFunc)
        {
            if (addressBookDBConnectionInfo == null)
            {
                return new Dictionary<Guid, Guid>();
            }

            using (var connection = addressBookDBConnectionInfo.CreateOpenConnection())
            {
                return readDeletedObjectIdMapFunc(connection);
            }
        }

        /// <summary>
        /// Looks up the address book owned by this estimate DB, matched through the estimate DB's
        /// GUID; an empty GUID means no address book is searched for.
        /// </summary>
        private static AddressBookDBConnectionInfo ReadCurrentAddressBookDBConnectionInfo(EstimateDBConnectionInfo estimateDBConnectionInfo)
        {
            Guid databaseGuid;
            using (var connection = estimateDBConnectionInfo.CreateOpenConnection())
            {
                databaseGuid = connection.GetDatabaseGuid();
            }

            return (databaseGuid == Guid.Empty)
                ? null
                : ReadCurrentUserAddressBookInfo(estimateDBConnectionInfo.InstanceConnectionInfo, databaseGuid);
        }

        /// <summary>
        /// Scans every database on the instance and returns the first supported address book whose
        /// owner GUID equals parentDBId, or null. Catchable errors on one database are ignored so
        /// the scan goes on to the next.
        /// </summary>
        private static AddressBookDBConnectionInfo ReadCurrentUserAddressBookInfo(InstanceConnectionInfo connectionInfo, Guid parentDBId)
        {
            var dbService = new DBService(connectionInfo);
            foreach (var dbName in dbService.ReadDBNames())
            {
                try
                {
                    var dbInfo = dbService.ReadDBInfo(dbName);
                    if (!dbInfo.IsSupported)
                    {
                        continue;
                    }

                    var addressBookConnectionInfo = dbInfo.ConnectionInfo as AddressBookDBConnectionInfo;
                    if (addressBookConnectionInfo == null)
                    {
                        continue;
                    }

                    using (SqlConnection cnn = addressBookConnectionInfo.CreateOpenConnection())
                    {
                        if (cnn.GetDatabaseOwner() == parentDBId)
                        {
                            return addressBookConnectionInfo;
                        }
                    }
                }
                catch (Exception ex) when (Sage.ExceptionHelper.IsCatchableExceptionType(ex))
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps the content item name and branch names an item has in the stream used for the
        /// final import. The BranchNames list reference is stored, not copied.
        /// </summary>
        internal sealed class OriginalMetadata
        {
            internal OriginalMetadata(ImportExportItemMetadata metadata)
            {
                ContentItemName = metadata.ContentItemName;
                BranchNames = metadata.BranchNames;
            }

            internal string ContentItemName { get; set; }
            internal IList<string> BranchNames { get; set; }
        }
    }
}
