/*
 * Stores and reads branch records through stored procedures in the estimate database, turning each
 * result row into a branch object marked Unchanged. Every public operation builds a fresh
 * SqlServerCrudHelper from the estimate connection string, so no helper is kept between calls.
 * Insert and Update copy the row the procedure returns back into the caller's object. When nothing
 * comes back, they use SelectById to choose between a deleted-record exception and a concurrency
 * exception. DeleteBulk sends all the branches in one transaction and marks the objects Deleted
 * only afterwards.
 */
using Sage.Database.SqlClient;
using DorriVia.Database.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace DorriVia.Database.Catalog
{
  internal class SqlCatalogBranchObjectRepository : SqlCatalogBaseRepository<SqlCatalogBranchObject>
  {

    public SqlCatalogBranchObjectRepository(SqlCatalogConnectionInfo connectionInfo)
      : base(connectionInfo)
    {
    }

    /// <summary>
    /// Runs a full select by id and reports true whenever that select yields an object.
    /// </summary>
    public bool Exists(Guid id)
    {
      return SelectById(id) != null;
    }

    /// <summary>
    /// Overwrites the branch's Dto with the stored copy and resets its state to Unchanged,
    /// discarding local edits; a branch whose row is gone raises the record-deleted exception
    /// instead.
    /// </summary>
    public override void Refresh(SqlCatalogBranchObject branch)
    {
      if(branch == null)
      {
        throw new ArgumentNullException("branch");
      }

      SqlCatalogBranchObject dbBranch = SelectById(branch.Id);

      if(dbBranch == null)
      {
        throw CreateRecordDeletedException("branch", branch.Name, branch);
      }

      branch.Dto = dbBranch.Dto;
      branch.SetStateUnchanged();
    }

    /// <summary>
    /// Returns whatever ReadSingleFromCommand gives back; callers in this class treat null as "no
    /// row for this id".
    /// </summary>
    public SqlCatalogBranchObject SelectById(Guid id)
    {
      var crudHelper = new SqlServerCrudHelper(ConnectionInfo.EstimateDBConnectionString);
      IEnumerable<SqlParameter> idParameters = CreateIdParameter(id);
      const string commandText = "[Security].[Branch_SELECT_ByID]";

      return crudHelper.ReadSingleFromCommand(commandText, CommandType.StoredProcedure, idParameters, ReadDataObject);
    }

    /// <summary>
    /// Rows are appended into a branch collection through ReadDataObject, so every returned branch
    /// starts Unchanged.
    /// </summary>
    public override IEnumerable<SqlCatalogBranchObject> All()
    {
      var crudHelper = new SqlServerCrudHelper(ConnectionInfo.EstimateDBConnectionString);
      IEnumerable<SqlParameter> parameters = SqlCatalogBranchObjectDto.SelectParameters();
      var dataObjects = new SqlCatalogBranchObjectCollection();
      const string commandText = "[Security].[Branch_SELECT]";

      crudHelper.ReadMultipleFromCommand(commandText, CommandType.StoredProcedure, parameters, dataObjects,
        ReadDataObject);

      return dataObjects;
    }

    public override void Insert(SqlCatalogBranchObject catalogBranchObject)
    {
      if(catalogBranchObject == null)
      {
        throw new ArgumentNullException("catalogBranchObject");
      }

      // The parent branch is checked before any database work, so a parent rejected here never
      // reaches the insert procedure.
      CheckParentBranch(catalogBranchObject);

      var crudHelper = new SqlServerCrudHelper(ConnectionInfo.EstimateDBConnectionString);
      IEnumerable<SqlParameter> parameters = SqlCatalogBranchObjectDto.InsertParameters(catalogBranchObject);
      const string commandText = "[Security].[Branch_INSERT_SHARED]";

      SqlCatalogBranchObject dbBranch = crudHelper.ReadSingleFromCommand(commandText, CommandType.StoredProcedure,
        parameters, ReadDataObject);

      // Null means the procedure returned no object; CreateInsertUpdateException then queries the
      // database again to say why.
      if(dbBranch == null)
      {
        throw CreateInsertUpdateException(catalogBranchObject);
      }

      // Taking the returned Dto brings in values the database filled in, replacing what the caller
      // sent.
      catalogBranchObject.Dto = dbBranch.Dto;
    }

    public override void Update(SqlCatalogBranchObject catalogBranchObject)
    {
      if(catalogBranchObject == null)
      {
        throw new ArgumentNullException("catalogBranchObject");
      }

      CheckParentBranch(catalogBranchObject);

      var crudHelper = new SqlServerCrudHelper(ConnectionInfo.EstimateDBConnectionString);
      IEnumerable<SqlParameter> parameters = SqlCatalogBranchObjectDto.UpdateParameters(catalogBranchObject);
      const string commandText = "[Security].[Branch_UPDATE_SHARED]";

      SqlCatalogBranchObject dbBranch = crudHelper.ReadSingleFromCommand(commandText, CommandType.StoredProcedure,
        parameters, ReadDataObject);

      if(dbBranch == null)
      {
        throw CreateInsertUpdateException(catalogBranchObject);
      }

      // As in Insert, the caller's object ends up holding the database's copy of the row.
      catalogBranchObject.Dto = dbBranch.Dto;
    }

    public override void Delete(SqlCatalogBranchObject catalogBranchObject)
    {
      if(catalogBranchObject == null)
      {
        throw new ArgumentNullException("catalogBranchObject");
      }

      var crudHelper = new SqlServerCrudHelper(ConnectionInfo.EstimateDBConnectionString);
      IEnumerable<SqlParameter> parameters = SqlCatalogBranchObjectDto.DeleteParameters(catalogBranchObject);
      const string commandText = "[Security].[Branch_DELETE_SHARED]";

      // Unlike DeleteBulk, this leaves the object's CatalogObjectState untouched.
      crudHelper.ExecuteNonReaderCommand(commandText, CommandType.StoredProcedure, parameters);
    }

    public void DeleteBulk(IEnumerable<SqlCatalogBranchObject> catalogBranchObjects)
    {
      if(catalogBranchObjects == null)
      {
        throw new ArgumentNullException("catalogBranchObjects");
      }

      // Materialising the input once lets every retry and the final state loop use the same list,
      // even if the source can be enumerated only once.
      var branchList = catalogBranchObjects.ToList();
      SqlServerCrudHelper crudHelper = new SqlServerCrudHelper(ConnectionInfo.EstimateDBConnectionString);


      // Opening the connection and the transaction inside the retried action gives each attempt
      // its own connection and transaction, with none shared between attempts.
      SqlServerCrudHelper.DeadlockRetryInfo.PerformActionWithRetry(() =>
      {
        SqlConnection connection = null;
        SqlTransaction transaction = null;
        
        try
        {
          connection = ConnectionInfo.CreateEstimateDBOpenConnection();
          transaction = connection.BeginTransaction();

          // DeleteBulkParameter fills the table from the branch list, and the table is passed as a
          // parameter, so every row goes to the server in one call inside the transaction.
          using(DataTable bulkDeleteTable = SqlEstimatingUserDefinedDataTypes.CreateBulkDeleteTable())
          {
            IEnumerable<SqlParameter> parameters = SqlCatalogBranchObjectDto.DeleteBulkParameter(bulkDeleteTable, branchList);
            const string commandText = "[Security].[Branch_DELETE_BULK_SHARED]";

            crudHelper.ExecuteNonReaderCommand(transaction, commandText, CommandType.StoredProcedure, parameters);
            transaction.Commit();
          }

          transaction.Dispose();
          connection.Dispose();
        }
        catch
        {
          // On failure the transaction is disposed without a commit, which rolls it back in
          // ADO.NET; errors during cleanup are swallowed so that the original exception is the one
          // rethrown.
          try
          {
            transaction?.Dispose();
          }
          catch { }

          try
          {
            connection?.Dispose();
          }
          catch { }

          throw;
        }
      }, SqlServerCrudHelper.IsDeadlockException);

      // Reached only when the retried action finished without throwing, so objects are marked
      // Deleted only after a commit.
      foreach(SqlCatalogBranchObject branchObject in branchList)
      {
        branchObject.CatalogObjectState = CatalogObjectState.Deleted;
      }
    }

    /// <summary>
    /// Tells the two insert or update failures apart with a second lookup: if the id no longer
    /// exists, the record was deleted; otherwise the row is treated as changed under the caller.
    /// </summary>
    public Exception CreateInsertUpdateException(SqlCatalogBranchObject catalogBranchObject)
    {
      if(Exists(catalogBranchObject.Id) == false)
      {
        return CreateRecordDeletedException("branch", catalogBranchObject.Name, catalogBranchObject);
      }

      return CreateConcurrencyException("branch", catalogBranchObject.Name, catalogBranchObject);
    }

    /// <summary>
    /// Maps one reader row through the ordinal map into a Dto tied to the connection's instance,
    /// wrapped in a branch object marked Unchanged.
    /// </summary>
    private SqlCatalogBranchObject ReadDataObject(SqlDataReader reader, IDictionary<string, int> ordinalMap)
    {
      return new SqlCatalogBranchObject(SqlCatalogBranchObjectDto.ReadObject(ConnectionInfo.Instance, reader, ordinalMap))
      {
        CatalogObjectState = CatalogObjectState.Unchanged
      };
    }
  }
}
