/*
 * Reads subcontractor entities, stored as AddressBookCompany rows, for the current estimate from
 * SQL Server, and writes them back through stored procedures. Every query is filtered by an
 * estimate id parameter. Both read paths build each row through ReadEntity, which marks the entity
 * Unchanged and attaches connection info and read options. The nested writer policy sends inserts,
 * updates and deletes to bulk stored procedures with table-valued rows, or to single-row calls,
 * and writes generated ids back onto the entities.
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
	/// Represents an implementation of <see cref="ISubcontractorServiceStrategy"/> using <see cref="SqlConnection"/> as its underlying connection object.
	/// </summary>
	internal sealed class SqlSubcontractorServiceStrategy : SqlServiceStrategy, ISubcontractorServiceStrategy
	{
		internal SqlSubcontractorServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
			: base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
		{
		}

		public SubcontractorEntityCollection ReadSubcontractors()
		{
			// The batch holds two statements, a count and then the rows, both bound to the same
			// @EstimateId; the capacity callback below receives that count before rows are added.
			var commandText = "SELECT COUNT(*) FROM [dbo].[AddressBookCompany] WHERE [EstimateId] = @EstimateId;";
			commandText += @"
SELECT
    [AddressBookCompanyId],
    [CompanyId],
    [Note]
FROM
    [dbo].[AddressBookCompany]
WHERE
    [EstimateId] = @EstimateId ";
			// Ordering by the row id makes the collection order repeatable between reads.
			commandText += " ORDER BY " + " [AddressBookCompanyId]";

			var parameters = new[]
			{
				// We always need to filter results by estimate.
				Helper.CreateEstimateIdParameter()
			};
			var entities = new SubcontractorEntityCollection();
			Helper.ReadMultipleFromCommandTextWithCount(commandText, parameters, entities, (capacity) => { entities.Capacity = capacity; }, this.ReadEntity);
			return entities;
		}

		public SubcontractorEntity ReadSubcontractor(Guid companyId)
		{
			// An empty id short-circuits to null without opening a command.
			if (companyId == Guid.Empty)
				return null;

			var parameters = new[]
			{
				// We always need to filter results by estimate.
				Helper.CreateEstimateIdParameter(),
				Helper.CreateParameter("CompanyId", companyId)
			};
			var entity = Helper.ReadSingleFromCommandText(@"
SELECT
    [AddressBookCompanyId],
    [CompanyId],
    [Note]
FROM
    [dbo].[AddressBookCompany]
WHERE
    [EstimateId] = @EstimateId
    AND [CompanyId] = @CompanyId ", parameters, this.ReadEntity);
			return entity;
		}

		/// <summary>
		/// Reads the total number of AddressBookCompany rows for the estimate.
		/// </summary>
		public int ReadSubcontractorCount()
		{
			return Helper.ReadEntityCount("AddressBookCompany");
		}

		/// <summary>
		/// Static overload for callers that supply their own connection info and options; it maps a
		/// record exactly like the instance overload below.
		/// </summary>
		internal static SubcontractorEntity ReadEntity(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, IDataRecord reader)
		{
			var values = AddressBookCompanyValues.EstimateDBRead(reader);
			var entity = new SubcontractorEntity(values, EntityState.Unchanged);
			entity.ConnectionInfo = connectionInfo;
			entity.ReadOptions = readOptions;
			return entity;
		}

		private SubcontractorEntity ReadEntity(IDataRecord reader)
		{
			var values = AddressBookCompanyValues.EstimateDBRead(reader);
			var entity = new SubcontractorEntity(values, EntityState.Unchanged);
			// The cast throws InvalidCastException if the base ConnectionInfo is not an
			// EstimateConnectionInfo; the constructor passes one to the base.
			entity.ConnectionInfo = (EstimateConnectionInfo) this.ConnectionInfo;
			entity.ReadOptions = this.ReadOptions;
			return entity;
		}

		internal sealed class SubcontractorEntityWriterPolicy : SqlEntityWriterPolicy<SubcontractorEntity>
		{
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// The update procedure is passed before the insert procedure, and the last lambda
				// stores each id assigned on write back into the entity.
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo, "[dbo].[est_AddressBookCompany_BulkUpdate]", "[dbo].[est_AddressBookCompany_BulkInsert]",
					AddressBookCompanyValues.EstimateDBCreateTableValuedParameterColumns,
					null,
					(entity, rowId, rows) =>
					{
						entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows);
					},
					null,
					(entity, id) =>
					{
						entity.Id = id;
					}, 20, DefaultMaximumInsertOrUpdateBatchSize);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// Bulk deletes are keyed only by each entity's Id.
				DeleteEntities(helper, transaction, entitiesInfo, e => e.Id, "[dbo].[est_AddressBookCompany_BulkDelete]", 5, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, SubcontractorEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, id => { entity.Id = id; }, entity, "AddressBookCompany", entity.CurrentValues.EstimateDBCreateInsertUpdateParameters, null);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, SubcontractorEntity entity)
			{
				if (helper == null)
					throw new ArgumentNullException(nameof(helper));
				if (entity == null)
					throw new ArgumentNullException(nameof(entity));

				// An entity whose Id is zero or negative is skipped, so no procedure runs for it.
				if (entity.Id > 0)
				{
					// The estimate id goes with the row id, so the delete is scoped to the current
					// estimate.
					var parameters = new[]
					{
						helper.CreateEstimateIdParameter(), helper.CreateParameter("AddressBookCompanyId", entity.Id)
					};
					helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_AddressBookCompany_Delete]", parameters);
				}
			}
		}
	}
}
