namespace Sage.JobCostIntegration
{
    using System;
    using System.Collections.Generic;
    using Sage.Extensions;

    /// <summary>
    /// This IEJobCostInterface2 interface has been renamed as IEstJobCostInterface2.
    /// </summary>
    public interface IEstJobCostInterface2 : IEstimatingExtension, IDisposable
    {
        #region External Accounting Application Support

        /// <summary>
        /// This method is called when authenticating using a username and password
        /// (JobCostCreds.UserName and JobCostCreds.Password) obtained from the QuantumSetup
        /// when the authentication setting is set to Credentials. You might want to
        /// use a different mechanism for authentication - by calling SetupAccountingConnection
        /// with authentication set to Credentials and then use a custom UI and credentials
        /// to do the LogOn - or another method specific to the accounting package
        /// (e.g. single sign on). If AuthenticationMode is set to PromptWithAuthenticationUI
        /// or CachedAuthenticationUI, then this method will not be called.
        /// For AuthenticationMode = Credentials, the input to this function is
        /// the JobCostSetupData returned from SetupAccountingConnection (with
        /// JobCost.UserName and JobCost.Password filled in from the entries in the QuantumSetup
        /// file. This function should return the data passed in after setting
        /// IsAuthenticated to true/false/null. A value of true indicates that
        /// the user has been successfully authenticated and Job/Code/Cost lookups 
        /// can begin. A value of false indicates that authentication has been
        /// attempted and has failed. In this situation that actual attempt -
        /// which includes username and password for credentials authentication -
        /// should not be tried again and the export aborted. A value of null
        /// indicates that LogOn failed to authenticate the user but that
        /// username/password for credentials authentication should be tried
        /// again. This will only work if AuthenticationMode is set to
        /// CachedCredentials. For CachedCredentials, LogOn will be called again
        /// with the username/password read from the cache. If authentication
        /// for credentials authentication is attempted with bad credentials (which
        /// results in a return value of null), the cache is deleted and the
        /// user is prompted for credentials. LogOn should return IsAuthenticated
        /// as true if the cached username/password is used successfully 
        /// from a previous run. If a username/password is not found in
        /// the cache, IsAuthenticated must be set to null. LogOn is called
        /// again (after prompting the user for credentials) with IsAuthenticated
        /// set to false/null.
        /// Even if your UI doesn't use the UserName or Password fields, these
        /// fields will be populated from the setup accounting connection setting
        /// in the QuantumSetup file. You may want to use these fields internally
        /// after prompting the user for credentials.
        /// </summary>
        /// <param name="data">Contains the near valid data. It will just be lacking the search/exclude filters and the code format.</param>
        /// <returns></returns>
        JobCostSetupData LogOn(JobCostSetupData data);

        /// <summary>
        /// This Method will be called when the plugin is called to start exporting an estimate.  This method can be used
        /// to setup options that will allow for large exports to be dealt with and to setup defaults on the export windows.
        /// </summary>
        /// <param name="data">Contains the setup data setup during connect.</param>
        /// <param name="estimateData">Contains estimate-specific info that can be used to pre-populate the UI.</param>
        /// <returns>ExportOptions</returns>
        ExportOptions StartExport(JobCostSetupData data, JobCostEstimateStartData estimateData);

        /// <summary>
        /// This Method will be called when the plugin is called to export the Summary.
        /// </summary>
        /// <param name="data">Contains the setup data setup during connect and results from the last log on.</param>
        /// <param name="summary">The summary containing the export information that will be put into the accounting application.</param>
        /// <returns>A boolean indicating whether export actually occurred.</returns>
        bool ExportEstimate(JobCostSetupData data, JobCostExportSummary summary);

        /// <summary>
        /// This Method will be called to retrieve the list of jobs from the accounting system.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>
        /// It must return valid data or an empty IList&lt;JobListData&gt;.
        /// </returns>
        /// <remarks>
        /// These jobs will be used to perform local searches when the user is mapping Quantum jobs to Accounting Application Jobs.
        /// There will potentially be many of these returned depending on current jobs in the accounting application,
        /// so this method should be as streamlined as possible - it should also be called as
        /// a final attempt to validate the code. Note that the memory required by this
        /// call can be somewhat large so allocating the JobListData should be done here or before.
        /// Also - if possible only allocate or supply the memory to contain the field(s) that must
        /// change in the JobListData object as the list is traversed - otherwise the overhead could
        /// be quite high.
        /// </remarks>
        IList<JobListData> JobList(JobCostSetupData data);

        /// <summary>
        /// This Method will be called to retrieve the list of cost codes from the acounting system.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>
        /// It must return valid data or an empty IList&lt;CostCodeListData&gt;.
        /// </returns>
        /// <remarks>
        /// These codes will be used to perform local searches when the user is mapping Quantum cost codes to Accounting Application cost codes.
        /// There will potentially be many of these returned depending on current codes in the accounting application,
        /// so this method should be as streamlined as possible - it should also be called as
        /// a final attempt to validate the code. Note that the memory required by this
        /// call can be somewhat large so allocating the CostCodeListData should be done here or before.
        /// Also - if possible only allocate or supply the memory to contain the field(s) that must
        /// change in the CostCodeListData object as the list is traversed - otherwise the overhead could
        /// be quite high.
        /// </remarks>
        IList<CostCodeListData> CostCodeList(JobCostSetupData data);
        
        /// <summary>
        /// This Method will be called to retrieve the list of categories from the accounting system.
        /// </summary>
        /// <param name="data">The Job Cost setup data needed to do the job (e.g. a valid connection).</param>
        /// <returns>
        /// This will return an empty list if the category list is not supported.
        /// </returns>
        /// <remarks>
        /// These categories will be used to perform local searches when the user is mapping Quantum categories to Accounting Application categories.
        /// There will potentially be many of these returned depending on current categories in the accounting application,
        /// so this method should be as streamlined as possible - it should also be called as
        /// a final attempt to validate the category. Note that the memory required by this
        /// call can be somewhat large so allocating the CategoryListData should be done here or before.
        /// Also - if possible only allocate or supply the memory to contain the field(s) that must
        /// change in the CategoryListData object as the list is traversed - otherwise the overhead could
        /// be quite high.
        /// </remarks>
        IList<CategoryListData> CategoryList(JobCostSetupData data);

        /// <summary>
        /// This Method will be called when validating the Job code on the screen.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="code">The job code.</param>
        /// <returns>
        /// Either a ValidationInfo or null - nothing to validate (not really an invalid case).
        /// Validation can also start with a lookup of the job through the cached job list - otherwise,
        /// the entire list could be queried to try to get a final match.
        /// </returns>
        /// <remarks>
        /// Validation info must make a couple of best attempts including validating the job (if
        /// possible) the job as is, and the result of formatting the code based on the properties
        /// of the setup data. The formatting tries to take a random string without formatting and
        /// match it to an actual format for you. If the code has hyphens and/or uses longer left
        /// fields than the segment size - this does not match the key/constant fields described
        /// by JobCostSectionDefinitions, and the format can not be used to turn a random
        /// number back into a properly formatted one. This function should attempt to format
        /// the code as is before trying to format it - and should not change the specified code - 
        /// thus making it possible to lookup a random code - for example, a city code which might
        /// not be a formatted job number.
        /// </remarks>
        ValidationInfo ValidateJob(JobCostSetupData data, string code);

        /// <summary>
        /// This Method will be called when validating the Cost Code on the screen.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="code">The cost code.</param>
        /// <returns>
        /// Either a ValidationInfo or null - nothing to validate (not really an invalid case).
        /// Note that for VisualEstimating code would be the combined job number and cost code.
        /// </returns>
        /// <remarks>
        /// Validation can also start with a lookup of the cost code through the cached cost code list - otherwise,
        /// the entire list could be queried to try to get a final match.
        /// Validation info must make a couple of best attempts including validating the cost code (if
        /// possible) the cost code as is, and the result of formatting the code based on the properties
        /// of the setup data. The formatting tries to take a random string without formatting and
        /// match it to an actual format for you. If the code has hyphens and/or uses longer left
        /// fields than the segment size - this does not match the key/constant fields described
        /// by JobCostSectionDefinitions, and the format can not be used to turn a random
        /// number back into a properly formatted one. This function should attempt to format
        /// the code as is before trying to format it - and should not change the specified code - 
        /// thus making it possible to lookup a random cost code - for example, a job code which might
        /// not be a formatted cost code.
        /// </remarks>
        ValidationInfo ValidateCostCode(JobCostSetupData data, string code);

        /// <summary>
        /// This Method will be called when validating the Category on the screen.
        /// </summary>
        /// <param name="data">The Job Cost setup data needed to do the job (e.g. a valid connection).</param>
        /// <param name="code">Category code to validate.</param>
        /// <returns>
        /// Either a ValidationInfo or null - nothing to validate (not really an invalid case).
        /// Validation can also start with a lookup of the category through the cached category list - otherwise,
        /// the entire list could be queried to try to get a final match.
        /// </returns>
        /// <remarks>
        /// Validation info must make a couple of best attempts including validating the category (if
        /// possible) the category as is, and the result of formatting the code based on the properties
        /// of the setup data. The formatting tries to take a random string without formatting and
        /// match it to an actual format for you. If the code has hyphens and/or uses longer left
        /// fields than the segment size - this does not match the key/constant fields described
        /// by JobCostSectionDefinitions, and the format can not be used to turn a random
        /// number back into a properly formatted one. This function should attempt to format
        /// the code as is before trying to format it - and should not change the specified code - 
        /// thus making it possible to lookup a random category.
        /// </remarks>
        ValidationInfo ValidateCategory(JobCostSetupData data, string code);

        /// <summary>
        /// This Method will be called as part of calling setup - it provides the section definitions
        /// and identifies the fields created by EIC (expense code) which are used for sorting and
        /// filtering.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>JobCostSectionDefinitions.</returns>
        JobCostSectionDefinitions SectionFormats(JobCostSetupData data);

        /// <summary>
        /// Sets up the accounting connection.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        JobCostSetupData SetupAccountingConnection(JobCostSetupData data);

        /// <summary>
        /// Gets the maximum size of the job.
        /// </summary>
        /// <value>The size of the max job.</value>
        int MaxJobSize { get; }

        /// <summary>
        /// Gets the maximum size of the cost code.
        /// </summary>
        /// <value>The size of the max cost code.</value>
        int MaxCostCodeSize { get; }

        /// <summary>
        /// Gets the maximum size of the category.
        /// </summary>
        /// <value>The size of the max category.</value>
        int MaxCategorySize { get; }

        #endregion
    }

    /// <summary>
    /// These match the values in the JCC file for type.
    /// </summary>
    public enum JobCostCategory
    {
        /// <summary>
        /// Not a real value
        /// </summary>
        None,

        /// <summary>
        /// 'L'
        /// </summary>
        Labor,

        /// <summary>
        /// 'M'
        /// </summary>
        Material,

        /// <summary>
        /// 'S'
        /// </summary>
        Subcontract,

        /// <summary>
        /// 'E'
        /// </summary>
        Equipment,

        /// <summary>
        /// 'O'
        /// </summary>
        Overhead,

        /// <summary>
        /// 'X'
        /// </summary>
        Other
    }
}
