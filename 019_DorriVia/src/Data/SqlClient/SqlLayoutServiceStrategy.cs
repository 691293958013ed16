/*
 * Reads and writes the program's layout records in SQL Server through stored procedures: report
 * layouts and their details, spreadsheet layouts and their details, default spreadsheet layouts,
 * estimate grid layouts and the current user's grid layout. Each nested writer policy maps one
 * entity type onto its bulk insert, update and delete procedures. It supplies table-valued
 * parameter columns and rows and a callback that writes a generated Id back onto the entity. The
 * outer strategy runs select procedures and wraps each row as an Unchanged entity that carries the
 * strategy's ConnectionInfo and ReadOptions. Depending on ReadOptions, it then attaches the
 * related user and detail: one batched query per collection, or one query per single entity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Common;
using DorriVia.Data.EntityValues;
using Sage.Linq;


namespace DorriVia.Data.SqlClient
{
	/// <summary>
	/// Strategy for layout data; the nested policies handle writes, and the public Read methods
	/// handle reads through the inherited Helper, ReadOptions and ReadCache.
	/// </summary>
	internal sealed class SqlLayoutServiceStrategy : SqlServiceStrategy, ILayoutServiceStrategy
	{
		/// <summary>
		/// Writer policy for report layouts; it is the only report-layout policy that adapts its
		/// batching to how many layouts had their name or report type changed.
		/// </summary>
		internal sealed class ReportLayoutEntityWriterPolicy : SqlEntityWriterPolicy<ReportLayoutEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// The tuning is chosen per call from the entities being written. Example: three
				// layouts with two renamed gives true, so 0 and int.MaxValue are passed. With only
				// one renamed it gives false, so 20 and DefaultMaximumInsertOrUpdateBatchSize are
				// passed.
				bool isKeysModified = AreKeysModified(entitiesInfo);
				int parallelizationThreshold = isKeysModified ? 0 : 20;
				int maximumBatchSize = isKeysModified ? int.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;
				// Arguments in order: update and insert procedure names, the column builder for
				// the table-valued parameter, the per-entity row writer, the callback that stores
				// the database-assigned Id, then the threshold and batch size chosen above.
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_ReportLayout_BulkUpdate]", "[dbo].[est_ReportLayout_BulkInsert]", null, ReportLayoutValues.EstimateDBCreateTableValuedParameterColumns, null, (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), (entity, id) => entity.Id = id, parallelizationThreshold, maximumBatchSize);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// Deletes pass a fixed batch size of 5 along with the default insert/update
				// maximum; the base DeleteEntities decides how both are applied, and Id is the
				// only key handed over.
				const int MaximumBatchSize = 5;
				DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_ReportLayout_BulkDelete]", MaximumBatchSize, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ReportLayoutEntity entity)
			{
				// Single-entity path: the base method receives the "ReportLayout" name, the
				// parameter factory from the current values, and a callback that copies the new Id
				// onto the entity after an insert.
				InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "ReportLayout", null, entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, ReportLayoutEntity entity)
			{
				// Null helper or entity fails at once, before any parameters are built.
				if (helper == null) { throw new ArgumentNullException("helper"); }
				if (entity == null) { throw new ArgumentNullException("entity"); }

				// An Id of zero or less means the layout has no database row yet, so nothing is
				// sent.
				if (entity.Id > 0)
				{
					// The delete procedure takes the estimate id parameter as well as the layout
					// Id, unlike the detail deletes, which send Id alone.
					DbParameter[] parameters =
					{
						helper.CreateEstimateIdParameter(),
						helper.CreateParameter("Id", entity.Id)
					};

					helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_ReportLayout_Delete]", parameters);
				}
			}

			/// <summary>
			/// Returns true as soon as a second modified entity is seen, so the scan can stop
			/// early. An empty set, or a set with exactly one modified entity, returns false. Every
			/// entity must be a ReportLayoutEntity; any other type makes the cast throw.
			/// </summary>
			private static bool AreKeysModified(IEnumerable<EntityWriteInfo> entitiesInfo)
			{
				int totalModified = 0;
				foreach (EntityWriteInfo entityInfo in entitiesInfo)
				{
					ReportLayoutEntity entity = (ReportLayoutEntity)entityInfo.Entity;

					if (entity.IsNameOrReportTypeModified)
					{
						++totalModified;
						if (totalModified >= 2) { return true; }
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Writer policy for report layout details; it always uses threshold 20 and the default
		/// batch size, whatever changed.
		/// </summary>
		internal sealed class ReportLayoutDetailEntityWriterPolicy : SqlEntityWriterPolicy<ReportLayoutDetailEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_ReportLayoutDetail_BulkUpdate]", "[dbo].[est_ReportLayoutDetail_BulkInsert]", null, ReportLayoutDetailValues.EstimateDBCreateTableValuedParameterColumns, null, (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), (entity, id) => entity.Id = id, 20, DefaultMaximumInsertOrUpdateBatchSize);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				const int MaximumBatchSize = 5;
				DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_ReportLayoutDetail_BulkDelete]", MaximumBatchSize, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ReportLayoutDetailEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "ReportLayoutDetail", null, entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
			}

			/// <summary>
			/// A detail is written only when it is non-null and already linked to a stored parent
			/// layout, that is, ParentId is greater than zero.
			/// </summary>
			internal override bool GetIsEntityWritable(ReportLayoutDetailEntity entity)
			{
				return entity != null && entity.ParentId > 0;
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, ReportLayoutDetailEntity entity)
			{
				if (helper == null) { throw new ArgumentNullException("helper"); }
				if (entity == null) { throw new ArgumentNullException("entity"); }
				// Returns without a call when the detail was never stored (Id of zero or less) or
				// has no stored parent, so orphan details are skipped instead of raising an error.
				if (entity.Id <= 0 || !GetIsEntityWritable(entity)) { return; }

				// Only the detail's Id is sent; no estimate id parameter is added here.
				DbParameter[] parameters =
				{
					helper.CreateParameter("Id", entity.Id)
				};

				helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_ReportLayoutDetail_Delete]", parameters);
			}
		}

		/// <summary>
		/// Writer policy for spreadsheet layouts; it follows the report layout policy, but its key
		/// check looks at name or user name changes.
		/// </summary>
		internal sealed class SpreadsheetLayoutEntityWriterPolicy : SqlEntityWriterPolicy<SpreadsheetLayoutEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// Same rule as for report layouts: two or more entities with a changed name or
				// user name switch the call to threshold 0 and an int.MaxValue batch size.
				bool isKeysModified = AreKeysModified(entitiesInfo);
				int parallelizationThreshold = isKeysModified ? 0 : 20;
				int maximumBatchSize = isKeysModified ? int.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_SpreadsheetLayout_BulkUpdate]", "[dbo].[est_SpreadsheetLayout_BulkInsert]", null, SpreadsheetLayoutValues.EstimateDBCreateTableValuedParameterColumns, null, (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), (entity, id) => entity.Id = id, parallelizationThreshold, maximumBatchSize);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				const int MaximumBatchSize = 5;
				// Fixed delete batch size of 5, keyed by Id, as for the other layout types.
				DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_SpreadsheetLayout_BulkDelete]", MaximumBatchSize, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, SpreadsheetLayoutEntity entity)
			{
				// The single-entity write uses the "SpreadsheetLayout" name and stores the
				// generated Id back through the callback.
				InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "SpreadsheetLayout", null, entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, SpreadsheetLayoutEntity entity)
			{
				if (helper == null) { throw new ArgumentNullException("helper"); }
				if (entity == null) { throw new ArgumentNullException("entity"); }

				// Unsaved layouts (Id of zero or less) are skipped; stored ones are deleted with
				// the estimate id and their Id.
				if (entity.Id > 0)
				{
					DbParameter[] parameters =
					{
						helper.CreateEstimateIdParameter(),
						helper.CreateParameter("Id", entity.Id)
					};

					helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_SpreadsheetLayout_Delete]", parameters);
				}
			}

			/// <summary>
			/// Counts entities whose name or user name changed and stops at the second one. Fewer
			/// than two gives false. Each entity is cast to SpreadsheetLayoutEntity, so a foreign
			/// type throws.
			/// </summary>
			private static bool AreKeysModified(IEnumerable<EntityWriteInfo> entitiesInfo)
			{
				int totalModified = 0;
				foreach (EntityWriteInfo entityInfo in entitiesInfo)
				{
					SpreadsheetLayoutEntity entity = (SpreadsheetLayoutEntity)entityInfo.Entity;

					if (entity.IsNameOrUserNameModified)
					{
						++totalModified;
						if (totalModified >= 2) { return true; }
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Writer policy for spreadsheet layout details, with fixed threshold 20 and the default
		/// batch size.
		/// </summary>
		internal sealed class SpreadsheetLayoutDetailEntityWriterPolicy : SqlEntityWriterPolicy<SpreadsheetLayoutDetailEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_SpreadsheetLayoutDetail_BulkUpdate]", "[dbo].[est_SpreadsheetLayoutDetail_BulkInsert]", null, SpreadsheetLayoutDetailValues.EstimateDBCreateTableValuedParameterColumns, null, (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), (entity, id) => entity.Id = id, 20, DefaultMaximumInsertOrUpdateBatchSize);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				const int MaximumBatchSize = 5;
				DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_SpreadsheetLayoutDetail_BulkDelete]", MaximumBatchSize, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, SpreadsheetLayoutDetailEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "SpreadsheetLayoutDetail", null, entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
			}

			/// <summary>
			/// As for report layout details, a detail is writable only when it is non-null and has
			/// a parent Id above zero.
			/// </summary>
			internal override bool GetIsEntityWritable(SpreadsheetLayoutDetailEntity entity)
			{
				return entity != null && entity.ParentId > 0;
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, SpreadsheetLayoutDetailEntity entity)
			{
				if (helper == null) { throw new ArgumentNullException("helper"); }
				if (entity == null) { throw new ArgumentNullException("entity"); }
				// A detail with no stored row, or one that is not writable, is silently left
				// alone.
				if (entity.Id <= 0 || !GetIsEntityWritable(entity)) { return; }

				DbParameter[] parameters =
				{
					helper.CreateParameter("Id", entity.Id)
				};

				helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_SpreadsheetLayoutDetail_Delete]", parameters);
			}
		}

		/// <summary>
		/// Writer policy for default spreadsheet layouts; it has no key check and no writability
		/// override, so the base rules apply.
		/// </summary>
		internal sealed class DefaultSpreadsheetLayoutEntityWriterPolicy : SqlEntityWriterPolicy<DefaultSpreadsheetLayoutEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// Always passes threshold 20 and the default batch size.
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_DefaultSpreadsheetLayout_BulkUpdate]", "[dbo].[est_DefaultSpreadsheetLayout_BulkInsert]", null, DefaultSpreadsheetLayoutValues.EstimateDBCreateTableValuedParameterColumns, null, (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), (entity, id) => entity.Id = id, 20, DefaultMaximumInsertOrUpdateBatchSize);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				const int MaximumBatchSize = 5;
				DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_DefaultSpreadsheetLayout_BulkDelete]", MaximumBatchSize, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, DefaultSpreadsheetLayoutEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "DefaultSpreadsheetLayout", null, entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, DefaultSpreadsheetLayoutEntity entity)
			{
				if (helper == null) { throw new ArgumentNullException("helper"); }
				if (entity == null) { throw new ArgumentNullException("entity"); }

				// Only stored rows (Id above zero) trigger the delete procedure, which also
				// receives the estimate id.
				if (entity.Id > 0)
				{
					DbParameter[] parameters =
					{
						helper.CreateEstimateIdParameter(),
						helper.CreateParameter("Id", entity.Id)
					};

					helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_DefaultSpreadsheetLayout_Delete]", parameters);
				}
			}
		}

		/// <summary>
		/// Writer policy for estimate grid layouts.
		/// </summary>
		internal sealed class EstimateGridLayoutEntityWriterPolicy : SqlEntityWriterPolicy<EstimateGridLayoutEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// Unlike the other entity types, this one always passes threshold 0 and an
				// int.MaxValue batch size, whatever the entities contain.
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_EstimateGridLayout_BulkUpdate]", "[dbo].[est_EstimateGridLayout_BulkInsert]", null, EstimateGridLayoutValues.EstimateDBCreateTableValuedParameterColumns, null, (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), (entity, id) => entity.Id = id, 0, int.MaxValue);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				const int MaximumBatchSize = 5;
				DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_EstimateGridLayout_BulkDelete]", MaximumBatchSize, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, EstimateGridLayoutEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "EstimateGridLayout", null, entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
			}

			/// <summary>
			/// Throws on a null helper or entity, skips unsaved layouts, and otherwise deletes by
			/// estimate id and Id.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, EstimateGridLayoutEntity entity)
			{
				if (helper == null) { throw new ArgumentNullException("helper"); }
				if (entity == null) { throw new ArgumentNullException("entity"); }

				if (entity.Id > 0)
				{
					DbParameter[] parameters =
					{
						helper.CreateEstimateIdParameter(),
						helper.CreateParameter("Id", entity.Id)
					};

					helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_EstimateGridLayout_Delete]", parameters);
				}
			}
		}

		/// <summary>
		/// Writer policy for the record that links a user to their current grid layout; it uses the
		/// same fixed 0 and int.MaxValue values as the grid layouts.
		/// </summary>
		internal sealed class EstimateGridLayoutCurrentEntityWriterPolicy : SqlEntityWriterPolicy<EstimateGridLayoutCurrentEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_EstimateGridLayoutCurrent_BulkUpdate]", "[dbo].[est_EstimateGridLayoutCurrent_BulkInsert]", null, EstimateGridLayoutCurrentValues.EstimateDBCreateTableValuedParameterColumns, null, (entity, rowId, rows) => entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows), (entity, id) => entity.Id = id, 0, int.MaxValue);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				const int MaximumBatchSize = 5;
				DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_EstimateGridLayoutCurrent_BulkDelete]", MaximumBatchSize, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, EstimateGridLayoutCurrentEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "EstimateGridLayoutCurrent", null, entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
			}

			/// <summary>
			/// Same delete rule as the other top-level layouts: argument checks, skip when Id is
			/// zero or less, and send the estimate id with the Id.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, EstimateGridLayoutCurrentEntity entity)
			{
				if (helper == null) { throw new ArgumentNullException("helper"); }
				if (entity == null) { throw new ArgumentNullException("entity"); }

				if (entity.Id > 0)
				{
					DbParameter[] parameters =
					{
						helper.CreateEstimateIdParameter(),
						helper.CreateParameter("Id", entity.Id)
					};

					helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_EstimateGridLayoutCurrent_Delete]", parameters);
				}
			}
		}

		// constructors and properties
		internal SqlLayoutServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, EstimateDBConnectionInfo connectionInfo)
			: base(serviceStrategyFactory, connectionInfo, new EntityReadOptions(), new EntityReadCacheSet(connectionInfo, new EntityReadOptions()))
		{ }

		/// <summary>
		/// Hides the base property with the concrete type. The constructor always passes an
		/// EstimateDBConnectionInfo to the base, so the cast holds for instances built here.
		/// </summary>
		public new EstimateDBConnectionInfo ConnectionInfo
		{
			get
			{
				return (EstimateDBConnectionInfo)base.ConnectionInfo;
			}
		}


		/// <summary>
		/// Reads every report layout for the current estimate id and sorts them by name. Unlike the
		/// private overload, it does not attach User or Detail.
		/// </summary>
		public ReportLayoutEntityCollection ReadReportLayouts()
		{
			DbParameter[] parameters =
				{
					Helper.CreateEstimateIdParameter()
				};

			ReportLayoutEntityCollection entities = new ReportLayoutEntityCollection();
			Helper.ReadMultipleFromStoredProcedure(
				"[dbo].[est_ReportLayout_Select]",
				parameters,
				entities,
				ReadReportLayout);

			// Sorts by name, ignoring case, under the current culture, so the order can differ
			// between cultures.
			entities.ItemsList.Sort(
				(x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));

			return entities;
		}

		public ReportLayoutEntityCollection ReadSharedAndCurrentUserReportLayouts()
		{
			return ReadReportLayouts("[dbo].[est_ReportLayout_SelectSharedAndCurrentUser]");
		}

		/// <summary>
		/// A non-positive id returns null without touching the database.
		/// </summary>
		public ReportLayoutEntity ReadReportLayout(int layoutId)
		{
			if (layoutId <= 0) { return null; }

			DbParameter[] parameters =
				{
					Helper.CreateParameter("Id", layoutId)
				};

			ReportLayoutEntity entity = Helper.ReadSingleFromStoredProcedure(
				"[dbo].[est_ReportLayout_SelectById]",
				parameters,
				ReadReportLayout);
			// ReadRelatedEntities accepts null, so a missing row simply yields null here.
			ReadRelatedEntities(entity);
			return entity;
		}

		/// <summary>
		/// Looks up one layout by report type, name and shared flag. A null or empty name returns
		/// null with no query, while a null reportType is still sent.
		/// </summary>
		public ReportLayoutEntity ReadReportLayout(string reportType, string name, bool shared)
		{
			if (string.IsNullOrEmpty(name)) { return null; }

			// Both string parameters are declared with a size of 50.
			DbParameter[] parameters =
				{
					Helper.CreateParameter("ReportType", reportType, 50),
					Helper.CreateParameter("Name", name, 50),
					Helper.CreateParameter("Shared", shared)
				};

			ReportLayoutEntity entity = Helper.ReadSingleFromStoredProcedure(
				"[dbo].[est_ReportLayout_SelectByTypeNameShared]",
				parameters,
				ReadReportLayout);
			ReadRelatedEntities(entity);
			return entity;
		}

		/// <summary>
		/// Takes the parent layout's id, not a detail id, and returns that layout's single detail
		/// or null.
		/// </summary>
		public ReportLayoutDetailEntity ReadReportLayoutDetail(int layoutId)
		{
			if (layoutId <= 0) { return null; }

			DbParameter[] parameters =
			{
				Helper.CreateParameter("ReportLayoutId", layoutId)
			};

			return Helper.ReadSingleFromStoredProcedure(
				"[dbo].[est_ReportLayoutDetail_SelectByReportLayoutId]",
				parameters,
				ReadReportLayoutDetail);
		}

		public SpreadsheetLayoutEntityCollection ReadSpreadsheetLayouts()
		{
			return ReadSpreadsheetLayouts("[dbo].[est_SpreadsheetLayout_Select]");
		}

		public SpreadsheetLayoutEntityCollection ReadSharedAndCurrentUserSpreadsheetLayouts()
		{
			return ReadSpreadsheetLayouts("[dbo].[est_SpreadsheetLayout_SelectSharedAndCurrentUser]");
		}

		/// <summary>
		/// Reads all default spreadsheet layouts and links them against the full spreadsheet layout
		/// set.
		/// </summary>
		public DefaultSpreadsheetLayoutEntityCollection ReadDefaultSpreadsheetLayouts()
		{
			return ReadDefaultSpreadsheetLayouts("[dbo].[est_DefaultSpreadsheetLayout_Select]", false);
		}

		/// <summary>
		/// Reads only the current user's defaults and links them against the shared and
		/// current-user layouts, so the lookup set matches the rows read.
		/// </summary>
		public DefaultSpreadsheetLayoutEntityCollection ReadCurrentUserDefaultSpreadsheetLayouts()
		{
			return ReadDefaultSpreadsheetLayouts("[dbo].[est_DefaultSpreadsheetLayout_SelectCurrentUser]", true);
		}

		/// <summary>
		/// Reads one spreadsheet layout by id; non-positive ids give null, and a found layout gets
		/// its user and detail as ReadOptions require.
		/// </summary>
		public SpreadsheetLayoutEntity ReadSpreadsheetLayout(int layoutId)
		{
			if (layoutId <= 0) { return null; }

			DbParameter[] parameters =
				{
					Helper.CreateParameter("Id", layoutId)
				};

			SpreadsheetLayoutEntity entity = Helper.ReadSingleFromStoredProcedure(
				"[dbo].[est_SpreadsheetLayout_SelectById]",
				parameters,
				ReadSpreadsheetLayout);
			ReadRelatedEntities(entity);
			return entity;
		}

		/// <summary>
		/// Looks up a spreadsheet layout by name and shared flag; a null or empty name returns null
		/// before any query.
		/// </summary>
		public SpreadsheetLayoutEntity ReadSpreadsheetLayout(string name, bool shared)
		{
			if (string.IsNullOrEmpty(name)) { return null; }

			DbParameter[] parameters =
				{
					Helper.CreateParameter("Name", name, 50),
					Helper.CreateParameter("Shared", shared)
				};

			SpreadsheetLayoutEntity entity = Helper.ReadSingleFromStoredProcedure(
				"[dbo].[est_SpreadsheetLayout_SelectByNameShared]",
				parameters,
				ReadSpreadsheetLayout);
			ReadRelatedEntities(entity);
			return entity;
		}

		/// <summary>
		/// The key is the parent spreadsheet layout's id; at most one detail is returned.
		/// </summary>
		public SpreadsheetLayoutDetailEntity ReadSpreadsheetLayoutDetail(int layoutId)
		{
			if (layoutId <= 0) { return null; }

			DbParameter[] parameters =
			{
				Helper.CreateParameter("SpreadsheetLayoutId", layoutId)
			};

			return Helper.ReadSingleFromStoredProcedure(
				"[dbo].[est_SpreadsheetLayoutDetail_SelectBySpreadsheetLayoutId]",
				parameters,
				ReadSpreadsheetLayoutDetail);
		}

		/// <summary>
		/// Runs the select procedure with no parameters, orders the results with CompareLayouts,
		/// then resolves users if ReadOptions ask for them.
		/// </summary>
		public EstimateGridLayoutEntityCollection ReadEstimateGridLayouts()
		{
			EstimateGridLayoutEntityCollection entities = new EstimateGridLayoutEntityCollection();
			Helper.ReadMultipleFromStoredProcedure(
				"[dbo].[est_EstimateGridLayout_Select]",
				null,
				entities,
				ReadEstimateGridLayout);

			entities.ItemsList.Sort(CompareLayouts);

			ReadRelatedEntities(entities);

			return entities;
		}

		/// <summary>
		/// Reads one grid layout by id with no related entities attached; non-positive ids return
		/// null.
		/// </summary>
		public EstimateGridLayoutEntity ReadEstimateGridLayout(int layoutId)
		{
			if (layoutId <= 0) { return null; }

			DbParameter[] parameters =
				{
					Helper.CreateParameter("Id", layoutId)
				};

			return Helper.ReadSingleFromStoredProcedure(
				"[dbo].[est_EstimateGridLayout_SelectById]",
				parameters,
				ReadEstimateGridLayout);
		}

		/// <summary>
		/// Reads the current user's grid layout pointer. The procedure takes no parameters, so it
		/// must select the user on its own side. No row returns null before any related reads.
		/// </summary>
		public EstimateGridLayoutCurrentEntity ReadCurrentUserEstimateGridLayout()
		{
			EstimateGridLayoutCurrentEntity entity = Helper.ReadSingleFromStoredProcedure(
				"[dbo].[est_EstimateGridLayoutCurrent_SelectByCurrentUser]",
				null,
				ReadEstimateGridLayoutCurrent
			);

			if (entity == null)
			{
				return null;
			}

			if (EstimateGridLayoutCurrentEntity.ShouldReadWithLayout(ReadOptions))
			{
				// The layout is fetched with a second query by LayoutId. A LayoutId of zero or
				// less leaves Layout null.
				entity.Layout = ReadEstimateGridLayout(entity.LayoutId);
			}

			if (EstimateGridLayoutCurrentEntity.ShouldReadWithUser(ReadOptions))
			{
				// The user is resolved by name through the shared read cache.
				entity.User = ReadCache.SecurityUserByNameCache.Resolve(ServiceStrategyFactory, entity.UserName);
			}

			return entity;
		}

		/// <summary>
		/// Sorts layouts with a non-empty UserName before those without, then by name ignoring
		/// case. Example: UserName "u" gives order 0 and an empty UserName gives 1, so 0 - 1 = -1
		/// puts the first one ahead.
		/// </summary>
		private static int CompareLayouts(EstimateGridLayoutEntity layout1, EstimateGridLayoutEntity layout2)
		{
			int order1 = (string.IsNullOrEmpty(layout1.UserName) ? 1 : 0);
			int order2 = (string.IsNullOrEmpty(layout2.UserName) ? 1 : 0);
			if (order1 != order2)
			{ return (order1 - order2); }

			return string.Compare(layout1.Name, layout2.Name, StringComparison.CurrentCultureIgnoreCase);
		}

		private IDictionary<int, ReportLayoutDetailEntity> ReadReportLayoutDetails(IEnumerable<int> layoutIds)
		{
			// The SortedSet removes duplicate ids and orders them before they go into the id table
			// parameter.
			SortedSet<int> sortedLayoutIds = new SortedSet<int>(layoutIds);

			// UseIdentityTableParameter supplies the table parameter of ids, and the results are
			// keyed by ParentId so each layout can find its detail.
			return UseIdentityTableParameter(sortedLayoutIds, idsParameter =>
				{
					List<ReportLayoutDetailEntity> entities = new List<ReportLayoutDetailEntity>();
					Helper.ReadMultipleFromStoredProcedure(
						"[dbo].[est_ReportLayoutDetail_SelectByReportLayoutIds]",
						new[] { idsParameter },
						entities,
						ReadReportLayoutDetail);
					return entities;
				}).ToDictionarySetCapacity(e => e.ParentId);
		}

		/// <summary>
		/// Shared reader for the report layout collections. It sends no parameters, sorts by name,
		/// then attaches users and details in bulk.
		/// </summary>
		private ReportLayoutEntityCollection ReadReportLayouts(string storedProcedureName)
		{
			ReportLayoutEntityCollection entities = new ReportLayoutEntityCollection();
			Helper.ReadMultipleFromStoredProcedure(
				storedProcedureName,
				null,
				entities,
				ReadReportLayout);

			// The sort happens before the related reads, so callers receive the final order either
			// way.
			entities.ItemsList.Sort(
				(x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));

			ReadRelatedEntities(entities);

			return entities;
		}

		/// <summary>
		/// Same batching as for report layout details: ids are de-duplicated and sorted, one
		/// procedure call is made, and the results are keyed by parent layout id.
		/// </summary>
		private IDictionary<int, SpreadsheetLayoutDetailEntity> ReadSpreadsheetLayoutDetails(IEnumerable<int> layoutIds)
		{
			SortedSet<int> sortedLayoutIds = new SortedSet<int>(layoutIds);

			return UseIdentityTableParameter(sortedLayoutIds, idsParameter =>
				{
					List<SpreadsheetLayoutDetailEntity> entities = new List<SpreadsheetLayoutDetailEntity>();
					Helper.ReadMultipleFromStoredProcedure(
						"[dbo].[est_SpreadsheetLayoutDetail_SelectBySpreadsheetLayoutIds]",
						new[] { idsParameter },
						entities,
						ReadSpreadsheetLayoutDetail);
					return entities;
				}).ToDictionarySetCapacity(e => e.ParentId);
		}

		/// <summary>
		/// Shared reader for the spreadsheet layout collections: no parameters, sort by name, then
		/// bulk-attach users and details.
		/// </summary>
		private SpreadsheetLayoutEntityCollection ReadSpreadsheetLayouts(string storedProcedureName)
		{
			SpreadsheetLayoutEntityCollection entities = new SpreadsheetLayoutEntityCollection();
			Helper.ReadMultipleFromStoredProcedure(
				storedProcedureName,
				null,
				entities,
				ReadSpreadsheetLayout);

			entities.ItemsList.Sort(
				(x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));

			ReadRelatedEntities(entities);

			return entities;
		}

		/// <summary>
		/// includesOnlyCurrentUser chooses which spreadsheet layout set is read to resolve
		/// LayoutId, matching the scope of the rows being read.
		/// </summary>
		private DefaultSpreadsheetLayoutEntityCollection ReadDefaultSpreadsheetLayouts(string storedProcedureName, bool includesOnlyCurrentUser)
		{
			DefaultSpreadsheetLayoutEntityCollection entities = new DefaultSpreadsheetLayoutEntityCollection();
			Helper.ReadMultipleFromStoredProcedure(
				storedProcedureName,
				null,
				entities,
				ReadDefaultSpreadsheetLayout);

			bool shouldReadWithLayout = DefaultSpreadsheetLayoutEntity.ShouldReadWithLayout(ReadOptions);
			bool shouldReadWithUser = DefaultSpreadsheetLayoutEntity.ShouldReadWithUser(ReadOptions);
			// The spreadsheet layouts are read only when a layout or user link is requested; if
			// neither is, the rows come back unlinked.
			if (shouldReadWithLayout || shouldReadWithUser)
			{
				// All candidate layouts are loaded once and indexed by Id, so linking costs one
				// extra query instead of one per default. Those layouts get their own related
				// entities as ReadOptions set.
				Dictionary<int, SpreadsheetLayoutEntity> layouts =
					(includesOnlyCurrentUser ? ReadSharedAndCurrentUserSpreadsheetLayouts() : ReadSpreadsheetLayouts())
					.ToDictionarySetCapacity(e => e.Id);

				foreach (DefaultSpreadsheetLayoutEntity entity in entities)
				{
					if (shouldReadWithLayout)
					{
						SpreadsheetLayoutEntity layout;
						// TryGetValue leaves layout null when the id is missing, so a default that
						// points to an unknown layout ends with Layout set to null.
						layouts.TryGetValue(entity.LayoutId, out layout);
						entity.Layout = layout;
					}

					if (shouldReadWithUser)
					{
						entity.User = ReadCache.SecurityUserByNameCache.Resolve(ServiceStrategyFactory, entity.UserName);
					}
				}
			}

			return entities;
		}

		/// <summary>
		/// Row factories mark each entity Unchanged so it counts as unmodified right after a read.
		/// They stamp it with this strategy's ConnectionInfo and ReadOptions.
		/// </summary>
		private ReportLayoutEntity ReadReportLayout(IDataRecord reader)
		{
			return new ReportLayoutEntity(ReportLayoutValues.EstimateDBRead(reader), EntityState.Unchanged)
				{ ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
		}

		private ReportLayoutDetailEntity ReadReportLayoutDetail(IDataRecord reader)
		{
			return new ReportLayoutDetailEntity(ReportLayoutDetailValues.EstimateDBRead(reader), EntityState.Unchanged)
				{ ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
		}

		/// <summary>
		/// Single-entity linking: a null entity is ignored, and the detail costs one extra query by
		/// the layout's Id.
		/// </summary>
		private void ReadRelatedEntities(ReportLayoutEntity entity)
		{
			if (entity == null) { return; }

			if (ReportLayoutEntity.ShouldReadWithUser(ReadOptions))
			{
				entity.User = ReadCache.SecurityUserByNameCache.Resolve(ServiceStrategyFactory, entity.UserName);
			}

			if (ReportLayoutEntity.ShouldReadWithDetail(ReadOptions))
			{
				entity.Detail = ReadReportLayoutDetail(entity.Id);
			}
		}

		/// <summary>
		/// Collection linking: users come from the name cache, and all details are fetched in one
		/// batched query.
		/// </summary>
		private void ReadRelatedEntities(ICollection<ReportLayoutEntity> entities)
		{
			if (ReportLayoutEntity.ShouldReadWithUser(ReadOptions))
			{
				foreach (ReportLayoutEntity entity in entities)
				{
					entity.User = ReadCache.SecurityUserByNameCache.Resolve(ServiceStrategyFactory, entity.UserName);
				}
			}

			if (ReportLayoutEntity.ShouldReadWithDetail(ReadOptions))
			{
				IDictionary<int, ReportLayoutDetailEntity> layoutDetails =
					ReadReportLayoutDetails(entities.Select(e => e.Id).ToList());

				// Layouts with no matching detail are left as they are; Detail is only assigned on
				// a match.
				foreach (ReportLayoutEntity entity in entities)
				{
					ReportLayoutDetailEntity layoutDetail;
					if (layoutDetails.TryGetValue(entity.Id, out layoutDetail))
					{
						entity.Detail = layoutDetail;
					}
				}
			}
		}

		/// <summary>
		/// Spreadsheet counterpart of the single report layout linking: the user is resolved from
		/// the cache, and the detail needs one query per layout.
		/// </summary>
		private void ReadRelatedEntities(SpreadsheetLayoutEntity entity)
		{
			if (entity == null) { return; }

			if (SpreadsheetLayoutEntity.ShouldReadWithUser(ReadOptions))
			{
				entity.User = ReadCache.SecurityUserByNameCache.Resolve(ServiceStrategyFactory, entity.UserName);
			}

			if (SpreadsheetLayoutEntity.ShouldReadWithDetail(ReadOptions))
			{
				entity.Detail = ReadSpreadsheetLayoutDetail(entity.Id);
			}
		}

		/// <summary>
		/// Spreadsheet counterpart of the collection linking, with the same single batched detail
		/// query.
		/// </summary>
		private void ReadRelatedEntities(ICollection<SpreadsheetLayoutEntity> entities)
		{
			if (SpreadsheetLayoutEntity.ShouldReadWithUser(ReadOptions))
			{
				foreach (SpreadsheetLayoutEntity entity in entities)
				{
					entity.User = ReadCache.SecurityUserByNameCache.Resolve(ServiceStrategyFactory, entity.UserName);
				}
			}

			if (SpreadsheetLayoutEntity.ShouldReadWithDetail(ReadOptions))
			{
				IDictionary<int, SpreadsheetLayoutDetailEntity> layoutDetails =
					ReadSpreadsheetLayoutDetails(entities.Select(e => e.Id).ToList());

				foreach (SpreadsheetLayoutEntity entity in entities)
				{
					SpreadsheetLayoutDetailEntity layoutDetail;
					if (layoutDetails.TryGetValue(entity.Id, out layoutDetail))
					{
						entity.Detail = layoutDetail;
					}
				}
			}
		}

		/// <summary>
		/// Grid layouts have no detail type, so only users are resolved here.
		/// </summary>
		private void ReadRelatedEntities(ICollection<EstimateGridLayoutEntity> entities)
		{
			if (EstimateGridLayoutEntity.ShouldReadWithUser(ReadOptions))
			{
				foreach (EstimateGridLayoutEntity entity in entities)
				{
					entity.User = ReadCache.SecurityUserByNameCache.Resolve(ServiceStrategyFactory, entity.UserName);
				}
			}
		}

		/// <summary>
		/// Spreadsheet layout factory, with the same Unchanged state and shared settings as the
		/// other factories.
		/// </summary>
		private SpreadsheetLayoutEntity ReadSpreadsheetLayout(IDataRecord reader)
		{
			return new SpreadsheetLayoutEntity(SpreadsheetLayoutValues.EstimateDBRead(reader), EntityState.Unchanged)
				{ ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
		}

		private SpreadsheetLayoutDetailEntity ReadSpreadsheetLayoutDetail(IDataRecord reader)
		{
			return new SpreadsheetLayoutDetailEntity(SpreadsheetLayoutDetailValues.EstimateDBRead(reader), EntityState.Unchanged)
				{ ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
		}

		private DefaultSpreadsheetLayoutEntity ReadDefaultSpreadsheetLayout(IDataRecord reader)
		{
			return new DefaultSpreadsheetLayoutEntity(DefaultSpreadsheetLayoutValues.EstimateDBRead(reader), EntityState.Unchanged)
				{ ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
		}

		private EstimateGridLayoutEntity ReadEstimateGridLayout(IDataRecord reader)
		{
			return new EstimateGridLayoutEntity(EstimateGridLayoutValues.EstimateDBRead(reader), EntityState.Unchanged)
				{ ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
		}

		/// <summary>
		/// Builds the current-layout record; its Layout and User are filled in later by
		/// ReadCurrentUserEstimateGridLayout.
		/// </summary>
		private EstimateGridLayoutCurrentEntity ReadEstimateGridLayoutCurrent(IDataRecord reader)
		{
			return new EstimateGridLayoutCurrentEntity(EstimateGridLayoutCurrentValues.EstimateDBRead(reader), EntityState.Unchanged)
				{ ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
		}
	}
}
