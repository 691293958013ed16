using System;

namespace DorriVia.Data
{
    /// <summary>
    /// Values are positional, so None takes zero and ProjectType is one; each member names the
    /// stored identifier of its field. Inserting or reordering members shifts every later number,
    /// so new fields belong at the end. The participation values map to members named
    /// MinorityOwnedValue and WomenOwnedValue, and the two job cost fields use JobCostInfo
    /// identifiers rather than Estimating ones.
    /// </summary>
    public enum EstimateRecommendedFieldId
    {
        /// <summary>
        /// Keep this here to start at 1.
        /// </summary>
        None,

        /// <summary>
        /// Project Type, Identifier EstimatingProjectProjectType
        /// </summary>
        ProjectType,

        /// <summary>
        /// Document Title, Identifier EstimatingProjectDocumentTitle
        /// </summary>
        DocumentTitle,

        /// <summary>
        /// Estimator, Identifier EstimatingProjectEstimator
        /// </summary>
        Estimator,

        /// <summary>
        /// Job Size, Identifier EstimatingProjectJobSize
        /// </summary>
        JobSize,

        /// <summary>
        /// Job Size Unit, Identifier EstimatingProjectJSUnit
        /// </summary>
        JobSizeUnit,

        /// <summary>
        /// Duration, Identifier EstimatingProjectDuration
        /// </summary>
        Duration,

        /// <summary>
        /// Duration Unit, Identifier EstimatingProjectDURUnit
        /// </summary>
        DurationUnit,

        /// <summary>
        /// Factor Table, Identifier EstimatingProjectFactorTable
        /// </summary>
        FactorTable,

        /// <summary>
        /// Contract Amount, Identifier EstimatingContractAmount
        /// </summary>
        ContractAmount,

        /// <summary>
        /// Street - Identifier EstimatingProjectStreet
        /// </summary>
        Street,

        /// <summary>
        /// City - Identifier EstimatingProjectCity
        /// </summary>
        City,

        /// <summary>
        /// State - Identifier EstimatingProjectState
        /// </summary>
        State,

        /// <summary>
        /// PostalCode - Identifier EstimatingProjectZipCode
        /// </summary>
        PostalCode,

        /// <summary>
        /// Country - Identifier EstimatingProjectCountryRegion
        /// </summary>
        Country,

        /// <summary>
        /// CoverPageLine1 - Identifier EstimatingCvrPgLine1
        /// </summary>
        CoverPageLine1,

        /// <summary>
        /// CoverPageLine2 - Identifier EstimatingCvrPgLine2
        /// </summary>
        CoverPageLine2,

        /// <summary>
        /// CoverPageLine3 - Identifier EstimatingCvrPgLine3
        /// </summary>
        CoverPageLine3,

        /// <summary>
        /// ClientCompany - Identifier EstimatingClientCompany
        /// </summary>
        ClientCompany,

        /// <summary>
        /// ClientCompanyContact - Identifier EstimatingClientCompanyContact
        /// </summary>
        ClientCompanyContact,

        /// <summary>
        /// Architect - Identifier EstimatingArchitectCompany
        /// </summary>
        ArchitectCompany,

        /// <summary>
        /// ArchitectContact - Identifier EstimatingArchitectCompanyContact
        /// </summary>
        ArchitectCompanyContact,

        /// <summary>
        /// Engineer - Identifier EstimatingEngineerCompany
        /// </summary>
        EngineerCompany,

        /// <summary>
        /// EngineerContact - Identifier EstimatingEngineerCompanyContact
        /// </summary>
        EngineerCompanyContact,

        /// <summary>
        /// BidDate - Identifier EstimatingBidDate
        /// </summary>
        BidDate,

        /// <summary>
        /// MinorityParticipationBidValue - Identifier EstimatingMinorityParticipationBidValue
        /// </summary>
        MinorityOwnedValue,

        /// <summary>
        /// WomenParticipationBidValue - Identifier EstimatingWomenParticipationBidValue
        /// </summary>
        WomenOwnedValue,

        /// <summary>
        /// JobCostNumber - Identifier JobCostInfoJobNumber
        /// </summary>
        JobCostNumber,

        /// <summary>
        /// Company - Identifier JobCostInfoJobCompany
        /// </summary>
        Company,

        /// <summary>
        /// DefaultLaborRateTable - Identifier EstimatingDefaultLaborRateTable
        /// </summary>
        DefaultLaborRateTable,

        /// <summary>
        /// DefaultEquipmentRateTable - Identifier EstimatingDefaultEquipmentRateTable
        /// </summary>
        DefaultEquipmentRateTable,

        /// <summary>
        /// AttachmentFolder - Identifier AttachmentFolder
        /// </summary>
        AttachmentFolder,

        /// <summary>
        /// JobClassification1 - Identifier FullJobClassification1
        /// </summary>
        JobClassification1,

        /// <summary>
        /// JobClassification2 - Identifier FullJobClassification2
        /// </summary>
        JobClassification2,

        /// <summary>
        /// JobClassification3 - Identifier FullJobClassification3
        /// </summary>
        JobClassification3,

        /// <summary>
        /// JobClassification4 - Identifier FullJobClassification4
        /// </summary>
        JobClassification4,

        /// <summary>
        /// JobClassification5 - Identifier FullJobClassification5
        /// </summary>
        JobClassification5,

        /// <summary>
        /// JobClassification6 - Identifier FullJobClassification6
        /// </summary>
        JobClassification6,

        /// <summary>
        /// JobClassification7 - Identifier FullJobClassification7
        /// </summary>
        JobClassification7,

        /// <summary>
        /// JobClassification8 - Identifier FullJobClassification8
        /// </summary>
        JobClassification8,

        /// <summary>
        /// JobClassification9 - Identifier FullJobClassification9
        /// </summary>
        JobClassification9,

        /// <summary>
        /// JobClassification10 - Identifier FullJobClassification10
        /// </summary>
        JobClassification10,

        /// <summary>
        /// JobClassification11 - Identifier FullJobClassification11
        /// </summary>
        JobClassification11,

        /// <summary>
        /// JobClassification12 - Identifier FullJobClassification12
        /// </summary>
        JobClassification12,

        /// <summary>
        /// JobClassification13 - Identifier FullJobClassification13
        /// </summary>
        JobClassification13,

        /// <summary>
        /// JobClassification14 - Identifier FullJobClassification14
        /// </summary>
        JobClassification14,

        /// <summary>
        /// JobClassification15 - Identifier FullJobClassification15
        /// </summary>
        JobClassification15,

        /// <summary>
        /// JobClassification16 - Identifier FullJobClassification16
        /// </summary>
        JobClassification16,
    }
}
