namespace DorriVia.JobCost
{
  /// <summary>
  ///   Data structure for carrying around a set of metadata items available in the integrations.
  /// </summary>
  public interface IJobCostIntegrationMetadataContainer
  {
    /// <summary>
    ///   Estimating 9.8.3.X JobCost Integration compatibility.
    /// </summary>
    JobCostIntegrationMetadata S100CMetadata { get; }

    /// <summary>
    ///   Estimating 9.9.4.X and 10.0.0.X JobCost Integration compatibility.
    /// </summary>
    JobCostIntegrationMetadata S300CreMetadata { get; }

    /// <summary>
    ///   ComputerEase Release 10.1.0 and above JobCost Integration compatibility.
    /// </summary>
    JobCostIntegrationMetadata ConstructionManagementMetadata { get; }

    /// <summary>
    ///   Intacct Release 11.1.0 and above JobCost Integration compatibility.
    /// </summary>
    JobCostIntegrationMetadata IntacctMetadata { get; }

    /// <summary>
    ///   Files Integration Release 11 and above JobCost Integration compatibility.
    /// </summary>
    JobCostIntegrationMetadata TextMetadata { get; }
  }
}
