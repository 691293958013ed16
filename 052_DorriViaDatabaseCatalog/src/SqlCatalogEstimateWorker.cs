/*
 * Fills the worker's shared SqlCatalogWorkerData with what an estimate selection needs. That
 * covers active databases, optional candidate databases, the most recently used database ids,
 * estimates, and Estimate-type branches with their recent paths and user states. The steps run in
 * a fixed order because LastSelectedItem is copied from LastSelectedEstimate, which is set only
 * while the estimates are added. IncludeViewOnlyEstimates chooses which estimate reads run, and
 * the database names given to a constructor are passed to those reads.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DorriVia.Database.Utility;

namespace DorriVia.Database.Catalog
{
  public sealed class SqlCatalogEstimateWorker : SqlCatalogWorker
  {
    /// <summary>
    /// Database names handed to every estimate read; the first constructor leaves this list empty.
    /// </summary>
    private readonly List<string> estimateDatabases = new List<string>();
    private bool retrieveCandidateDatabases;


    public SqlCatalogEstimateWorker(SqlCatalogConnectionInfo connectionInfo)
      : base(connectionInfo)
    {
      // Only this constructor turns view-only estimates on; the other two leave the auto-property
      // at its default of false.
      IncludeViewOnlyEstimates = true;
      RetrieveCandidateDatabases = false;
    }

    public SqlCatalogEstimateWorker(SqlCatalogConnectionInfo connectionInfo, string databaseName)
      : base(connectionInfo)
    {
      estimateDatabases.Add(databaseName);
      RetrieveCandidateDatabases = false;
    }

    public SqlCatalogEstimateWorker(SqlCatalogConnectionInfo connectionInfo, IEnumerable<string> databaseNames)
      : base(connectionInfo)
    {
      estimateDatabases.AddRange(databaseNames);
      RetrieveCandidateDatabases = false;
    }

    public bool IncludeViewOnlyEstimates { get; set; }

    /// <summary>
    /// Reads and writes go through the base SyncRoot lock, the same lock that guards ConnectionInfo
    /// and WorkerData.
    /// </summary>
    public bool RetrieveCandidateDatabases
    {
      get
      {
        lock (SyncRoot)
        {
          return retrieveCandidateDatabases;
        }
      }

      set
      {
        lock (SyncRoot)
        {
          retrieveCandidateDatabases = value;
        }
      }
    }

    protected override void OnPerformCatalogWork(DoWorkEventArgs e)
    {
      var catalog = new SqlCatalog(ConnectionInfo);

      SqlCatalogDBObjectService databaseService = catalog.CreateDatabaseService();
      SqlCatalogDBObjectCollection databases = databaseService.ReadDatabases(ReadCatalogDBFilters.IsActive);

      // AddRange appends, so results from an earlier run on the same worker stay in the
      // collection.
      WorkerData.Databases.AddRange(databases);

      // Candidate databases are read only when requested; otherwise CandidateDatabases stays as it
      // was.
      if(RetrieveCandidateDatabases)
      {
        SqlCatalogDBObjectCollection candidateDatabases = databaseService.ReadCandidateDatabases();
        
        WorkerData.CandidateDatabases.AddRange(candidateDatabases);
      }

      WorkerData.LastSelectedAddressBookDatabase =
        databaseService.ReadMostRecentDatabaseId(WellKnownMostRecentIdentifiers.MostRecentAddressBookDBId);

      WorkerData.LastSelectedEstimateDatabase =
        databaseService.ReadMostRecentDatabaseId(WellKnownMostRecentIdentifiers.MostRecentEstimateDBId);

      WorkerData.LastSelectedStandardDatabase =
        databaseService.ReadMostRecentDatabaseId(WellKnownMostRecentIdentifiers.MostRecentStandardDBId);

      // View-only mode reads all estimates and the default most-recent list; the other path reads
      // only editable estimates and calls the most-recent overload with 16 and false.
      if(IncludeViewOnlyEstimates)
      {
        SqlCatalogEstimateObjectService estimateService = catalog.CreateEstimateService();
        SqlCatalogEstimateObjectCollection estimates = estimateService.ReadEstimates(estimateDatabases);
        SqlCatalogEstimateObjectCollection mostRecentEstimates = estimateService.ReadMostRecentEstimates(estimateDatabases);

        AddEstimates(estimateService, estimates, mostRecentEstimates);
      }
      else
      {
        SqlCatalogEstimateObjectService estimateService = catalog.CreateEstimateService();
        SqlCatalogEstimateObjectCollection estimates = estimateService.ReadEditableEstimates(estimateDatabases);
        SqlCatalogEstimateObjectCollection mostRecentEstimates = estimateService.ReadMostRecentEstimates(16, estimateDatabases, false);

        AddEstimates(estimateService, estimates, mostRecentEstimates);
      }

      // The branches, their recent paths, their states and the recent ids are all read for the
      // Estimate branch type.
      SqlCatalogBranchObjectService branchService = catalog.CreateBranchService();
      SqlCatalogBranchObjectCollection branches = branchService.ReadBranches(CatalogBranchType.Estimate);

      WorkerData.Branches.AddRange(branches);

      foreach(string branchPath in branchService.ReadMostRecentBranchPaths(CatalogBranchType.Estimate))
      {
        WorkerData.MostRecentBranchPaths.Add(branchPath);
      }

      foreach(SqlCatalogBranchState state in branchService.ReadUserBranchStates(CatalogBranchType.Estimate))
      {
        WorkerData.UserBranchStates.Add(state);
      }

      WorkerData.MostRecentBranchPath = branchService.ReadMostRecentBranchPath(CatalogBranchType.Estimate);
      WorkerData.LastSelectedBranch = branchService.ReadMostRecentBranchId(CatalogBranchType.Estimate);
      // Must follow AddEstimates, which sets LastSelectedEstimate; if moved earlier, this would
      // copy null or a value left from a previous run.
      WorkerData.LastSelectedItem = WorkerData.LastSelectedEstimate;

      // The base class sets Result to true again after this method returns.
      if(e != null)
      {
        e.Result = true;
      }
    }

    /// <summary>
    /// Appends both lists and records the most recent estimate id, which is read once per call
    /// whichever estimates were passed.
    /// </summary>
    private void AddEstimates(SqlCatalogEstimateObjectService service, 
      IEnumerable<SqlCatalogEstimateObject> estimates, 
      IEnumerable<SqlCatalogEstimateObject> mostRecentEstimates)
    {
      WorkerData.Estimates.AddRange(estimates);
      WorkerData.MostRecentEstimates.AddRange(mostRecentEstimates);
      WorkerData.LastSelectedEstimate = service.ReadMostRecentEstimateId();
    }
  }
}
