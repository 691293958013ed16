/*
 * Copies database contents to and from a serialized stream, paging through each table in chunks.
 * Export chooses a typed schema for the connection and reads each table from SQL Server. It takes
 * up to 999 rows per pass, ordered by the identity column, into data tables named "<table>
 * <chunk>", and fills the data set the serializer supplies. Import deserializes such a data set,
 * gives every row a new GlobalRowIdentifier, flags the first _BuildInfo row invalid, groups the
 * chunk tables by schema table and uploads them. For estimates it first inserts a fresh Estimate
 * row and rewrites EstimateId in every table. Afterwards the uploaded build info row is set valid
 * and an estimate is unlocked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using Sage.Database.SqlClient;
using DorriVia.Data.EntityValues;
using DorriVia.Data.SqlClient;
using DorriVia.Database.SqlClient;
using DorriVia.TypedDataSets;

namespace DorriVia.Data
{
	internal static class ImportExportHelper
	{
		private const string TrustedSqlSuppressionJustification = "None of the parts of the SQL string are from untrusted sources.";

		/// <summary>
		/// The serializer invokes the callback with an open connection, the connection info and the
		/// data set to fill. Each call builds a throwaway typed schema that decides which tables
		/// are read. The description is passed on unchecked.
		/// </summary>
		internal static void Export(string description, ICollection<ConnectionInfo> connectionsInfo, Stream destination)
		{
			if (connectionsInfo == null)
			{
				throw new ArgumentNullException("connectionsInfo");
			}

			if (destination == null)
			{
				throw new ArgumentNullException("destination");
			}

			ImportExportSerializer.Serialize(
				description,
				connectionsInfo,
				destination,
				(connection, connectionInfo, dataSet) =>
				{
					using (DataSet schema = CreateSchema(connectionInfo))
					{
						// Invariant culture and case sensitivity match the settings Import
						// applies, so string comparisons inside the data sets do not depend on the
						// machine's culture.
						schema.Locale = CultureInfo.InvariantCulture;
						schema.CaseSensitive = true;
						// Non-estimate connections use 0, which makes CreateSelectCommand pick the
						// template without the EstimateId filter, since it tests for a value above
						// zero.
						var estimateIdentity = ((connectionInfo as EstimateConnectionInfo) == null) ? 0 : ((EstimateConnectionInfo)connectionInfo).Identity;
						FillDataSet(connection, estimateIdentity, dataSet, schema);
					}
				});
		}

		/// <summary>
		/// Same as the full overload, with no hook run before the upload.
		/// </summary>
		internal static void Import(Stream source, ImportExportItemMetadata sourceItem, ConnectionInfo destinationConnectionInfo, int uploadTimeout, bool allowDynamicUpload, Guid branchId)
		{
			Import(source, sourceItem, destinationConnectionInfo, uploadTimeout, allowDynamicUpload, branchId, null);
		}

		/// <summary>
		/// Steps run in a fixed order: deserialize, stamp identifiers, flag invalid, run the hook,
		/// group chunks, upload. The hook therefore sees the stamped values, and any chunk-named
		/// tables it adds are still grouped and uploaded.
		/// </summary>
		internal static void Import(Stream source, ImportExportItemMetadata sourceItem, ConnectionInfo destinationConnectionInfo, int uploadTimeout, bool allowDynamicUpload, Guid branchId, Action<DataSet> onBeforeUploadAction)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			
			if (sourceItem == null)
			{
				throw new ArgumentNullException("sourceItem");
			}

			if (destinationConnectionInfo == null)
			{
				throw new ArgumentNullException("destinationConnectionInfo");
			}

			using (var schema = CreateSchema(destinationConnectionInfo))
			using (var dataSet = new DataSet())
			{
				schema.Locale = CultureInfo.InvariantCulture;
				schema.CaseSensitive = true;

				dataSet.Locale = CultureInfo.InvariantCulture;
				dataSet.CaseSensitive = true;

				ImportExportSerializer.DeserializeDataSet(source, sourceItem, dataSet);
				// The factory is called once per row, so each row gets its own sequential GUID.
				// Tables without the column get it added first.
				SetColumnValue(dataSet, "GlobalRowIdentifier", typeof(Guid), () => SqlDataTypeHelper.NewSequentialCombGuid());
				SetDatabaseValidityFlagsInvalid(dataSet);

				// Non-cancellable modification point for before upload.
				if (onBeforeUploadAction != null)
				{
					onBeforeUploadAction.Invoke(dataSet);
				}

				// Grouping uses the destination schema, so deserialized tables whose base name is
				// not in that schema are not uploaded.
				var tables = GetDataTables(dataSet, schema);
				var estimateDestinationConnectionInfo = destinationConnectionInfo as EstimateConnectionInfo;
				if (estimateDestinationConnectionInfo == null)
				{
					ImportNonEstimate(destinationConnectionInfo, schema, tables, uploadTimeout);
				}
				else
				{
					// The cast holds because CreateSchema returns an EstimateDb whenever the
					// connection info is an EstimateConnectionInfo.
					ImportEstimate(estimateDestinationConnectionInfo, (EstimateDb)schema, dataSet, tables, uploadTimeout, allowDynamicUpload, branchId);
				}
			}
		}

		internal static ImportExportMetadata ReadMetadata(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}

			return ImportExportSerializer.DeserializeMetadata(stream);
		}

		/// <summary>
		/// For an EstimateDb schema, only the Estimate table and tables with a parent relation on
		/// its EstimateId column are read. Any other schema has every table read. One adapter is
		/// reused across all tables.
		/// </summary>
		internal static void FillDataSet(DbConnection connection, int estimateIdentity, DataSet dataSet, DataSet schema)
		{
			using (var adapter = new SqlDataAdapter())
			{
				foreach (DataTable schemaTable in schema.Tables)
				{
					var estimateSchema = schema as EstimateDb;
					if (estimateSchema != null && schemaTable != estimateSchema.Estimate && !IsEstimateDataRelatedTable(schemaTable, estimateSchema.Estimate.EstimateIdColumn))
					{
						continue;
					}

					FillTableChunks(connection, adapter, estimateIdentity, schemaTable, dataSet);
				}
			}
		}

		private static void ImportNonEstimate(ConnectionInfo destinationConnectionInfo, DataSet schema, IDictionary<string, IList<DataTable>> tables, int uploadTimeout)
		{
			// Uploads with estimate identity 0 and dynamic upload off. The returned per-table map
			// from old to new ids is used to locate the uploaded _BuildInfo row.
			using (var serviceStrategyFactory = (SqlServiceStrategyFactory)destinationConnectionInfo.CreateServiceStrategyFactory())
			{
				var databaseConnection = serviceStrategyFactory.GetOrCreateOpenConnection(destinationConnectionInfo);
				var oldToNewIdMappings = DataTableUploader.Upload(databaseConnection, tables, estimateIdentity: 0, uploadTimeout: uploadTimeout, dataSet: schema, allowDynamicUpload: false);
				SetBuildInfoValid(serviceStrategyFactory, destinationConnectionInfo, oldToNewIdMappings);
			}
		}

		private static void ImportEstimate(EstimateConnectionInfo destinationConnectionInfo, EstimateDb schema, DataSet dataSet, IDictionary<string, IList<DataTable>> tables, int uploadTimeout, bool allowDynamicUpload, Guid branchId)
		{
			// Must run before RemoveEstimateTable. The sequence number comes from the "Estimate 0"
			// chunk, which is then dropped because the estimate row is inserted directly by
			// CreateEstimateTableRow rather than uploaded.
			var nextItemSequenceNumber = GetNextItemSequenceNumber(dataSet, schema);
			RemoveEstimateTable(dataSet);

			using (var serviceStrategyFactory = (SqlServiceStrategyFactory)destinationConnectionInfo.CreateServiceStrategyFactory())
			{
				var connection = serviceStrategyFactory.GetOrCreateOpenConnection(destinationConnectionInfo);
				var estimateIdentity = CreateEstimateTableRow(connection, destinationConnectionInfo.Name, nextItemSequenceNumber, branchId);
				// Writes a new GUID into the first "_BuildInfo 0" row's GlobalDataSourceId. The
				// same GUID becomes the connection info Id at the end.
				var id = SetNewEstimateId(schema, dataSet);
				// A copy carrying the new identity is used for the build info update and the
				// unlock. The caller's object keeps its old values until the upload and unlock
				// have completed.
				var newDestinationConnectionInfo = new EstimateConnectionInfo(destinationConnectionInfo.DBConnectionInfo) { Identity = estimateIdentity };

				// Add the EstimateId column to any table, whether it already contains that column or not
				SetColumnValue(dataSet, schema.Estimate.EstimateIdColumn.ColumnName, typeof(int), () => estimateIdentity);

				// Runs after EstimateId stamping and before upload, so the cleared job cost data
				// is what gets written.
				ClearJobCostXml(schema, tables);

				// Note: Leave all tables, even if they are empty. This is necessary to be able to delete all content from
				//       a destination database.
				var oldToNewIdMappings = DataTableUploader.Upload(connection, tables, estimateIdentity: estimateIdentity, uploadTimeout: uploadTimeout, dataSet: schema, allowDynamicUpload: allowDynamicUpload);
				SetBuildInfoValid(serviceStrategyFactory, newDestinationConnectionInfo, oldToNewIdMappings);

				var readOptions = new EntityReadOptions();
				var cacheSet = new EntityReadCacheSet(newDestinationConnectionInfo, readOptions);
				var serviceStrategy = serviceStrategyFactory.CreateEstimateServiceStrategy(newDestinationConnectionInfo, readOptions, cacheSet);
				// The row was created with LockState 1 by CreateEstimateTableRow, so it is
				// unlocked here once the content is in place.
				serviceStrategy.UnlockEstimate(true, true);

				// Update the connection info object that is referenced by the managing direction service so that if the editing services are
				// created after the import, meaning the later on is looked up again after the import succeeded, it will use the new Id.
				// Furthermore, the identity needs to be updated, too.
				destinationConnectionInfo.Id = id;
				destinationConnectionInfo.Identity = estimateIdentity;
			}
		}

		/// <summary>
		/// Finds the new id of the uploaded _BuildInfo row from the upload's id map and clears its
		/// Invalid and ReasonInvalid flags. If the map has no _BuildInfo entry, or its first new id
		/// is 0 or below (FirstOrDefault gives 0 when empty), nothing is updated. Example: a
		/// mapping {7 → 42} updates the row with Id 42.
		/// </summary>
		private static void SetBuildInfoValid(SqlServiceStrategyFactory serviceStrategyFactory, ConnectionInfo connectionInfo, IDictionary<string, IDictionary<int, int>> oldToNewIdMappings)
		{
			using (var schema = new StandardDb())
			{
				IDictionary<int, int> buildIdMappings;
				if (!oldToNewIdMappings.TryGetValue(schema._BuildInfo.TableName, out buildIdMappings))
				{
					return;
				}

				var id = buildIdMappings.Values.FirstOrDefault();
				if (id <= 0)
				{
					return;
				}

				var estimateConnectionInfo = connectionInfo as EstimateConnectionInfo;
				var connection = serviceStrategyFactory.GetOrCreateOpenConnection(connectionInfo);
				if (estimateConnectionInfo != null)
				{
					using (var command = estimateConnectionInfo.CreateCommand(connection))
					{
						// Targets dbo._BuildInfo when that object exists and falls back to
						// Secured._BuildInfo otherwise. The row is matched by both EstimateId and
						// Id.
						command.CommandText = "\r\nIF (OBJECT_ID(N'[dbo].[_BuildInfo]') IS NOT NULL)\r\nBEGIN\r\n    UPDATE [dbo].[_BuildInfo] SET\r\n        [Invalid] = 0,\r\n        [ReasonInvalid] = 0\r\n    WHERE\r\n        [EstimateId] = @EstimateId AND\r\n        [Id] = @Id;\r\nEND\r\nELSE\r\nBEGIN\r\n    UPDATE [Secured].[_BuildInfo] SET\r\n        [Invalid] = 0,\r\n        [ReasonInvalid] = 0\r\n    WHERE\r\n        [EstimateId] = @EstimateId AND\r\n        [Id] = @Id;\r\nEND";
						command.Parameters.AddWithValue("@EstimateId", estimateConnectionInfo.Identity);
						command.Parameters.AddWithValue("@Id", id);
						command.ExecuteNonQuery();
					}
				}
				else
				{
					using (var command = connectionInfo.CreateCommand(connection))
					{
						// Non-estimate databases are updated only in dbo._BuildInfo, matched by Id
						// alone.
						command.CommandText = "\r\nUPDATE [dbo].[_BuildInfo] SET\r\n    [Invalid] = 0,\r\n    [ReasonInvalid] = 0\r\nWHERE\r\n    [Id] = @Id;";
						command.Parameters.AddWithValue("@Id", id);
						command.ExecuteNonQuery();
					}
				}
			}
		}

		/// <summary>
		/// Acts only when _GeneralSettings arrived as exactly one chunk holding at least one row
		/// and the JobCostXml column. The first row's value is then replaced with a serialized,
		/// cleared JobCostInfo. Otherwise it returns without changes.
		/// </summary>
		private static void ClearJobCostXml(EstimateDb schema, IDictionary<string, IList<DataTable>> tables)
		{
			IList<DataTable> generalTables;
			if (!tables.TryGetValue(schema._GeneralSettings.TableName, out generalTables) || generalTables.Count != 1)
			{
				return;
			}

			var generalTable = generalTables[0];
			if (generalTable.Rows.Count <= 0)
			{
				return;
			}

			var column = generalTable.Columns[schema._GeneralSettings.JobCostXmlColumn.ColumnName];
			if (column == null)
			{
				return;
			}

			var jobCostInfo = new JobCostInfo();
			jobCostInfo.Clear();
			generalTable.Rows[0][column] = jobCostInfo.Serialize();
		}

		/// <summary>
		/// Connection info of any type other than these three raises ArgumentException. The
		/// returned schema is owned and disposed by the caller.
		/// </summary>
		private static DataSet CreateSchema(ConnectionInfo connectionInfo)
		{
			if (connectionInfo is EstimateConnectionInfo)
			{
				return new EstimateDb();
			}
			else if (connectionInfo is StandardDBConnectionInfo)
			{
				return new StandardDb();
			}
			else if (connectionInfo is AddressBookDBConnectionInfo)
			{
				return new AddressBookDb();
			}
			throw new ArgumentException(Resources.Strings.UnknownConnectionInfoTypeExceptionMsg, "connectionInfo");
		}

		/// <summary>
		/// Returns the new GUID even when there is no "_BuildInfo 0" table or row to write it into.
		/// </summary>
		private static Guid SetNewEstimateId(EstimateDb schema, DataSet dataSet)
		{
			var id = Guid.NewGuid();
			var tableName = BuildChunkTableName(schema._BuildInfo.TableName, 0);
			var table = dataSet.Tables[tableName];
			if (table != null && table.Rows.Count > 0)
			{
				table.Rows[0][schema._BuildInfo.GlobalDataSourceIdColumn.ColumnName] = id;
			}
			return id;
		}

		/// <summary>
		/// "Estimate_User_Tasks" is excluded by name. Any other table counts when one of its parent
		/// relations has the given EstimateId column object among its parent columns. The check
		/// compares column instances, not names.
		/// </summary>
		private static bool IsEstimateDataRelatedTable(DataTable table, DataColumn estimateIdColumn)
		{
			if (table.TableName == "Estimate_User_Tasks")
			{
				return false;
			}

			foreach (var relation in table.ParentRelations)
			{
				if (Array.IndexOf(((DataRelation)relation).ParentColumns, estimateIdColumn) != -1)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Adds the column with the given type where it is missing, then overwrites every row's
		/// value in every table. Tables with no rows still receive the column.
		/// </summary>
		private static void SetColumnValue(DataSet dataSet, string columnName, System.Type columnType, Func<object> columnValueFunc)
		{
			foreach (DataTable table in dataSet.Tables)
			{
				if (!table.Columns.Contains(columnName))
				{
					table.Columns.Add(columnName, columnType);
				}

				var column = table.Columns[columnName];
				foreach (DataRow row in table.Rows)
				{
					row[column] = columnValueFunc.Invoke();
				}
			}
		}

		/// <summary>
		/// Falls back to 1 when the "Estimate 0" chunk is missing, has no rows, or lacks the
		/// NextItemSequenceNumber column. Otherwise the first row's value is converted with
		/// invariant culture.
		/// </summary>
		private static int GetNextItemSequenceNumber(DataSet dataSet, EstimateDb schema)
		{
			var tableName = BuildChunkTableName(schema.Estimate.TableName, 0);
			var table = dataSet.Tables[tableName];
			if (table == null || table.Rows.Count == 0)
			{
				return 1;
			}

			var column = table.Columns[schema.Estimate.NextItemSequenceNumberColumn.ColumnName];
			if (column == null)
			{
				return 1;
			}

			var row = table.Rows[0];
			return Convert.ToInt32(row[column], CultureInfo.InvariantCulture);
		}

		private static void RemoveEstimateTable(DataSet dataSet)
		{
			// The typed table is created only to read its table name, so the chunk name matches
			// the schema's.
			using (var schemaTable = new EstimateDb.EstimateDataTable())
			{
				var chunkTableName = BuildChunkTableName(schemaTable.TableName, 0);
				if (dataSet.Tables.Contains(chunkTableName))
				{
					dataSet.Tables.Remove(chunkTableName);
				}
			}
		}

		/// <summary>
		/// Creates the estimate row and returns its new EstimateId. When the stored procedure
		/// est_Estimate_Insert exists, it is called with lock and creation values, plus BranchId
		/// only if the procedure declares that parameter. Otherwise inline SQL inserts into
		/// Secured.Estimate or dbo.Estimate, setting LockState 1 and recording the uppercased login
		/// and current time.
		/// </summary>
		private static int CreateEstimateTableRow(SqlConnection connection, string estimateName, int nextItemSequenceNumber, Guid branchId)
		{
			using (var command = connection.CreateCommand())
			{
				command.Parameters.Add(ParameterHelper.CreateParameter("Name", estimateName, 100));
				command.Parameters.Add(ParameterHelper.CreateParameter("LastLockedMachineName", System.Environment.MachineName, 255));
				command.Parameters.Add(ParameterHelper.CreateParameter("NextItemSequenceNumber", nextItemSequenceNumber));

				if (SqlUtilities.HasStoredProcedure(connection, "dbo", "est_Estimate_Insert"))
				{
					command.Parameters.Add(ParameterHelper.CreateParameter("LockState", 1));
					command.Parameters.Add(ParameterHelper.CreateParameter("SessionLockId", Guid.NewGuid()));
					command.Parameters.Add(ParameterHelper.CreateParameter("HideFromUser", 0));
					command.Parameters.Add(ParameterHelper.CreateParameter("UtcDateCreated", DateTime.UtcNow));
					if (SqlUtilities.HasStoredProcedureParameter(connection, "dbo", "est_Estimate_Insert", "BranchId"))
					{
						command.Parameters.Add(ParameterHelper.CreateNullableParameter("BranchId", branchId));
					}

					command.CommandText = "[dbo].[est_Estimate_Insert]";
					command.CommandType = CommandType.StoredProcedure;
				}
				else
				{
					// The OUTPUT clause captures the identity into a table variable, which the
					// final SELECT returns as the scalar result for either branch.
					command.CommandText = "\r\nDECLARE @idOutputTable table (EstimateId INT);\r\nIF (OBJECT_ID(N'[Secured].[Estimate]') IS NOT NULL)\r\nBEGIN\r\n    INSERT INTO [Secured].[Estimate]\r\n    (\r\n        [Name],\r\n        [LockState],\r\n        [LastLockedBy],\r\n        [LastLockedAt],\r\n        [LastLockedMachineName],\r\n        [NextItemSequenceNumber]\r\n    )\r\n    OUTPUT\r\n        INSERTED.[EstimateId]\r\n    INTO\r\n        @idOutputTable\r\n    VALUES\r\n    (\r\n        @Name,\r\n        1,\r\n        UPPER(SUSER_SNAME()),\r\n        GETDATE(),\r\n        @LastLockedMachineName,\r\n        @NextItemSequenceNumber\r\n    );\r\nEND\r\nELSE\r\nBEGIN\r\n    INSERT INTO [dbo].[Estimate]\r\n    (\r\n        [Name],\r\n        [LockState],\r\n        [LastLockedBy],\r\n        [LastLockedAt],\r\n        [LastLockedMachineName],\r\n        [NextItemSequenceNumber]\r\n    )\r\n    OUTPUT\r\n        INSERTED.[EstimateId]\r\n    INTO\r\n        @idOutputTable\r\n    VALUES\r\n    (\r\n        @Name,\r\n        1,\r\n        UPPER(SUSER_SNAME()),\r\n        GETDATE(),\r\n        @LastLockedMachineName,\r\n        @NextItemSequenceNumber\r\n    );\r\nEND\r\n\r\nSELECT\r\n    [EstimateId]\r\nFROM\r\n    @idOutputTable;\r\n";
				}

				// The scalar is turned into text and parsed with invariant culture, so any numeric
				// result type yields an int.
				return int.Parse(SqlCommandHandler.ExecuteScalar(command).ToString(), CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Touches only the first row of the "_BuildInfo 0" chunk, setting Invalid to true and
		/// ReasonInvalid to 4. SetBuildInfoValid later clears both on the uploaded row.
		/// </summary>
		private static void SetDatabaseValidityFlagsInvalid(DataSet dataSet)
		{
			var tableName = BuildChunkTableName("_BuildInfo", 0);
			var table = dataSet.Tables[tableName];
			if (table == null || table.Rows.Count <= 0)
			{
				return;
			}

			var row = table.Rows[0];
			row["Invalid"] = true;
			row["ReasonInvalid"] = 4;
		}

		/// <summary>
		/// Takes the identity value of the last row. That row holds the largest value because
		/// CreateSelectCommand orders by the identity column ascending. Returns null when the
		/// column is absent or the table is empty.
		/// </summary>
		private static object GetMaxId(DataTable table, string identityColumnName)
		{
			var column = table.Columns[identityColumnName];
			if (column == null || table.Rows.Count == 0)
			{
				return null;
			}

			var row = table.Rows[table.Rows.Count - 1];
			return row[column];
		}

		/// <summary>
		/// For each schema table, collects "Name 0", "Name 1" and so on, stopping at the first
		/// missing index, so a gap ends the sequence. Example: "Item 0" and "Item 1" present and
		/// "Item 2" absent give tables["Item"] = [Item 0, Item 1]. Schema tables with no chunk 0
		/// get no entry.
		/// </summary>
		private static IDictionary<string, IList<DataTable>> GetDataTables(DataSet dataSet, DataSet schema)
		{
			var tables = new Dictionary<string, IList<DataTable>>();
			foreach (DataTable schemaTable in schema.Tables)
			{
				int chunk = 0;
				while (true)
				{
					var tableName = schemaTable.TableName;
					var chunkTableName = BuildChunkTableName(tableName, chunk);
					chunk++;

					var table = dataSet.Tables[chunkTableName];
					if (table == null)
					{
						break;
					}

					IList<DataTable> chunkDataTables;
					tables.TryGetValue(tableName, out chunkDataTables);
					if (chunkDataTables == null)
					{
						chunkDataTables = new List<DataTable>();
						tables.Add(tableName, chunkDataTables);
					}

					chunkDataTables.Add(table);
				}
			}
			return tables;
		}

		/// <summary>
		/// Example: ("Estimate", 0) gives "Estimate 0". Export and import both rely on this format.
		/// </summary>
		private static string BuildChunkTableName(string tableName, int chunk)
		{
			return tableName + " " + chunk;
		}

		/// <summary>
		/// Keyset paging: each pass reads up to 999 rows with identity above the current minimum,
		/// then advances the minimum to the last row's identity. The minimum starts at Guid.Empty
		/// for GUID keys and -1 otherwise. The first empty pass removes its table and ends the
		/// loop. Example: ids 1 to 2500 give chunks 0 (1–999), 1 (1000–1998) and 2 (1999–2500), and
		/// the empty chunk 3 is dropped.
		/// </summary>
		private static void FillTableChunks(DbConnection connection, DbDataAdapter adapter, int estimateIdentity, DataTable schemaTable, DataSet dataSet)
		{
			int chunk = 0;
			var identityColumn = DataTableHelper.GetIdentityColumn(schemaTable, schemaTable.DataSet);
			object minimumId = (identityColumn.DataType == typeof(Guid) ? (object)Guid.Empty : (-1));
			do
			{
				var chunkTableName = BuildChunkTableName(schemaTable.TableName, chunk);
				chunk++;

				DataTable table = dataSet.Tables.Add(chunkTableName);
				// A new select command is built for each pass and assigned to the shared adapter
				// before filling.
				var command = CreateSelectCommand(connection, estimateIdentity, schemaTable.TableName, identityColumn.ColumnName, minimumId);
				adapter.SelectCommand = command;
				adapter.Fill(table);

				if (table.Rows.Count == 0)
				{
					dataSet.Tables.Remove(table);
					return;
				}

				minimumId = GetMaxId(table, identityColumn.ColumnName);
			}
			while (minimumId != null);
		}

		/// <summary>
		/// Builds the SQL by text substitution into one of two templates, adding the EstimateId
		/// filter only when the identity is above zero. GUID minimums are quoted as string literals
		/// and integers are written as plain numbers. Example: Item, ItemId, 998 and estimate 5
		/// give SELECT TOP 999 * FROM [dbo].[Item] WHERE [ItemId] &gt; 998 AND [EstimateId] = 5
		/// ORDER BY [ItemId].
		/// </summary>
		private static DbCommand CreateSelectCommand(DbConnection connection, int estimateIdentity, string tableName, string identityColumnName, object minimumId)
		{
			const string commandTemplate = "\r\nSELECT TOP %MaxRowCount%\r\n    *\r\nFROM\r\n    [dbo].[%TableName%]\r\nWHERE\r\n    [%IdentityColumnName%] > %MinimumId% AND\r\n    [EstimateId] = %EstimateId%\r\nORDER BY\r\n    [%IdentityColumnName%]";
			const string commandTemplateWithoutEstimateId = "\r\nSELECT TOP %MaxRowCount%\r\n    *\r\nFROM\r\n    [dbo].[%TableName%]\r\nWHERE\r\n    [%IdentityColumnName%] > %MinimumId%\r\nORDER BY\r\n    [%IdentityColumnName%]";
			const int defaultMaxRowCount = 999;

			var minimumIdString = (minimumId is Guid ? "'" + minimumId + "'" : minimumId.ToString());

			var sql = (estimateIdentity > 0 ? commandTemplate : commandTemplateWithoutEstimateId);
			sql = sql.Replace("%MaxRowCount%", defaultMaxRowCount.ToString(CultureInfo.InvariantCulture));
			sql = sql.Replace("%TableName%", tableName);
			sql = sql.Replace("%IdentityColumnName%", identityColumnName);
			sql = sql.Replace("%MinimumId%", minimumIdString);
			sql = sql.Replace("%EstimateId%", estimateIdentity.ToString(CultureInfo.InvariantCulture));

			var command = connection.CreateCommand();
			command.CommandText = sql;
			return command;
		}
	}
}
