using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DorriVia.Data;
using DorriVia.Data.SqlClient;
using DorriVia.TypedDataSets;

namespace DorriVia.ImportExport
{
	internal static class ImportExportHelper
	{
		#region Fields

		internal const string GlobalRowIdentifierColumnName = "GlobalRowIdentifier";

		#endregion Fields

		#region Export Methods

		internal static void Export(string description, IList<ConnectionInfo> connectionsInfo, Stream destination)
		{
			if(connectionsInfo == null)
			{
				throw new ArgumentNullException("connectionsInfo");
			}

			if(destination == null)
			{
				throw new ArgumentNullException("destination");
			}

			Action<System.Data.Common.DbConnection, int, DataSet> fillDataSet =
				(connection, i, dataSet) =>
				{
					ConnectionInfo connectionInfo = connectionsInfo[i];

					//Use the connection info to get a schema
					using(DataSet schema = CreateSchema(connectionInfo, null))
					{
						// Invariant locale and case sensitivity make the package read the same on
						// every machine.
						schema.Locale = CultureInfo.InvariantCulture;
						schema.CaseSensitive = true;

						// Non-estimate connections pass 0, so their tables are read without an
						// estimate filter.
						int estimateId = (connectionInfo as EstimateConnectionInfo)?.Identity ?? 0;

						//Fill the DataSet with data
						FillDataSet(connection, estimateId, dataSet, schema);
					}
				};

			//Serialize the data to xml
			ImportExportSerializer.Serialize(description, connectionsInfo, destination, fillDataSet);
		}

		#endregion Export Methods

		#region Import Methods

		internal static void Import(Stream source, ImportExportItemMetadata sourceItem,
			ConnectionInfo destinationConnectionInfo, int uploadTimeout, Guid branchId)
		{
			// The package's own schema version is used as the destination version.
			Import(source, sourceItem, destinationConnectionInfo, uploadTimeout, branchId, sourceItem?.DataSchemaVersion, null, CancellationToken.None);
		}

		internal static void Import(Stream source, ImportExportItemMetadata sourceItem,
			ConnectionInfo destinationConnectionInfo, int uploadTimeout, Guid branchId, DBVersion destinationVersion,
			Action<DataSet> onBeforeUploadAction, CancellationToken cancellationToken)
		{
			#region Argument Checks

			if(source == null)
			{
				throw new ArgumentNullException("source");
			}

			// A null sourceItem is reported here rather than as a null destinationVersion.
			if(sourceItem == null)
			{
				throw new ArgumentNullException("sourceItem");
			}

			if(destinationVersion == null)
			{
				throw new ArgumentNullException(nameof(destinationVersion));
			}

			if(destinationConnectionInfo == null)
			{
				throw new ArgumentNullException("destinationConnectionInfo");
			}

			#endregion Argument Checks

			using(DataSet schema = ImportExportHelper.CreateSchema(destinationConnectionInfo, destinationVersion))
			using(DataSet dataSet = new DataSet())
			{
				//Set the locale and ensure data is case sensitive so that it's loaded properly in our typed datasets
				schema.Locale = CultureInfo.InvariantCulture;
				schema.CaseSensitive = true;
				dataSet.Locale = CultureInfo.InvariantCulture;
				dataSet.CaseSensitive = true;

				// Cancellation is checked before each expensive step. Before the estimate exists,
				// nothing needs undoing.
				cancellationToken.ThrowIfCancellationRequested();

				//Import the source data into the data set
				ImportExportSerializer.DeserializeDataSet(source, sourceItem, dataSet);

				//Set the GlobalRowIdentifier to a new value
				SetColumnValue(dataSet, GlobalRowIdentifierColumnName, typeof(Guid), () => SqlClient.SqlDataTypeHelper.NewSequentialCombGuid());

				//Set the database validity information on the _BuildInfo table to indicate that the database is invalid
				SetDatabaseValidityFlagsInvalid(dataSet);

				cancellationToken.ThrowIfCancellationRequested();

				// The callback sees the data after the new identifiers and invalid flags are
				// applied, but before tables are grouped for upload.
				onBeforeUploadAction?.Invoke(dataSet);

				//Get a collection of the data tables organized by base table name
				IDictionary<string, IList<DataTable>> tables = GetDataTables(dataSet, schema);

				//If this is an estimate we need to handle it differently than the other stuff.
				// For now we'll only allow importing from estimate to estimate, no more database upgrades like we had before
				EstimateConnectionInfo destinationEstimateInfo = destinationConnectionInfo as EstimateConnectionInfo;
				if(destinationEstimateInfo != null)
				{
					// Treats the schema as EstimateDB, which CreateSchema returns for every
					// EstimateConnectionInfo.
					ImportEstimate(destinationEstimateInfo, (EstimateDB)schema, dataSet, tables, uploadTimeout, branchId,
						destinationVersion, cancellationToken);
				}
				//If it's not an estimate then we can just upload it directly along with its schema
				else
				{
					ImportNonEstimate(destinationConnectionInfo, schema, tables, uploadTimeout, destinationVersion,
						cancellationToken);
				}
			}
		}

		private static void ImportNonEstimate(ConnectionInfo destinationConnectionInfo, DataSet schema,
			IDictionary<string, IList<DataTable>> tables, int uploadTimeout, DBVersion destinationVersion,
			CancellationToken cancellationToken)
		{
			using(SqlServiceStrategyFactory serviceStrategyFactory = (SqlServiceStrategyFactory)destinationConnectionInfo.CreateServiceStrategyFactory())
			{
				//Upload the data after creating a structure
				IDictionary<string, IDictionary<long, long>> oldToNewIdMappings = DataTableUploader.Upload(serviceStrategyFactory.GetOrCreateOpenConnection(destinationConnectionInfo),
					tables, 0, uploadTimeout, schema, destinationVersion, cancellationToken);

				// Uses the same factory, and so the same open connection, that performed the
				// upload.
				SetBuildInfoValid(serviceStrategyFactory, destinationConnectionInfo, oldToNewIdMappings);
			}
		}

		private static void ImportEstimate(EstimateConnectionInfo destinationConnectionInfo,
			EstimateDB schema, DataSet dataSet, IDictionary<string, IList<DataTable>> tables,
			int uploadTimeout, Guid branchId, DBVersion destinationVersion, CancellationToken cancellationToken)
		{
			cancellationToken.ThrowIfCancellationRequested();

			//Save off the sequence number so we can use it in both the new estimate and the normal upload
			int nextItemSequenceNumber = GetNextItemSequenceNumber(dataSet);

			cancellationToken.ThrowIfCancellationRequested();

			//Now we need to remove the estimate ones
			RemoveEstimateTable(dataSet);

			using(SqlServiceStrategyFactory serviceStrategyFactory = (SqlServiceStrategyFactory)destinationConnectionInfo.CreateServiceStrategyFactory())
			{
				cancellationToken.ThrowIfCancellationRequested();

				//First create a new estimate in the database and fill in its identity
				System.Data.SqlClient.SqlConnection connection = serviceStrategyFactory.GetOrCreateOpenConnection(destinationConnectionInfo);

				cancellationToken.ThrowIfCancellationRequested();

				// Everything after this point runs inside the try, so a failure or cancellation
				// deletes the newly created estimate before rethrowing.
				int estimateIdentity = ImportExportHelper.CreateEstimateTableRow(connection, destinationConnectionInfo.Name, nextItemSequenceNumber, branchId, destinationVersion);
				try
				{
					cancellationToken.ThrowIfCancellationRequested();

					//Then get a new id to stamp all rows with
					Guid estimateId = SetNewEstimateId(dataSet);

					//Set the desination connection info to have the proper Identity and Id values
					EstimateConnectionInfo destinationEstimateInfo = new EstimateConnectionInfo(destinationConnectionInfo.DBConnectionInfo) { Identity = estimateIdentity };

					//Set the new estimate id for all rows in all tables
					SetColumnValue(dataSet, "EstimateId", typeof(int), () => estimateIdentity);

					cancellationToken.ThrowIfCancellationRequested();

					//Clear out the job cost export info
					//This is necessary because the job cost export info contains DivisionPkId and each database contains a different value.	They will be repopulated after the import if
					// the job cost settings are the same as the target database and the user is an admin.
					//An alternative would have been to make DivisionPkId a string value instead of an int value containing the GlobalId of the job cost library.  That would have
					// been complicated on account of having to add new code to migrate the value when upgrading the databases.
					//Related: ClearJobCostExportInfo
					//---------------------------------------------------------------------------------------------------------
					ClearJobCostExportInfo(tables);

					//Then upload the rest of the data
					IDictionary<string, IDictionary<long, long>> oldToNewIdMappings = DataTableUploader.Upload(connection, tables, estimateIdentity, uploadTimeout,
					schema, destinationVersion, cancellationToken);

					cancellationToken.ThrowIfCancellationRequested();

					//Have to turn the _BuildInfo table valid with the new Id
					SetBuildInfoValid(serviceStrategyFactory, destinationEstimateInfo, oldToNewIdMappings);

					//Unlock the estimate
					EntityReadOptions readOptions = new EntityReadOptions();
					EntityReadCacheSet cache = new EntityReadCacheSet(destinationEstimateInfo, readOptions);
					DorriVia.Data.IEstimateServiceStrategy strategy = serviceStrategyFactory.CreateEstimateServiceStrategy(destinationEstimateInfo, readOptions, cache);

					cancellationToken.ThrowIfCancellationRequested();

					// The estimate was created locked, so it stays unusable until this call
					// succeeds.
					strategy.UnlockEstimate(true, true);

					//Set the destination connection back with the new estimate id
					destinationConnectionInfo.Id = estimateId;
					destinationConnectionInfo.Identity = estimateIdentity;
				}
				catch
				{
					//Something failed so we delete the estimate
					DeleteEstimateNoThrow(destinationConnectionInfo.DBConnectionInfo, estimateIdentity);

					//Rethrow the exception
					throw;
				}
			}
		}

		private static void DeleteEstimateNoThrow(EstimateDBConnectionInfo connectionInfo, int estimateIdentity)
		{
			// Errors are swallowed so that the exception which triggered the cleanup is the one
			// rethrown.
			try
			{
				EstimateDBService service = new EstimateDBService(connectionInfo);
				service.DeleteEstimateInternal(estimateIdentity, true);
			}
			catch(Exception)
			{
			}
		}

		#endregion Import Methods

		#region Read Metadata

		internal static ImportExportMetadata ReadMetadata(Stream stream)
		{
			if(stream == null)
			{
				throw new ArgumentNullException("stream");
			}

			return ImportExportSerializer.DeserializeMetadata(stream);
		}

		#endregion Read Metadata

		#region Helper Methods

		internal static void FillDataSet(System.Data.Common.DbConnection connection, int estimateIdentity, DataSet dataSet, DataSet schema)
		{
			//Create the data adapter we'll use for reading
			using (System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter())
			{
				foreach (DataTable schemaTable in schema.Tables)
				{
					// For an estimate, only the Estimate table and tables with a parent relation
					// on Estimate.EstimateId are exported, minus the names excluded in
					// IsEstimateDataRelatedTable.
					if (!(schema is EstimateDB) || schemaTable == ((EstimateDB)schema).Estimate || IsEstimateDataRelatedTable(schemaTable, ((EstimateDB)schema).Estimate.EstimateIdColumn))
					{
						FillTableChunks(connection, adapter, estimateIdentity, schemaTable, dataSet);
					}
				}
			}
		}


		/// <summary>
		/// The concrete connection info type selects the schema. An unrecognized type throws
		/// ArgumentException.
		/// </summary>
		internal static DataSet CreateSchema(ConnectionInfo connectionInfo, DBVersion destinationDBVersion)
		{
			EstimateConnectionInfo estimateInfo = connectionInfo as EstimateConnectionInfo;
			if (estimateInfo != null)
			{
				EstimateDB result = new EstimateDB();
				// A null version (as Export passes) adds no compatibility tables or columns.
				// Otherwise, destinations below each threshold get the older columns, so the
				// schema matches their layout.
				if (destinationDBVersion != null)
				{
					try
					{
						AddOldSequenceTable(result, "_Sequence");
						if (destinationDBVersion < new DBVersion("23.01.00.00017"))
						{
							AddBondPercentAndAmountColumns(result);
						}
						if (destinationDBVersion < new DBVersion("23.01.00.00027"))
						{
							AddCombinedJobCostCostCodeColumn(result);
						}
					}
					catch
					{
						// The schema is not returned on failure, so it is disposed here.
						result.Dispose();
						throw;
					}
				}
				return result;
			}
			else
			{
				StandardDBConnectionInfo databaseInfo = connectionInfo as StandardDBConnectionInfo;
				if (databaseInfo != null)
				{
					StandardDB result = new StandardDB();
					if (destinationDBVersion != null)
					{
						try
						{
							AddOldSequenceTable(result, "_Sequence");
							AddOldSequenceTable(result, "_StandardDBSequence");
							if (destinationDBVersion < new DBVersion("23.01.00.00003"))
							{
								AddBondPercentAndAmountColumns(result);
							}
							if (destinationDBVersion < new DBVersion("23.01.00.00017"))
							{
								AddCombinedJobCostCostCodeColumn(result);
							}
						}
						catch
						{
							result.Dispose();
							throw;
						}
					}
					return result;
				}
				else
				{
					if (connectionInfo is AddressBookDBConnectionInfo)
					{
						// Address book schemas get no version compatibility changes.
						return new AddressBookDB();
					}
					else
					{
						throw new ArgumentException(Estimating.Resources.Strings.UnknownConnectionInfoTypeExceptionMsg, "connectionInfo");
					}
				}
			}
		}

		static void AddBondPercentAndAmountColumns(DataSet dataSet)
		{
			DataTable addonTable = dataSet.Tables["Addon"];
			// Ten columns go right after RangeMaxValue in the order BondPercent1, BondAmount1 ...
			// BondAmount5. For example, RangeMaxValue at ordinal 7 puts BondPercent1 at 8 and
			// BondAmount5 at 17.
			int maxInsertPosition = addonTable.Columns["RangeMaxValue"].Ordinal;
			for (int i = 1; i <= 5; ++i)
			{
				string columnName = "BondPercent" + i.ToString();
				DataColumn bondPercentColumn = addonTable.Columns.Add(columnName, typeof(double));
				++maxInsertPosition;
				bondPercentColumn.SetOrdinal(maxInsertPosition);

				columnName = "BondAmount" + i.ToString();
				DataColumn bondAmountColumn = addonTable.Columns.Add(columnName, typeof(double));
				++maxInsertPosition;
				bondAmountColumn.SetOrdinal(maxInsertPosition);
			}
			addonTable.AcceptChanges();
		}

		static void AddCombinedJobCostCostCodeColumn(DataSet dataSet)
		{
			DataTable itemTable = dataSet.Tables["Item"];
			// The new column takes Note's ordinal, shifting Note and later columns one place
			// right.
			int insertPosition = itemTable.Columns["Note"].Ordinal;
			DataColumn combinedJobCostColumn = itemTable.Columns.Add("CombinedJobCostCostCode", typeof(string));
			combinedJobCostColumn.SetOrdinal(insertPosition);
			// Marked non-null with a 20-character limit.
			combinedJobCostColumn.AllowDBNull = false;
			combinedJobCostColumn.MaxLength = 20;
			itemTable.AcceptChanges();
		}

		private static void AddOldSequenceTable(DataSet dataSet, string tableName)
		{
			//Add a compatibility table for tables used by older databases that no longer exist
			DataTable sequenceTable = dataSet.Tables.Add(tableName);
			// DataTableCollection.Add throws if a table with this name already exists in the
			// schema.
			DataColumn idColumn = sequenceTable.Columns.Add("Id", typeof(int));
			idColumn.AutoIncrement = true;
			sequenceTable.Columns.Add("ItemListSequences", typeof(string));
			sequenceTable.Columns.Add("Sequence1Name", typeof(string));
			sequenceTable.Columns.Add("Sequence2Name", typeof(string));
			sequenceTable.Columns.Add("Sequence3Name", typeof(string));
			sequenceTable.Columns.Add("Sequence4Name", typeof(string));
		}

		private static Guid SetNewEstimateId(DataSet dataSet)
		{
			//Set the estimate id and the data source id
			Guid result = Guid.NewGuid();

			//We also have to update the DataSourceId in _BuildInfo
			string buildInfoTableName = BuildChunkTableName("_BuildInfo", 0);
			DataTable buildInfoTable = dataSet.Tables[buildInfoTableName];
			if (buildInfoTable != null && buildInfoTable.Rows.Count > 0)
			{
				// Only the first _BuildInfo row gets the new id. The id is still returned when no
				// such row exists.
				buildInfoTable.Rows[0]["GlobalDataSourceId"] = result;
			}

			return result;
		}

		private static bool IsEstimateDataRelatedTable(DataTable table, DataColumn estimateIdColumn)
		{
			//For now, just check the tables we know exist and remove them
			if (table.TableName == "Estimate_User_Tasks" ||
				table.TableName == "ExternalReportDBConfiguration" ||
				table.TableName == "ExternalReportDBError" ||
				table.TableName == "ExternalReportDBEstimate" ||
				table.TableName == "ExternalReportDBUserReadAccess")
			{
				return false;
			}

			foreach (DataRelation parent in table.ParentRelations)
			{
				if (Array.IndexOf(parent.ParentColumns, estimateIdColumn) != -1)
				{
					return true;
				}
			}

			return false;
		}

		private static void SetColumnValue(DataSet dataSet, string columnName, Type columnType, Func<object> columnValueFunc)
		{
			foreach (DataTable dataTable in dataSet.Tables)
			{
				//The SpreadsheetItemOrder is an odd duck - it's got IdentityColumn of GuidOrder, so I'm hoping
				// that its calculations will still work if I don't touch the GlobalRowIdentifier
				if (dataTable.TableName == "SpreadsheetItemOrder" && columnName == GlobalRowIdentifierColumnName)
				{
					continue;
				}

				if (!dataTable.Columns.Contains(columnName))
				{
					// A missing column is added so that every table carries the value before
					// upload.
					dataTable.Columns.Add(columnName, columnType);
				}

				DataColumn column = dataTable.Columns[columnName];
				foreach (DataRow row in dataTable.Rows)
				{
					// The function is called once per row, so each row gets a fresh GUID. The
					// estimate id lambda returns the same value every time.
					row[column] = columnValueFunc();
				}
			}
		}

		private static int GetNextItemSequenceNumber(DataSet dataSet)
		{
			//Attempt to retrieve the first chunk of the estimate table
			string chunk1Name = BuildChunkTableName("Estimate", 0);
			DataTable estimateTable = dataSet.Tables[chunk1Name];
			// Falls back to 1 when there is no estimate chunk, no row, or no
			// NextItemSequenceNumber column. Only the first row is read.
			if (estimateTable == null || estimateTable.Rows.Count == 0)
			{
				return 1;
			}

			DataColumn estimateNextItemSequenceNumberColumn = estimateTable.Columns["NextItemSequenceNumber"];
			if (estimateNextItemSequenceNumberColumn != null)
			{
				int next = Convert.ToInt32(estimateTable.Rows[0][estimateNextItemSequenceNumberColumn], CultureInfo.InvariantCulture);

				return next;
			}

			return 1;
		}

		private static void RemoveEstimateTable(DataSet dataSet)
		{
			string chunk1Name = BuildChunkTableName("Estimate", 0);
			if (dataSet.Tables.Contains(chunk1Name))
			{
				dataSet.Tables.Remove(chunk1Name);
			}
		}

		private static int CreateEstimateTableRow(System.Data.SqlClient.SqlConnection connection, string estimateName, int nextItemSequenceNumber, Guid branchId, DBVersion destinationVersion)
		{
			using(System.Data.SqlClient.SqlCommand command = connection.CreateCommand())
			{
				command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter("Name", estimateName, 100));
				command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter("LastLockedMachineName", Environment.MachineName, 255));
				command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter("NextItemSequenceNumber", nextItemSequenceNumber));

				if (Database.SqlUtilities.HasStoredProcedure(connection, "dbo", "est_Estimate_Insert"))
				{
					//if we're using the insert stored proc
					command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter("LockState", 1));
					command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter("SessionLockId", Guid.NewGuid()));
					command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter("HideFromUser", 0));
					command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter("UtcDateCreated", DateTime.UtcNow));

					// Older procedures without a BranchId parameter are called without it.
					if (Database.SqlUtilities.HasStoredProcedureParameter(connection, "dbo", "est_Estimate_Insert", "BranchId"))
					{
						command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateNullableParameter("BranchId", branchId));
					}

					//set the GlobalRowIdentifier on the command
					if (destinationVersion >= new DBVersion(18, 11, 0, 0.0001) &&
						destinationVersion < new DBVersion(25, 1, 0, 0.00003))
					{
						command.Parameters.Add(Data.EntityValues.ParameterHelper.CreateParameter(GlobalRowIdentifierColumnName, SqlClient.SqlDataTypeHelper.NewSequentialCombGuid()));
					}

					command.CommandText = "[dbo].[est_Estimate_Insert]";
					command.CommandType = CommandType.StoredProcedure;
				}
				else
				{
					//if we're using the pre-v24.1 data access layer

					command.CommandText = "\r\nDECLARE @idOutputTable table (EstimateId INT);\r\nIF (OBJECT_ID(N'[Secured].[Estimate]') IS NOT NULL)\r\nBEGIN\r\n    INSERT INTO [Secured].[Estimate]\r\n    (\r\n        [Name],\r\n        [LockState],\r\n        [LastLockedBy],\r\n        [LastLockedAt],\r\n        [LastLockedMachineName],\r\n        [NextItemSequenceNumber]\r\n    )\r\n    OUTPUT\r\n        INSERTED.[EstimateId]\r\n    INTO\r\n        @idOutputTable\r\n    VALUES\r\n    (\r\n        @Name,\r\n        1,\r\n        UPPER(SUSER_SNAME()),\r\n        GETDATE(),\r\n        @LastLockedMachineName,\r\n        @NextItemSequenceNumber\r\n    );\r\nEND\r\nELSE\r\nBEGIN\r\n    INSERT INTO [dbo].[Estimate]\r\n    (\r\n        [Name],\r\n        [LockState],\r\n        [LastLockedBy],\r\n        [LastLockedAt],\r\n        [LastLockedMachineName],\r\n        [NextItemSequenceNumber]\r\n    )\r\n    OUTPUT\r\n        INSERTED.[EstimateId]\r\n    INTO\r\n        @idOutputTable\r\n    VALUES\r\n    (\r\n        @Name,\r\n        1,\r\n        UPPER(SUSER_SNAME()),\r\n        GETDATE(),\r\n        @LastLockedMachineName,\r\n        @NextItemSequenceNumber\r\n    );\r\nEND\r\n\r\nSELECT\r\n    [EstimateId]\r\nFROM\r\n    @idOutputTable;\r\n";
				}

				// The scalar is parsed with invariant culture. A missing result would make
				// ToString throw.
				return int.Parse(SqlClient.SqlCommandHandler.ExecuteScalar(command).ToString(), CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// The package lands invalid and becomes valid only through SetBuildInfoValid after a
		/// successful upload. An interrupted import therefore leaves the data flagged.
		/// </summary>
		private static void SetDatabaseValidityFlagsInvalid(DataSet dataSet)
		{
			//Mark the database as invalid
			string buildInfoTableName = BuildChunkTableName("_BuildInfo", 0);
			DataTable buildInfoTable = dataSet.Tables[buildInfoTableName];
			if (buildInfoTable != null && buildInfoTable.Rows.Count > 0)
			{
				DataRow row = buildInfoTable.Rows[0];
				row["Invalid"] = true;
				row["ReasonInvalid"] = 4;
			}
		}

		private static void SetBuildInfoValid(SqlServiceStrategyFactory serviceStrategyFactory, Data.ConnectionInfo connectionInfo, IDictionary<string, IDictionary<long, long>> oldToNewIdMappings)
		{
			//Always have to turn the _BuildInfo table valid
			IDictionary<long, long> buildInfoOldToNewIdMapping;
			// Nothing is marked valid when no _BuildInfo mapping exists or the first mapped id is
			// not positive. In that case the imported data stays flagged invalid.
			if (oldToNewIdMappings.TryGetValue("_BuildInfo", out buildInfoOldToNewIdMapping))
			{
				// Uses the new database id of the first _BuildInfo row, narrowed from long to int.
				int buildInfoId = (int)(buildInfoOldToNewIdMapping.Values.FirstOrDefault());
				if (buildInfoId > 0)
				{
					System.Data.SqlClient.SqlConnection connection = serviceStrategyFactory.GetOrCreateOpenConnection(connectionInfo);

					EstimateConnectionInfo estimateInfo = connectionInfo as EstimateConnectionInfo;
					if (estimateInfo != null)
					{
						// Estimate rows are also matched on EstimateId. The script tries [dbo] and
						// falls back to [Secured].
						using (System.Data.SqlClient.SqlCommand command = estimateInfo.CreateCommand(connection))
						{
							command.CommandText = "\r\nIF (OBJECT_ID(N'[dbo].[_BuildInfo]') IS NOT NULL)\r\nBEGIN\r\n    UPDATE [dbo].[_BuildInfo] SET\r\n        [Invalid] = 0,\r\n        [ReasonInvalid] = 0\r\n    WHERE\r\n        [EstimateId] = @EstimateId AND\r\n        [Id] = @Id;\r\nEND\r\nELSE\r\nBEGIN\r\n    UPDATE [Secured].[_BuildInfo] SET\r\n        [Invalid] = 0,\r\n        [ReasonInvalid] = 0\r\n    WHERE\r\n        [EstimateId] = @EstimateId AND\r\n        [Id] = @Id;\r\nEND";
							command.Parameters.AddWithValue("@EstimateId", estimateInfo.Identity);
							command.Parameters.AddWithValue("@Id", buildInfoId);

							command.ExecuteNonQuery();
						}
					}
					else
					{
						using (System.Data.SqlClient.SqlCommand command = connectionInfo.CreateCommand(connection))
						{
							command.CommandText = "\r\nUPDATE [dbo].[_BuildInfo] SET\r\n    [Invalid] = 0,\r\n    [ReasonInvalid] = 0\r\nWHERE\r\n    [Id] = @Id;";
							command.Parameters.AddWithValue("@Id", buildInfoId);

							command.ExecuteNonQuery();
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears the job cost export info (DivisionPkId) to avoid causing any errors in uploaded estimates.
		/// Must be done before the estimate has been uploaded.  It will be reinitialized in EstimateDBService.UnlockEstimate after the estimate has been uploaded.
		/// Note: This is different from old 32-bit behavior.  The old behavior was to clear the Job Cost Library, which might result in clearing a valid link to a job cost library
		/// if this is done again at some future point.
		/// Related: ImportEstimate(EstimateConnectionInfo, EstimateDB, DataSet, IDictionary<string, IList<DataTable>>, int, Guid, DBVersion)
		/// </summary>
		/// <param name="tables"></param>
		private static void ClearJobCostExportInfo(IDictionary<string, IList<DataTable>> tables)
		{
			IList<DataTable> generalSettingsTables;
			// Proceeds only when there is exactly one non-empty _GeneralSettings chunk with a
			// JobCostXml column. Otherwise nothing is cleared.
			if (!tables.TryGetValue("_GeneralSettings", out generalSettingsTables))
				return;

			if (generalSettingsTables.Count != 1)
				return;

			DataTable table = generalSettingsTables[0];
			if (table.Rows.Count <= 0)
				return;

			DataColumn jobCostXmlColumn = table.Columns["JobCostXml"];
			if (jobCostXmlColumn == null)
				return;

			//Deserialize the job cost info.
			//Set AlreadyExported = false to prevent client from failing to connect to the estimate.
			//An exported flag indicates that there was a database error the last time the DivisionPkId value was saved.
			JobCostInfo jobCostInfo = new JobCostInfo();
			// DBNull converts to an empty string here, so a null value takes the same path as
			// empty text and is replaced with a default JobCostInfo.
			string jobCostXmlValue = table.Rows[0][jobCostXmlColumn].ToString();
			if (!string.IsNullOrEmpty(jobCostXmlValue))
			{
				jobCostInfo = JobCostInfo.Deserialize(jobCostXmlValue);
				jobCostInfo.AlreadyExported = false;
			}

			//Clear the DivisionPkId value (done in this line because JobCostInfo.DivisonPkId is set using a static text field when calling .Serialize())
			//Serialize the value and save back to the database table
			table.Rows[0][jobCostXmlColumn] = jobCostInfo.Serialize();
		}

		private static object GetMaxId(DataTable table, string identityColumnName)
		{
			DataColumn identityColumn = table.Columns[identityColumnName];
			if (identityColumn == null || table.Rows.Count == 0)
			{
				return null;
			}

			// The last row is the largest identity only because the chunk query orders by the
			// identity column ascending.
			return table.Rows[table.Rows.Count - 1][identityColumn];
		}

		private static IDictionary<string, IList<DataTable>> GetDataTables(DataSet dataSet, DataSet schema)
		{
			Dictionary<string, IList<DataTable>> result = new Dictionary<string, IList<DataTable>>();
			// Only tables named in the schema are collected; other tables in the package are
			// ignored. A base name appears only when its chunk 0 exists.
			foreach (DataTable schemaTable in schema.Tables)
			{
				int chunk = 0;
				while (true)
				{
					string baseTableName = schemaTable.TableName;
					// Chunk names are "<table> <n>" with invariant digits, for example "_BuildInfo
					// 0". The scan stops at the first missing index, so a gap hides every later
					// chunk.
					string chunkTableName = BuildChunkTableName(baseTableName, chunk);
					++chunk;

					//Attempt to retrieve the table for the chunk index provided
					DataTable table = dataSet.Tables[chunkTableName];
					if (table == null)
					{
						break;
					}

					IList<DataTable> chunkTables;
					result.TryGetValue(baseTableName, out chunkTables);
					if (chunkTables == null)
					{
						chunkTables = new List<DataTable>();
						result.Add(baseTableName, chunkTables);
					}

					chunkTables.Add(table);
				}
			}

			return result;
		}

		private static string BuildChunkTableName(string tableName, int chunk)
		{
			string result = tableName + " " + chunk.ToString(CultureInfo.InvariantCulture);

			return result;
		}

		/// <summary>
		/// Fills small chunks at a time instead of filling all the data at once.
		/// This way it won't be one, big, costly/wasty transaction.
		/// <param name="connection"></param>
		/// <param name="adapter"></param>
		/// <param name="estimateIdentity"></param>
		/// <param name="schemaTable"></param>
		/// <param name="dataSet"></param>
		/// </summary>
		private static void FillTableChunks(System.Data.Common.DbConnection connection, System.Data.Common.DbDataAdapter adapter, int estimateIdentity, DataTable schemaTable, DataSet dataSet)
		{
			// Keyset paging: each pass reads up to 999 rows whose identity exceeds the previous
			// chunk's last identity. For example, int ids 1..2500 give chunks "Item 0" (1-999),
			// "Item 1" (1000-1998) and "Item 2" (1999-2500). The empty "Item 3" is then removed,
			// so chunk indices stay contiguous from 0.
			int chunk = 0;
			DataColumn identityColumn = DataTableHelper.GetIdentityColumn(schemaTable, schemaTable.DataSet);
			// An int identity starts at -1, so the first chunk includes id 0 and up.
			object identitySearchBeyond = (identityColumn.DataType == typeof(Guid) ? (object)Guid.Empty : (object)(-1));
			do
			{
				string chunkName = BuildChunkTableName(schemaTable.TableName, chunk);
				++chunk;

				DataTable table = dataSet.Tables.Add(chunkName);

				System.Data.Common.DbCommand selectCommand = CreateSelectCommand(connection, estimateIdentity, schemaTable.TableName, identityColumn.ColumnName, identitySearchBeyond);
				adapter.SelectCommand = selectCommand;
				adapter.Fill(table);

				//If no rows then we're done
				if (table.Rows.Count == 0)
				{
					dataSet.Tables.Remove(table);
					return;
				}

				//Otherwise set the chunk identifier
				identitySearchBeyond = GetMaxId(table, identityColumn.ColumnName);
			}
			while (identitySearchBeyond != null);

		}

		private static System.Data.Common.DbCommand CreateSelectCommand(System.Data.Common.DbConnection connection, int estimateIdentity, string tableName, string identityColumnName, object minimumId)
		{
			const int MaxRowCount = 999;
			//If the estimate id is non zero we want to filter by it for performance
			const string ChunkSelectSqlWithEstimateFilter = "\r\nSELECT TOP %MaxRowCount%\r\n    *\r\nFROM\r\n    [dbo].[%TableName%]\r\nWHERE\r\n    [%IdentityColumnName%] > %MinimumId% AND\r\n    [EstimateId] = %EstimateId%\r\nORDER BY\r\n    [%IdentityColumnName%]";
			const string ChunkSelectSql = "\r\nSELECT TOP %MaxRowCount%\r\n    *\r\nFROM\r\n    [dbo].[%TableName%]\r\nWHERE\r\n    [%IdentityColumnName%] > %MinimumId%\r\nORDER BY\r\n    [%IdentityColumnName%]";

			// An estimateIdentity of 0 (non-estimate exports) reads every row, so any positive
			// value must be the estimate being exported.
			string query = (estimateIdentity > 0 ? ChunkSelectSqlWithEstimateFilter : ChunkSelectSql);

			query = query.Replace("%MaxRowCount%", MaxRowCount.ToString(CultureInfo.InvariantCulture));
			// Doubling "]" keeps a name from ending the bracketed identifier early. Ids and
			// estimate id always go in as parameters, never as text.
			query = query.Replace("%TableName%", tableName.Replace("]", "]]"));
			query = query.Replace("%IdentityColumnName%", identityColumnName.Replace("]", "]]"));
			query = query.Replace("%MinimumId%", "@MinimumId");
			query = query.Replace("%EstimateId%", "@EstimateId");

			System.Data.Common.DbCommand command = connection.CreateCommand();
			command.CommandText = query;

			System.Data.Common.DbParameter minimumIdParameter = command.CreateParameter();
			minimumIdParameter.ParameterName = "@MinimumId";
			minimumIdParameter.Value = minimumId;
			command.Parameters.Add(minimumIdParameter);

			if (estimateIdentity > 0)
			{
				System.Data.Common.DbParameter estimateIdParameter = command.CreateParameter();
				estimateIdParameter.ParameterName = "@EstimateId";
				estimateIdParameter.Value = estimateIdentity;
				command.Parameters.Add(estimateIdParameter);
			}

			return command;
		}
		#endregion Helper Methods
	}
}
