using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Sage.Database.SqlClient;

namespace DorriVia.Database.Catalog
{
	/// <summary>
	///     Support for Catalog <see cref="SqlCatalogEstimateObjectService" />.
	/// </summary>
  internal class SqlCatalogEstimateObjectRepository : SqlCatalogBaseRepository<SqlCatalogEstimateObject>
  {
    #region Constructors and Destructors

    /// <summary>
    ///     Initializes a new instance of the <see cref="SqlCatalogEstimateObjectRepository" /> class.
    /// </summary>
    /// <param name="connectionInfo">Database connection info.</param>
    public SqlCatalogEstimateObjectRepository(SqlCatalogConnectionInfo connectionInfo) : base(connectionInfo)
    {
    }

    #endregion

    #region Methods

    /// <summary>
    ///     Determines whether the identifier for an estimate exists in the database.
    /// </summary>
    /// <param name="id">The estimate identifier.</param>
    /// <returns>
    ///     <c>true</c> if the specified estimate exists; otherwise, <c>false</c>.
    /// </returns>
    public bool Exists(Guid id)
    {
      // Checking existence costs a full single-row read of the estimate.
      return SelectById(id) != null;
    }

    /// <summary>
    ///     Selects an estimate by its unique identifier.
    /// </summary>
    /// <param name="id">The estimate identifier.</param>
    /// <returns>
    ///     The <see cref="SqlCatalogEstimateObject" /> with the specified identifier or null if one was not found.
    /// </returns>
    public SqlCatalogEstimateObject SelectById(Guid id)
    {
      // Estimate reads and writes use the estimate database connection string, and each call
      // creates its own helper.
      var helper = new SqlServerCrudHelper(this.ConnectionInfo.EstimateDBConnectionString);
      var parameters = CreateIdParameter(id);

      return helper.ReadSingleFromCommand("[Security].[Estimate_SELECT_ByID]", System.Data.CommandType.StoredProcedure, parameters, this.ReadDataObject);
    }

		/// <summary>
		///     Selects an estimate by its global data source identifier.
		/// </summary>
		/// <param name="globalDataSourceId">The global data source identifier.</param>
		/// <returns>
		///     The <see cref="SqlCatalogEstimateObject" /> with the specified identifier or null if one was not found.
		/// </returns>
		public SqlCatalogEstimateObject SelectByGlobalDataSourceId(Guid globalDataSourceId)
		{
			var helper = new SqlServerCrudHelper(this.ConnectionInfo.EstimateDBConnectionString);
			var parameters = new[]
											 {
												 SqlServerCrudHelper.CreateParameter("GlobalDataSourceId", globalDataSourceId)
											 };

			return helper.ReadSingleFromCommand("[Security].[Estimate_SELECT_ByGlobalDataSourceId]", System.Data.CommandType.StoredProcedure, parameters, this.ReadDataObject);
		}

    /// <summary>
    ///     Selects an estimate by its database name and estimate id.
    /// </summary>
    /// <param name="databaseName">Name of the database the estimate belongs to.</param>
    /// <param name="estimateId">The estimate identifier.</param>
    /// <returns>
    ///     The <see cref="SqlCatalogEstimateObject" /> with the specified identifier or null if one was not found.
    /// </returns>
    public SqlCatalogEstimateObject SelectByDatabaseAndEstimateId(string databaseName, int estimateId)
    {
      var helper = new SqlServerCrudHelper(this.ConnectionInfo.EstimateDBConnectionString);
      var parameters = new[]
      {
        SqlServerCrudHelper.CreateParameter("Database", databaseName),
        SqlServerCrudHelper.CreateParameter("EstimateId", estimateId)
      };

      return helper.ReadSingleFromCommand("[Security].[Estimate_SELECT_ByDatabaseAndEstimateId]", System.Data.CommandType.StoredProcedure, parameters, this.ReadDataObject);
    }

    /// <summary>Refreshes the specified estimate.</summary>
    /// <param name="estimate">The secured estimate.</param>
    /// <exception cref="System.ArgumentNullException">estimate</exception>
    /// <exception cref="SqlRecordDeletedException"></exception>
    public override void Refresh(SqlCatalogEstimateObject estimate)
    {
      if (estimate == null)
      {
        throw new ArgumentNullException(@"estimate");
      }

      var refreshedEstimate = SelectById(estimate.Id);
      if (refreshedEstimate == null)
      {
        // A row that no longer exists is reported as deleted, not returned as null.
        throw CreateRecordDeletedException("estimate", estimate.Name, estimate);
      }

      // The Dto is replaced wholesale, so any unsaved local changes are lost. The object is then
      // marked Unchanged.
      estimate.Dto = refreshedEstimate.Dto;
      estimate.SetStateUnchanged();
    }

    /// <summary>Selects all of the estimate database objects.</summary>
    /// <returns>A list of all estimate database objects.</returns>
    public override IEnumerable<SqlCatalogEstimateObject> All()
    {
      var helper = new SqlServerCrudHelper(this.ConnectionInfo.EstimateDBConnectionString);
      var collection = new SqlCatalogEstimateObjectCollection();

      helper.ReadMultipleFromCommand("[Security].[Estimate_SELECT]", System.Data.CommandType.StoredProcedure, null, collection, this.ReadDataObject);
      // Hidden estimates are removed after the read, so callers never see rows flagged
      // HideFromUser.
      return FilterOutHideFromUser(collection);
    }

    /// <summary>
    ///     Selects all estimates that the current user has edit access to.
    /// </summary>
    /// <returns>A list of all editable estimate database objects.</returns>
    public IEnumerable<SqlCatalogEstimateObject> SelectEditableEstimates()
    {
      var helper = new SqlServerCrudHelper(this.ConnectionInfo.EstimateDBConnectionString);
      var collection = new SqlCatalogEstimateObjectCollection();

      helper.ReadMultipleFromCommand("[Security].[Estimate_SELECT_AllEditable]", System.Data.CommandType.StoredProcedure, null, collection, this.ReadDataObject);
      return FilterOutHideFromUser(collection);
    }

    /// <summary>
    ///     Selects the most recent (MRU) estimate database objects.
    /// </summary>
    /// <param name="maxCount">The maximum count of recent estimates to return.</param>
    /// <returns>A list of recent estimate database objects.</returns>
    public IEnumerable<SqlCatalogEstimateObject> SelectMostRecentEstimates(int maxCount)
    {
      var helper = new SqlServerCrudHelper(this.ConnectionInfo.EstimateDBConnectionString);
      var collection = new SqlCatalogEstimateObjectCollection();
      var parameters = new[]
                       {
                         SqlServerCrudHelper.CreateParameter("MaxCount", maxCount)
                       };

      // The procedure applies MaxCount before hidden rows are removed. For example, with MaxCount
      // 16 and 2 hidden rows among the newest 16, 14 estimates come back.
      helper.ReadMultipleFromCommand("[Security].[Estimate_SELECT_ByMru]", System.Data.CommandType.StoredProcedure, parameters, collection, this.ReadDataObject);
      return FilterOutHideFromUser(collection);
    }

    /// <summary>
    ///     Selects the most recent (MRU) editable estimate database objects.
    /// </summary>
    /// <param name="maxCount">The maximum count of recent estimates to return.</param>
    /// <returns>A list of recent estimate database objects.</returns>
    public IEnumerable<SqlCatalogEstimateObject> SelectMostRecentEditableEstimates(int maxCount)
    {
      var helper = new SqlServerCrudHelper(this.ConnectionInfo.EstimateDBConnectionString);
      var collection = new SqlCatalogEstimateObjectCollection();
      var parameters = new[]
                       {
                         SqlServerCrudHelper.CreateParameter("MaxCount", maxCount)
                       };

      helper.ReadMultipleFromCommand("[Security].[Estimate_SELECT_ByEditableMru]", System.Data.CommandType.StoredProcedure, parameters, collection, this.ReadDataObject);
      return FilterOutHideFromUser(collection);
    }

    /// <summary>
    ///     Updates the given estimate.
    /// </summary>
    /// <param name="catalogEstimateObject">The estimate.</param>
    /// <exception cref="System.ArgumentNullException">catalogEstimateObject</exception>
    public override void Update(SqlCatalogEstimateObject catalogEstimateObject)
    {
      if (catalogEstimateObject == null)
      {
        throw new ArgumentNullException(@"catalogEstimateObject");
      }

      // Check to see if the parent branch needs updating.
      // This has to be done before the actual update occurs as well.
      SqlCatalogBaseRepository<SqlCatalogEstimateObject>.CheckParentBranch(catalogEstimateObject);

      var helper = new SqlServerCrudHelper(this.ConnectionInfo.EstimateDBConnectionString);
      // Update sends the same branch parameter set that UpdateBranchEstimate uses.
      var parameters = SqlCatalogEstimateObjectDto.BranchEstimateUpdateParameters(catalogEstimateObject);

      // This is where the actual data is read back
      var updatedEstimate = helper.ReadSingleFromCommand("[Security].[Estimate_UPDATE_SHARED]", System.Data.CommandType.StoredProcedure, parameters, this.ReadDataObject);
      // A null row back from the update procedure is treated as the record having been deleted.
      if (updatedEstimate == null)
      {
        throw CreateRecordDeletedException("estimate", catalogEstimateObject.Name, catalogEstimateObject);
      }

      // The object takes on the values the procedure returned, not the values it sent.
      catalogEstimateObject.Dto = updatedEstimate.Dto;
    }

    /// <summary>
    ///     Updates the branch information of the given estimate, checks the parent branch.
    /// </summary>
    /// <param name="catalogEstimateObject">The secured estimate.</param>
    public void UpdateBranchEstimate(SqlCatalogEstimateObject catalogEstimateObject)
    {
      // Check to see if the parent branch needs updating.
      // This has to be done before the actual update occurs as well.
      SqlCatalogBaseRepository<SqlCatalogEstimateObject>.CheckParentBranch(catalogEstimateObject);

      // This method has no null check; a null argument is rejected in the service before it
      // reaches here.
      var helper = new SqlServerCrudHelper(this.ConnectionInfo.EstimateDBConnectionString);
      var parameters = SqlCatalogEstimateObjectDto.BranchEstimateUpdateParameters(catalogEstimateObject);

      // This procedure returns no row, so the estimate is re-read below to pick up stored values.
      helper.ExecuteNonReaderCommand("[Security].[Branch_Estimate_UPDATE_SHARED]", System.Data.CommandType.StoredProcedure, parameters);

      // Refresh throws SqlRecordDeletedException if the row is gone, and it resets the object to
      // Unchanged.
      Refresh(catalogEstimateObject);
    }

    /// <summary>
    ///     Filter collection objects that should not be seen by users.
    /// </summary>
    /// <param name="objects">The object collection to filter.</param>
    /// <returns>A filtered collection of estimates.</returns>
    private static IEnumerable<SqlCatalogEstimateObject> FilterOutHideFromUser(IEnumerable<SqlCatalogEstimateObject> objects)
    {
      // ToList materializes the filtered result, so the filter runs once and not on every
      // enumeration.
      return objects.Where(e => !e.HideFromUser).ToList();
    }

    /// <summary>
    ///     Reads a single estimate object using the given reader.
    /// </summary>
    /// <param name="reader">The data reader.</param>
    /// <param name="ordinalMap">The ordinal map.</param>
    /// <returns>A data <see cref="SqlCatalogEstimateObject" />.</returns>
    private SqlCatalogEstimateObject ReadDataObject(SqlDataReader reader, IDictionary<string, int> ordinalMap)
    {
	    var dto = SqlCatalogEstimateObjectDto.ReadObject(this.ConnectionInfo.Instance, reader, ordinalMap);
			// Every object read is stamped with the current login name and starts out Unchanged.
			return new SqlCatalogEstimateObject(dto) { LoginName = this.GetLoginName() , CatalogObjectState = CatalogObjectState.Unchanged };
    }
    #endregion
  }
}
