/*
 * Holds everything a catalog worker loads. An instance is created with empty collections and no
 * selections, so readers never meet a null collection. The collection properties are get-only, so
 * workers fill them in place rather than replacing them. The single path and the selected ids are
 * settable.
 */
using System;
using System.Collections.Generic;

namespace DorriVia.Database.Catalog
{
  public sealed class SqlCatalogWorkerData
  {
    public SqlCatalogWorkerData(SqlCatalogConnectionInfo connectionInfo)
    {
      ConnectionInfo = connectionInfo ?? throw new ArgumentNullException("connectionInfo");
      Databases = new SqlCatalogDBObjectCollection();
      CandidateDatabases = new SqlCatalogDBObjectCollection();
      Estimates = new SqlCatalogEstimateObjectCollection();
      Branches = new SqlCatalogBranchObjectCollection();
      UserBranchStates = new SqlCatalogBranchStateCollection();
      MostRecentEstimates = new SqlCatalogEstimateObjectCollection();
      Reports = new SqlCatalogReportObjectCollection();
      MostRecentBranchPaths = new List<string>();
      // An empty string, not null, marks that no recent branch path has been read yet.
      MostRecentBranchPath = string.Empty;
      // Null selections mean no recent choice; the workers overwrite them with the ids they read.
      LastSelectedBranch = null;
      LastSelectedStandardDatabase = null;
      LastSelectedAddressBookDatabase = null;
      LastSelectedEstimateDatabase = null;
      LastSelectedEstimate = null;
      LastSelectedReport = null;
    }

    public SqlCatalogConnectionInfo ConnectionInfo { get; }
    public SqlCatalogDBObjectCollection Databases { get; }
    public SqlCatalogDBObjectCollection CandidateDatabases { get; }
    public SqlCatalogEstimateObjectCollection Estimates { get; }
    public SqlCatalogBranchObjectCollection Branches { get; }
    public SqlCatalogReportObjectCollection Reports { get; }
    public IList<string> MostRecentBranchPaths { get; }
    public string MostRecentBranchPath { get; set; }
    public Guid? LastSelectedStandardDatabase { get; set; }
    public Guid? LastSelectedAddressBookDatabase { get; set; }
    public Guid? LastSelectedEstimateDatabase { get; set; }
    public Guid? LastSelectedEstimate { get; set; }
    public Guid? LastSelectedReport { get; set; }
    public Guid? LastSelectedBranch { get; set; }
    /// <summary>
    /// Not set in the constructor, so it starts null until a worker copies another selection into
    /// it.
    /// </summary>
    public Guid? LastSelectedItem { get; set; }
    public SqlCatalogBranchStateCollection UserBranchStates { get; }
    public SqlCatalogEstimateObjectCollection MostRecentEstimates { get; }

  }
}
