using System;

namespace DorriVia.Data
{
  /// <summary>
  /// Provides information for copying an estimate.  Probably only the caller knows
  /// what these things should be.
  /// </summary>
  /// <remarks>
  /// Previously, we only allowed target-estimate-name and branch ID; and then, later,
  /// copy-mode.  But I'd like to enable alternatives to the typical behavior; for 
  /// instance, a copy might optionally give the new estimate its original's READ-ONLY
  /// flag, or perhaps we'd like a different error message when the estimate already
  /// exists (per the target name) in the non-local database.  I think we're looking
  /// at doing this three times: (a) system-provider, (b) database; (c) API.
  /// </remarks>
  public sealed class EstimateCopyInfo
  {
    private string newEstimateName = string.Empty;

    /// <summary>
    /// Gets or sets the new estimate name.
    /// </summary>
    public string NewEstimateName
    {
      get
      {
        return newEstimateName;
      }
      set
      {
        // Null is stored as an empty string, so readers never see null.
        newEstimateName = value ?? string.Empty;
      }
    }

    /// <summary>
    /// Gets or sets the copy mode.
    /// </summary>
    public EstimateCopyMode CopyMode { get; set; }

    /// <summary>
    /// Gets or sets the copy view/edit rights mode, which determines what view edit rights are
    /// assigned to the copied estimate.
    /// </summary>
    public EstimateCopyViewEditRightsMode CopyViewEditRights { get; set; } = EstimateCopyViewEditRightsMode.Copy;

    /// <summary>
    /// Gets or sets whether the new estimate should be allocated to the specified branch.
    /// </summary>
    public BranchEntity BranchEntity { get; set; }

    private Guid? branchId;

    internal Guid? BranchId
    {
      get
      {
        // A set BranchEntity always overrides an explicitly assigned BranchId, and the key read
        // from it is cached in the backing field.
        if (BranchEntity != null)
        {
          branchId = BranchEntity.GetKey(BranchEntity);
        }
        return branchId;
      }
      set
      {
        branchId = value;
      }
    }

    /// <summary>
    /// Gets or sets whether the new estimate should simply receive original estimate's
    /// read-only flag.
    /// </summary>
    internal bool IsReadOnly { get; set; }

    /// <summary>
    /// Gets or sets whether the new estimate should receive with audits.
    /// </summary>
    internal bool CopyAudits { get; set; } = true;

    /// <summary>
    /// Gets or sets whether the new estimate will be private or a library.
    /// </summary>
    public EstimateVisibility Visibility { get; set; }

    /// <summary>
    /// Gets or sets whether to skip automatic addition to external report configurations.
    /// </summary>
    public bool SkipAutoAddToExternalReportConfigurations { get; set; } = false;
  }
}
