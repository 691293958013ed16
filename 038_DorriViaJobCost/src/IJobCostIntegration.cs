using System;
using System.Collections.Generic;

namespace DorriVia.JobCost
{
  /// <summary>
  ///   The methods and capabilities a JobCost integration provides to Estimating.
  /// </summary>
  public interface IJobCostIntegration : IDisposable
  {
    #region Public Properties

    /// <summary>
    ///   The maximum size of a job code.
    /// </summary>
    int MaxJobSize { get; }

    /// <summary>
    ///   The maximum size of a cost code.
    /// </summary>
    int MaxCostCodeSize { get; }

    /// <summary>
    ///   The maximum size of a category code.
    /// </summary>
    int MaxCategorySize { get; }

    /// <summary>
    ///   Flags whether the integration supports a job list.
    /// </summary>
    bool SupportJobList { get; }

    /// <summary>
    ///   Flags whether the integration supports a cost code list.
    /// </summary>
    bool SupportCostCodeList { get; }

    /// <summary>
    ///   Flags whether the integration supports displaying the company name.
    /// </summary>
    bool SupportCompanyNameDisplay { get; }

    /// <summary>
    ///   Flags whether job codes are right justified by default.
    /// </summary>
    bool RightJustifyJobDefault { get; }

    /// <summary>
    ///   Flags whether cost codes are right justified by default.
    /// </summary>
    bool RightJustifyCostCodeDefault { get; }

    /// <summary>
    ///   Flags whether category codes are right justified by default.
    /// </summary>
    bool RightJustifyCategoryDefault { get; }

    #endregion

    #region Public Methods

    /// <summary>
    ///   Asks the client to validate all the information in the setup data.
    /// </summary>
    /// <param name="setupData">
    ///   The setup data that is being validated.
    /// </param>
    /// <returns>
    ///   A validation result indicating the success or failure of the validation, as
    ///   well as a message to display to the user if there is a failure.
    /// </returns>
    JobCostValidationResult ValidateSetupData(JobCostSetupData setupData);

    /// <summary>
    ///   Free any resource associated with the service call. This will be called after
    ///   all data transactions have been made with the service.
    /// </summary>
    void CloseSession();
    
    /// <summary>
    ///   Makes a call to the system to validate that some additional information is
    ///   correct.  For example, the account connection string needs to be verified
    ///   before proceeding.
    /// </summary>
    /// <remarks>
    ///   This method is called before any other calls on the webservice. Implementing
    ///   this method can be used for setting up a session for long running operations.
    /// </remarks>
    void AddServerReference();

    /// <summary>
    ///   Removes the reference to the remote server.
    /// </summary>
    /// <remarks>
    ///   This method is called after all other calls on the webservice have been made.
    ///   This method can be used to close a session that was initiated earlier.
    /// </remarks>
    void RemoveServerReference();

    /// <summary>
    ///   Start setting up a connection the external data source.  This method only
    ///   provides an initial screen to prompt and help the user with the process.
    /// </summary>
    /// <param name="data">
    ///   The default information for the connection script.
    /// </param>
    /// <returns>
    ///   The set of information from the client for defining a connection.
    /// </returns>
    JobCostSetupData SetupAccountingConnection(JobCostSetupData data);

    /// <summary>
    ///   This method is called after the
    ///   <see cref="SetupAccountingConnection">SetupAccountingConnection</see> method
    ///   and passes back the information to them.  The integration will then validate
    ///   the information and pass back updated (or the same) information back to
    ///   Estimating to refill the information on the screen.  The new information may
    ///   have been changed as a result of invoking this method or not.  The only
    ///   guarantee is that the information will be valid to the client.
    /// </summary>
    /// <param name="data">
    ///   The information that is to be used for logging onto the ERP for GMP
    ///   information.
    /// </param>
    /// <returns>
    ///   The connection information that should be refilled into Estimating.
    /// </returns>
    /// <remarks>
    ///   This functionality is here more for convenience than anything else.  It
    ///   provides a way to get information from the client, pass it back for a
    ///   connection check.  Then properly update Estimating with information such as
    ///   company name as well.
    /// </remarks>
    JobCostSetupData LogOn(JobCostSetupData data);

    /// <summary>
    ///   The method is called to validate the information required by the integration and
    ///   return the information so that the interface can be drawn with the specified
    ///   set of information.
    /// </summary>
    /// <param name="data">The setup information required to export the data.</param>
    /// <param name="estimateData"></param>
    /// <returns>
    ///   The export options that designate how the summary should be assembled for exporting.
    /// </returns>
    ExportOptions StartExport(JobCostSetupData data, JobCostEstimateStartData estimateData);

    /// <summary>
    ///   Provides the integrator the export summary and command line to export the
    ///   data to the ERP system the integration is for.
    /// </summary>
    /// <param name="data">
    ///   The required setup information for logging on and/or exporting the data.
    /// </param>
    /// <param name="summary">
    ///   The information that is to be exported.
    /// </param>
    /// <returns>
    ///   True if the job setup and cost codes should be saved, false otherwise.
    /// </returns>
    bool ExportEstimate(JobCostSetupData data, JobCostExportSummary summary);

    /// <summary>
    ///   Provides the integrator the job cost information to convert into the
    ///   necessary job list display format.
    /// </summary>
    /// <param name="data">
    ///   The required setup information for logging on and getting the list of jobs.
    /// </param>
    /// <returns>
    ///   The job list information requested.
    /// </returns>
    IList<JobListData> JobList(JobCostSetupData data);

    /// <summary>
    ///   Provides the integrator the job cost information to convert into the
    ///   necessary cost code selection dialog format.
    /// </summary>
    /// <param name="data">
    ///   The required setup information for logging on and getting the list of jobs.
    /// </param>
    /// <returns>
    ///   The cost code information requested.
    /// </returns>
    IList<CostCodeListData> CostCodeList(JobCostSetupData data);

    /// <summary>
    ///   Provides the integrator the category information to convert into the
    ///   necessary category selection dialog format.
    /// </summary>
    /// <param name="data">
    ///   The required setup information for logging on and getting the list of jobs.
    /// </param>
    /// <returns>
    ///   The category information requested.
    /// </returns>
    IList<CategoryListData> CategoryList(JobCostSetupData data);

    /// <summary>
    ///   Provides the integrator the format information for the job cost, cost code and
    ///   category.  This allows Estimating to mimic the user entry correctly before
    ///   exporting.
    /// </summary>
    /// <param name="data">
    ///   The required setup information for logging on and getting the list of jobs.
    /// </param>
    /// <returns>
    ///   The section definitions for the JobCost, CostCode, and Category.
    /// </returns>
    JobCostSectionDefinitions SectionFormats(JobCostSetupData data);

    /// <summary>
    ///   Tells the client to validate the category code that was entered against the
    ///   currently established list of categories.
    /// </summary>
    /// <param name="data">
    ///   The authentication information for accessing the remote system.
    /// </param>
    /// <param name="code">
    ///   The complete formatted code value that was entered.
    /// </param>
    /// <returns>
    ///   The available information for the category that matches the passed in
    ///   parameters.
    /// </returns>
    ValidationInfo ValidateCategory(JobCostSetupData data, string code);

    /// <summary>
    ///   Tells the client to validate the cost code that was entered against the
    ///   currently established list of cost codes.
    /// </summary>
    /// <param name="data">
    ///   The authentication information for accessing the remote system.
    /// </param>
    /// <param name="code">
    ///   The complete formatted code value that was entered.
    /// </param>
    /// <returns>
    ///   The available information for the cost code that matches the passed in
    ///   parameters.
    /// </returns>
    ValidationInfo ValidateCostCode(JobCostSetupData data, string code);

    /// <summary>
    ///   Tells the client to validate the job that was entered against the
    ///   currently established list of jobs.
    /// </summary>
    /// <param name="data">
    ///   The authentication information for accessing the remote system.
    /// </param>
    /// <param name="code">
    ///   The complete formatted code value that was entered.
    /// </param>
    /// <returns>
    ///   The available information for the job that matches the passed in
    ///   parameters.
    /// </returns>
    ValidationInfo ValidateJob(JobCostSetupData data, string code);

    /// <summary>
    ///   Updates the interface data information given the export summary results.
    /// </summary>
    /// <param name="data">
    ///   The previously entered information that needs need to be potentially updated.
    /// </param>
    /// <param name="summary">
    ///   The export summary result from the export summary method.
    /// </param>
    /// <returns>
    ///   The updated interface data structure with the current estimating structure.
    /// </returns>
    JobCostSetupData UpdateSetupAfterExport(JobCostSetupData data, JobCostExportSummary2 summary);

    #endregion
  }
}
