namespace DorriVia.JobCost
{
  /// <summary>
  ///   This is the OLD interface that defines the list of methods to of importance for a fully
  ///   interactive set of windows without the need to go through Estimating.
  /// </summary>
  public interface IJobCostIntegrationWindows
  {
    /// <summary>
    ///   Shows the integration job list window after authenticating against the user info.
    /// </summary>
    /// <param name="data">Authenticating information.</param>
    /// <returns>JobNumber as returned by Accounting.</returns>
    string ShowJobCostJobWindow(JobCostSetupData data);

    /// <summary>
    ///   Shows the integration cost code window after authenticating against the user info.
    /// </summary>
    /// <param name="jobNumber">Job number of the cost code list we might want.</param>
    /// <param name="data">Authenticating information.</param>
    /// <param name="initialCostCode">The initial code to start with on the screen.</param>
    /// <returns>Cost code as returned by Accounting.</returns>
    string ShowJobCostCodeWindow(JobCostSetupData data, string jobNumber, string initialCostCode);

    /// <summary>
    ///   Shows the integration category window after authenticating against the user info.
    /// </summary>
    /// <param name="data">Authenticating information.</param>
    /// <param name="jobNumber">Job number of the category list if any.</param>
    /// <param name="initialCategory"></param>
    /// <returns>Category as returned by Accounting.</returns>
    string ShowJobCostCategoryWindow(JobCostSetupData data, string jobNumber, string initialCategory);
  }
}
