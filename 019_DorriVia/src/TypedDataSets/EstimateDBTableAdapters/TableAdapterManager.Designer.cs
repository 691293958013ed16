namespace DorriVia.TypedDataSets.EstimateDBTableAdapters {
    public partial class TableAdapterManager {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSD" +
            "esigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public UnitTableAdapter UnitTableAdapter {
            get {
                return _unitTableAdapter;
            }
            set {
                _unitTableAdapter = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSD" +
            "esigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public UnitConversionTableAdapter UnitConversionTableAdapter {
            get {
                return _unitConversionTableAdapter;
            }
            set {
                _unitConversionTableAdapter = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSD" +
            "esigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public UnitConversionSystemTableAdapter UnitConversionSystemTableAdapter {
            get {
                return _unitConversionSystemTableAdapter;
            }
            set {
                _unitConversionSystemTableAdapter = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSD" +
            "esigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public WbsDefinitionTableAdapter WbsDefinitionTableAdapter {
            get {
                return _wbsDefinitionTableAdapter;
            }
            set {
                _wbsDefinitionTableAdapter = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSD" +
            "esigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public WbsValueTableAdapter WbsValueTableAdapter {
            get {
                return _wbsValueTableAdapter;
            }
            set {
                _wbsValueTableAdapter = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSD" +
            "esigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public UserTableAdapter UserTableAdapter {
            get {
                return _userTableAdapter;
            }
            set {
                _userTableAdapter = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSD" +
            "esigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public Role_UserTableAdapter Role_UserTableAdapter {
            get {
                return _role_UserTableAdapter;
            }
            set {
                _role_UserTableAdapter = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSD" +
            "esigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public Role_FeatureTableAdapter Role_FeatureTableAdapter {
            get {
                return _role_FeatureTableAdapter;
            }
            set {
                _role_FeatureTableAdapter = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSD" +
            "esigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public RoleTableAdapter RoleTableAdapter {
            get {
                return _roleTableAdapter;
            }
            set {
                _roleTableAdapter = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSD" +
            "esigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public FeatureTableAdapter FeatureTableAdapter {
            get {
                return _featureTableAdapter;
            }
            set {
                _featureTableAdapter = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSD" +
            "esigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public Estimate_User_TasksTableAdapter Estimate_User_TasksTableAdapter {
            get {
                return _estimate_User_TasksTableAdapter;
            }
            set {
                _estimate_User_TasksTableAdapter = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSD" +
            "esigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public DeletedEstimateAuditTableAdapter DeletedEstimateAuditTableAdapter {
            get {
                return _deletedEstimateAuditTableAdapter;
            }
            set {
                _deletedEstimateAuditTableAdapter = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.EditorAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterManagerPropertyEditor, Microsoft.VSD" +
            "esigner, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor")]
        public BranchTableAdapter BranchTableAdapter {
            get {
                return _branchTableAdapter;
            }
            set {
                _branchTableAdapter = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        public bool BackupDataSetBeforeUpdate {
            get {
                return _backupDataSetBeforeUpdate;
            }
            set {
                _backupDataSetBeforeUpdate = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.IDbConnection Connection {
            get {
                if ((this._connection != null)) {
                    return this._connection;
                }
                if (((this.__BuildInfoTableAdapter != null) 
                            && (this.__BuildInfoTableAdapter.Connection != null))) {
                    return this.__BuildInfoTableAdapter.Connection;
                }
                if (((this._xmlStorageTableAdapter != null) 
                            && (this._xmlStorageTableAdapter.Connection != null))) {
                    return this._xmlStorageTableAdapter.Connection;
                }
                if (((this.__CoverPageTableAdapter != null) 
                            && (this.__CoverPageTableAdapter.Connection != null))) {
                    return this.__CoverPageTableAdapter.Connection;
                }
                if (((this.__CrewCalcTableAdapter != null) 
                            && (this.__CrewCalcTableAdapter.Connection != null))) {
                    return this.__CrewCalcTableAdapter.Connection;
                }
                if (((this.__GeneralSettingsTableAdapter != null) 
                            && (this.__GeneralSettingsTableAdapter.Connection != null))) {
                    return this.__GeneralSettingsTableAdapter.Connection;
                }
                if (((this.__ProjectInfoTableAdapter != null) 
                            && (this.__ProjectInfoTableAdapter.Connection != null))) {
                    return this.__ProjectInfoTableAdapter.Connection;
                }
                if (((this.__TotalsTableAdapter != null) 
                            && (this.__TotalsTableAdapter.Connection != null))) {
                    return this.__TotalsTableAdapter.Connection;
                }
                if (((this.__UserFieldNamesTableAdapter != null) 
                            && (this.__UserFieldNamesTableAdapter.Connection != null))) {
                    return this.__UserFieldNamesTableAdapter.Connection;
                }
                if (((this._addonTableAdapter != null) 
                            && (this._addonTableAdapter.Connection != null))) {
                    return this._addonTableAdapter.Connection;
                }
                if (((this._addonBasisTableAdapter != null) 
                            && (this._addonBasisTableAdapter.Connection != null))) {
                    return this._addonBasisTableAdapter.Connection;
                }
                if (((this._addonBondTableAdapter != null) 
                            && (this._addonBondTableAdapter.Connection != null))) {
                    return this._addonBondTableAdapter.Connection;
                }
                if (((this._addressBookCompanyTableAdapter != null) 
                            && (this._addressBookCompanyTableAdapter.Connection != null))) {
                    return this._addressBookCompanyTableAdapter.Connection;
                }
                if (((this._alternateTableAdapter != null) 
                            && (this._alternateTableAdapter.Connection != null))) {
                    return this._alternateTableAdapter.Connection;
                }
                if (((this._alternateStatusTableAdapter != null) 
                            && (this._alternateStatusTableAdapter.Connection != null))) {
                    return this._alternateStatusTableAdapter.Connection;
                }
                if (((this._assemblyTableAdapter != null) 
                            && (this._assemblyTableAdapter.Connection != null))) {
                    return this._assemblyTableAdapter.Connection;
                }
                if (((this._assemblyAttachmentTableAdapter != null) 
                            && (this._assemblyAttachmentTableAdapter.Connection != null))) {
                    return this._assemblyAttachmentTableAdapter.Connection;
                }
                if (((this._assemblyDetailTableAdapter != null) 
                            && (this._assemblyDetailTableAdapter.Connection != null))) {
                    return this._assemblyDetailTableAdapter.Connection;
                }
                if (((this._bidGroupTableAdapter != null) 
                            && (this._bidGroupTableAdapter.Connection != null))) {
                    return this._bidGroupTableAdapter.Connection;
                }
                if (((this._bidGroupSelectionTableAdapter != null) 
                            && (this._bidGroupSelectionTableAdapter.Connection != null))) {
                    return this._bidGroupSelectionTableAdapter.Connection;
                }
                if (((this._cityCostIndexTableAdapter != null) 
                            && (this._cityCostIndexTableAdapter.Connection != null))) {
                    return this._cityCostIndexTableAdapter.Connection;
                }
                if (((this._cityCostIndexDetailTableAdapter != null) 
                            && (this._cityCostIndexDetailTableAdapter.Connection != null))) {
                    return this._cityCostIndexDetailTableAdapter.Connection;
                }
                if (((this._crewTableAdapter != null) 
                            && (this._crewTableAdapter.Connection != null))) {
                    return this._crewTableAdapter.Connection;
                }
                if (((this._crewDetailTableAdapter != null) 
                            && (this._crewDetailTableAdapter.Connection != null))) {
                    return this._crewDetailTableAdapter.Connection;
                }
                if (((this._crewResourceTableAdapter != null) 
                            && (this._crewResourceTableAdapter.Connection != null))) {
                    return this._crewResourceTableAdapter.Connection;
                }
                if (((this._dataSourceTableAdapter != null) 
                            && (this._dataSourceTableAdapter.Connection != null))) {
                    return this._dataSourceTableAdapter.Connection;
                }
                if (((this._defaultSpreadsheetLayoutTableAdapter != null) 
                            && (this._defaultSpreadsheetLayoutTableAdapter.Connection != null))) {
                    return this._defaultSpreadsheetLayoutTableAdapter.Connection;
                }
                if (((this._estimateTableAdapter != null) 
                            && (this._estimateTableAdapter.Connection != null))) {
                    return this._estimateTableAdapter.Connection;
                }
                if (((this._estimateGridLayoutTableAdapter != null) 
                            && (this._estimateGridLayoutTableAdapter.Connection != null))) {
                    return this._estimateGridLayoutTableAdapter.Connection;
                }
                if (((this._estimateGridLayoutCurrentTableAdapter != null) 
                            && (this._estimateGridLayoutCurrentTableAdapter.Connection != null))) {
                    return this._estimateGridLayoutCurrentTableAdapter.Connection;
                }
                if (((this._estimateRecommendedFieldTableAdapter != null) 
                            && (this._estimateRecommendedFieldTableAdapter.Connection != null))) {
                    return this._estimateRecommendedFieldTableAdapter.Connection;
                }
                if (((this._estimateSettingsGroupOrderTableAdapter != null) 
                            && (this._estimateSettingsGroupOrderTableAdapter.Connection != null))) {
                    return this._estimateSettingsGroupOrderTableAdapter.Connection;
                }
                if (((this._externalReportDBConfigurationTableAdapter != null) 
                            && (this._externalReportDBConfigurationTableAdapter.Connection != null))) {
                    return this._externalReportDBConfigurationTableAdapter.Connection;
                }
                if (((this._externalReportDBErrorTableAdapter != null) 
                            && (this._externalReportDBErrorTableAdapter.Connection != null))) {
                    return this._externalReportDBErrorTableAdapter.Connection;
                }
                if (((this._externalReportDBEstimateTableAdapter != null) 
                            && (this._externalReportDBEstimateTableAdapter.Connection != null))) {
                    return this._externalReportDBEstimateTableAdapter.Connection;
                }
                if (((this._externalReportDBUserReadAccessTableAdapter != null) 
                            && (this._externalReportDBUserReadAccessTableAdapter.Connection != null))) {
                    return this._externalReportDBUserReadAccessTableAdapter.Connection;
                }
                if (((this._externalToolTableAdapter != null) 
                            && (this._externalToolTableAdapter.Connection != null))) {
                    return this._externalToolTableAdapter.Connection;
                }
                if (((this._formattedFieldTableAdapter != null) 
                            && (this._formattedFieldTableAdapter.Connection != null))) {
                    return this._formattedFieldTableAdapter.Connection;
                }
                if (((this._formattedFieldListItemTableAdapter != null) 
                            && (this._formattedFieldListItemTableAdapter.Connection != null))) {
                    return this._formattedFieldListItemTableAdapter.Connection;
                }
                if (((this._imageDataTableAdapter != null) 
                            && (this._imageDataTableAdapter.Connection != null))) {
                    return this._imageDataTableAdapter.Connection;
                }
                if (((this._itemTableAdapter != null) 
                            && (this._itemTableAdapter.Connection != null))) {
                    return this._itemTableAdapter.Connection;
                }
                if (((this._itemAttachmentTableAdapter != null) 
                            && (this._itemAttachmentTableAdapter.Connection != null))) {
                    return this._itemAttachmentTableAdapter.Connection;
                }
                if (((this._itemCellFormatTableAdapter != null) 
                            && (this._itemCellFormatTableAdapter.Connection != null))) {
                    return this._itemCellFormatTableAdapter.Connection;
                }
                if (((this._locationTableAdapter != null) 
                            && (this._locationTableAdapter.Connection != null))) {
                    return this._locationTableAdapter.Connection;
                }
                if (((this._materialClassTableAdapter != null) 
                            && (this._materialClassTableAdapter.Connection != null))) {
                    return this._materialClassTableAdapter.Connection;
                }
                if (((this._modelTableAdapter != null) 
                            && (this._modelTableAdapter.Connection != null))) {
                    return this._modelTableAdapter.Connection;
                }
                if (((this._modelAttachmentTableAdapter != null) 
                            && (this._modelAttachmentTableAdapter.Connection != null))) {
                    return this._modelAttachmentTableAdapter.Connection;
                }
                if (((this._modelFieldTableAdapter != null) 
                            && (this._modelFieldTableAdapter.Connection != null))) {
                    return this._modelFieldTableAdapter.Connection;
                }
                if (((this._modelFieldValueTableAdapter != null) 
                            && (this._modelFieldValueTableAdapter.Connection != null))) {
                    return this._modelFieldValueTableAdapter.Connection;
                }
                if (((this._modelFormulaTableAdapter != null) 
                            && (this._modelFormulaTableAdapter.Connection != null))) {
                    return this._modelFormulaTableAdapter.Connection;
                }
                if (((this._modelLineTableAdapter != null) 
                            && (this._modelLineTableAdapter.Connection != null))) {
                    return this._modelLineTableAdapter.Connection;
                }
                if (((this._modelLineImageTableAdapter != null) 
                            && (this._modelLineImageTableAdapter.Connection != null))) {
                    return this._modelLineImageTableAdapter.Connection;
                }
                if (((this._modelListItemTableAdapter != null) 
                            && (this._modelListItemTableAdapter.Connection != null))) {
                    return this._modelListItemTableAdapter.Connection;
                }
                if (((this._modelTakeoffPassTableAdapter != null) 
                            && (this._modelTakeoffPassTableAdapter.Connection != null))) {
                    return this._modelTakeoffPassTableAdapter.Connection;
                }
                if (((this._modelVariableTableAdapter != null) 
                            && (this._modelVariableTableAdapter.Connection != null))) {
                    return this._modelVariableTableAdapter.Connection;
                }
                if (((this._modelVariablePassTableAdapter != null) 
                            && (this._modelVariablePassTableAdapter.Connection != null))) {
                    return this._modelVariablePassTableAdapter.Connection;
                }
                if (((this._modelVariableValueTableAdapter != null) 
                            && (this._modelVariableValueTableAdapter.Connection != null))) {
                    return this._modelVariableValueTableAdapter.Connection;
                }
                if (((this._multiCurrencyConversionTableAdapter != null) 
                            && (this._multiCurrencyConversionTableAdapter.Connection != null))) {
                    return this._multiCurrencyConversionTableAdapter.Connection;
                }
                if (((this._namedNoteTableAdapter != null) 
                            && (this._namedNoteTableAdapter.Connection != null))) {
                    return this._namedNoteTableAdapter.Connection;
                }
                if (((this._overlineTableAdapter != null) 
                            && (this._overlineTableAdapter.Connection != null))) {
                    return this._overlineTableAdapter.Connection;
                }
                if (((this._phaseTableAdapter != null) 
                            && (this._phaseTableAdapter.Connection != null))) {
                    return this._phaseTableAdapter.Connection;
                }
                if (((this._rateTableTableAdapter != null) 
                            && (this._rateTableTableAdapter.Connection != null))) {
                    return this._rateTableTableAdapter.Connection;
                }
                if (((this._rateTableColumnHeadingTableAdapter != null) 
                            && (this._rateTableColumnHeadingTableAdapter.Connection != null))) {
                    return this._rateTableColumnHeadingTableAdapter.Connection;
                }
                if (((this._rateTableDetailTableAdapter != null) 
                            && (this._rateTableDetailTableAdapter.Connection != null))) {
                    return this._rateTableDetailTableAdapter.Connection;
                }
                if (((this._reportLayoutTableAdapter != null) 
                            && (this._reportLayoutTableAdapter.Connection != null))) {
                    return this._reportLayoutTableAdapter.Connection;
                }
                if (((this._reportLayoutDetailTableAdapter != null) 
                            && (this._reportLayoutDetailTableAdapter.Connection != null))) {
                    return this._reportLayoutDetailTableAdapter.Connection;
                }
                if (((this._selfPerformTableAdapter != null) 
                            && (this._selfPerformTableAdapter.Connection != null))) {
                    return this._selfPerformTableAdapter.Connection;
                }
                if (((this._spreadsheetFilterTableAdapter != null) 
                            && (this._spreadsheetFilterTableAdapter.Connection != null))) {
                    return this._spreadsheetFilterTableAdapter.Connection;
                }
                if (((this._spreadsheetItemOrderTableAdapter != null) 
                            && (this._spreadsheetItemOrderTableAdapter.Connection != null))) {
                    return this._spreadsheetItemOrderTableAdapter.Connection;
                }
                if (((this._spreadsheetLayoutTableAdapter != null) 
                            && (this._spreadsheetLayoutTableAdapter.Connection != null))) {
                    return this._spreadsheetLayoutTableAdapter.Connection;
                }
                if (((this._spreadsheetLayoutDetailTableAdapter != null) 
                            && (this._spreadsheetLayoutDetailTableAdapter.Connection != null))) {
                    return this._spreadsheetLayoutDetailTableAdapter.Connection;
                }
                if (((this._spreadsheetSequenceTableAdapter != null) 
                            && (this._spreadsheetSequenceTableAdapter.Connection != null))) {
                    return this._spreadsheetSequenceTableAdapter.Connection;
                }
                if (((this._standardDBSettingsGroupOrderTableAdapter != null) 
                            && (this._standardDBSettingsGroupOrderTableAdapter.Connection != null))) {
                    return this._standardDBSettingsGroupOrderTableAdapter.Connection;
                }
                if (((this._subcategoryTableAdapter != null) 
                            && (this._subcategoryTableAdapter.Connection != null))) {
                    return this._subcategoryTableAdapter.Connection;
                }
                if (((this._subcontractorBidTableAdapter != null) 
                            && (this._subcontractorBidTableAdapter.Connection != null))) {
                    return this._subcontractorBidTableAdapter.Connection;
                }
                if (((this._takeoffAuditTableAdapter != null) 
                            && (this._takeoffAuditTableAdapter.Connection != null))) {
                    return this._takeoffAuditTableAdapter.Connection;
                }
                if (((this._takeoffAuditActionTableAdapter != null) 
                            && (this._takeoffAuditActionTableAdapter.Connection != null))) {
                    return this._takeoffAuditActionTableAdapter.Connection;
                }
                if (((this._takeoffAuditDimensionTableAdapter != null) 
                            && (this._takeoffAuditDimensionTableAdapter.Connection != null))) {
                    return this._takeoffAuditDimensionTableAdapter.Connection;
                }
                if (((this._takeoffAuditItemTableAdapter != null) 
                            && (this._takeoffAuditItemTableAdapter.Connection != null))) {
                    return this._takeoffAuditItemTableAdapter.Connection;
                }
                if (((this._unitTableAdapter != null) 
                            && (this._unitTableAdapter.Connection != null))) {
                    return this._unitTableAdapter.Connection;
                }
                if (((this._unitConversionTableAdapter != null) 
                            && (this._unitConversionTableAdapter.Connection != null))) {
                    return this._unitConversionTableAdapter.Connection;
                }
                if (((this._unitConversionSystemTableAdapter != null) 
                            && (this._unitConversionSystemTableAdapter.Connection != null))) {
                    return this._unitConversionSystemTableAdapter.Connection;
                }
                if (((this._wbsDefinitionTableAdapter != null) 
                            && (this._wbsDefinitionTableAdapter.Connection != null))) {
                    return this._wbsDefinitionTableAdapter.Connection;
                }
                if (((this._wbsValueTableAdapter != null) 
                            && (this._wbsValueTableAdapter.Connection != null))) {
                    return this._wbsValueTableAdapter.Connection;
                }
                if (((this._userTableAdapter != null) 
                            && (this._userTableAdapter.Connection != null))) {
                    return this._userTableAdapter.Connection;
                }
                if (((this._role_UserTableAdapter != null) 
                            && (this._role_UserTableAdapter.Connection != null))) {
                    return this._role_UserTableAdapter.Connection;
                }
                if (((this._role_FeatureTableAdapter != null) 
                            && (this._role_FeatureTableAdapter.Connection != null))) {
                    return this._role_FeatureTableAdapter.Connection;
                }
                if (((this._roleTableAdapter != null) 
                            && (this._roleTableAdapter.Connection != null))) {
                    return this._roleTableAdapter.Connection;
                }
                if (((this._featureTableAdapter != null) 
                            && (this._featureTableAdapter.Connection != null))) {
                    return this._featureTableAdapter.Connection;
                }
                if (((this._estimate_User_TasksTableAdapter != null) 
                            && (this._estimate_User_TasksTableAdapter.Connection != null))) {
                    return this._estimate_User_TasksTableAdapter.Connection;
                }
                if (((this._deletedEstimateAuditTableAdapter != null) 
                            && (this._deletedEstimateAuditTableAdapter.Connection != null))) {
                    return this._deletedEstimateAuditTableAdapter.Connection;
                }
                if (((this._branchTableAdapter != null) 
                            && (this._branchTableAdapter.Connection != null))) {
                    return this._branchTableAdapter.Connection;
                }
                return null;
            }
            set {
                this._connection = value;
            }
        }
        
    }
}
#pragma warning restore 1591
