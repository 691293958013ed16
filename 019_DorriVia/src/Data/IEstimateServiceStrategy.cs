/*
 * Declares operations bound to one estimate: none of its members take an estimate identity, and
 * several return a single entity where IEstimateDBServiceStrategy returns a list of the same type,
 * for example TotalsInfoEntity against IList<TotalsInfoEntity>. Besides reading settings, addons,
 * bid groups and subcontractor bids, it copies and renames the estimate, moves it to a branch, and
 * recalculates it.
 */
using System;

namespace DorriVia.Data;

internal interface IEstimateServiceStrategy : IEntityServiceStrategy {
	EstimateEntities ReadEntities();
	EstimateHeaderEntities ReadHeaderEntities();
	BuildInfoEntity ReadBuildInfo();
	CoverPageInfoEntity ReadCoverPageInfo();
	CrewInfoEntity ReadCrewInfo();
	GeneralSettingsInfoEntity ReadGeneralSettingsInfo();
	ProjectInfoEntity ReadProjectInfo();
	TotalsInfoEntity ReadTotalsInfo();
	TotalsInfoEntity ReadTotalsInfoStoredOnly();
	UserFieldNamesEntity ReadUserFieldNames();
	NextItemSequenceNumberEntity ReadNextItemSequenceNumber();
	SpreadsheetSequenceEntity ReadSpreadsheetSequenceId(int spreadsheetSequenceId);
	SpreadsheetSequenceEntityCollection ReadSpreadsheetSequences();
	NamedNoteEntityCollection ReadNamedNotes();
	EstimateAddonEntityCollection ReadAddons();
	EstimateAddonEntity ReadAddonByNumber(int number);
	AddonBondEntityCollection ReadAddonBonds();
	AddonBondEntityCollection ReadAddonBondsByAddonId(int addonId);
	EstimateAddonBasisEntityCollection ReadAddonBases();
	BidGroupEntityCollection ReadBidGroups();
	FormattedFieldEntityCollection ReadFormattedFields();
	FormattedFieldListItemEntityCollection ReadFormattedFieldListItemsByFormattedFieldId(int formattedFieldId);
	OverlineEntityCollection ReadOverlines();
	ImageDataEntityCollection ReadImageData();
	SelfPerformEntityCollection ReadSelfPerforms();
	CurrencyConversionEntityCollection ReadCurrencyConversions();
	BidGroupSelectionEntity ReadBidGroupSelectionByBidGroupId(int bidGroupId);
	SubcontractorBidEntity ReadSubcontractorBid(int subcontractorBidId);
	SubcontractorBidEntityCollection ReadSubcontractorBidsByBidGroupId(int bidGroupId);
	/// <summary>
	/// Returns the new copy as an EstimateConnectionInfo; the Guid? type allows a null branchId,
	/// and the other arguments are two mode enums and plain flags.
	/// </summary>
	EstimateConnectionInfo CopyEstimate(string newEstimateName, EstimateCopyMode copyMode, EstimateCopyViewEditRightsMode copyViewEditRights, bool hideFromUser, bool isReadOnly, Guid? branchId, bool skipAutoAddToExternalReportConfigurations, bool copyAudits);
	/// <summary>
	/// Unlike CopyEstimate, this takes a skipLockCheck flag.
	/// </summary>
	void RenameEstimate(string newEstimateName, bool skipLockCheck);
	void WriteEstimateBranch(Guid branchId);
	void Recalculate();
}
