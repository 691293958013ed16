namespace DorriVia.Data
{
    /// <summary>
    /// Positional like the field ids, with None at zero so General is one. Adding groups at the end
    /// keeps the numbers of existing groups unchanged.
    /// </summary>
    internal enum EstimateSettingsGroupId
    {
        /// <summary>
        /// Keep this here to start at 1.
        /// </summary>
        None,

        /// <summary>
        /// General
        /// </summary>
        General,

        /// <summary>
        /// JobClassifications
        /// </summary>
        JobClassifications,

        /// <summary>
        /// Address
        /// </summary>
        Address,

        /// <summary>
        /// CoverPageHeadings
        /// </summary>
        CoverPageHeadings,

        /// <summary>
        /// CompanyInformation
        /// </summary>
        CompanyInformation,

        /// <summary>
        /// BidResults
        /// </summary>
        BidResults,

        /// <summary>
        /// MinorityWomenOwnedRequirements
        /// </summary>
        MinorityWomenOwnedRequirements,

        /// <summary>
        /// JobCostInformation
        /// </summary>
        JobCostInformation,

        /// <summary>
        /// YourCompanyInformation
        /// </summary>
        YourCompanyInformation,

        /// <summary>
        /// CrewInformation
        /// </summary>
        CrewInformation,

        /// <summary>
        /// TimeConversions
        /// </summary>
        TimeConversions,

        /// <summary>
        /// Miscellaneous
        /// </summary>
        Miscellaneous,

        /// <summary>
        /// EstimatePermissions
        /// </summary>
        EstimatePermissions,
    }
}
