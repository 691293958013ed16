namespace DorriVia.Catalog.SqlClient
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.Common;
  using System.Linq;
  using DorriVia.Catalog.EntityValues;
  using DorriVia.Data;
  using DorriVia.Data.SqlClient;
  using DorriVia.Database;
  using Sage.Database.SqlClient;

  /// <summary>
  /// Implements the SQL Server methods of <see cref="CatalogDBRepositoryBase"/>.
  /// </summary>
  internal sealed class SqlCatalogDBRepository : CatalogRepositoryBase<CatalogDBEntity>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SqlCatalogDBRepository" /> class.
    /// </summary>
    /// <param name="connectionInfo">The repository's connection info.</param>
    public SqlCatalogDBRepository(EstimateDBConnectionInfo connectionInfo) : base(connectionInfo)
    {
    }

    /// <summary>
    /// Determines whether a <see cref="CatalogDBEntity" /> with the given id exists in the repository.
    /// </summary>
    /// <param name="id">The id of the <see cref="CatalogDBEntity" />.</param>
    /// <returns>
    /// <see langword="true" /> if a <see cref="CatalogDBEntity" /> with the given id exists
    /// in the repository; otherwise, <see langword="false" />.
    /// </returns>
    public bool Exists(Guid id)
    {
      // Reads every database row through SelectAll, so checked out copies and other estimate
      // databases count as existing; the whole list is fetched on each call.
      return SelectAll().Any(x => x.Id == id);
    }

    /// <summary>
    /// Determines whether a <see cref="CatalogDBEntity" /> with the given database name exists in the repository.
    /// </summary>
    /// <param name="databaseName">The database name of the <see cref="CatalogDBEntity" />.</param>
    /// <returns>
    /// <see langword="true" /> if a <see cref="CatalogDBEntity" /> with the given database name exists
    /// in the repository; otherwise, <see langword="false" />.
    /// </returns>
    public bool Exists(string databaseName)
    {
      // The name match is ordinal, so it is case-sensitive; a name differing only in case is
      // reported as absent.
      return SelectAll().Any(x => string.Compare(x.DBConnectionInfo.Name, databaseName, StringComparison.Ordinal) == 0);
    }

    /// <summary>
    /// Reads the estimate DB ID.
    /// </summary>
    /// <returns>
    /// The unique identifier for the estimate database.
    /// </returns>
    public Guid ReadEstimateDBId()
    {
      // The connection is opened only for the lookup and disposed before the GUID is returned.
      using (var dbConnection = this.ConnectionInfo.CreateOpenConnection())
      {
        return SqlUtilities.GetDatabaseGuid(dbConnection);
      }
    }

    /// <summary>
    /// Selects all records from the underlying database without performing validation.
    /// </summary>
    /// <returns>
    /// A collection of all <see cref="CatalogDBEntity" /> records in the underlying database.
    /// </returns>
    public IEnumerable<CatalogDBEntity> SelectAll()
    {
      var collection = new CatalogDBEntityCollection();

      // Uses the SELECT_ALL procedure and skips both filtering and validation, unlike All; callers
      // needing only usable databases should call All.
      this.CreateCrudHelper().ReadMultipleFromStoredProcedure(
        "[Security].[DatabaseWithBranchInfo_SELECT_ALL]", 
        null,
        collection, 
        this.ReadCatalogDBEntity);

      return collection;
    }

    /// <summary>
    /// Updates the current values of an existing repository entity with the application's entity.
    /// </summary>
    /// <param name="entity">The entity to be refreshed.</param>
    public override void Refresh(CatalogDBEntity entity)
    {
      if (entity == null)
      {
        throw new ArgumentNullException(nameof(entity));
      }

      // Looks the entity up among all rows, so a checked out copy or a non-current estimate
      // database can still be refreshed.
      var repositoryEntity = SelectAll().FirstOrDefault(d => d.Id == entity.Id);
      if (repositoryEntity == null)
      {
        throw CreateRecordDeletedException("database", entity.DBConnectionInfo.Name);
      }

      // Replacing CurrentValues before marking the entity unchanged keeps its tracked state in
      // step with the stored row.
      entity.CurrentValues = repositoryEntity.CurrentValues;
      entity.SetStateUnchanged();
    }

    /// <summary>
    /// Selects the <see cref="CatalogDBEntity" /> records from the underlying database.
    /// Estimate databases other than the current one and checked out copies are omitted.
    /// </summary>
    /// <returns>
    /// A collection of the standard databases and the current estimate database in the underlying
    /// database.
    /// </returns>
    public override IEnumerable<CatalogDBEntity> All()
    {
      var collection = new CatalogDBEntityCollection();

      this.CreateCrudHelper().ReadMultipleFromStoredProcedure(
        "[Security].[DatabaseWithBranchInfo_SELECT]",
        null, 
        collection, 
        this.ReadCatalogDBEntity);

      // When the cache already holds every entry, the unfiltered collection is returned and the
      // removal loop below never runs.
      if (ValidationCache.AreValidated(collection.Select(entity => entity.DBConnectionInfo)))
      {
        return collection;
      }
      
      // Walks backwards so RemoveAt does not shift the indexes still to be visited.
      for (var i = collection.Count - 1; i >= 0; i--)
      {
        var entity = collection[i];
        if (entity.DBConnectionInfo is EstimateDBConnectionInfo && entity.DBConnectionInfo.Name != this.ConnectionInfo.Name)
        {
          // We can only return standard databases or the currently selected estimate DB
          // when reading all databases.  Individual components should load their own databases by GUID.
          collection.RemoveAt(i);
        }
        else if (IsCheckedOutCopy(entity.DBConnectionInfo.Name))
        {
          collection.RemoveAt(i);
        }
        else
        {
          // Only databases that survive both filters are validated; removed ones are never added
          // to the cache.
          ValidationCache.ValidateDB(entity.DBConnectionInfo);
        }
      }

      return collection;
    }

    /// <summary>
    /// Inserts or updates a <see cref="CatalogDBEntity"/> record.
    /// </summary>
    /// <param name="entity">The entity.</param>
    public override void Update(CatalogDBEntity entity)
    {
      if (entity == null)
      {
        throw new ArgumentNullException(nameof(entity));
      }

      // Validation runs only once per connection info; later updates reuse the cached result.
      if (!ValidationCache.IsValidated(entity.DBConnectionInfo))
      {
        ValidationCache.ValidateDB(entity.DBConnectionInfo);
      }

      // Perform early validation on the  database name to ensure we don't attempt
      // to create a database with the value.  The SP currently only changes the name in the GDS.
      SqlDBNameValidator.Validate(entity.DBConnectionInfo.Name, true);

      // The parent branch is checked before any stored procedure runs, so a failing check leaves
      // the database untouched.
      CheckParentBranch(entity);

      var crudHelper = this.CreateCrudHelper();
      var spParams = entity.CurrentValues.EstimateDBCreateUpdateParameters();
      var result = crudHelper.ReadSingleFromStoredProcedure("[Security].[Database_UPSERT_SHARED]", spParams, this.ReadCatalogDBEntity);

      // Entities with no owner or not active return before the null check, so a missing result row
      // is not an error for them and their values are not refreshed.
      if (!entity.Owner.HasValue || !entity.IsActive)
      {
        return;
      }

      // For an owned, active entity an empty result means the row no longer exists.
      if (result == null)
      {
        throw CreateRecordDeletedException("database", entity.DBConnectionInfo.Name);
      }

      entity.CurrentValues = result.CurrentValues;
    }

    /// <summary>
    /// Updates the branch database in the underlying database. UPSERT should not be used for branching as we need the database reset to an unknown estimate.
    /// </summary>
    /// <param name="entity">The entity.</param>
    public void UpdateBranchDB(CatalogDBEntity entity)
    {
      // No null check is made here; a null entity fails inside CheckParentBranch or on
      // CurrentValues.
      CheckParentBranch(entity);
      var crudHelper = this.CreateCrudHelper();
      var spParams = entity.CurrentValues.BranchDatabaseUpdateParameters();
      crudHelper.ExecuteNonReaderStoredProcedure("[Security].[Branch_Database_UPDATE_SHARED]", spParams);

      // Refresh reloads the row after the branch procedure, which returns nothing, and throws if
      // the row has gone.
      this.Refresh(entity);
    }

    /// <summary>
    /// Determines whether the specified database name is a checked out copy of a database.
    /// </summary>
    /// <param name="standardDBName">The standard DB name.</param>
    /// <returns>
    ///   <see langword="true" /> if the database is a checked out copy; otherwise, <see langword="false" />.
    /// </returns>
    private bool IsCheckedOutCopy(string standardDBName)
    {
      // A null or empty name is treated as not a copy without opening a connection.
      if (string.IsNullOrEmpty(standardDBName))
      {
        return false;
      }

      // Queries the named database itself, not the catalog database, to read its stored property.
      var crudHelper = new SqlCrudHelper(new StandardDBConnectionInfo(this.ConnectionInfo.InstanceConnectionInfo, standardDBName));
      var property = crudHelper.ReadScalarFromCommandText("SELECT [Security].[GetPublicProperty]('DorriVia.SQL.OriginalDBGlobalDataSourceId')", null);
      var guidString = property != null && property != DBNull.Value ? property.ToString() : string.Empty;
      // A copy is recognised only by a parseable, non-empty GUID; null, DBNull, text that is not a
      // GUID, and Guid.Empty all mean not a copy.
      return !string.IsNullOrEmpty(guidString) && Guid.TryParse(guidString, out var guid) && guid != Guid.Empty;
    }

    /// <summary>
    ///   Reads a catalog database entity from the current data record.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <returns>
    ///   The catalog database entity.
    /// </returns>
    private CatalogDBEntity ReadCatalogDBEntity(IDataRecord reader)
    {
      // Values are read relative to this repository's instance connection, so entities carry that
      // instance.
      var values = CatalogDBValues.EstimateDBRead(this.ConnectionInfo.InstanceConnectionInfo, reader);
      return new CatalogDBEntity(values, EntityState.Unchanged);
    }
  }
}
