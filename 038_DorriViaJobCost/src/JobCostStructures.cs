using System.Collections.Generic;

namespace DorriVia.JobCost
{
  /// <summary>
  ///   The structure used to return WBS definition and values to Estimating.
  /// </summary>
  public sealed class WbsDefinition
  {
    /// <summary>
    ///   Unique ID associated with the WBS definition.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    ///   The description for the WBS definition.
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    ///   All the possible WBS values for the WBS definition.
    /// </summary>
    public IList<string> Values { get; } = new List<string>();
  }

  /// <summary>
  ///   The level by which extra lines are grouped in an export.
  /// </summary>
  public enum ExtrasSortLevel
  {
    /// <summary>
    ///   No grouping.
    /// </summary>
    None = 0,

    /// <summary>
    ///   Grouped by location.
    /// </summary>
    Location = 1,

    /// <summary>
    ///   Grouped by WBS value.
    /// </summary>
    Wbs = 2
  }

  /// <summary>
  ///   The job cost categories.
  /// </summary>
  public enum JobCostCategory
  {
    /// <summary>
    ///   No category.
    /// </summary>
    None = 0,

    /// <summary>
    ///   Labor costs.
    /// </summary>
    Labor = 1,

    /// <summary>
    ///   Material costs.
    /// </summary>
    Material = 2,

    /// <summary>
    ///   Subcontract costs.
    /// </summary>
    Subcontract = 3,

    /// <summary>
    ///   Equipment costs.
    /// </summary>
    Equipment = 4,

    /// <summary>
    ///   Overhead costs.
    /// </summary>
    Overhead = 5,

    /// <summary>
    ///   Other costs.
    /// </summary>
    Other = 6
  }

  /// <summary>
  ///   The result states of a code validation.
  /// </summary>
  public enum ValidationState
  {
    /// <summary>
    ///   The code is valid.
    /// </summary>
    ValidCode = 0,

    /// <summary>
    ///   The code was not found.
    /// </summary>
    NotFound = 1,

    /// <summary>
    ///   The code has an invalid format.
    /// </summary>
    InvalidFormat = 2,

    /// <summary>
    ///   An error occurred during the validation.
    /// </summary>
    ValidationError = 3,

    /// <summary>
    ///   The user canceled the log on.
    /// </summary>
    LogOnCanceled = 4
  }
}
