/*
 * Reads and writes Variable, Formula and FormulaTable rows in a SQL Server database for the
 * formula service. Reads either build SQL text or call stored procedures through Helper. Each
 * record becomes an entity marked Unchanged that carries this strategy's ConnectionInfo and
 * ReadOptions, and related Unit and Assembly entities are then resolved through ReadCache when
 * ReadOptions ask for them. Writes go through the three nested writer policies, which hand
 * procedure names, table-valued parameter columns, row builders and id callbacks to the
 * SqlEntityWriterPolicy base. The Formula and FormulaTable policies loosen their batch limits when
 * two or more entities in one write have changed unique-keyed columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data.SqlClient
{
	/// <summary>
	/// Contains methods declared by the <see cref="IFormulaServiceStrategy"/> interface
	/// that are specific to a SQL Server database.
	/// </summary>
	internal sealed class SqlFormulaServiceStrategy : SqlServiceStrategy, IFormulaServiceStrategy
	{
		#region Class Data Members

		/// <summary>
		/// Writes Variable entities. It makes no name-modification check, so it always passes the
		/// same batch limits of 20 and DefaultMaximumInsertOrUpdateBatchSize.
		/// </summary>
		internal sealed class VariableEntityWriterPolicy : SqlEntityWriterPolicy<VariableEntity>
		{
			/// <summary>
			/// Threshold handed to DeleteEntities below. It is internal so other code in the
			/// assembly can read it.
			/// </summary>
			internal const int BulkDeleteCount = 5;

			#region Base Class Member Overrides - SqlEntityWriterPolicy<VariableEntity>

			/// <summary>
			/// Update columns and update row assignment are null, so only the insert table-valued
			/// parameter shape is supplied. Each row is built from the entity's current values, and
			/// the id callback stores the id the base class hands back on the entity.
			/// </summary>
			public override void InsertOrUpdateEntities(EntityWriteContext context, 
				SqlCrudHelper helper, SqlTransaction transaction, 
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					// The Update stored procedure's name
					"[dbo].[est_Variable_BulkUpdate]",
					// The Insert stored procedure's name
					"[dbo].[est_Variable_BulkInsert]",
					// Update columns
					null,
					// Insert columns
					VariableValues.StandardDBCreateTableValuedParameterColumns,
					// Update row assignment
					null,
					new Action<VariableEntity, int, DataRowCollection>(delegate(VariableEntity entity, int rowId, DataRowCollection rows)
					{
						entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows);
					}),
					new Action<VariableEntity, int>(delegate(VariableEntity entity, int id)
					{
						entity.Id = id;
					}), // The batch size to use when updating or inserting entities
					20,
					DefaultMaximumInsertOrUpdateBatchSize);
			}
	
			/// <summary>
			/// Each entity is keyed for deletion by its Id, the same value the single-row Delete
			/// below sends as VariableId.
			/// </summary>
			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, 
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				DeleteEntities(helper, transaction, entitiesInfo,
					new Func<VariableEntity, int>(delegate(VariableEntity e) { return e.Id; }),
					// The bulk delete stored procedure's name
					"[dbo].[est_Variable_BulkDelete]",
					// The minimum count of entities to delete before using the stored procedure
					BulkDeleteCount,
					// The batch size to use when using the stored procedure
					DefaultMaximumInsertOrUpdateBatchSize);
			}
			
			#endregion
		
			#region Base Class Member Overrides
		
			/// <summary>
			/// Single-entity path. The table name and the current values' parameter factory drive
			/// the base InsertOrUpdate, and the callback writes the returned id to entity.Id. The
			/// factory is a bound method group, so the bool it receives is chosen by the base
			/// class.
			/// </summary>
			internal override void InsertOrUpdate(EntityWriteContext context, 
				SqlCrudHelper helper, SqlTransaction transaction, VariableEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, 
					new Action<int>(delegate(int id) { entity.Id = id; }),
					entity, 
					"Variable"/*Table name*/,
					null, // Update parameters
					new Func<bool, List<DbParameter>>(entity.CurrentValues.StandardDBCreateInsertUpdateParameters));
			}
			
			/// <summary>
			/// Null arguments throw before any database work. An entity whose Id is zero or
			/// negative triggers no procedure call, so deleting it does nothing.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, VariableEntity entity)
			{
				if (helper == null) throw new ArgumentNullException("helper");
				if (entity == null) throw new ArgumentNullException("entity");
				
				if (entity.Id > 0)
				{
					var parameters = new[] { helper.CreateParameter("VariableId", entity.Id) };
					helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_Variable_Delete]", parameters);
				}
			}
			
			#endregion
		}

		/// <summary>
		/// Writes Formula entities. Name is a unique key, so the batch limits passed to the base
		/// depend on how many entities in the write have a modified name.
		/// </summary>
		internal sealed class FormulaEntityWriterPolicy : SqlEntityWriterPolicy<FormulaEntity>
		{
			internal const int BulkDeleteCount = 5;

			#region Base Class Member Overrides - SqlEntityWriterPolicy<FormulaEntity>

			public override void InsertOrUpdateEntities(EntityWriteContext context, 
				SqlCrudHelper helper, SqlTransaction transaction, 
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				// Example: with three entities of which two have IsNameModified set, this is true,
				// and min 0 and max Int32.MaxValue are passed. With only one modified name, the
				// limits stay at 20 and DefaultMaximumInsertOrUpdateBatchSize.
				bool aTWONamesModified = TwoOrMoreNamesModified(entitiesInfo);

				// If any Formula with a modified Name already exists (even under a different
				// Id) then Error 2601 (unique key violation) will be raised. We don't
				// have a way of individually reporting errors on specific entities. The
				// easiest thing to do is avoid batching operations involving entities with
				// modified Name properties.
				int min = aTWONamesModified ? 0 : 20;
				int max = aTWONamesModified ? Int32.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;
				
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					// The Update stored procedure's name
					"[dbo].[est_Formula_BulkUpdate]",
					// The Insert stored procedure's name
					"[dbo].[est_Formula_BulkInsert]",
					// Update columns
					null,
					// Insert columns
					FormulaValues.StandardDBCreateTableValuedParameterColumns,
					// Update row assignment
					null,
					new Action<FormulaEntity, int, DataRowCollection>(delegate(FormulaEntity entity, int rowId, DataRowCollection rows)
					{
						entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows);
					}),
					new Action<FormulaEntity, int>(delegate(FormulaEntity entity, int id)
					{
						entity.Id = id;
					}), // The batch size to use when updating or inserting entities
					min, max);
			}
	
			/// <summary>
			/// Deletes are keyed by Id, the same value the single-row Delete sends as FormulaId.
			/// </summary>
			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, 
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				DeleteEntities(helper, transaction, entitiesInfo,
					new Func<FormulaEntity, int>(delegate(FormulaEntity e) { return e.Id; }),
					// The bulk delete stored procedure's name
					"[dbo].[est_Formula_BulkDelete]",
					// The minimum count of entities to delete before using the stored procedure
					BulkDeleteCount,
					// The batch size to use when using the stored procedure
					DefaultMaximumInsertOrUpdateBatchSize);
			}
			
			#endregion
		
			#region Base Class Member Overrides
		
			/// <summary>
			/// Same single-entity path as the Variable policy, targeting the Formula table. The id
			/// callback updates entity.Id.
			/// </summary>
			internal override void InsertOrUpdate(EntityWriteContext context, 
				SqlCrudHelper helper, SqlTransaction transaction, FormulaEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, 
					new Action<int>(delegate(int id) { entity.Id = id; }),
					entity, 
					"Formula"/*Table name*/,
					null, // Update parameters
					new Func<bool, List<DbParameter>>(entity.CurrentValues.StandardDBCreateInsertUpdateParameters));
			}
			
			/// <summary>
			/// Null arguments throw. Only entities with a positive Id reach the delete procedure;
			/// the others are skipped silently.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, FormulaEntity entity)
			{
				if (helper == null) throw new ArgumentNullException("helper");
				if (entity == null) throw new ArgumentNullException("entity");
				
				if (entity.Id > 0)
				{
					var parameters = new[] { helper.CreateParameter("FormulaId", entity.Id) };
					helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_Formula_Delete]", parameters);
				}
			}
			
			#endregion

			#region Private Methods

			/// <summary>
			/// Counts entities with IsNameModified set and returns true as soon as the second is
			/// found, so long collections aren't scanned to the end. An empty collection, or one
			/// with a single modified name, returns false. Every Entity must be a FormulaEntity, or
			/// the cast throws InvalidCastException.
			/// </summary>
			private static bool TwoOrMoreNamesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
			{
				int modifiedCount = 0;
				foreach (var info in entitiesInfo)
				{
					if (((FormulaEntity)info.Entity).IsNameModified)
					{
						modifiedCount++;
						if (modifiedCount >= 2) return true;
					}
				}
				return false;
			}

			#endregion
		}

		/// <summary>
		/// Writes FormulaTable entities, where both Name and RecordCode feed the batching decision.
		/// Its delete threshold is the literal 5 rather than a named constant.
		/// </summary>
		internal sealed class FormulaTableEntityWriterPolicy : SqlEntityWriterPolicy<FormulaTableEntity>
		{
			#region Base Class Member Overrides - SqlEntityWriterPolicy<FormulaTableEntity>

			public override void InsertOrUpdateEntities(EntityWriteContext context, 
				SqlCrudHelper helper, SqlTransaction transaction, 
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				// Same rule as the Formula policy, except that the check uses the combined
				// IsNameOrRecordCodeModified flag. An entity whose Name and RecordCode both
				// changed therefore counts once.
				bool aTWONameModified = TwoOrMoreNameOrRecordCodeModified(entitiesInfo);

				// If any FormulaTable with a modified Name or RecordCode already exists (even under a different
				// Id) then Error 2601 (unique key violation) will be raised. We don't
				// have a way of individually reporting errors on specific entities. The
				// easiest thing to do is avoid batching operations involving entities with
				// modified Name properties.
				int min = aTWONameModified ? 0 : 20;
				int max = aTWONameModified ? Int32.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;

				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					// The Update stored procedure's name
					"[dbo].[est_FormulaTable_BulkUpdate]",
					// The Insert stored procedure's name
					"[dbo].[est_FormulaTable_BulkInsert]",
					// Update columns
					null,
					// Insert columns
					FormulaTableValues.StandardDBCreateTableValuedParameterColumns,
					// Update row assignment
					null,
					new Action<FormulaTableEntity, int, DataRowCollection>(delegate(FormulaTableEntity entity, int rowId, DataRowCollection rows)
					{
						entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows);
					}),
					new Action<FormulaTableEntity, int>(delegate(FormulaTableEntity entity, int id)
					{
						entity.Id = id;
					}), // The batch size to use when updating or inserting entities
					min, max);
			}
	
			/// <summary>
			/// Deletes are keyed by Id. The bulk threshold of 5 matches the value of the other
			/// policies' BulkDeleteCount but is not tied to it.
			/// </summary>
			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, 
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				DeleteEntities(helper, transaction, entitiesInfo,
					new Func<FormulaTableEntity, int>(delegate(FormulaTableEntity e) { return e.Id; }),
					// The bulk delete stored procedure's name
					"[dbo].[est_FormulaTable_BulkDelete]",
					// The minimum count of entities to delete before using the stored procedure
					5,
					// The batch size to use when using the stored procedure
					DefaultMaximumInsertOrUpdateBatchSize);
			}
			
			#endregion
		
			#region Base Class Member Overrides
		
			/// <summary>
			/// Single-entity path for the FormulaTable table. The returned id is written back
			/// through the callback.
			/// </summary>
			internal override void InsertOrUpdate(EntityWriteContext context, 
				SqlCrudHelper helper, SqlTransaction transaction, FormulaTableEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, 
					new Action<int>(delegate(int id) { entity.Id = id; }),
					entity, 
					"FormulaTable"/*Table name*/,
					null, // Update parameters
					new Func<bool, List<DbParameter>>(entity.CurrentValues.StandardDBCreateInsertUpdateParameters));
			}
			
			/// <summary>
			/// Unlike the other two policies, this delete also sends an estimate id parameter,
			/// built by the helper, together with FormulaTableId. Entities without a positive Id
			/// are skipped.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, FormulaTableEntity entity)
			{
				if (helper == null) throw new ArgumentNullException("helper");
				if (entity == null) throw new ArgumentNullException("entity");
				
				if (entity.Id > 0)
				{
					var parameters = new[] 
					{
						helper.CreateEstimateIdParameter(),
						helper.CreateParameter("FormulaTableId", entity.Id)
					};

					helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_FormulaTable_Delete]", parameters);
				}
			}
			
			#endregion

			#region Private Methods

			/// <summary>
			/// Counts entities with IsNameOrRecordCodeModified set and stops at the second. Any
			/// Entity that isn't a FormulaTableEntity makes the cast throw.
			/// </summary>
			private static bool TwoOrMoreNameOrRecordCodeModified(IEnumerable<EntityWriteInfo> entitiesInfo)
			{
				int modifiedCount = 0;
				foreach (var info in entitiesInfo)
				{
					if (((FormulaTableEntity)info.Entity).IsNameOrRecordCodeModified)
					{
						modifiedCount++;
						if (modifiedCount >= 2) return true;
					}
				}
				return false;
			}

			#endregion
		}
		
		#endregion
		
		#region Constructors and Destructor
		
		/// <summary>
		/// Passes every argument to SqlServiceStrategy. This class declares no fields of its own,
		/// so all shared state lives in the base.
		/// </summary>
		internal SqlFormulaServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, 
			StandardDBConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
			: base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
		{
		}
		
		#endregion
		
		#region Base Class Member Overrides

		/// <summary>
		/// Hides the base property with a typed view. The cast throws InvalidCastException if the
		/// base holds a connection info of another type. ReadVariableEntity, ReadFormulaEntity and
		/// ReadFormulaTableEntity stamp this value on every entity they create.
		/// </summary>
		internal new StandardDBConnectionInfo ConnectionInfo
		{
			get { return (StandardDBConnectionInfo)base.ConnectionInfo; }
		}

		#endregion
		
		#region IFormulaServiceStrategy Members - General
		
		public FormulaEntityCollection ReadFormulas()
		{
			const string countCommandText = @"SELECT COUNT(*) FROM [dbo].[Formula];";
			const string commandText = @"
SELECT
    [FormulaId],
    [Name],
    [FormulaText],
    [NamePointers],
    [UnitName],
    [Note]
FROM
    [dbo].[Formula] ";
			const string orderByClause = @" ORDER BY  [Name]";

			var result = new FormulaEntityCollection();
			
			// The COUNT statement comes first in the same batch as the SELECT, and the capacity
			// callback presizes result before records are added. Each record is turned into an
			// entity by ReadFormulaEntity.
			Helper.ReadMultipleFromCommandTextWithCount(
				countCommandText + commandText + orderByClause, null, result, 
				new Action<int>(delegate(int capacity) { result.Capacity = capacity; }),
				new Func<IDataRecord, FormulaEntity>(ReadFormulaEntity));

			// Read Entities Related To Property Entities
			ReadRelatedEntities(result);
			
			return result;
		}

		/// <summary>
		/// A null or empty name returns null with no query. Otherwise a single row matching Name is
		/// read, and the related-entity step accepts a null result when nothing matched.
		/// </summary>
		public FormulaEntity ReadFormula(string formulaName)
		{
			if (String.IsNullOrEmpty(formulaName)) return null;

			const string commandText = @"
SELECT
    [FormulaId],
    [Name],
    [FormulaText],
    [NamePointers],
    [UnitName],
    [Note]
FROM
    [dbo].[Formula]
WHERE
    [Name] = @Name ";

			var parameters = new[] { Helper.CreateParameter("Name", formulaName, 70) };
			 
			var result = Helper.ReadSingleFromCommandText(commandText, parameters, 
				new Func<IDataRecord, FormulaEntity>(ReadFormulaEntity));
			
			ReadRelatedEntities(result);
			
			return result;
		}
		
		public int ReadFormulaCount()
		{
			// Delegates the count of the Formula table to Helper.ReadEntityCount.
			return Helper.ReadEntityCount("Formula");
		}

		/// <summary>
		/// Uses the same count-then-select batch as ReadFormulas, but no related entities are
		/// resolved for formula tables.
		/// </summary>
		public FormulaTableEntityCollection ReadFormulaTables()
		{
			const string countCommandText = @"SELECT COUNT(*) FROM [dbo].[FormulaTable];";
			const string commandText = @"
SELECT
    [FormulaTableId],
    [Name],
    [RecordCode],
    [RowVariable],
    [ColumnVariable],
    [NumberOfRows],
    [NumberOfCols],
    [TableLimit01],
    [TableLimit02],
    [TableLimit03],
    [TableLimit04],
    [TableLimit05],
    [TableLimit06],
    [TableLimit07],
    [TableLimit08],
    [TableLimit09],
    [TableLimit10],
    [TableCell01],
    [TableCell02],
    [TableCell03],
    [TableCell04],
    [TableCell05],
    [TableCell06],
    [TableCell07],
    [TableCell08],
    [TableCell09],
    [TableCell10]
FROM
    [dbo].[FormulaTable] ";
			const string orderByClause = @" ORDER BY  [Name]";
			
			var result = new FormulaTableEntityCollection();

			Helper.ReadMultipleFromCommandTextWithCount(
				countCommandText + commandText + orderByClause, null, result, 
				new Action<int>(delegate(int capacity) { result.Capacity = capacity; }),
				new Func<IDataRecord, FormulaTableEntity>(ReadFormulaTableEntity));

			return result;
		}

		public FormulaTableEntityCollection ReadFormulaTableHeaders()
		{
			var result = new FormulaTableEntityCollection();

			// Header rows come from a stored procedure with no parameters.
			Helper.ReadMultipleFromStoredProcedure("[dbo].[est_FormulaTable_SelectHeader]", null, result,
				new Func<IDataRecord, FormulaTableEntity>(ReadFormulaTableEntity));
			// Sorting happens in memory by Name, case-insensitively and with the current culture,
			// rather than through an ORDER BY clause.
			result.ItemsList.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
			return result;
		}

		public VariableEntityCollection ReadVariables()
		{
			const string countCommandText = @"SELECT COUNT(*) FROM [dbo].[Variable];";
			const string commandText = @"
SELECT
    [VariableId],
    [Name],
    [VariableHelp],
    [UseDefault],
    [DefaultValue],
    [UseMinimum],
    [MinimumValue],
    [UseMaximum],
    [MaximumValue],
    [UnitName],
    [DigitizerMode],
    [AssemblyId]
FROM
    [dbo].[Variable] ";
			const string orderByClause = @" ORDER BY  [Name]";

			var result = new VariableEntityCollection();
			
			// Presized from the COUNT in the batch, then every variable is put through
			// ReadRelatedEntities, which caches it and resolves Unit and Assembly as ReadOptions
			// require.
			Helper.ReadMultipleFromCommandTextWithCount(
				countCommandText + commandText + orderByClause, null, result, 
				new Action<int>(delegate(int capacity) { result.Capacity = capacity; }),
				new Func<IDataRecord, VariableEntity>(ReadVariableEntity));

			// Read Entities Related To Property Entities
			ReadRelatedEntities(result);
			
			return result;
		}

		/// <summary>
		/// A null assembly, or one with an Id below 1, returns an empty collection with no query
		/// and leaves the cache untouched.
		/// </summary>
		public VariableEntityCollection ReadVariables(StandardDBAssemblyEntity assembly)
		{
			if (assembly == null || assembly.Id < 1) return new VariableEntityCollection();

			var parameters = new[] { Helper.CreateParameter("AssemblyId", assembly.Id) };

			var result = new VariableEntityCollection();
			Helper.ReadMultipleFromStoredProcedure("[dbo].[est_Variable_SelectByAssemblyId]", parameters, result,
				new Func<IDataRecord, VariableEntity>(ReadVariableEntity));
			// After sorting, the given assembly is added to StandardDBAssemblyCache before
			// ReadRelatedEntities runs. It is therefore already cached when each variable's
			// AssemblyId is resolved.
			result.ItemsList.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));

			// Add Assemblies Read
			ReadCache.StandardDBAssemblyCache.Add(assembly);

			// Read Entities Related To Property Entities
			ReadRelatedEntities(result);
			
			return result;
		}

		/// <summary>
		/// Same shape as the assembly overload but filtered by model Id. No model cache is updated.
		/// </summary>
		public VariableEntityCollection ReadVariables(StandardDBModelEntity model)
		{
			if (model == null || model.Id < 1) return new VariableEntityCollection();

			var parameters = new[] { Helper.CreateParameter("ModelId", model.Id) };

			var result = new VariableEntityCollection();
			Helper.ReadMultipleFromStoredProcedure("[dbo].[est_Variable_SelectByModelId]", parameters, result,
				new Func<IDataRecord, VariableEntity>(ReadVariableEntity));
			result.ItemsList.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));

			// Read Entities Related To Property Entities
			ReadRelatedEntities(result);
			
			return result;
		}

		/// <summary>
		/// Name equality can match more than one row here, so a collection is returned. A null or
		/// empty name gives an empty collection with no query.
		/// </summary>
		public VariableEntityCollection ReadVariables(string variableName)
		{
			if (String.IsNullOrEmpty(variableName)) return new VariableEntityCollection();

			const string commandText = @"
SELECT
    [VariableId],
    [Name],
    [VariableHelp],
    [UseDefault],
    [DefaultValue],
    [UseMinimum],
    [MinimumValue],
    [UseMaximum],
    [MaximumValue],
    [UnitName],
    [DigitizerMode],
    [AssemblyId]
FROM
    [dbo].[Variable]
WHERE
    [Name] = @Name ";
			const string orderByClause = @" ORDER BY  [Name]";

			var parameters = new[] { Helper.CreateParameter("Name", variableName, 70) };

			var result = new VariableEntityCollection();

			Helper.ReadMultipleFromCommandText(commandText + orderByClause, parameters, result, 
				new Func<IDataRecord, VariableEntity>(ReadVariableEntity));

			// Read Entities Related To Property Entities
			ReadRelatedEntities(result);

			return result;
		}

		/// <summary>
		/// Selects only variables with no assembly, using IS NULL in the WHERE clause, ordered by
		/// name.
		/// </summary>
		public VariableEntityCollection ReadUnassignedAssemblyVariables()
		{
			const string commandText = @"
SELECT
    [VariableId],
    [Name],
    [VariableHelp],
    [UseDefault],
    [DefaultValue],
    [UseMinimum],
    [MinimumValue],
    [UseMaximum],
    [MaximumValue],
    [UnitName],
    [DigitizerMode],
    [AssemblyId]
FROM
    [dbo].[Variable] ";
			const string whereClause = @" WHERE [AssemblyId] IS NULL ";
			const string orderByClause = @" ORDER BY  [Name]";

			var parameters = new[] { Helper.CreateParameter("AssemblyId", null) };

			var result = new VariableEntityCollection();

			Helper.ReadMultipleFromCommandText(commandText + whereClause + orderByClause, parameters, result,
				new Func<IDataRecord, VariableEntity>(ReadVariableEntity));

			// Read Entities Related To Property Entities
			ReadRelatedEntities(result);

			return result;
		}

		public int ReadVariableCount()
		{
			return Helper.ReadEntityCount("Variable");
		}
		
		#endregion
		
		#region Private Methods
		
		/// <summary>
		/// Every variable read is added to VariableCache first, even when the collection is empty
		/// or resolution is switched off. Afterwards Unit is resolved by UnitName and Assembly by
		/// AssemblyId through the read caches, passing ServiceStrategyFactory, each only when
		/// ReadOptions ask for it.
		/// </summary>
		private void ReadRelatedEntities(IList<VariableEntity> entities)
		{
			// Add the Variables read to the cache
			ReadCache.VariableCache.AddAll(entities);
			
			if (entities.Count == 0) return;

			bool readUnit = VariableEntity.ShouldReadWithUnit(ReadOptions);
			bool readAssembly = VariableEntity.ShouldReadWithAssembly(ReadOptions);
			// With both flags off there is nothing more to load, so the loop is skipped.
			if (!readUnit && !readAssembly) return;

			foreach (var entity in entities)
			{
				if (readUnit) entity.Unit = ReadCache.UnitByNameCache.Resolve(ServiceStrategyFactory, entity.UnitName);
				if (readAssembly) entity.Assembly = ReadCache.StandardDBAssemblyCache.Resolve(ServiceStrategyFactory, entity.AssemblyId);
			}
		}
		
		/// <summary>
		/// Formulas are not added to any cache. Only Unit is resolved, and only when ReadOptions
		/// ask for it.
		/// </summary>
		private void ReadRelatedEntities(ICollection<FormulaEntity> entities)
		{
			if (entities.Count == 0 || !FormulaEntity.ShouldReadWithUnit(ReadOptions)) return;
			
			foreach (var entity in entities)
			{
				entity.Unit = ReadCache.UnitByNameCache.Resolve(ServiceStrategyFactory, entity.UnitName);
			}
		}
		
		/// <summary>
		/// Single-entity form used by ReadFormula. A null entity, from an unmatched name, is
		/// allowed and ignored.
		/// </summary>
		private void ReadRelatedEntities(FormulaEntity entity)
		{
			if (entity == null || !FormulaEntity.ShouldReadWithUnit(ReadOptions)) return;
			
			entity.Unit = ReadCache.UnitByNameCache.Resolve(ServiceStrategyFactory, entity.UnitName);
		}
		
		/// <summary>
		/// Row mapper passed to the Helper read methods. It builds a VariableEntity from
		/// VariableValues.StandardDBRead, marks it Unchanged, and gives it this strategy's
		/// ConnectionInfo and ReadOptions.
		/// </summary>
		private VariableEntity ReadVariableEntity(IDataRecord reader)
		{
			return new VariableEntity(VariableValues.StandardDBRead(reader), EntityState.Unchanged)
			{
				ConnectionInfo = ConnectionInfo,
				ReadOptions = ReadOptions,
			};
		}

		/// <summary>
		/// Row mapper for Formula rows, used by both ReadFormulas and ReadFormula. It is built the
		/// same way as the variable mapper.
		/// </summary>
		private FormulaEntity ReadFormulaEntity(IDataRecord reader)
		{
			return new FormulaEntity(FormulaValues.StandardDBRead(reader), EntityState.Unchanged)
			{
				ConnectionInfo = ConnectionInfo,
				ReadOptions = ReadOptions,
			};
		}
		
		/// <summary>
		/// Row mapper shared by ReadFormulaTables and ReadFormulaTableHeaders. Both feed it records
		/// for FormulaTableValues.StandardDBRead.
		/// </summary>
		private FormulaTableEntity ReadFormulaTableEntity(IDataRecord reader)
		{
			return new FormulaTableEntity(FormulaTableValues.StandardDBRead(reader), EntityState.Unchanged)
			{
				ConnectionInfo = ConnectionInfo,
				ReadOptions = ReadOptions,
			};
		}
		#endregion
		
	}
}
