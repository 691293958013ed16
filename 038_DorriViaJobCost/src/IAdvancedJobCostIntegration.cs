using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorriVia.JobCost
{
  /// <summary>
  ///   The methods necessary for integrations that do their own custom data gathering.
  /// </summary>
  public interface IAdvancedJobCostIntegration : IJobCostIntegration, IDisposable
  {
    #region Public Properties

    /// <summary>
    ///   Status presenter for the integration.
    /// </summary>
    IStatusPresenter CurrentStatusPresenter { get; set; }

    #endregion

    #region Export Proposal Methods

    /// <summary>
    ///   Takes care of any additional presentation with the user necessary to get export
    ///   options defined.
    /// </summary>
    /// <param name="session">
    ///   The authenticated session to use for exporting proposal budget values.
    /// </param>
    /// <param name="dataSetup">
    ///   Any additional setup values required by the integration and passed on to the system.
    /// </param>
    /// <param name="dataStart">Data necesary to start for the integration.</param>
    /// <returns>
    ///   The set of export options necessary to get a JobCostExportSummary.
    /// </returns>
    ExportProposalOptions StartExportProposal(JobCostSession session, JobCostSetupData2 dataSetup, JobCostEstimateStartData dataStart);

    /// <summary>
    ///   Allow for any additional data gathering or display to occur after the
    ///   window has closed. This is the actual processing hook for the integration.
    /// </summary>
    /// <param name="session">
    ///   The authenticated session to use for retrieving the list of vendors.
    /// </param>
    /// <param name="data">
    ///   The information that is to be exported.
    /// </param>
    /// <param name="summary">
    ///   The information that is to be exported.
    /// </param>
    /// <param name="listErrorTextLines"></param>
    /// <remarks>
    ///   The summary parameter contains the data that is exported in the export
    ///   operation. The session value should contain the session to use if the
    ///   GetVendors method is called.
    /// </remarks>
    /// <returns>
    ///   True if the set up information and cost codes should be reset, false if
    ///   not in the project setup.
    /// </returns>
    Task<bool> ExportProposal(JobCostSession session, JobCostSetupData2 data, JobCostExportSummary2 summary,
      List<string> listErrorTextLines);

    #endregion

    #region Export Budget Methods

    /// <summary>
    ///   Takes care of any additional presentation with the user necessary to get export
    ///   options defined.
    /// </summary>
    /// <param name="session">
    ///   The authenticated session to use for exporting budget values.
    /// </param>
    /// <param name="dataSetup">
    ///   Any additional setup values required by the integration and passed on to the system.
    /// </param>
    /// <param name="dataStart">Data necesary to start for the integration.</param>
    /// <returns>
    ///   The set of export options necessary to get a JobCostExportSummary.
    /// </returns>
    ExportBudgetOptions StartExportBudget(JobCostSession session, JobCostSetupData2 dataSetup, JobCostEstimateStartData dataStart);

    /// <summary>
    ///   Allow for any additional data gathering or display to occur after the
    ///   window has closed. This is the actual processing hook for the integration.
    /// </summary>
    /// <param name="session">
    ///   The authenticated session to use for retrieving the list of vendors.
    /// </param>
    /// <param name="data">
    ///   The information that is to be exported.
    /// </param>
    /// <param name="summary">
    ///   The information that is to be exported.
    /// </param>
    /// <param name="listErrorTextLines"></param>
    /// <remarks>
    ///   The summary parameter contains the data that is exported in the export
    ///   operation. The session value should contain the session to use if the
    ///   GetVendors method is called.
    /// </remarks>
    /// <returns>
    ///   True if the job setup and cost codes should be saved, false otherwise.
    /// </returns>
    Task<bool> ExportBudget(JobCostSession session, JobCostSetupData2 data, JobCostExportSummary2 summary, List<string> listErrorTextLines);

    #endregion

    #region Export Change Order Methods

    /// <summary>
    ///   Takes care of any additional presentation with the user necessary to get export
    ///   options defined.
    /// </summary>
    /// <param name="session">
    ///   The authenticated session to use for exporting change orders.
    /// </param>
    /// <param name="dataSetup">
    ///   Any additional setup values required by the integration and passed on to the system.
    /// </param>
    /// <param name="dataStart">Data necesary to start for the integration.</param>
    /// <returns>
    ///   The set of export options necessary to get a JobCostExportSummary.
    /// </returns>
    ExportChangeOrderOptions StartExportChangeOrder(JobCostSession session, JobCostSetupData2 dataSetup, JobCostEstimateStartData dataStart);

    /// <summary>
    ///   Allow for any additional data gathering or display to occur after the
    ///   window has closed. This is the actual processing hook for the integration.
    /// </summary>
    /// <param name="session">
    ///   The authenticated session to use for retrieving the list of vendors.
    /// </param>
    /// <param name="data">
    ///   The information that is to be exported.
    /// </param>
    /// <param name="summary">
    ///   The information that is to be exported.
    /// </param>
    /// <param name="listErrorTextLines"></param>
    /// <remarks>
    ///   The summary parameter contains the data that is exported in the export
    ///   operation. The session value should contain the session to use if the
    ///   GetVendors method is called.
    /// </remarks>
    /// <returns>
    ///   True if the job setup and cost codes should be saved, false otherwise.
    /// </returns>
    Task<bool> ExportChangeOrder(JobCostSession session, JobCostSetupData2 data, JobCostExportSummary2 summary,
      List<string> listErrorTextLines);

    #endregion

    #region Create Job Methods

    /// <summary>
    ///   Allows the integration to create a job on demand through a custom method.
    /// </summary>
    /// <param name="data">The current job cost setup.</param>
    /// <param name="strJobNumber"></param>
    /// <returns>True if a job was created, false if not.</returns>
    /// <remarks>
    ///   Implementations should update the specified structure to cause any changes in the job
    ///   cost setup.
    /// </remarks>
    bool CreateJob(JobCostSetupData2 data, string strJobNumber);

    /// <summary>
    ///   Gets the list of vendors to use when creating jobs.
    /// </summary>
    /// <param name="data">
    ///   The information required to get the vendors.
    /// </param>
    IEnumerable<JobCostVendor> GetVendors(JobCostSetupData2 data);

    #endregion
  }
}
