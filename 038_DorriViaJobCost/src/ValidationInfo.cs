using DorriVia.JobCost;
using DorriVia.JobCost.Resources;

namespace DorriVia.JobCost
{
  /// <summary>
  ///   XML structure used to tell Estimating what code the JobCost application is using when creating new
  ///   codes.
  /// </summary>
  public sealed class ValidationInfo
  {
    /// <summary>
    ///   The fully formatted code that should be added or modified based on the
    ///   code that was as a validation parameter.  This value farms through to
    ///   Estimating as the NEW formatted text value.
    /// </summary>
    public string FormattedCode { get; set; }

    /// <summary>
    ///   The message that displays after the code validation has completed.
    /// </summary>
    public string Message { get; set; }

    /// <summary>
    ///   The validation state result.
    /// </summary>
    public ValidationState State { get; set; }
  }

  /// <summary>
  ///   This class is used to communicate the attempt to log on to the
  ///   JobCost system.
  /// </summary>
  /// <seealso cref="IJobCostIntegration.LogOn"/>
  public sealed class JobCostValidationResult
  {
    /// <summary>
    ///   Flags whether the log on attempt to the JobCost system succeeded.
    /// </summary>
    public bool Succeeded { get; set; }

    /// <summary>
    ///   The message to be displayed to the user.
    /// </summary>
    public string Message { get; set; }
  }
}
