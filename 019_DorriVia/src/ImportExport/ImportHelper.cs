/*
 * Imports one item of an export stream into a destination database. Import builds an empty typed
 * schema for the destination kind and version and deserializes the stream into a second DataSet
 * whose tables carry chunk names such as "Item 0" and "Item 1". It then stamps new row
 * identifiers, marks the imported _BuildInfo row invalid, groups the chunk tables under their
 * schema table names and passes them to DataTableUploader. Estimate destinations first get a
 * freshly inserted, locked Estimate row whose identity replaces EstimateId everywhere, and that
 * estimate is deleted again if a later step throws. After upload, the new _BuildInfo row is marked
 * valid again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DorriVia.Data;
using DorriVia.Data.SqlClient;
using DorriVia.JobCost;
using DorriVia.Resources;
using DorriVia.TypedDataSets;
using SqlDataTypeHelper = Sage.Database.SqlClient.SqlDataTypeHelper;
using SqlCommandHandler = Sage.Database.SqlClient.SqlCommandHandler;

namespace DorriVia.ImportExport
{
    internal static class ImportHelper
    {
        /// <summary>
        /// Passes the item's own DataSchemaVersion as the destination version, with no pre-upload
        /// callback and no cancellation; a null sourceItem still fails on the sourceItem argument
        /// check in the full overload, because source is checked first.
        /// </summary>
        internal static void Import(Stream source,
            ImportExportItemMetadata sourceItem,
            ConnectionInfo destinationConnectionInfo,
            int uploadTimeout,
            Guid branchId)
        {
            Import(source, sourceItem, destinationConnectionInfo, uploadTimeout,
                branchId, sourceItem?.DataSchemaVersion, null, CancellationToken.None);
        }

        internal static void Import(Stream source,
            ImportExportItemMetadata sourceItem,
            ConnectionInfo destinationConnectionInfo,
            int uploadTimeout,
            Guid branchId,
            DBVersion destinationVersion,
            Action<DataSet> onBeforeUploadAction,
            CancellationToken cancellationToken)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (sourceItem == null)
                throw new ArgumentNullException("sourceItem");
            if (destinationVersion == null)
                throw new ArgumentNullException("destinationVersion");
            if (destinationConnectionInfo == null)
                throw new ArgumentNullException("destinationConnectionInfo");

            // SchemaCreator picks the typed set from the runtime type of the connection info and
            // throws ArgumentException for an unknown type, so for an EstimateConnectionInfo the
            // schema is an EstimateDB and the cast in the estimate branch holds.
            using (DataSet schema = SchemaCreator.CreateSchema(destinationConnectionInfo, destinationVersion))
            {
                using (DataSet dataSet = new DataSet())
                {
                    // ALWAYS EXPLICITLY SET THESE PROPERTIES. The DataSet properties will get overridden when merging
                    // this sample into the DataSet.
                    schema.Locale = CultureInfo.InvariantCulture;
                    schema.CaseSensitive = true;
                    dataSet.Locale = CultureInfo.InvariantCulture;
                    dataSet.CaseSensitive = true;

                    cancellationToken.ThrowIfCancellationRequested();

                    // Fills dataSet with the chunk-named tables that every later helper looks up
                    // by name.
                    ImportExportSerializer.DeserializeDataSet(source, sourceItem, dataSet);

                    // The delegate runs once per row, so each row in each table gets its own
                    // sequential comb GUID; tables lacking the column have it added first.
                    SetColumnValue(dataSet, "GlobalRowIdentifier", typeof(Guid),
                        delegate
                        {
                            return SqlDataTypeHelper.NewSequentialCombGuid();
                        });
                    // The flag is written before any upload, so a destination left by a failed or
                    // cancelled upload keeps its _BuildInfo row marked invalid; only
                    // SetBuildInfoValid, after Upload returns, clears it.
                    SetDatabaseValidityFlagsInvalid(dataSet);

                    cancellationToken.ThrowIfCancellationRequested();

                    // The callback sees the rows after identifiers and flags are set but before
                    // grouping, so it can still change which chunk tables are found by
                    // GetDataTables.
                    if (onBeforeUploadAction != null)
                        onBeforeUploadAction(dataSet);

                    // Keys are schema table names and values are their chunk tables in chunk
                    // order; tables whose names are not in the schema are left out and never
                    // uploaded.
                    IDictionary<string, IList<DataTable>> tables = GetDataTables(dataSet, schema);
                    EstimateConnectionInfo estimateDestinationConnectionInfo =
                        destinationConnectionInfo as EstimateConnectionInfo;
                    if (estimateDestinationConnectionInfo != null)
                    {
                        ImportEstimate(estimateDestinationConnectionInfo, (EstimateDB)schema, dataSet, tables,
                            uploadTimeout, branchId, destinationVersion, cancellationToken);
                    }
                    else
                    {
                        ImportNonEstimate(destinationConnectionInfo, schema, tables, uploadTimeout,
                            destinationVersion, cancellationToken);
                    }
                }
            }
        }

        internal static ImportExportMetadata ReadMetadata(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            return ImportExportSerializer.DeserializeMetadata(stream);
        }

        /// <summary>
        /// With no estimate row to attach to, Upload is given 0 as the estimate identity; it
        /// returns, per table name, a map from exported ids to newly assigned ids, which
        /// SetBuildInfoValid uses to find the new _BuildInfo row.
        /// </summary>
        private static void ImportNonEstimate(ConnectionInfo destinationConnectionInfo,
            DataSet schema,
            IDictionary<string, IList<DataTable>> tables,
            int uploadTimeout,
            DBVersion destinationVersion,
            CancellationToken cancellationToken)
        {
            using (SqlServiceStrategyFactory serviceStrategyFactory =
                (SqlServiceStrategyFactory)destinationConnectionInfo.CreateServiceStrategyFactory())
            {
                IDictionary<string, IDictionary<long, long>> oldToNewIdMappings =
                    DataTableUploader.Upload(serviceStrategyFactory.GetOrCreateOpenConnection(destinationConnectionInfo),
                        tables, 0, uploadTimeout, schema, destinationVersion, cancellationToken);
                SetBuildInfoValid(serviceStrategyFactory, destinationConnectionInfo, destinationVersion,
                    oldToNewIdMappings);
            }
        }

        private static void ImportEstimate(EstimateConnectionInfo destinationConnectionInfo, EstimateDB schema, DataSet dataSet,
            IDictionary<string, IList<DataTable>> tables, int uploadTimeout, Guid branchId, DBVersion destinationVersion,
            CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Need to get the NextItemSequenceNumber, remove the Estimate table, and create a new one.
            // Also need to set a new EstimateId and pass it to the uploader if this is EstimateDB.
            // This is necessary for Secured estimates so that a connection without the estimateId set and with
            // Secured set to true will successfully read _BuildInfo before the estimateId is set in the new estimate.

            int nextItemSequenceNumber = GetNextItemSequenceNumber(dataSet);
            cancellationToken.ThrowIfCancellationRequested();
            // The sequence number has to be read before this removal, since it comes from the
            // "Estimate 0" table; the destination row is created by CreateEstimateTableRow
            // instead.
            RemoveEstimateTable(dataSet);

            using (SqlServiceStrategyFactory serviceStrategyFactory = 
                (SqlServiceStrategyFactory)destinationConnectionInfo.CreateServiceStrategyFactory())
            {
                cancellationToken.ThrowIfCancellationRequested();
                System.Data.SqlClient.SqlConnection dbConnection = serviceStrategyFactory.GetOrCreateOpenConnection(destinationConnectionInfo);
                cancellationToken.ThrowIfCancellationRequested();
                // This insert sits outside the try, so if it fails there is no new estimate to
                // delete; from here on every failure deletes it.
                int estimateIdentity = CreateEstimateTableRow(dbConnection, destinationConnectionInfo.Name,
                    nextItemSequenceNumber, branchId, destinationVersion);

                try
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // The new GUID goes into the GlobalDataSourceId of the first _BuildInfo row
                    // and later becomes the caller's estimate Id.
                    Guid newEstimateId = SetNewEstimateId(dataSet);
                    // A separate connection info carrying the new identity is used for the
                    // build-info update and the estimate service, so the caller's object stays
                    // unchanged unless the whole import succeeds.
                    EstimateConnectionInfo modifiedConnectionInfo =
                        new EstimateConnectionInfo(destinationConnectionInfo.DBConnectionInfo)
                        {
                            Identity = estimateIdentity
                        };

                    // Every remaining table gets the same new identity in EstimateId, with the
                    // column added where absent.
                    SetColumnValue(dataSet, "EstimateId", typeof(int),
                        delegate { return estimateIdentity; });

                    cancellationToken.ThrowIfCancellationRequested();
                    // Resets the job cost AlreadyExported flag in the imported general settings
                    // before they are uploaded.
                    ClearJobCostExportInfo(tables);
                    IDictionary<string, IDictionary<long, long>> oldToNewIdMappings =
                        DataTableUploader.Upload(dbConnection, tables, estimateIdentity, uploadTimeout, schema,
                            destinationVersion, cancellationToken);
                    cancellationToken.ThrowIfCancellationRequested();

                    SetBuildInfoValid(serviceStrategyFactory, modifiedConnectionInfo, destinationVersion,
                        oldToNewIdMappings);

                    EntityReadOptions entityReadOptions = new EntityReadOptions();
                    EntityReadCacheSet sharedCacheSet = new EntityReadCacheSet(modifiedConnectionInfo, entityReadOptions);
                    IEstimateServiceStrategy estimateServiceStrategy =
                        serviceStrategyFactory.CreateEstimateServiceStrategy(modifiedConnectionInfo,
                            entityReadOptions, sharedCacheSet);
                    cancellationToken.ThrowIfCancellationRequested();
                    // The row was inserted in the Locked state, so it is unlocked only after
                    // upload and validation have finished.
                    estimateServiceStrategy.UnlockEstimate(true, true);
                    
                    // Written last, so the caller's connection info points at the new estimate
                    // only after every previous step succeeded.
                    destinationConnectionInfo.Id = newEstimateId;
                    destinationConnectionInfo.Identity = estimateIdentity;
                }
                catch
                {
                    // Deletion errors are swallowed inside DeleteEstimateNoThrow, so the rethrow
                    // below always surfaces the original exception.
                    DeleteEstimateNoThrow(destinationConnectionInfo.DBConnectionInfo, estimateIdentity);
                    throw;
                }
            }
        }

        /// <summary>
        /// Best-effort removal of a half-imported estimate; any exception from the delete is
        /// discarded.
        /// </summary>
        private static void DeleteEstimateNoThrow(EstimateDBConnectionInfo connectionInfo, int estimateIdentity)
        {
            // Attempt to delete estimate.
            try
            {
                EstimateDBService dbService = new EstimateDBService(connectionInfo);
                dbService.DeleteEstimateInternal(estimateIdentity, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Takes the first new id in the "_BuildInfo" mapping, so a mapping such as {5 → 12}
        /// updates row 12; a missing mapping, an empty one (FirstOrDefault gives 0) or a
        /// non-positive id leaves the flags untouched.
        /// </summary>
        private static void SetBuildInfoValid(SqlServiceStrategyFactory serviceStrategyFactory, ConnectionInfo connectionInfo,
            DBVersion destinationVersion, IDictionary<string, IDictionary<long, long>> oldToNewIdMappings)
        {
            IDictionary<long, long> buildInfoIdMapping;
            if (!oldToNewIdMappings.TryGetValue("_BuildInfo", out buildInfoIdMapping))
                return;
            int id = (int)buildInfoIdMapping.Values.FirstOrDefault();
            if (id <= 0)
                return;

            EstimateConnectionInfo estimateConnectionInfo = connectionInfo as EstimateConnectionInfo;
            // Estimate destinations with a major version above 24 go through the
            // est__BuildInfo_Update procedure; older estimates and all non-estimate destinations
            // update the table directly.
            if (estimateConnectionInfo != null && destinationVersion.Major > 24)
            {
                SetNewEstimateBuildInfoValid(serviceStrategyFactory, estimateConnectionInfo, id);
            }
            else
            {
                System.Data.SqlClient.SqlConnection dbConnection = serviceStrategyFactory.GetOrCreateOpenConnection(connectionInfo);

                if (estimateConnectionInfo != null)
                {
                    // The estimateId has been set at this point, so query the secured version of _BuildInfo.
                    using (var command = estimateConnectionInfo.CreateCommand(dbConnection))
                    {
                        // Uses [dbo].[_BuildInfo] when that object exists and
                        // [Secured].[_BuildInfo] otherwise, in both cases limited to the new
                        // estimate's identity and the new row id.
                        command.CommandText = @"
IF (OBJECT_ID(N'[dbo].[_BuildInfo]') IS NOT NULL)
BEGIN
    UPDATE [dbo].[_BuildInfo] SET
        [Invalid] = 0,
        [ReasonInvalid] = 0
    WHERE
        [EstimateId] = @EstimateId AND
        [Id] = @Id;
END
ELSE
BEGIN
    UPDATE [Secured].[_BuildInfo] SET
        [Invalid] = 0,
        [ReasonInvalid] = 0
    WHERE
        [EstimateId] = @EstimateId AND
        [Id] = @Id;
END";
                        command.Parameters.AddWithValue("@EstimateId", estimateConnectionInfo.Identity);
                        command.Parameters.AddWithValue("@Id", id);
                        command.ExecuteNonQuery();
                    }
                }
                else
                {
                    // Non-estimate databases are matched on Id alone.
                    using (var command = connectionInfo.CreateCommand(dbConnection))
                    {
                        command.CommandText = @"
UPDATE [dbo].[_BuildInfo] SET
    [Invalid] = 0,
    [ReasonInvalid] = 0
WHERE
    [Id] = @Id;";
                        command.Parameters.AddWithValue("@Id", id);
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the current row values into SQL variables and passes them back unchanged to
        /// est__BuildInfo_Update in the same batch, so only Invalid and ReasonInvalid change, both
        /// to 0.
        /// </summary>
        private static void SetNewEstimateBuildInfoValid(SqlServiceStrategyFactory serviceStrategyFactory,
            EstimateConnectionInfo connectionInfo, int id)
        {
            System.Data.SqlClient.SqlConnection dbConnection = serviceStrategyFactory.GetOrCreateOpenConnection(connectionInfo);
            using (var command = connectionInfo.CreateCommand(dbConnection))
            {
                // Do this way rather than passing dates so that locale of dates is not dependent on the app language.
                command.CommandText = @"
DECLARE @GlobalDataSourceId UNIQUEIDENTIFIER;
DECLARE @BuildDate DATETIME;
DECLARE @FullPathPvMigration NVARCHAR(260);
DECLARE @LastModifiedDate DATETIME;
DECLARE @LastUser NVARCHAR(128);
DECLARE @DatabaseInitialized BIT;
DECLARE @LastOpenedDate DATETIME;
DECLARE @LastOpenedBy SYSNAME;
DECLARE @LastClosedDate DATETIME;
DECLARE @LastClosedBy SYSNAME;
DECLARE @CreatedBy SYSNAME;
SELECT
    @GlobalDataSourceId = [GlobalDataSourceId],
    @BuildDate = [BuildDate],
    @FullPathPvMigration = [FullPathPvMigration],
    @LastModifiedDate = [LastModifiedDate],
    @LastUser = [LastUser],
    @DatabaseInitialized = [DatabaseInitialized],
    @LastOpenedDate = [LastOpenedDate],
    @LastOpenedBy = [LastOpenedBy],
    @LastClosedDate = [LastClosedDate],
    @LastClosedBy = [LastClosedBy],
    @CreatedBy = [CreatedBy]
FROM
    [dbo].[_BuildInfo]
WHERE
    [EstimateId] = @EstimateId AND
    [Id] = @Id;

EXECUTE [dbo].[est__BuildInfo_Update]
    @Id = @Id,
    @GlobalDataSourceId = @GlobalDataSourceId,
    @BuildDate = @BuildDate,
    @FullPathPvMigration = @FullPathPvMigration,
    @LastModifiedDate = @LastModifiedDate,
    @LastUser = @LastUser,
    @DatabaseInitialized = @DatabaseInitialized,
    @Invalid = 0,
    @ReasonInvalid = 0,
    @LastOpenedDate = @LastOpenedDate,
    @LastOpenedBy = @LastOpenedBy,
    @LastClosedDate = @LastClosedDate,
    @LastClosedBy = @LastClosedBy,
    @CreatedBy = @CreatedBy,
    @EstimateId = @EstimateId;";
                command.Parameters.AddWithValue("@EstimateId", connectionInfo.Identity);
                command.Parameters.AddWithValue("@Id", id);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Acts only when there is exactly one _GeneralSettings chunk table, it has at least one
        /// row and it has a JobCostXml column; only the first row is rewritten.
        /// </summary>
        private static void ClearJobCostExportInfo(IDictionary<string, IList<DataTable>> tables)
        {
            IList<DataTable> generalSettingsTables;
            if (!tables.TryGetValue("_GeneralSettings", out generalSettingsTables) ||
                generalSettingsTables.Count != 1)
            {
                return;
            }

            DataTable generalSettingsTable = generalSettingsTables[0];
            if (generalSettingsTable.Rows.Count <= 0)
                return;
            DataColumn jobCostColumn = generalSettingsTable.Columns["JobCostXml"];
            if (jobCostColumn == null)
                return;
            JobCostInfo jobCostInfo = new JobCostInfo();
            // A DBNull cell turns into an empty string here, so a null or empty value is replaced
            // by a freshly constructed JobCostInfo rather than deserialized.
            string jobCostXml = generalSettingsTable.Rows[0][jobCostColumn].ToString();
            if (!string.IsNullOrEmpty(jobCostXml))
            {
                jobCostInfo = JobCostInfo.Deserialize(jobCostXml);
                jobCostInfo.AlreadyExported = false;
            }

            generalSettingsTable.Rows[0][jobCostColumn] = jobCostInfo.Serialize();
        }

        /// <summary>
        /// Returns a new GUID even when "_BuildInfo 0" is absent or empty; in that case nothing in
        /// the DataSet records it.
        /// </summary>
        private static Guid SetNewEstimateId(DataSet dataSet)
        {
            Guid estimateId = Guid.NewGuid();
            string buildInfoTableName = BuildChunkTableName("_BuildInfo", 0);
            DataTable buildInfoTable = dataSet.Tables[buildInfoTableName];
            if (buildInfoTable != null && buildInfoTable.Rows.Count > 0)
            {
                buildInfoTable.Rows[0]["GlobalDataSourceId"] = estimateId;
            }

            return estimateId;
        }

        /// <summary>
        /// Overwrites the column in every row of every table; only the pairing of
        /// SpreadsheetItemOrder with GlobalRowIdentifier is skipped, and an empty table just gains
        /// the column.
        /// </summary>
        private static void SetColumnValue(DataSet dataSet, string columnName, Type columnType, Func<object> columnValueFunc)
        {
            foreach (DataTable dataTable in dataSet.Tables)
            {
                if (dataTable.TableName == "SpreadsheetItemOrder" && columnName == "GlobalRowIdentifier")
                    continue;
                if (!dataTable.Columns.Contains(columnName))
                    dataTable.Columns.Add(columnName, columnType);
                DataColumn column = dataTable.Columns[columnName];
                foreach (DataRow newRow in dataTable.Rows)
                {
                    newRow[column] = columnValueFunc();
                }
            }
        }

        /// <summary>
        /// Returns 1 when "Estimate 0" is missing, has no rows or has no NextItemSequenceNumber
        /// column; otherwise the first row's value converted with invariant culture.
        /// </summary>
        private static int GetNextItemSequenceNumber(DataSet dataSet)
        {
            string tableName = BuildChunkTableName("Estimate", 0);
            DataTable dataTable = dataSet.Tables[tableName];
            if (dataTable == null || dataTable.Rows.Count == 0)
                return 1;
            DataColumn column = dataTable.Columns["NextItemSequenceNumber"];
            if (column != null)
            {
                return Convert.ToInt32(dataTable.Rows[0][column], CultureInfo.InvariantCulture);
            }

            return 1;
        }

        /// <summary>
        /// Removing a table that is not present is a no-op.
        /// </summary>
        private static void RemoveEstimateTable(DataSet dataSet)
        {
            string tableName = BuildChunkTableName("Estimate", 0);
            if (dataSet.Tables.Contains(tableName))
            {
                dataSet.Tables.Remove(tableName);
            }
        }

        /// <summary>
        /// Inserts the destination Estimate row in the Locked state and returns its identity. When
        /// est_Estimate_Insert exists it is called with parameters; otherwise inline SQL inserts
        /// into whichever Estimate table exists. Name is sized to 100 characters and the machine
        /// name to 255.
        /// </summary>
        private static int CreateEstimateTableRow(System.Data.SqlClient.SqlConnection connection,
            string estimateName, int nextItemSequenceNumber, Guid branchId, DBVersion destinationVersion)
        {
            using (System.Data.SqlClient.SqlCommand command = connection.CreateCommand())
            {
                command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter("Name", estimateName,
                    100));
                command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter("LastLockedMachineName",
                    Environment.MachineName, 255));
                command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter("NextItemSequenceNumber",
                    nextItemSequenceNumber));
                if (Database.SqlUtilities.HasStoredProcedure(connection, "dbo", "est_Estimate_Insert"))
                {
                    command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter("LockState", (int)EstimateLockState.Locked));
                    command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter("SessionLockId", Guid.NewGuid()));
                    command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter("HideFromUser", 0));
                    command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter("UtcDateCreated",
                        DateTime.UtcNow));
                    // BranchId is added only when the procedure declares it, since passing an
                    // undeclared parameter to a stored procedure fails.
                    if (Database.SqlUtilities.HasStoredProcedureParameter(connection, "dbo", "est_Estimate_Insert", "BranchId"))
                    {
                        command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateNullableParameter(
                            "BranchId", branchId));
                    }
                    // The range is half-open: the lower version is included, the upper one
                    // excluded, so only destinations between them receive a GlobalRowIdentifier
                    // parameter.
                    if (destinationVersion >= new DBVersion(18, 11, 0, 0.0001) &&
                        destinationVersion < new DBVersion(25, 1, 0, 0.00003)) // First called from 24.11 
                    {
                        command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter(
                            "GlobalRowIdentifier", SqlDataTypeHelper.NewSequentialCombGuid()));
                    }

                    command.CommandText = "[dbo].[est_Estimate_Insert]";
                    command.CommandType = CommandType.StoredProcedure;
                }
                else
                {
                    // The lock state is embedded as an integer literal through interpolation,
                    // while name, machine name and sequence number stay parameters; the last
                    // locker is the upper-cased SQL login and the lock time the server clock.
                    // OUTPUT into a table variable carries the new EstimateId out of whichever
                    // branch ran.
                    command.CommandText = $@"
DECLARE @idOutputTable table (EstimateId INT);
IF (OBJECT_ID(N'[Secured].[Estimate]') IS NOT NULL)
BEGIN
    INSERT INTO [Secured].[Estimate]
    (
        [Name],
        [LockState],
        [LastLockedBy],
        [LastLockedAt],
        [LastLockedMachineName],
        [NextItemSequenceNumber]
    )
    OUTPUT
        INSERTED.[EstimateId]
    INTO
        @idOutputTable
    VALUES
    (
        @Name,
        {(int)EstimateLockState.Locked},
        UPPER(SUSER_SNAME()),
        GETDATE(),
        @LastLockedMachineName,
        @NextItemSequenceNumber
    );
END
ELSE
BEGIN
    INSERT INTO [dbo].[Estimate]
    (
        [Name],
        [LockState],
        [LastLockedBy],
        [LastLockedAt],
        [LastLockedMachineName],
        [NextItemSequenceNumber]
    )
    OUTPUT
        INSERTED.[EstimateId]
    INTO
        @idOutputTable
    VALUES
    (
        @Name,
        {(int)EstimateLockState.Locked},
        UPPER(SUSER_SNAME()),
        GETDATE(),
        @LastLockedMachineName,
        @NextItemSequenceNumber
    );
END

SELECT
    [EstimateId]
FROM
    @idOutputTable;
";
                }

                // Both paths must yield the new EstimateId as the first column of the first row;
                // it is parsed from its string form with invariant culture.
                return int.Parse(SqlCommandHandler.ExecuteScalar(command).ToString(), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Only the first row of "_BuildInfo 0" is flagged, with reason Import.
        /// </summary>
        private static void SetDatabaseValidityFlagsInvalid(DataSet dataSet)
        {
            string tableName = BuildChunkTableName("_BuildInfo", 0);
            DataTable buildInfoTable = dataSet.Tables[tableName];
            if (buildInfoTable != null && buildInfoTable.Rows.Count > 0)
            {
                DataRow chunkRow = buildInfoTable.Rows[0];
                chunkRow["Invalid"] = true;
                chunkRow["ReasonInvalid"] = (int)DataReasonInvalid.Import;
            }
        }

        /// <summary>
        /// For each schema table, probes "Name 0", "Name 1" and so on until a name is missing, so
        /// chunks must be numbered contiguously from 0: with "Item 0", "Item 1" and "Item 3"
        /// present, only the first two are collected. A table with no chunk 0 gets no key at all.
        /// </summary>
        private static IDictionary<string, IList<DataTable>> GetDataTables(DataSet dataSet, DataSet schema)
        {
            Dictionary<string, IList<DataTable>> dictionary = new Dictionary<string, IList<DataTable>>();
            foreach (DataTable templateTable in schema.Tables)
            {
                for (int chunk = 0; ; chunk ++)
                {
                    string baseTableName = templateTable.TableName;
                    string chunkTableName = BuildChunkTableName(baseTableName, chunk);
                    DataTable dataTable = dataSet.Tables[chunkTableName];
                    if (dataTable == null)
                        break;
                    IList<DataTable> dataTables;
                    dictionary.TryGetValue(baseTableName, out dataTables);
                    if (dataTables == null)
                    {
                        dataTables = new List<DataTable>();
                        dictionary.Add(baseTableName, dataTables);
                    }

                    dataTables.Add(dataTable);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// For example, "Item" and chunk 2 give "Item 2"; the number is formatted with invariant
        /// culture.
        /// </summary>
        private static string BuildChunkTableName(string tableName, int chunk)
        {
            return tableName + " " + chunk.ToString(CultureInfo.InvariantCulture);
        }
    }
}
