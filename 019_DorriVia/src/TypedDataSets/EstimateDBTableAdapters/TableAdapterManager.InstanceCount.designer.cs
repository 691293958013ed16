namespace DorriVia.TypedDataSets.EstimateDBTableAdapters
{
	public partial class TableAdapterManager : global::System.ComponentModel.Component
	{
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
		[global::System.ComponentModel.Browsable(false)]
		public int TableAdapterInstanceCount {
			get {
				int count = 0;
				if ((this.__BuildInfoTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._xmlStorageTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this.__CoverPageTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this.__CrewCalcTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this.__GeneralSettingsTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this.__ProjectInfoTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this.__TotalsTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this.__UserFieldNamesTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._addonTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._addonBasisTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._addonBondTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._addressBookCompanyTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._alternateTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._alternateStatusTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._assemblyTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._assemblyAttachmentTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._assemblyDetailTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._bidGroupTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._bidGroupSelectionTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._cityCostIndexTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._cityCostIndexDetailTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._crewTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._crewDetailTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._crewResourceTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._dataSourceTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._defaultSpreadsheetLayoutTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._estimateTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._estimateGridLayoutTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._estimateGridLayoutCurrentTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._estimateRecommendedFieldTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._estimateSettingsGroupOrderTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._externalReportDBConfigurationTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._externalReportDBErrorTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._externalReportDBEstimateTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._externalReportDBUserReadAccessTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._externalToolTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._formattedFieldTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._formattedFieldListItemTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._imageDataTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._itemTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._itemAttachmentTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._itemCellFormatTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._locationTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._materialClassTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._modelTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._modelAttachmentTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._modelFieldTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._modelFieldValueTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._modelFormulaTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._modelLineTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._modelLineImageTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._modelListItemTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._modelTakeoffPassTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._modelVariableTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._modelVariablePassTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._modelVariableValueTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._multiCurrencyConversionTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._namedNoteTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._overlineTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._phaseTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._rateTableTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._rateTableColumnHeadingTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._rateTableDetailTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._reportLayoutTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._reportLayoutDetailTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._selfPerformTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._spreadsheetFilterTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._spreadsheetItemOrderTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._spreadsheetLayoutTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._spreadsheetLayoutDetailTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._spreadsheetSequenceTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._standardDBSettingsGroupOrderTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._subcategoryTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._subcontractorBidTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._takeoffAuditTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._takeoffAuditActionTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._takeoffAuditDimensionTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._takeoffAuditItemTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._unitTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._unitConversionTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._unitConversionSystemTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._wbsDefinitionTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._wbsValueTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._userTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._role_UserTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._role_FeatureTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._roleTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._featureTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._estimate_User_TasksTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._deletedEstimateAuditTableAdapter != null)) {
					count = (count + 1);
				}
				if ((this._branchTableAdapter != null)) {
					count = (count + 1);
				}
				return count;
			}
		}
	}
}
