using System;
using System.Collections.Generic;
using System.Linq;
using DorriVia.Resources;

namespace DorriVia.Data
{
  /// <summary>
  /// Holds the properties used when merging estimates.
  /// </summary>
  public sealed class MergeEstimatesInfo
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="targetEstimateName">The name of the target estimate after the merge is completed.</param>
    public MergeEstimatesInfo(string targetEstimateName)
    {
      TargetEstimateName = targetEstimateName ?? throw new ArgumentNullException(nameof(targetEstimateName));
      if (TargetEstimateName.Length == 0)
      {
        throw new ArgumentException(Strings.EmptyTargetMergeEstimate, nameof(targetEstimateName));
      }
    }

    /// <summary>
    /// The target estimate ID after the estimates are merged, set in the database.
    /// </summary>
    public int TargetEstimateId { get; internal set; }

    /// <summary>
    /// The target estimate name after the estimates are merged.
    /// </summary>
    public string TargetEstimateName
    {
      get => targetEstimateName;
      // The internal setter turns null into an empty string and trims spaces, so a name of spaces
      // only ends up empty here, although the constructor's length check runs after trimming and
      // rejects it.
      internal set => targetEstimateName = (value ?? string.Empty).Trim();
    }
    private string targetEstimateName = string.Empty;

    /// <summary>
    /// An optional ID of an estimate so the estimating rates are taking from the master estimate,
    /// only used when putting the items in the target estimate.
    /// </summary>
    public int MasterEstimateId { get; set; }

    /// <summary>
    /// True to combine items, false not.
    /// </summary>
    public bool CombineItems { get; set; }

    /// <summary>
    /// True to combine locations, false not, ignored if items are not combined.
    /// </summary>
    public bool CombineLocations { get; set; }

    /// <summary>
    /// True to combine notes, false not, ignored if items are not combined.
    /// </summary>
    public bool CombineNotes { get; set; }

    /// <summary>
    /// Collection of WBS names to combine, ignored if items are not combined.
    /// </summary>
    public IList<string> CombineWbsDefinitionNames { get; } = new List<string>();

    /// <summary>
    /// Collection of temporary estimate locks.
    /// </summary>
    public IList<EstimateTemporaryLock> EstimateLocks { get; } = new List<EstimateTemporaryLock>();

    /// <summary>
    /// True to clear the unit if blank, false not.
    /// </summary>
    public bool ClearUnitIfBlank { get; set; }

    /// <summary>
    /// True to not use the item quantity, but to retain the existing line item quantity.
    /// </summary>
    public bool ClearAllQuantities  { get; set; }

    /// <summary>
    /// True to not use the item quantity if it's blank, but to retain the existing line item quantity.
    /// </summary>
    public bool ClearQuantityIfBlank { get; set; }

    /// <summary>
    /// True to combine audit data, false not.
    /// </summary>
    public bool MergeAudit { get; set; }

    /// <summary>
    /// True to apply the factors of the target estimate after the merge is completed, same value as <see cref="ApplyFactorsAfterMerge"/>.
    /// </summary>
    public bool ApplyCityCostIndexAfterMerge { get => ApplyFactorsAfterMerge; set => ApplyFactorsAfterMerge = value; }

    /// <summary>
    /// Shares its value with ApplyCityCostIndexAfterMerge, so setting either property sets both.
    /// </summary>
    public bool ApplyFactorsAfterMerge { get; set; }

    /// <summary>
    /// Kept in step with SourceEstimateIds: the multiplier at each index belongs to the source
    /// estimate at the same index, so both lists must only be added to together.
    /// </summary>
    internal IList<int> Multipliers { get; } = new List<int>();
    internal IList<int> SourceEstimateIds { get; } = new List<int>();
    internal IDictionary<int, EstimateConnectionInfo> EstimateConnections { get; } = new Dictionary<int, EstimateConnectionInfo>();

    /// <summary>
    /// Called to add a source estimate to be merged into the target estimate.
    /// </summary>
    /// <param name="sourceEstimateId">The ID of the source estimate, greater than 0.</param>
    /// <param name="multiplier">The multiplier for the source estimate, between 1 and 9999.</param>
    public void AddSourceEstimate(int sourceEstimateId, int multiplier)
    {
      if (sourceEstimateId <= 0)
      {
        throw new ArgumentException("Source estimate ID must be greater than 0.");
      }
      if (multiplier < 1 || multiplier > 9999)
      {
        throw new ArgumentException("Multiplier must be between 1 and 9999.");
      }
      // Duplicate source IDs are not rejected; adding the same estimate twice records it twice
      // with its own multiplier each time.
      SourceEstimateIds.Add(sourceEstimateId);
      Multipliers.Add(multiplier);
    }

    /// <summary>
    /// Adds a source estimate at the given detail level. The merge procedure merges every source
    /// whole (its totals), so the estimate is added with the multiplier 1.
    /// </summary>
    public void AddSourceEstimate(int sourceEstimateId, EstimateDetailLevel detailLevel)
    {
      AddSourceEstimate(sourceEstimateId, 1);
    }

    /// <summary>
    /// Called internally to validate the merge parameters.
    /// </summary>
    /// <exception cref="ArgumentException">Thrown if validation fails.</exception>
    internal void Validate()
    {
      // Each failing check overwrites the message, so when several rules fail only the last one in
      // this sequence is reported, and a single exception is thrown after all checks run.
      var error = string.Empty;

      if (!CombineItems && (CombineLocations || CombineNotes || CombineWbsDefinitionNames.Count > 0))
      {
        error = "Locations, notes and WBS values cannot be combined unless items are combined.";
      }
      if (CombineItems && MergeAudit)
      {
        error = "Audit cannot be merged when combining items.";
      }
      // Clearing all quantities implies clearing blank ones, so the broader option is only valid
      // with the narrower one also set.
      if (ClearAllQuantities && !ClearQuantityIfBlank)
      {
        error = "'Clear quantity if blank' must be true if 'clear all lump sum quantities' is true.";
      }
      // Duplicates are compared with the default string comparer, so names that differ only in
      // case or surrounding spaces are treated as distinct and pass this check.
      if (CombineWbsDefinitionNames.GroupBy(x => x).Any(c => c.Count() > 1))
      {
        error = "A WBS definition name is specified more than once.";
      }
      // An empty source list is reported ahead of any other failure because this check runs last
      // and replaces the earlier message.
      if (SourceEstimateIds.Count == 0)
      {
        error = "At least one source estimate must be specified."; 
      }
      if (error.Length > 0)
      {
        throw new ArgumentException(error);
      }
    }
  }

  /// <summary>
  /// The detail level a source estimate is merged at.
  /// </summary>
  public enum EstimateDetailLevel
  {
    Totals
  }
}
