/*
 * Declares database-wide operations on estimates: listing and looking up estimates, reading
 * per-estimate settings for all estimates or for a set of integer estimate identities, and
 * creating, deleting, merging and maintenance queries. Its members address an estimate by int
 * identity, by Guid id or by name, and the branch-scoped variants add a Guid branchId.
 * CreateEstimate returns an EstimateConnectionInfo, the same type the single-estimate, security
 * and reporting interfaces take or return.
 */
using System;
using System.Collections.Generic;

namespace DorriVia.Data;

internal interface IEstimateDBServiceStrategy {
	AddressBookDBConnectionInfo ReadDefaultAddressBookDBConnectionInfo();
	IList<BuildInfoEntity> ReadBuildsInfo();
	IList<CityCostIndexEntity> ReadCityCostIndexes();
	IList<CoverPageInfoEntity> ReadCoverPagesInfo();
	/// <summary>
	/// Each ByEstimateIdentities read pairs with an unfiltered read of the same entity type, and
	/// its ISet&lt;int&gt; filter means an identity cannot appear twice.
	/// </summary>
	IList<CoverPageInfoEntity> ReadCoverPagesInfoByEstimateIdentities(ISet<int> estimateIdentities);
	IList<CrewInfoEntity> ReadCrewsInfo();
	IList<CrewInfoEntity> ReadCrewsInfoByEstimateIdentities(ISet<int> estimateIdentities);
	IList<SubcontractorEntity> ReadSubcontractors();
	IList<FormattedFieldEntity> ReadFormattedFields();
	/// <summary>
	/// Despite the Ids suffix, this takes the same ISet&lt;int&gt; of integer identities as the
	/// ByEstimateIdentities reads, not Guid ids; ReadWbsDefinitionsByEstimateIds is the same.
	/// </summary>
	IList<FormattedFieldEntity> ReadFormattedFieldsByEstimateIds(ISet<int> estimateIds);
	ExternalToolEntityCollection ReadSharedAndCurrentUserExternalTools();
	EstimateSettingsGroupOrderEntityCollection ReadEstimateSettingsGroupsOrder();
	StandardDBSettingsGroupOrderEntityCollection ReadStandardDBSettingsGroupsOrder();
	EstimateRecommendedFieldEntityCollection ReadEstimateRecommendedFields();
	/// <summary>
	/// These overloads look up one estimate by int identity or by Guid id, while ReadEstimatesInfo
	/// below has name and identity-collection forms.
	/// </summary>
	EstimateInfo ReadEstimateInfo(int estimateIdentity);
	EstimateInfo ReadEstimateInfo(Guid estimateId);
	IList<EstimateInfo> ReadEstimatesInfo();
	IList<EstimateInfo> ReadValidEstimatesInfo();
	IList<EstimateInfo> ReadEstimatesInfo(string estimateName);
	IList<EstimateInfo> ReadEstimatesInfoByBranchId(Guid branchId);
	/// <summary>
	/// Takes an ICollection&lt;int&gt; rather than an ISet&lt;int&gt;, so unlike the filtered reads
	/// above, the type does not rule out repeated identities.
	/// </summary>
	IList<EstimateInfo> ReadEstimatesInfo(ICollection<int> estimateIdentities);
	IList<GeneralSettingsInfoEntity> ReadGeneralSettingsInfo();
	IList<GeneralSettingsInfoEntity> ReadGeneralSettingsInfoByEstimateIdentities(ISet<int> estimateIdentities);
	IList<ProjectInfoEntity> ReadProjectsInfo();
	IList<ProjectInfoEntity> ReadProjectsInfoByEstimateIdentities(ISet<int> estimateIdentities);
	IList<UserFieldNamesEntity> ReadUserFieldNames();
	IList<UserFieldNamesEntity> ReadUserFieldNamesByEstimateIdentities(ISet<int> estimateIdentities);
	IList<TotalsInfoEntity> ReadTotalsInfo();
	IList<TotalsInfoEntity> ReadTotalsInfoStoredOnly();
	IList<TotalsInfoEntity> ReadTotalsInfoStoredOnlyByEstimateIdentities(ISet<int> estimateIdentities);
	NamedNoteEntityCollection ReadNamedNotes();
	IList<NamedNoteEntity> ReadNamedNotesByEstimateIdentities(ISet<int> estimateIdentities);
	IList<StandardDBLinkEntity> ReadActivateStandardDBLinksInfo();
	IList<WbsDefinitionEntity> ReadWbsDefinitions();
	IList<WbsDefinitionEntity> ReadWbsDefinitionsByEstimateIds(ISet<int> estimateIdentities);
	UnitConversionSystemEntityCollection ReadUnitConversionSystems();
	MostRecentUsedEstimateInfoCollection ReadCurrentUserMostRecentUsedEstimatesInfo(int maximumCount);
	SpreadsheetFilterEntityCollection ReadSharedAndCurrentUserSpreadsheetFilters();
	SpreadsheetFilterEntity ReadSpreadsheetFilter(int filterId);
	DeletedEstimateAuditEntityCollection ReadDeletedEstimateAudits();

	void WriteMissingDefaultUnitConversionSystems();

	UnitConversionEntityCollection ReadUnitConversionsBySystemId(int unitConversionSystemId);
	string ReadNextDefaultEstimateName(string namePrefix);
	string ReadNextDefaultEstimateNameByBranch(string namePrefix, Guid branchId);
	EstimateConnectionInfo CreateEstimate(IList<Entity> entities);
	void DeleteEstimate(int estimateIdentity, bool permanentlyDeleteEstimate);
	/// <summary>
	/// Both DeleteEstimateInternal overloads add a bypassLockCheck flag that DeleteEstimate lacks,
	/// and one of them takes an EstimateInfo the caller already holds instead of an identity.
	/// </summary>
	void DeleteEstimateInternal(int estimateIdentity, bool bypassLockCheck, bool permanentlyDeleteEstimate);
	void DeleteEstimateInternal(EstimateInfo estimateInfo, bool bypassLockCheck, bool permanentlyDeleteEstimate);
	int DeleteReportStagingEstimates(IList<int> identifiers);
	void ShrinkLogFilesIfSimpleRecovery();
	IEnumerable<int> GetInvalidEstimateIdentifiers();
	IEnumerable<int> GetOldEstimateCopyIdentifiers(int daysOld);
	/// <summary>
	/// Returns an IList&lt;int&gt;, which is the parameter type of DeleteReportStagingEstimates, so
	/// its result can be passed straight through; the other two identifier queries return
	/// IEnumerable&lt;int&gt;.
	/// </summary>
	IList<int> GetOldReportEstimateIdentifiers(int daysOld);
	void MergeEstimates(MergeEstimatesInfo info);
	EstimateDBSizeInfo ReadSizeInfo();
	IDictionary<int, int> ReadItemCounts();
	IDictionary<int, int> ReadItemCountsByEstimateIdentities(ISet<int> estimateIdentities);
	bool EstimateExists(string estimateName);
	bool EstimateExistsInBranch(string estimateName, Guid branchId);
	bool EstimateExists(Guid estimateId);
}
