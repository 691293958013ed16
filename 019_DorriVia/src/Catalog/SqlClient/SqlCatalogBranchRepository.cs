/*
 * Branch catalog records are read and written through stored procedures in the Security schema.
 * Every row read is turned into an entity by ReadBranchEntity, which stamps it with the
 * connection's instance name and marks it unchanged. Insert and Update share one path: it checks
 * the parent branch, sends the current values, and then takes the saved row the procedure returns
 * as the entity's new values. When no row comes back, a second lookup decides whether to report a
 * deleted record or a concurrency conflict. Bulk delete marks every passed entity as deleted once
 * the procedure has run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using DorriVia.Catalog.EntityValues;
using DorriVia.Data;
using DorriVia.Data.SqlClient;
using DorriVia.Database;

namespace DorriVia.Catalog.SqlClient
{
   internal sealed class SqlCatalogBranchRepository : CatalogRepositoryBase<CatalogBranchEntity>
   {
      public SqlCatalogBranchRepository(EstimateDBConnectionInfo connectionInfo) : base(connectionInfo)
      {
      }

      /// <summary>
      /// This runs a full select by ID, so each call costs one stored-procedure round trip.
      /// </summary>
      public bool Exists(Guid id)
      {
         return SelectById(id) != null;
      }

      public override void Refresh(CatalogBranchEntity entity)
      {
         if (entity == null)
         {
            throw new ArgumentNullException("entity");
         }

         // Get the latest entity to refresh from.
         CatalogBranchEntity latestEntity = SelectById(entity.Id);
         if (latestEntity == null)
         {
            throw CreateRecordDeletedException("branch", entity.Name);
         }

         // The values are replaced before the state is reset, so the entity ends up matching the
         // database and reads as unchanged.
         entity.CurrentValues = latestEntity.CurrentValues;
         entity.SetStateUnchanged();
      }

      public CatalogBranchEntity SelectById(Guid id)
      {
         SqlCrudHelper crudHelper = CreateCrudHelper();

         DbParameter[] parameters =
         {
            crudHelper.CreateParameter("ID", id)
         };

         // Callers such as Exists and Refresh treat a null result as meaning there is no branch
         // with this ID.
         return crudHelper.ReadSingleFromStoredProcedure("[Security].[Branch_SELECT_ByID]", parameters, ReadBranchEntity);
      }

      public override IEnumerable<CatalogBranchEntity> All()
      {
         SqlCrudHelper crudHelper = CreateCrudHelper();
         var results = new CatalogBranchEntityCollection();
         // The procedure takes no parameters, and the helper adds each row it reads into the
         // collection.
         crudHelper.ReadMultipleFromStoredProcedure("[Security].[Branch_SELECT]", null, results, ReadBranchEntity);

         return results;
      }

      public override void Insert(CatalogBranchEntity entity)
      {
         InsertOrUpdate(entity, true);
      }

      public override void Update(CatalogBranchEntity entity)
      {
         InsertOrUpdate(entity, false);
      }

      public override void Delete(CatalogBranchEntity entity)
      {
         if (entity == null)
         {
            throw new ArgumentNullException("entity");
         }

         SqlCrudHelper crudHelper = CreateCrudHelper();

         // The ID is taken from CurrentValues, and unlike DeleteBulk this method leaves the
         // entity's state unchanged.
         DbParameter[] parameters =
         {
            crudHelper.CreateParameter("ID", entity.CurrentValues.Id)
         };

         crudHelper.ExecuteNonReaderStoredProcedure("[Security].[Branch_DELETE]", parameters);
      }

      public void DeleteBulk(IEnumerable<CatalogBranchEntity> entities)
      {
         if (entities == null)
         {
            throw new ArgumentNullException("entities");
         }

         SqlCrudHelper crudHelper = CreateCrudHelper();

         // Convert the entities to a list so we don't accidentally run them through multiple enumerations.
         List<CatalogBranchEntity> entityList = entities.ToList();
         // The table exists only while the procedure runs and is disposed right after it.
         using (DataTable table = SqlEstimatingUserDefinedDataTypes.CreateBulkDeleteTable())
         {
            IEnumerable<DbParameter> parameters = CatalogBranchValues.DeleteBulkParameter(table, entityList);
            crudHelper.ExecuteNonReaderStoredProcedure("[Security].[Branch_DELETE_BULK_SHARED]", parameters);
         }

         // Update the entity states to reflect they were deleted.
         foreach (CatalogBranchEntity entity in entityList)
         {
            // States change only if the procedure returned without throwing, so a failed delete
            // leaves every entity untouched.
            entity.EntityState = EntityState.Deleted;
         }
      }

      public Exception CreateInsertUpdateException(CatalogBranchEntity entity)
      {
         // This makes one more round trip: if the branch is gone, a record-deleted exception is
         // returned, and otherwise the row still exists, so the failed write is reported as a
         // concurrency conflict.
         return !Exists(entity.Id) ? CreateRecordDeletedException("branch", entity.Name) : CreateConcurrencyException("branch", entity.Name);
      }

      private CatalogBranchEntity ReadBranchEntity(IDataRecord reader)
      {
         CatalogBranchValues values = CatalogBranchValues.EstimateDBRead(reader);
         // The instance name comes from the connection, not from the row.
         values.Instance = ConnectionInfo.InstanceConnectionInfo.Name;
         return new CatalogBranchEntity(values, EntityState.Unchanged);
      }

      private void InsertOrUpdate(CatalogBranchEntity entity, bool insert)
      {
         if (entity == null)
         {
            throw new ArgumentNullException("entity");
         }

         // The parent branch is checked before any parameters are built or any procedure is
         // called.
         CheckParentBranch(entity);

         SqlCrudHelper crudHelper = CreateCrudHelper();
         List<DbParameter> parameters = entity.CurrentValues.EstimateDBCreateInsertUpdateParameters(insert);
         string storedProcedureName = insert ? "[Security].[Branch_INSERT_SHARED]" : "[Security].[Branch_UPDATE_SHARED]";

         // The INSERT and UPDATE procedures both return the saved row, and a null result is
         // treated as a write that did not apply.
         CatalogBranchEntity resultEntity = crudHelper.ReadSingleFromStoredProcedure(storedProcedureName, parameters, ReadBranchEntity);
         if (resultEntity == null)
         {
            throw CreateInsertUpdateException(entity);
         }

         // Only the values are replaced; the entity state is not changed here.
         entity.CurrentValues = resultEntity.CurrentValues;
      }
   }
}
