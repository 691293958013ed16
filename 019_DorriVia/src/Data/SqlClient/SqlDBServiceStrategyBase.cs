/*
 * Reads and writes an estimate's one-row header records (build info, crew calculation, general
 * settings, user field names) and several small child tables (spreadsheet and item sequences,
 * formatted fields and their list items, addon bonds and bases) through stored procedures. Each
 * read builds parameters, hands Helper a procedure name and a row-mapping delegate, then sorts the
 * rows or attaches related child rows. Each row mapper picks the estimate or standard column
 * layout from the runtime type of the connection info and marks the new entity Unchanged. The
 * nested writer policies give the inherited SqlEntityWriterPolicy machinery its procedure names,
 * table-valued column layouts, row builders and id setters, and choose multi-estimate procedures
 * when the helper's connection is an EstimateDBConnectionInfo. GetDatabaseType stands apart: it
 * asks a named database which kind it is.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using DorriVia.Data;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data.SqlClient
{
	/// <summary>
	/// Uses the connection, read options, read cache, strategy factory and Helper inherited from
	/// SqlServiceStrategy. Every stored-procedure call made by the instance read methods carries
	/// Helper.CreateEstimateIdParameter, so results are limited to the current estimate.
	/// </summary>
	internal class SqlDBServiceStrategyBase : SqlServiceStrategy
	{
		internal SqlDBServiceStrategyBase(SqlServiceStrategyFactory serviceStrategyFactory, ConnectionInfo connectionInfo,
			EntityReadOptions readOptions, EntityReadCacheSet readCache)
			: base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
		{
		}

		/// <summary>
		/// The lambda passes this strategy's ConnectionInfo and ReadOptions into the static reader,
		/// so one mapper serves both this call and any code that has only a connection and options.
		/// </summary>
		public BuildInfoEntity ReadBuildInfo()
		{
			var parameters = new[] {Helper.CreateEstimateIdParameter()};

			return Helper.ReadSingleFromStoredProcedure(
				"[dbo].[est__BuildInfo_Select]",
				parameters,
				reader => ReadBuildInfoEntity(ConnectionInfo, ReadOptions, reader));
		}

		/// <summary>
		/// Reads the crew calculation header first, then fills its labor and equipment rate tables.
		/// ReadRelatedCrewInfoEntities returns at once on a null entity, so a null result from the
		/// helper comes back unchanged.
		/// </summary>
		public CrewInfoEntity ReadCrewInfo()
		{
			var parameters = new[] {Helper.CreateEstimateIdParameter()};

			var entity = Helper.ReadSingleFromStoredProcedure(
				"[dbo].[est__CrewCalc_Select]",
				parameters,
				reader => ReadCrewInfoEntity(ConnectionInfo, ReadOptions, reader));

			ReadRelatedCrewInfoEntities(entity);

			return entity;
		}

		/// <summary>
		/// Reads the single general-settings row and maps it with the layout that matches the
		/// connection type.
		/// </summary>
		public GeneralSettingsInfoEntity ReadGeneralSettingsInfo()
		{
			var parameters = new[] {Helper.CreateEstimateIdParameter()};

			return Helper.ReadSingleFromStoredProcedure(
				"[dbo].[est__GeneralSettings_Select]",
				parameters,
				reader => ReadGeneralSettingsInfoEntity(ConnectionInfo, ReadOptions, reader));
		}

		/// <summary>
		/// Passes the instance method group rather than a lambda, because ReadUserFieldNamesEntity
		/// takes ConnectionInfo and ReadOptions from the strategy itself.
		/// </summary>
		public UserFieldNamesEntity ReadUserFieldNames()
		{
			var parameters = new[] {Helper.CreateEstimateIdParameter()};

			return Helper.ReadSingleFromStoredProcedure(
				"[dbo].[est__UserFieldNames_Select]",
				parameters,
				ReadUserFieldNamesEntity);
		}

		/// <summary>
		/// Looks up one spreadsheet sequence by id. Both the sequence id and the estimate id go to
		/// the procedure, so an id that belongs to another estimate does not match.
		/// </summary>
		public SpreadsheetSequenceEntity ReadSpreadsheetSequenceId(int spreadsheetSequenceId)
		{
			var parameters = new[]
				{
					Helper.CreateParameter("SpreadsheetSequenceId", spreadsheetSequenceId),
					Helper.CreateEstimateIdParameter()
				};

			return Helper.ReadSingleFromStoredProcedure(
				"[dbo].[est_SpreadsheetSequence_SelectById]",
				parameters,
				ReadSpreadsheetSequenceEntity);
		}

		/// <summary>
		/// Reads every spreadsheet sequence of the estimate into a new collection, then puts it in
		/// display order.
		/// </summary>
		public SpreadsheetSequenceEntityCollection ReadSpreadsheetSequences()
		{
			var parameters = new[] {Helper.CreateEstimateIdParameter()};
			var collection = new SpreadsheetSequenceEntityCollection();

			Helper.ReadMultipleFromStoredProcedure(
				"[dbo].[est_SpreadsheetSequence_Select]",
				parameters,
				collection,
				ReadSpreadsheetSequenceEntity);

			// List.Sort is not stable, so sequences with equal DisplayOrder can come back in any
			// relative order. Example: rows with orders 3, 1, 2 are returned as 1, 2, 3.
			collection.ItemsList.Sort((x, y) => x.DisplayOrder.CompareTo(y.DisplayOrder));

			return collection;
		}

		/// <summary>
		/// Rows are mapped by ReadStandardDBItemSequenceEntity, which casts ConnectionInfo to
		/// StandardDBConnectionInfo. On any other connection type the read throws
		/// InvalidCastException as soon as the first row is mapped; an empty result throws nothing.
		/// </summary>
		public StandardDBItemSequenceEntityCollection ReadStandardDBItemSequences()
		{
			var parameters = new[] { Helper.CreateEstimateIdParameter() };
			var collection = new StandardDBItemSequenceEntityCollection();

			Helper.ReadMultipleFromStoredProcedure(
				"[dbo].[est_StandardDBItemSequence_Select]",
				parameters,
				collection,
				ReadStandardDBItemSequenceEntity);

			collection.ItemsList.Sort((x, y) => x.DisplayOrder.CompareTo(y.DisplayOrder));

			return collection;
		}

		/// <summary>
		/// Inserts a new build-info row for the current estimate. GlobalDataSourceId is a fresh
		/// random Guid on each call, so repeated calls produce rows with different ids. The two
		/// flags start false and ReasonInvalid starts at 0; userName fills both LastUser and
		/// CreatedBy.
		/// </summary>
		public void SetBuildInfoDefaults(string userName)
		{
			const string storedProcedureName = "[dbo].[est__BuildInfo_Insert]";
			// A single DateTime.Now reading feeds both BuildDate and LastModifiedDate, so the two
			// stamps are exactly equal. The value is local time, not UTC.
			var now = DateTime.Now;
			var parameters = new[]
				{
					Helper.CreateParameter("GlobalDataSourceId", Guid.NewGuid()),
					Helper.CreateParameter("BuildDate", now),
					Helper.CreateParameter("FullPathPvMigration", string.Empty, 260),
					Helper.CreateParameter("LastModifiedDate", now),
					Helper.CreateParameter("LastUser", userName, 128),
					Helper.CreateParameter("DatabaseInitialized", false),
					Helper.CreateParameter("Invalid", false),
					Helper.CreateParameter("ReasonInvalid", 0),
					Helper.CreateParameter("CreatedBy", userName),
					Helper.CreateEstimateIdParameter()
				};

			Helper.ExecuteNonReaderStoredProcedure(storedProcedureName, parameters);
		}

		/// <summary>
		/// Reads every addon bond of the estimate, sorted by Ordinality. The list overloads of
		/// ReadRelatedAddonBondEntities use it to load all bonds in one call instead of one call
		/// per addon.
		/// </summary>
		public AddonBondEntityCollection ReadAddonBonds()
		{
			var parameters = new[] {Helper.CreateEstimateIdParameter()};

			return ReadAddonBonds("[dbo].[est_AddonBond_Select]", parameters);
		}

		/// <summary>
		/// Reads only the bonds of one addon. The single-entity ReadRelatedAddonBondEntities uses
		/// it. Unlike ReadFormattedFieldListItemsByFormattedFieldId, a non-positive addonId is
		/// still sent to the database.
		/// </summary>
		public AddonBondEntityCollection ReadAddonBondsByAddonId(int addonId)
		{
			var parameters = new[]
				{
					Helper.CreateEstimateIdParameter(),
					Helper.CreateParameter("AddonId", addonId)
				};

			return ReadAddonBonds("[dbo].[est_AddonBond_SelectByAddonId]", parameters);
		}

		/// <summary>
		/// Loads all formatted fields, then attaches their list items when the read options ask for
		/// them. The collection is passed on as an IList, so ReadRelatedFormattedFieldEntities can
		/// choose between one targeted query and one bulk query from its Count.
		/// </summary>
		public FormattedFieldEntityCollection ReadFormattedFields()
		{
			var parameters = new[] { Helper.CreateEstimateIdParameter() };
			var collection = new FormattedFieldEntityCollection();

			Helper.ReadMultipleFromStoredProcedure(
				"[dbo].[est_FormattedField_Select]",
				parameters,
				collection,
				ReadFormattedField);

			ReadRelatedFormattedFieldEntities(collection);

			return collection;
		}

		public FormattedFieldListItemEntityCollection ReadFormattedFieldListItemsByFormattedFieldId(
			int formattedFieldId)
		{
			// A non-positive id gets an empty collection and no procedure call. Example: an
			// unsaved field with Id 0 gets an empty ListItems.
			if (formattedFieldId <= 0)
			{
				return new FormattedFieldListItemEntityCollection();
			}

			var parameters = new[]
				{
					Helper.CreateEstimateIdParameter(),
					Helper.CreateParameter("FormattedFieldId", formattedFieldId)
				};

			return ReadFormattedFieldListItems("[dbo].[est_FormattedFieldListItem_SelectByFormattedFieldId]", parameters);
		}

		/// <summary>
		/// Returns the kind reported by est_GetDatabaseType in the named database. A null
		/// connection or an empty name returns Undefined before any connection is opened.
		/// </summary>
		internal static EstimatingDBKind GetDatabaseType(ConnectionInfo connectionInfo, string databaseName)
		{
			if (connectionInfo == null || string.IsNullOrEmpty(databaseName))
			{
				// Return undefined.
				return EstimatingDBKind.Undefined;
			}

			// This call sits outside the try block, so an exception from GetInstanceConnectionInfo
			// reaches the caller instead of being turned into Undefined.
			var instanceConnectionInfo = ConnectionInfoNavigator.GetInstanceConnectionInfo(connectionInfo);

			// Any exception raised while opening the connection, switching database or running the
			// procedure, such as an unknown database name or a missing procedure, is caught and
			// reported as Undefined. The using blocks still dispose the command and connection.
			try
			{
				using (var sqlConnection = instanceConnectionInfo.CreateOpenConnection())
				{
					using (var sqlCommand = instanceConnectionInfo.CreateCommand(sqlConnection))
					{
						// Switches the open connection to the target database, so the unqualified
						// procedure runs in databaseName rather than in the database the
						// connection opened on.
						sqlConnection.ChangeDatabase(databaseName);
						sqlCommand.CommandType = CommandType.StoredProcedure;
						// The output parameter starts as DBNull and is typed Int32, so the
						// procedure can write an integer kind back into it.
						var outputParameter = sqlCommand.Parameters.AddWithValue("@DatabaseType", DBNull.Value);
						outputParameter.DbType = DbType.Int32;
						outputParameter.Direction = ParameterDirection.Output;

						sqlCommand.CommandText = "[dbo].[est_GetDatabaseType]";

						sqlCommand.ExecuteNonQuery();

						// A null or DBNull result falls through to Undefined. The enum cast
						// accepts any integer, so a value with no named EstimatingDBKind member
						// comes back as it is.
						if (outputParameter.Value != null && outputParameter.Value != DBNull.Value)
						{
							return
								(EstimatingDBKind)
								Convert.ToInt32(outputParameter.Value, CultureInfo.InvariantCulture);
						}
					}
				}
			}
			catch (Exception)
			{
				// Swallow exception and return undefined.
			}

			// Return undefined.
			return EstimatingDBKind.Undefined;
		}

		/// <summary>
		/// Static, so it needs only the connection and options passed in, not a strategy instance.
		/// An EstimateConnectionInfo, or any subclass of it, selects EstimateDBRead; every other
		/// connection type selects StandardDBRead. The new entity starts Unchanged and carries the
		/// connection and options it was read with.
		/// </summary>
		internal static BuildInfoEntity ReadBuildInfoEntity(ConnectionInfo connectionInfo,
			EntityReadOptions readOptions, IDataRecord reader)
		{
			var entity = new BuildInfoEntity(
				connectionInfo is EstimateConnectionInfo
					? _BuildInfoValues.EstimateDBRead(reader)
					: _BuildInfoValues.StandardDBRead(reader),
				EntityState.Unchanged) {ConnectionInfo = connectionInfo, ReadOptions = readOptions};

			return entity;
		}

		/// <summary>
		/// Same pattern as ReadBuildInfoEntity for the crew calculation row. Rate tables are not
		/// loaded here; ReadCrewInfo adds them afterwards.
		/// </summary>
		internal static CrewInfoEntity ReadCrewInfoEntity(ConnectionInfo connectionInfo, EntityReadOptions readOptions,
			IDataRecord reader)
		{
			var entity = new CrewInfoEntity(
				connectionInfo is EstimateConnectionInfo
					? _CrewCalcValues.EstimateDBRead(reader)
					: _CrewCalcValues.StandardDBRead(reader),
				EntityState.Unchanged) {ConnectionInfo = connectionInfo, ReadOptions = readOptions};

			return entity;
		}

		/// <summary>
		/// Same pattern for the general settings row. The connection type alone picks the column
		/// layout.
		/// </summary>
		internal static GeneralSettingsInfoEntity ReadGeneralSettingsInfoEntity(ConnectionInfo connectionInfo,
			EntityReadOptions readOptions, IDataRecord reader)
		{
			var entity = new GeneralSettingsInfoEntity(
				connectionInfo is EstimateConnectionInfo
					? _GeneralSettingsValues.EstimateDBRead(reader)
					: _GeneralSettingsValues.StandardDBRead(reader),
				EntityState.Unchanged) {ConnectionInfo = connectionInfo, ReadOptions = readOptions};

			return entity;
		}

		/// <summary>
		/// Same pattern for a formatted field. List items are attached afterwards, by
		/// ReadRelatedFormattedFieldEntities.
		/// </summary>
		internal static FormattedFieldEntity ReadFormattedFieldEntity(ConnectionInfo connectionInfo,
			EntityReadOptions readOptions, IDataRecord reader)
		{
			var entity = new FormattedFieldEntity(
				connectionInfo is EstimateConnectionInfo
					? FormattedFieldValues.EstimateDBRead(reader)
					: FormattedFieldValues.StandardDBRead(reader),
				EntityState.Unchanged) { ConnectionInfo = connectionInfo, ReadOptions = readOptions };

			return entity;
		}

		/// <summary>
		/// Same mapping as the instance ReadFormattedFieldListItem, except that the connection and
		/// options are passed in instead of taken from the strategy.
		/// </summary>
		internal static FormattedFieldListItemEntity ReadFormattedFieldListItemEntity(
			ConnectionInfo connectionInfo,
			EntityReadOptions readOptions, IDataRecord reader)
		{
			var entity = new FormattedFieldListItemEntity(
				connectionInfo is EstimateConnectionInfo
					? FormattedFieldListItemValues.EstimateDBRead(reader)
					: FormattedFieldListItemValues.StandardDBRead(reader),
				EntityState.Unchanged) { ConnectionInfo = connectionInfo, ReadOptions = readOptions };

			return entity;
		}

		/// <summary>
		/// Single-addon variant. When the read options call for bonds, it issues one filtered query
		/// for this addon and replaces Bonds. Otherwise Bonds is left as it was.
		/// </summary>
		protected void ReadRelatedAddonBondEntities(AddonEntity entity)
		{
			if (!AddonEntity.ShouldReadWithBonds(ReadOptions))
			{
				return;
			}

			entity.Bonds = ReadAddonBondsByAddonId(entity.Id);
		}

		/// <summary>
		/// Bulk variant. It reads all bonds of the estimate once and distributes them by ParentId,
		/// which avoids one query per addon. ReadAddonBonds sorts by Ordinality before the
		/// grouping, so each addon's collection keeps that order.
		/// </summary>
		protected void ReadRelatedAddonBondEntities(IEnumerable<AddonEntity> entities)
		{
			if (!AddonEntity.ShouldReadWithBonds(ReadOptions))
			{
				return;
			}

			var bonds = ReadAddonBonds();
			// Maps an addon id to its bonds. Example: bonds with ParentId 4, 4 and 9 give 4 → two
			// bonds and 9 → one bond.
			var parentIdBondsDictionary = new Dictionary<int, AddonBondEntityCollection>();

			foreach (var bond in bonds)
			{
				AddonBondEntityCollection child;

				if (!parentIdBondsDictionary.TryGetValue(bond.ParentId, out child))
				{
					child = new AddonBondEntityCollection();

					parentIdBondsDictionary.Add(bond.ParentId, child);
				}

				child.Add(bond);
			}

			// Every passed addon receives a collection, an empty one when no bond names it, so
			// this loop never assigns a null Bonds. Bonds whose ParentId matches none of the
			// passed addons are left out.
			foreach (var entity in entities)
			{
				AddonBondEntityCollection bondEntities;

				if (!parentIdBondsDictionary.TryGetValue(entity.Id, out bondEntities))
				{
					bondEntities = new AddonBondEntityCollection();
				}

				entity.Bonds = bondEntities;
			}
		}

		/// <summary>
		/// Same steps as the IEnumerable overload. Overload resolution picks this one for arguments
		/// typed as IList&lt;AddonEntity&gt; or List&lt;AddonEntity&gt;, because IList&lt;T&gt; is
		/// the more specific conversion.
		/// </summary>
		protected void ReadRelatedAddonBondEntities(IList<AddonEntity> entities)
		{
			if (!AddonEntity.ShouldReadWithBonds(ReadOptions))
			{
				return;
			}

			var bonds = ReadAddonBonds();
			var parentIdBondsDictionary = new Dictionary<int, AddonBondEntityCollection>();

			foreach (var bond in bonds)
			{
				AddonBondEntityCollection child;

				if (!parentIdBondsDictionary.TryGetValue(bond.ParentId, out child))
				{
					child = new AddonBondEntityCollection();

					parentIdBondsDictionary.Add(bond.ParentId, child);
				}

				child.Add(bond);
			}

			foreach (var entity in entities)
			{
				AddonBondEntityCollection bondEntities;

				if (!parentIdBondsDictionary.TryGetValue(entity.Id, out bondEntities))
				{
					bondEntities = new AddonBondEntityCollection();
				}

				entity.Bonds = bondEntities;
			}
		}

		/// <summary>
		/// Shared by both bond reads, so each result is sorted by Ordinality in the same way. The
		/// procedure name and the parameters decide whether all bonds or one addon's bonds are
		/// fetched.
		/// </summary>
		private AddonBondEntityCollection ReadAddonBonds(string storedProcedureName, IEnumerable<DbParameter> parameters)
		{
			var collection = new AddonBondEntityCollection();

			Helper.ReadMultipleFromStoredProcedure(
				storedProcedureName,
				parameters,
				collection,
				ReadAddonBondEntity);

			collection.ItemsList.Sort((x, y) => x.Ordinality.CompareTo(y.Ordinality));

			return collection;
		}

		/// <summary>
		/// Reads every list item of the estimate. Its only caller is the multi-field path of
		/// ReadRelatedFormattedFieldEntities.
		/// </summary>
		private FormattedFieldListItemEntityCollection ReadFormattedFieldListItems()
		{
			var parameters = new[] { Helper.CreateEstimateIdParameter() };

			return ReadFormattedFieldListItems("[dbo].[est_FormattedFieldListItem_Select]", parameters);
		}

		/// <summary>
		/// Shared by the all-items read and the by-field read. Both results come back sorted by
		/// Ordinality.
		/// </summary>
		private FormattedFieldListItemEntityCollection ReadFormattedFieldListItems(
			string storedProcedureName, IEnumerable<DbParameter> parameters)
		{
			var collection = new FormattedFieldListItemEntityCollection();

			Helper.ReadMultipleFromStoredProcedure(
				storedProcedureName,
				parameters,
				collection,
				ReadFormattedFieldListItem);

			collection.ItemsList.Sort((x, y) => x.Ordinality.CompareTo(y.Ordinality));

			return collection;
		}

		/// <summary>
		/// Picks the query by the number of fields. An empty list, or options that exclude list
		/// items, cost no query. A single field gets one filtered query. Two or more fields get one
		/// bulk read grouped by ParentId.
		/// </summary>
		private void ReadRelatedFormattedFieldEntities(IList<FormattedFieldEntity> entities)
		{
			if (entities.Count == 0 || !FormattedFieldEntity.ShouldReadWithListItems(ReadOptions))
			{
				return;
			}

			if (entities.Count == 1)
			{
				// With one field, the filtered procedure avoids loading every list item of the
				// estimate. A field whose Id is 0 or less gets an empty collection without any
				// query.
				var entity = entities[0];
				entity.ListItems = ReadFormattedFieldListItemsByFormattedFieldId(entity.Id);

				return;
			}

			var listItems = ReadFormattedFieldListItems();
			// Example: fields 3 and 5, with items whose ParentId is 3, 3, 5 and 8, leave field 3
			// with two items and field 5 with one; the item for 8 is not attached. Items keep the
			// Ordinality order produced by ReadFormattedFieldListItems.
			var parentIdListItemsDictionary = new Dictionary<int, FormattedFieldListItemEntityCollection>();

			foreach (var listItem in listItems)
			{
				FormattedFieldListItemEntityCollection child;

				if (!parentIdListItemsDictionary.TryGetValue(listItem.ParentId, out child))
				{
					child = new FormattedFieldListItemEntityCollection();

					parentIdListItemsDictionary.Add(listItem.ParentId, child);
				}

				child.Add(listItem);
			}

			foreach (var entity in entities)
			{
				FormattedFieldListItemEntityCollection listItemEntities;

				// A field with no items still gets an empty collection, so ListItems is assigned
				// for every field in the list.
				if (!parentIdListItemsDictionary.TryGetValue(entity.Id, out listItemEntities))
				{
					listItemEntities = new FormattedFieldListItemEntityCollection();
				}

				entity.ListItems = listItemEntities;
			}
		}

		/// <summary>
		/// Loads the labor and equipment rate tables that the crew header refers to, in a single
		/// ReadRateTables call, and only those that the read options request.
		/// </summary>
		private void ReadRelatedCrewInfoEntities(CrewInfoEntity entity)
		{
			if (entity == null)
			{
				return;
			}

			// Capacity 2 covers the labor id and the equipment id. An id of 0 counts as no table
			// and is not requested, and an id is added only when its option is on. Example: labor
			// id 7 with its option on and equipment id 0 give a request for [7] alone.
			var rateTableIds = new List<int>(2);

			if (entity.LaborRateTableId != 0 && CrewInfoEntity.ShouldReadWithLaborRateTable(ReadOptions))
			{
				rateTableIds.Add(entity.LaborRateTableId);
			}

			if (entity.EquipmentRateTableId != 0 &&
			    CrewInfoEntity.ShouldReadWithEquipmentRateTable(ReadOptions))
			{
				rateTableIds.Add(entity.EquipmentRateTableId);
			}

			// When nothing is requested, no crew strategy is created, and LaborRateTable and
			// EquipmentRateTable keep their current values.
			if (rateTableIds.Count == 0)
			{
				return;
			}

			// The crew strategy comes from the factory with this strategy's connection, read
			// options and ReadCache, so the rate table read is handed the same cache object.
			var crewStrategy = ServiceStrategyFactory.CreateCrewServiceStrategy(ConnectionInfo, ReadOptions,
				ReadCache);
			var rateTables = crewStrategy.ReadRateTables(rateTableIds);

			// Assignment depends only on the option, not on the id. When the option is on but the
			// id was 0 or is missing from the result, the property receives the out value of a
			// failed lookup, which for a dictionary is null.
			if (CrewInfoEntity.ShouldReadWithLaborRateTable(ReadOptions))
			{
				RateTableEntity rateTable;

				rateTables.TryGetValue(entity.LaborRateTableId, out rateTable);
				entity.LaborRateTable = rateTable;
			}

			if (CrewInfoEntity.ShouldReadWithEquipmentRateTable(ReadOptions))
			{
				RateTableEntity rateTable;

				rateTables.TryGetValue(entity.EquipmentRateTableId, out rateTable);
				entity.EquipmentRateTable = rateTable;
			}
		}

		/// <summary>
		/// Instance mapper that takes the connection and options from the strategy. The connection
		/// type picks the column layout, as in the static readers.
		/// </summary>
		private UserFieldNamesEntity ReadUserFieldNamesEntity(IDataRecord reader)
		{
			var entity = new UserFieldNamesEntity(
				ConnectionInfo is EstimateConnectionInfo
					? _UserFieldNamesValues.EstimateDBRead(reader)
					: _UserFieldNamesValues.StandardDBRead(reader),
				EntityState.Unchanged)
				{
					ConnectionInfo = ConnectionInfo,
					ReadOptions = ReadOptions,
				};

			return entity;
		}

		/// <summary>
		/// Mapper for one addon bond row. ReadAddonBonds sorts the rows by Ordinality after all of
		/// them are mapped.
		/// </summary>
		private AddonBondEntity ReadAddonBondEntity(IDataRecord reader)
		{
			var entity = new AddonBondEntity(
				ConnectionInfo is EstimateConnectionInfo
					? AddonBondValues.EstimateDBRead(reader)
					: AddonBondValues.StandardDBRead(reader),
				EntityState.Unchanged)
				{
					ConnectionInfo = ConnectionInfo,
					ReadOptions = ReadOptions,
				};

			return entity;
		}

		/// <summary>
		/// Adapter with the IDataRecord-only signature the helper expects. It forwards to the
		/// static reader together with this strategy's connection and options.
		/// </summary>
		private FormattedFieldEntity ReadFormattedField(IDataRecord reader)
		{
			var entity = ReadFormattedFieldEntity(ConnectionInfo, ReadOptions, reader);

			return entity;
		}

		/// <summary>
		/// Instance twin of ReadFormattedFieldListItemEntity. It draws the connection and options
		/// from the strategy.
		/// </summary>
		private FormattedFieldListItemEntity ReadFormattedFieldListItem(
			IDataRecord reader)
		{
			var entity = new FormattedFieldListItemEntity(
				ConnectionInfo is EstimateConnectionInfo
					? FormattedFieldListItemValues.EstimateDBRead(reader)
					: FormattedFieldListItemValues.StandardDBRead(reader),
				EntityState.Unchanged)
			{
				ConnectionInfo = ConnectionInfo,
				ReadOptions = ReadOptions,
			};

			return entity;
		}

		/// <summary>
		/// Used both by the by-id read and by the all-sequences read, so both results map rows with
		/// the same layout choice.
		/// </summary>
		private SpreadsheetSequenceEntity ReadSpreadsheetSequenceEntity(IDataRecord reader)
		{
			var entity = new SpreadsheetSequenceEntity(
				ConnectionInfo is EstimateConnectionInfo
					? SpreadsheetSequenceValues.EstimateDBRead(reader)
					: SpreadsheetSequenceValues.StandardDBRead(reader),
				EntityState.Unchanged) {ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions};

			return entity;
		}

		/// <summary>
		/// Only a standard layout is read for this entity, so no connection-type test is made. The
		/// explicit cast to StandardDBConnectionInfo throws InvalidCastException for any other
		/// connection type.
		/// </summary>
		private StandardDBItemSequenceEntity ReadStandardDBItemSequenceEntity(IDataRecord reader)
		{
			var entity = new StandardDBItemSequenceEntity(
				StandardDBItemSequenceValues.StandardDBRead(reader),
				EntityState.Unchanged) { ConnectionInfo =(StandardDBConnectionInfo)ConnectionInfo, ReadOptions = ReadOptions };

			return entity;
		}

		/// <summary>
		/// Base for the one-row header tables. It holds a table name, an estimate and a
		/// non-estimate parameter builder, and an id setter, and adapts them to the inherited
		/// InsertOrUpdate. Deleting a single entity through this policy is not supported.
		/// </summary>
		internal abstract class SqlHeaderEntityWriterPolicy<TEntity> : SqlEntityWriterPolicy<TEntity>
			where TEntity : Entity
		{
			/// <summary>
			/// Table name handed to the inherited InsertOrUpdate on every single-entity write.
			/// </summary>
			private readonly string tableName;

			/// <summary>
			/// Builds the parameters for the estimate layout. The bool argument is the isInsert
			/// flag supplied by the inherited writer.
			/// </summary>
			private readonly Func<TEntity, bool, List<DbParameter>> getEstimateParametersFunc;

			/// <summary>
			/// Builds the parameters for the non-estimate layout, taking the same isInsert flag.
			/// </summary>
			private readonly Func<TEntity, bool, List<DbParameter>> getNonEstimateParametersFunc;

			/// <summary>
			/// Writes the id that the inherited InsertOrUpdate reports back onto the entity.
			/// </summary>
			private readonly Action<TEntity, int> setIdFunc;

			internal SqlHeaderEntityWriterPolicy(
				string tableName,
				Func<TEntity, bool, List<DbParameter>> getEstimateParametersFunc,
				Func<TEntity, bool, List<DbParameter>> getNonEstimateParametersFunc,
				Action<TEntity, int> setIdFunc)
			{
				// Only tableName and setIdFunc are checked. The two parameter builders are stored
				// as given, null included.
				if (tableName == null)
				{
					throw new ArgumentNullException("tableName");
				}

				if (setIdFunc == null)
				{
					throw new ArgumentNullException("setIdFunc");
				}

				this.tableName = tableName;
				this.getEstimateParametersFunc = getEstimateParametersFunc;
				this.getNonEstimateParametersFunc = getNonEstimateParametersFunc;
				this.setIdFunc = setIdFunc;
			}

			internal override void InsertOrUpdate(
				EntityWriteContext context,
				SqlCrudHelper helper,
				SqlTransaction transaction,
				TEntity entity)
			{
				// The lambdas close over entity, so the inherited method's callbacks, which
				// receive only an id or an isInsert flag, write to and read from this entity.
				InsertOrUpdate(
					context,
					helper,
					transaction,
					id => setIdFunc(entity, id),
					entity,
					tableName,
					isInsert => getEstimateParametersFunc(entity, isInsert),
					isInsert => getNonEstimateParametersFunc(entity, isInsert));
			}

			/// <summary>
			/// Header rows are not removed one at a time through this policy; every call throws
			/// NotSupportedException.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, TEntity entity)
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Does not override InsertOrUpdateEntities, so batches of build-info entities use the
		/// inherited implementation, with the _BuildInfo table and the builders given here.
		/// </summary>
		internal sealed class BuildInfoEntityWriterPolicy : SqlHeaderEntityWriterPolicy<BuildInfoEntity>
		{
			internal BuildInfoEntityWriterPolicy() : base(
				"_BuildInfo",
				(entity, isInsert) => entity.CurrentValues.EstimateDBCreateInsertUpdateParameters(isInsert),
				(entity, isInsert) => entity.CurrentValues.StandardDBCreateInsertUpdateParameters(isInsert),
				(entity, id) => { entity.Id = id; })
			{
			}
		}

		/// <summary>
		/// Crew calculation header. Single writes use the _CrewCalc table, and batch writes are
		/// routed by connection type in InsertOrUpdateEntities.
		/// </summary>
		internal sealed class CrewInfoEntityWriterPolicy : SqlHeaderEntityWriterPolicy<CrewInfoEntity>
		{
			internal CrewInfoEntityWriterPolicy() : base(
				"_CrewCalc",
				(entity, isInsert) => entity.CurrentValues.EstimateDBCreateInsertUpdateParameters(isInsert),
				(entity, isInsert) => entity.CurrentValues.StandardDBCreateInsertUpdateParameters(isInsert),
				(entity, id) => { entity.Id = id; })
			{
			}

			public override void InsertOrUpdateEntities(
				EntityWriteContext context,
				SqlCrudHelper helper,
				SqlTransaction transaction,
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				// The EstimateDBConnectionInfo test is separate from the EstimateConnectionInfo
				// test the readers use. On this path only MultiEstUpdate is named, and an empty
				// string fills the insert procedure slot. Each row gets its estimate id from
				// MultiEstimateAddTableValuedParameterRow.
				if (helper.ConnectionInfo is EstimateDBConnectionInfo)
				{
					InsertOrUpdateEntitiesMultiEstimate(
						context,
						helper,
						transaction,
						entitiesInfo,
						string.Empty,
						"[dbo].[est__CrewCalc_MultiEstUpdate]",
						_CrewCalcValues.MultiEstimateCreateTableValuedParameterColumns,
						(entity, rowId, estimateId, rows) =>
							entity.CurrentValues.MultiEstimateAddTableValuedParameterRow(rowId, estimateId, rows),
						(entity, id) => { entity.Id = id; });
				}
				else
				{
					// Other connections use the bulk update and bulk insert procedures with the
					// estimate column layout only. The standard-layout columns and the standard
					// row builder are passed as null.
					InsertOrUpdateEntities(
						context,
						helper,
						transaction,
						entitiesInfo,
						"[dbo].[est__CrewCalc_BulkUpdate]",
						"[dbo].[est__CrewCalc_BulkInsert]",
						_CrewCalcValues.EstimateDBCreateTableValuedParameterColumns,
						null,
						(entity, rowId, rows) =>
							entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
						null,
						(entity, id) => { entity.Id = id; },
						20,
						DefaultMaximumInsertOrUpdateBatchSize);
				}
			}
		}

		/// <summary>
		/// Same routing as CrewInfoEntityWriterPolicy, against the _GeneralSettings procedures:
		/// update-only on multi-estimate connections, estimate-layout bulk procedures otherwise.
		/// </summary>
		internal sealed class GeneralSettingsInfoEntityWriterPolicy
			: SqlHeaderEntityWriterPolicy<GeneralSettingsInfoEntity>
		{
			internal GeneralSettingsInfoEntityWriterPolicy() : base(
				"_GeneralSettings",
				(entity, isInsert) => entity.CurrentValues.EstimateDBCreateInsertUpdateParameters(isInsert),
				(entity, isInsert) => entity.CurrentValues.StandardDBCreateInsertUpdateParameters(isInsert),
				(entity, id) => { entity.Id = id; })
			{
			}

			public override void InsertOrUpdateEntities(
				EntityWriteContext context,
				SqlCrudHelper helper,
				SqlTransaction transaction,
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				if (helper.ConnectionInfo is EstimateDBConnectionInfo)
				{
					InsertOrUpdateEntitiesMultiEstimate(
						context,
						helper,
						transaction,
						entitiesInfo,
						string.Empty,
						"[dbo].[est__GeneralSettings_MultiEstUpdate]",
						_GeneralSettingsValues.MultiEstimateCreateTableValuedParameterColumns,
						(entity, rowId, estimateId, rows) =>
							entity.CurrentValues.MultiEstimateAddTableValuedParameterRow(rowId, estimateId, rows),
						(entity, id) => { entity.Id = id; });
				}
				else
				{
					InsertOrUpdateEntities(
						context,
						helper,
						transaction,
						entitiesInfo,
						"[dbo].[est__GeneralSettings_BulkUpdate]",
						"[dbo].[est__GeneralSettings_BulkInsert]",
						_GeneralSettingsValues.EstimateDBCreateTableValuedParameterColumns,
						null,
						(entity, rowId, rows) =>
							entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
						null,
						(entity, id) => { entity.Id = id; },
						20,
						DefaultMaximumInsertOrUpdateBatchSize);
				}
			}
		}

		/// <summary>
		/// Same routing as CrewInfoEntityWriterPolicy, against the _UserFieldNames procedures.
		/// </summary>
		internal sealed class UserFieldNamesEntityWriterPolicy : SqlHeaderEntityWriterPolicy<UserFieldNamesEntity>
		{
			internal UserFieldNamesEntityWriterPolicy() : base(
				"_UserFieldNames",
				(entity, isInsert) => entity.CurrentValues.EstimateDBCreateInsertUpdateParameters(isInsert),
				(entity, isInsert) => entity.CurrentValues.StandardDBCreateInsertUpdateParameters(isInsert),
				(entity, id) => { entity.Id = id; })
			{
			}

			public override void InsertOrUpdateEntities(
				EntityWriteContext context,
				SqlCrudHelper helper,
				SqlTransaction transaction,
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				if (helper.ConnectionInfo is EstimateDBConnectionInfo)
				{
					InsertOrUpdateEntitiesMultiEstimate(
						context,
						helper,
						transaction,
						entitiesInfo,
						string.Empty,
						"[dbo].[est__UserFieldNames_MultiEstUpdate]",
						_UserFieldNamesValues.MultiEstimateCreateTableValuedParameterColumns,
						(entity, rowId, estimateId, rows) =>
							entity.CurrentValues.MultiEstimateAddTableValuedParameterRow(rowId, estimateId, rows),
						(entity, id) => { entity.Id = id; });
				}
				else
				{
					InsertOrUpdateEntities(
						context,
						helper,
						transaction,
						entitiesInfo,
						"[dbo].[est__UserFieldNames_BulkUpdate]",
						"[dbo].[est__UserFieldNames_BulkInsert]",
						_UserFieldNamesValues.EstimateDBCreateTableValuedParameterColumns,
						null,
						(entity, rowId, rows) =>
							entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
						null,
						(entity, id) => { entity.Id = id; },
						20,
						DefaultMaximumInsertOrUpdateBatchSize);
				}
			}
		}

		/// <summary>
		/// Formatted fields. Batch writes and deletes are routed by connection type, and
		/// single-entity writes and deletes use the FormattedField table and procedures.
		/// </summary>
		internal sealed class FormattedFieldEntityWriterPolicy : SqlEntityWriterPolicy<FormattedFieldEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// Unlike the header policies, multi-estimate connections get both an insert and an
				// update procedure here.
				if (helper.ConnectionInfo is EstimateDBConnectionInfo)
				{
					InsertOrUpdateEntitiesMultiEstimate(
						context,
						helper,
						transaction,
						entitiesInfo,
						"[dbo].[est_FormattedField_MultiEstInsert]",
						"[dbo].[est_FormattedField_MultiEstUpdate]",
						FormattedFieldValues.MultiEstimateCreateTableValuedParameterColumns,
						(entity, rowId, estimateId, rows) =>
							entity.CurrentValues.MultiEstimateAddTableValuedParameterRow(rowId, estimateId, rows),
						(entity, id) => { entity.Id = id; });
				}
				else
				{
					// Example: three fields with IsTargetModified true, false and true make
					// targetsModified true, so the insert limit passed is 0 and the update limit
					// is int.MaxValue. With at most one such field, the limits are 20 and
					// DefaultMaximumInsertOrUpdateBatchSize.
					var targetsModified = TwoOrMoreTargetsModified(entitiesInfo);
					var maximumInsertBatchSize = targetsModified ? 0 : 20;
					var maximumUpdateBatchSize = targetsModified
						? int.MaxValue
						: DefaultMaximumInsertOrUpdateBatchSize;

					// Unlike the header policies, both the estimate and the standard column
					// layouts and row builders are supplied.
					InsertOrUpdateEntities(
						context,
						helper,
						transaction,
						entitiesInfo,
						"[dbo].[est_FormattedField_BulkUpdate]",
						"[dbo].[est_FormattedField_BulkInsert]",
						FormattedFieldValues.EstimateDBCreateTableValuedParameterColumns,
						FormattedFieldValues.StandardDBCreateTableValuedParameterColumns,
						(entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
						(entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
						(entity, id) => { entity.Id = id; },
						maximumInsertBatchSize,
						maximumUpdateBatchSize);
				}
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction,
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				// Multi-estimate connections delete through the MultiEstDelete procedure, keyed by
				// Id. Other connections use the bulk delete procedure.
				if (helper.ConnectionInfo is EstimateDBConnectionInfo)
				{
					DeleteMultiEstimateEntities(
						helper,
						transaction,
						entitiesInfo,
						(FormattedFieldEntity entity) => entity.Id,
						"[dbo].[est_FormattedField_MultiEstDelete]");
				}
				else
				{
					DeleteEntities(
						helper,
						transaction,
						entitiesInfo,
						e => e.Id,
						"[dbo].[est_FormattedField_BulkDelete]",
						5,
						DefaultMaximumInsertOrUpdateBatchSize);
				}
			}

			/// <summary>
			/// The method groups bind to the CurrentValues object the entity holds at the moment of
			/// this call, and the id setter writes the new id back onto the entity.
			/// </summary>
			internal override void InsertOrUpdate(
				EntityWriteContext context,
				SqlCrudHelper helper,
				SqlTransaction transaction,
				FormattedFieldEntity entity)
			{
				InsertOrUpdate(
					context,
					helper,
					transaction,
					id => entity.Id = id,
					entity,
					"FormattedField",
					entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
					entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
			}

			/// <summary>
			/// A null helper or entity throws. An entity whose Id is 0 or less is skipped with no
			/// procedure call; otherwise est_FormattedField_Delete runs inside the given
			/// transaction.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, FormattedFieldEntity entity)
			{
				if (helper == null)
				{
					throw new ArgumentNullException("helper");
				}

				if (entity == null)
				{
					throw new ArgumentNullException("entity");
				}

				if (entity.Id > 0)
				{
					var parameters = new[]
						{
							helper.CreateEstimateIdParameter(),
							helper.CreateParameter("FormattedFieldId", entity.Id)
						};

					helper.ExecuteNonReaderStoredProcedure(
						transaction,
						"[dbo].[est_FormattedField_Delete]",
						parameters);
				}
			}

			/// <summary>
			/// Stops at the second modified entity, so only part of a long list may be scanned.
			/// Every entity must be a FormattedFieldEntity, or the cast throws
			/// InvalidCastException.
			/// </summary>
			private static bool TwoOrMoreTargetsModified(IEnumerable<EntityWriteInfo> entitiesInfo)
			{
				var modifiedCount = 0;

				foreach (var entityInfo in entitiesInfo)
				{
					if (((FormattedFieldEntity)entityInfo.Entity).IsTargetModified)
					{
						modifiedCount++;

						if (modifiedCount == 2)
						{
							return true;
						}
					}
				}

				return false;
			}
		}

		/// <summary>
		/// List items of formatted fields. An item is writable only while it has a parent, and
		/// Delete checks this too.
		/// </summary>
		internal sealed class FormattedFieldListItemEntityWriterPolicy
			: SqlEntityWriterPolicy<FormattedFieldListItemEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// Same routing as the formatted field policy: both multi-estimate procedures on
				// EstimateDBConnectionInfo, and the bulk procedures with both layouts on other
				// connections.
				if (helper.ConnectionInfo is EstimateDBConnectionInfo)
				{
					InsertOrUpdateEntitiesMultiEstimate(
						context,
						helper,
						transaction,
						entitiesInfo,
						"[dbo].[est_FormattedFieldListItem_MultiEstInsert]",
						"[dbo].[est_FormattedFieldListItem_MultiEstUpdate]",
						FormattedFieldListItemValues.MultiEstimateCreateTableValuedParameterColumns,
						(entity, rowId, estimateId, rows) =>
							entity.CurrentValues.MultiEstimateAddTableValuedParameterRow(rowId, estimateId, rows),
						(entity, id) => { entity.Id = id; });
				}
				else
				{
					InsertOrUpdateEntities(
						context,
						helper,
						transaction,
						entitiesInfo,
						"[dbo].[est_FormattedFieldListItem_BulkUpdate]",
						"[dbo].[est_FormattedFieldListItem_BulkInsert]",
						FormattedFieldListItemValues.EstimateDBCreateTableValuedParameterColumns,
						FormattedFieldListItemValues.StandardDBCreateTableValuedParameterColumns,
						(entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
						(entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
						(entity, id) => { entity.Id = id; },
						20,
						DefaultMaximumInsertOrUpdateBatchSize);
				}
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction,
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				if (helper.ConnectionInfo is EstimateDBConnectionInfo)
				{
					DeleteMultiEstimateEntities(
						helper,
						transaction,
						entitiesInfo,
						(FormattedFieldListItemEntity entity) => entity.Id,
						"[dbo].[est_FormattedFieldListItem_MultiEstDelete]");
				}
				else
				{
					DeleteEntities(
						helper,
						transaction,
						entitiesInfo,
						e => e.Id,
						"[dbo].[est_FormattedFieldListItem_BulkDelete]",
						5,
						DefaultMaximumInsertOrUpdateBatchSize);
				}
			}

			internal override void InsertOrUpdate(
				EntityWriteContext context,
				SqlCrudHelper helper,
				SqlTransaction transaction,
				FormattedFieldListItemEntity entity)
			{
				InsertOrUpdate(
					context,
					helper,
					transaction,
					id => entity.Id = id,
					entity,
					"FormattedFieldListItem",
					entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
					entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
			}

			/// <summary>
			/// Only a non-null item whose ParentId is positive is writable. Example: an item with
			/// ParentId 0 is not writable.
			/// </summary>
			internal override bool GetIsEntityWritable(FormattedFieldListItemEntity entity)
			{
				return entity != null && entity.ParentId > 0;
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction,
				FormattedFieldListItemEntity entity)
			{
				if (helper == null)
				{
					throw new ArgumentNullException("helper");
				}

				if (entity == null)
				{
					throw new ArgumentNullException("entity");
				}

				// Deletion follows writability: an item with Id of 0 or less, or with ParentId of
				// 0 or less, causes no procedure call.
				if (entity.Id <= 0 || !GetIsEntityWritable(entity))
				{
					return;
				}

				var parameters = new[]
				{
					helper.CreateEstimateIdParameter(),
					helper.CreateParameter("FormattedFieldListItemId", entity.Id)
				};

				helper.ExecuteNonReaderStoredProcedure(
					transaction,
					"[dbo].[est_FormattedFieldListItem_Delete]",
					parameters);
			}
		}

		/// <summary>
		/// No multi-estimate branch: every connection uses the bulk procedures, with both layouts
		/// supplied.
		/// </summary>
		internal sealed class SpreadsheetSequenceEntityWriterPolicy : SqlEntityWriterPolicy<SpreadsheetSequenceEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				InsertOrUpdateEntities(
					context,
					helper,
					transaction,
					entitiesInfo,
					"[dbo].[est_SpreadsheetSequence_BulkUpdate]",
					"[dbo].[est_SpreadsheetSequence_BulkInsert]",
					SpreadsheetSequenceValues.EstimateDBCreateTableValuedParameterColumns,
					SpreadsheetSequenceValues.StandardDBCreateTableValuedParameterColumns,
					(entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows),
					(entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
					(entity, id) => { entity.Id = id; },
					20,
					DefaultMaximumInsertOrUpdateBatchSize);
			}

			/// <summary>
			/// Bulk deletion keyed by Id, the same for every connection type.
			/// </summary>
			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction,
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				DeleteEntities(
					helper,
					transaction,
					entitiesInfo,
					e => e.Id,
					"[dbo].[est_SpreadsheetSequence_BulkDelete]",
					5,
					DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(
				EntityWriteContext context,
				SqlCrudHelper helper,
				SqlTransaction transaction,
				SpreadsheetSequenceEntity entity)
			{
				// Single write to the SpreadsheetSequence table, with builders bound to the
				// entity's current values.
				InsertOrUpdate(
					context,
					helper,
					transaction,
					id => entity.Id = id,
					entity,
					"SpreadsheetSequence",
					entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
					entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction,
				SpreadsheetSequenceEntity entity)
			{
				if (helper == null)
				{
					throw new ArgumentNullException("helper");
				}

				if (entity == null)
				{
					throw new ArgumentNullException("entity");
				}

				if (entity.Id > 0)
				{
					var parameters = new[]
						{
							helper.CreateEstimateIdParameter(),
							helper.CreateParameter("SpreadsheetSequenceId", entity.Id)
						};

					helper.ExecuteNonReaderStoredProcedure(
						transaction,
						"[dbo].[est_SpreadsheetSequence_Delete]",
						parameters);
				}
			}
		}

		/// <summary>
		/// Only the standard layout exists for this entity. The estimate columns and the estimate
		/// row builder are null, matching the reader, which has no estimate variant.
		/// </summary>
		internal sealed class StandardDBItemSequenceEntityWriterPolicy
			: SqlEntityWriterPolicy<StandardDBItemSequenceEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// The first null fills the estimate column layout slot and the second fills the
				// estimate row builder slot.
				InsertOrUpdateEntities(
					context,
					helper,
					transaction,
					entitiesInfo,
					"[dbo].[est_StandardDBItemSequence_BulkUpdate]",
					"[dbo].[est_StandardDBItemSequence_BulkInsert]",
					null,
					StandardDBItemSequenceValues.StandardDBCreateTableValuedParameterColumns,
					null,
					(entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
					(entity, id) => { entity.Id = id; },
					20,
					DefaultMaximumInsertOrUpdateBatchSize);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction,
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				DeleteEntities(
					helper,
					transaction,
					entitiesInfo,
					e => e.Id,
					"[dbo].[est_StandardDBItemSequence_BulkDelete]",
					5,
					DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(
				EntityWriteContext context,
				SqlCrudHelper helper,
				SqlTransaction transaction,
				StandardDBItemSequenceEntity entity)
			{
				// null fills the estimate parameter builder slot, leaving only the standard
				// builder.
				InsertOrUpdate(
					context,
					helper,
					transaction,
					id => entity.Id = id,
					entity,
					"StandardDBItemSequence",
					null,
					entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction,
				StandardDBItemSequenceEntity entity)
			{
				if (helper == null)
				{
					throw new ArgumentNullException("helper");
				}

				if (entity == null)
				{
					throw new ArgumentNullException("entity");
				}

				if (entity.Id > 0)
				{
					var parameters = new[]
						{
							helper.CreateEstimateIdParameter(),
							helper.CreateParameter("StandardDBItemSequenceId", entity.Id)
						};

					helper.ExecuteNonReaderStoredProcedure(
						transaction,
						"[dbo].[est_StandardDBItemSequence_Delete]",
						parameters);
				}
			}
		}

		/// <summary>
		/// Addon bonds. Every connection uses the bulk procedures, with both layouts supplied;
		/// there is no multi-estimate branch.
		/// </summary>
		internal sealed class AddonBondEntityWriterPolicy : SqlEntityWriterPolicy<AddonBondEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_AddonBond_BulkUpdate]", "[dbo].[est_AddonBond_BulkInsert]", AddonBondValues.EstimateDBCreateTableValuedParameterColumns, AddonBondValues.StandardDBCreateTableValuedParameterColumns, (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows), (entity, id) =>
	                                           {
		                                           entity.Id = id;
	                                           }, 20, DefaultMaximumInsertOrUpdateBatchSize);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction,
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_AddonBond_BulkDelete]", 5, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(
				EntityWriteContext context,
				SqlCrudHelper helper,
				SqlTransaction transaction,
				AddonBondEntity entity)
			{
				// Unlike most policies here, all four arguments are checked, transaction included,
				// before delegating to the inherited writer.
				if (context == null)
				{
					throw new ArgumentNullException("context");
				}

				if (helper == null)
				{
					throw new ArgumentNullException("helper");
				}

				if (transaction == null)
				{
					throw new ArgumentNullException("transaction");
				}

				if (entity == null)
				{
					throw new ArgumentNullException("entity");
				}

				InsertOrUpdate(
					context,
					helper,
					transaction,
					id => entity.Id = id,
					entity,
					"AddonBond",
					entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
					entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
			}

			/// <summary>
			/// Skips a bond whose Id is 0 or less; otherwise it deletes the bond by id within the
			/// current estimate and the given transaction.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, AddonBondEntity entity)
			{
				if (helper == null)
				{
					throw new ArgumentNullException("helper");
				}

				if (entity == null)
				{
					throw new ArgumentNullException("entity");
				}

				if (entity.Id > 0)
				{
					var parameters = new[]
						{
							helper.CreateEstimateIdParameter(),
							helper.CreateParameter("AddonBondId", entity.Id)
						};

					helper.ExecuteNonReaderStoredProcedure(
						transaction,
						"[dbo].[est_AddonBond_Delete]",
						parameters);
				}
			}
		}

		/// <summary>
		/// Same shape as AddonBondEntityWriterPolicy, against the AddonBasis procedures and table.
		/// </summary>
		internal sealed class AddonBasisEntityWriterPolicy : SqlEntityWriterPolicy<AddonBasisEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_AddonBasis_BulkUpdate]", "[dbo].[est_AddonBasis_BulkInsert]", AddonBasisValues.EstimateDBCreateTableValuedParameterColumns, AddonBasisValues.StandardDBCreateTableValuedParameterColumns, (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), (entity, rowId, rows) => entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows), (entity, id) =>
	                                           {
		                                           entity.Id = id;
	                                           }, 20, DefaultMaximumInsertOrUpdateBatchSize);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction,
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_AddonBasis_BulkDelete]", 5, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(
				EntityWriteContext context,
				SqlCrudHelper helper,
				SqlTransaction transaction,
				AddonBasisEntity entity)
			{
				if (context == null)
				{
					throw new ArgumentNullException("context");
				}

				if (helper == null)
				{
					throw new ArgumentNullException("helper");
				}

				if (transaction == null)
				{
					throw new ArgumentNullException("transaction");
				}

				if (entity == null)
				{
					throw new ArgumentNullException("entity");
				}

				InsertOrUpdate(
					context,
					helper,
					transaction,
					id => entity.Id = id,
					entity,
					"AddonBasis",
					entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
					entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, AddonBasisEntity entity)
			{
				if (helper == null)
				{
					throw new ArgumentNullException("helper");
				}

				if (entity == null)
				{
					throw new ArgumentNullException("entity");
				}

				if (entity.Id > 0)
				{
					var parameters = new[]
						{
							helper.CreateEstimateIdParameter(),
							helper.CreateParameter("AddonBasisId", entity.Id)
						};

					helper.ExecuteNonReaderStoredProcedure(
						transaction,
						"[dbo].[est_AddonBasis_Delete]",
						parameters);
				}
			}
		}
	}
}
