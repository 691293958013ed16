namespace DorriVia.TypedDataSets {
    
    
    public partial class StandardDB : global::System.Data.DataSet {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        internal void InitVars(bool initTable) {
            this.table_BuildInfo = ((_BuildInfoDataTable)(base.Tables["_BuildInfo"]));
            if ((initTable == true)) {
                if ((this.table_BuildInfo != null)) {
                    this.table_BuildInfo.InitVars();
                }
            }
            this.tableXmlStorage = ((XmlStorageDataTable)(base.Tables["XmlStorage"]));
            if ((initTable == true)) {
                if ((this.tableXmlStorage != null)) {
                    this.tableXmlStorage.InitVars();
                }
            }
            this.table_Construct = ((_ConstructDataTable)(base.Tables["_Construct"]));
            if ((initTable == true)) {
                if ((this.table_Construct != null)) {
                    this.table_Construct.InitVars();
                }
            }
            this.table_CrewCalc = ((_CrewCalcDataTable)(base.Tables["_CrewCalc"]));
            if ((initTable == true)) {
                if ((this.table_CrewCalc != null)) {
                    this.table_CrewCalc.InitVars();
                }
            }
            this.table_GeneralSettings = ((_GeneralSettingsDataTable)(base.Tables["_GeneralSettings"]));
            if ((initTable == true)) {
                if ((this.table_GeneralSettings != null)) {
                    this.table_GeneralSettings.InitVars();
                }
            }
            this.table_UserFieldNames = ((_UserFieldNamesDataTable)(base.Tables["_UserFieldNames"]));
            if ((initTable == true)) {
                if ((this.table_UserFieldNames != null)) {
                    this.table_UserFieldNames.InitVars();
                }
            }
            this.tableAddon = ((AddonDataTable)(base.Tables["Addon"]));
            if ((initTable == true)) {
                if ((this.tableAddon != null)) {
                    this.tableAddon.InitVars();
                }
            }
            this.tableAddonBasis = ((AddonBasisDataTable)(base.Tables["AddonBasis"]));
            if ((initTable == true)) {
                if ((this.tableAddonBasis != null)) {
                    this.tableAddonBasis.InitVars();
                }
            }
            this.tableAddonBond = ((AddonBondDataTable)(base.Tables["AddonBond"]));
            if ((initTable == true)) {
                if ((this.tableAddonBond != null)) {
                    this.tableAddonBond.InitVars();
                }
            }
            this.tableAssembly = ((AssemblyDataTable)(base.Tables["Assembly"]));
            if ((initTable == true)) {
                if ((this.tableAssembly != null)) {
                    this.tableAssembly.InitVars();
                }
            }
            this.tableAssemblyAttachment = ((AssemblyAttachmentDataTable)(base.Tables["AssemblyAttachment"]));
            if ((initTable == true)) {
                if ((this.tableAssemblyAttachment != null)) {
                    this.tableAssemblyAttachment.InitVars();
                }
            }
            this.tableAssemblyDetail = ((AssemblyDetailDataTable)(base.Tables["AssemblyDetail"]));
            if ((initTable == true)) {
                if ((this.tableAssemblyDetail != null)) {
                    this.tableAssemblyDetail.InitVars();
                }
            }
            this.tableCityCostIndex = ((CityCostIndexDataTable)(base.Tables["CityCostIndex"]));
            if ((initTable == true)) {
                if ((this.tableCityCostIndex != null)) {
                    this.tableCityCostIndex.InitVars();
                }
            }
            this.tableCityCostIndexDetail = ((CityCostIndexDetailDataTable)(base.Tables["CityCostIndexDetail"]));
            if ((initTable == true)) {
                if ((this.tableCityCostIndexDetail != null)) {
                    this.tableCityCostIndexDetail.InitVars();
                }
            }
            this.tableCrew = ((CrewDataTable)(base.Tables["Crew"]));
            if ((initTable == true)) {
                if ((this.tableCrew != null)) {
                    this.tableCrew.InitVars();
                }
            }
            this.tableCrewDetail = ((CrewDetailDataTable)(base.Tables["CrewDetail"]));
            if ((initTable == true)) {
                if ((this.tableCrewDetail != null)) {
                    this.tableCrewDetail.InitVars();
                }
            }
            this.tableCrewResource = ((CrewResourceDataTable)(base.Tables["CrewResource"]));
            if ((initTable == true)) {
                if ((this.tableCrewResource != null)) {
                    this.tableCrewResource.InitVars();
                }
            }
            this.tableDataImportLog = ((DataImportLogDataTable)(base.Tables["DataImportLog"]));
            if ((initTable == true)) {
                if ((this.tableDataImportLog != null)) {
                    this.tableDataImportLog.InitVars();
                }
            }
            this.tableFormattedField = ((FormattedFieldDataTable)(base.Tables["FormattedField"]));
            if ((initTable == true)) {
                if ((this.tableFormattedField != null)) {
                    this.tableFormattedField.InitVars();
                }
            }
            this.tableFormattedFieldListItem = ((FormattedFieldListItemDataTable)(base.Tables["FormattedFieldListItem"]));
            if ((initTable == true)) {
                if ((this.tableFormattedFieldListItem != null)) {
                    this.tableFormattedFieldListItem.InitVars();
                }
            }
            this.tableFormula = ((FormulaDataTable)(base.Tables["Formula"]));
            if ((initTable == true)) {
                if ((this.tableFormula != null)) {
                    this.tableFormula.InitVars();
                }
            }
            this.tableFormulaTable = ((FormulaTableDataTable)(base.Tables["FormulaTable"]));
            if ((initTable == true)) {
                if ((this.tableFormulaTable != null)) {
                    this.tableFormulaTable.InitVars();
                }
            }
            this.tableItem = ((ItemDataTable)(base.Tables["Item"]));
            if ((initTable == true)) {
                if ((this.tableItem != null)) {
                    this.tableItem.InitVars();
                }
            }
            this.tableItemAttachment = ((ItemAttachmentDataTable)(base.Tables["ItemAttachment"]));
            if ((initTable == true)) {
                if ((this.tableItemAttachment != null)) {
                    this.tableItemAttachment.InitVars();
                }
            }
            this.tableItemTable = ((ItemTableDataTable)(base.Tables["ItemTable"]));
            if ((initTable == true)) {
                if ((this.tableItemTable != null)) {
                    this.tableItemTable.InitVars();
                }
            }
            this.tableItemTableDetail = ((ItemTableDetailDataTable)(base.Tables["ItemTableDetail"]));
            if ((initTable == true)) {
                if ((this.tableItemTableDetail != null)) {
                    this.tableItemTableDetail.InitVars();
                }
            }
            this.tableMaterialClass = ((MaterialClassDataTable)(base.Tables["MaterialClass"]));
            if ((initTable == true)) {
                if ((this.tableMaterialClass != null)) {
                    this.tableMaterialClass.InitVars();
                }
            }
            this.tableModel = ((ModelDataTable)(base.Tables["Model"]));
            if ((initTable == true)) {
                if ((this.tableModel != null)) {
                    this.tableModel.InitVars();
                }
            }
            this.tableModelAttachment = ((ModelAttachmentDataTable)(base.Tables["ModelAttachment"]));
            if ((initTable == true)) {
                if ((this.tableModelAttachment != null)) {
                    this.tableModelAttachment.InitVars();
                }
            }
            this.tableModelField = ((ModelFieldDataTable)(base.Tables["ModelField"]));
            if ((initTable == true)) {
                if ((this.tableModelField != null)) {
                    this.tableModelField.InitVars();
                }
            }
            this.tableModelFormula = ((ModelFormulaDataTable)(base.Tables["ModelFormula"]));
            if ((initTable == true)) {
                if ((this.tableModelFormula != null)) {
                    this.tableModelFormula.InitVars();
                }
            }
            this.tableModelLine = ((ModelLineDataTable)(base.Tables["ModelLine"]));
            if ((initTable == true)) {
                if ((this.tableModelLine != null)) {
                    this.tableModelLine.InitVars();
                }
            }
            this.tableModelLineImage = ((ModelLineImageDataTable)(base.Tables["ModelLineImage"]));
            if ((initTable == true)) {
                if ((this.tableModelLineImage != null)) {
                    this.tableModelLineImage.InitVars();
                }
            }
            this.tableModelListItem = ((ModelListItemDataTable)(base.Tables["ModelListItem"]));
            if ((initTable == true)) {
                if ((this.tableModelListItem != null)) {
                    this.tableModelListItem.InitVars();
                }
            }
            this.tableModelVariable = ((ModelVariableDataTable)(base.Tables["ModelVariable"]));
            if ((initTable == true)) {
                if ((this.tableModelVariable != null)) {
                    this.tableModelVariable.InitVars();
                }
            }
            this.tablePhase = ((PhaseDataTable)(base.Tables["Phase"]));
            if ((initTable == true)) {
                if ((this.tablePhase != null)) {
                    this.tablePhase.InitVars();
                }
            }
            this.tableRateTable = ((RateTableDataTable)(base.Tables["RateTable"]));
            if ((initTable == true)) {
                if ((this.tableRateTable != null)) {
                    this.tableRateTable.InitVars();
                }
            }
            this.tableRateTableColumnHeading = ((RateTableColumnHeadingDataTable)(base.Tables["RateTableColumnHeading"]));
            if ((initTable == true)) {
                if ((this.tableRateTableColumnHeading != null)) {
                    this.tableRateTableColumnHeading.InitVars();
                }
            }
            this.tableRateTableDetail = ((RateTableDetailDataTable)(base.Tables["RateTableDetail"]));
            if ((initTable == true)) {
                if ((this.tableRateTableDetail != null)) {
                    this.tableRateTableDetail.InitVars();
                }
            }
            this.tableSpreadsheetSequence = ((SpreadsheetSequenceDataTable)(base.Tables["SpreadsheetSequence"]));
            if ((initTable == true)) {
                if ((this.tableSpreadsheetSequence != null)) {
                    this.tableSpreadsheetSequence.InitVars();
                }
            }
            this.tableStandardDBItemSequence = ((StandardDBItemSequenceDataTable)(base.Tables["StandardDBItemSequence"]));
            if ((initTable == true)) {
                if ((this.tableStandardDBItemSequence != null)) {
                    this.tableStandardDBItemSequence.InitVars();
                }
            }
            this.tableSubcategory = ((SubcategoryDataTable)(base.Tables["Subcategory"]));
            if ((initTable == true)) {
                if ((this.tableSubcategory != null)) {
                    this.tableSubcategory.InitVars();
                }
            }
            this.tableTotalsPageTemplate = ((TotalsPageTemplateDataTable)(base.Tables["TotalsPageTemplate"]));
            if ((initTable == true)) {
                if ((this.tableTotalsPageTemplate != null)) {
                    this.tableTotalsPageTemplate.InitVars();
                }
            }
            this.tableTotalsPageTemplateDetail = ((TotalsPageTemplateDetailDataTable)(base.Tables["TotalsPageTemplateDetail"]));
            if ((initTable == true)) {
                if ((this.tableTotalsPageTemplateDetail != null)) {
                    this.tableTotalsPageTemplateDetail.InitVars();
                }
            }
            this.tableUnit = ((UnitDataTable)(base.Tables["Unit"]));
            if ((initTable == true)) {
                if ((this.tableUnit != null)) {
                    this.tableUnit.InitVars();
                }
            }
            this.tableVariable = ((VariableDataTable)(base.Tables["Variable"]));
            if ((initTable == true)) {
                if ((this.tableVariable != null)) {
                    this.tableVariable.InitVars();
                }
            }
            this.tableWbsDefinition = ((WbsDefinitionDataTable)(base.Tables["WbsDefinition"]));
            if ((initTable == true)) {
                if ((this.tableWbsDefinition != null)) {
                    this.tableWbsDefinition.InitVars();
                }
            }
            this.tableWbsValue = ((WbsValueDataTable)(base.Tables["WbsValue"]));
            if ((initTable == true)) {
                if ((this.tableWbsValue != null)) {
                    this.tableWbsValue.InitVars();
                }
            }
            this.relationFK__CrewCalc_EqpRateTable = this.Relations["FK__CrewCalc_EqpRateTable"];
            this.relationFK__CrewCalc_LabRateTable = this.Relations["FK__CrewCalc_LabRateTable"];
            this.relationFK__GeneralSettings_LastSpreadsheetSequenceId = this.Relations["FK__GeneralSettings_LastSpreadsheetSequenceId"];
            this.relationFK__GeneralSettings_TotalsPageTemplateId = this.Relations["FK__GeneralSettings_TotalsPageTemplateId"];
            this.relationFK_Addon_SubcategoryId_Subcategory = this.Relations["FK_Addon_SubcategoryId_Subcategory"];
            this.relationFK_AddonBasis_Addon_ChildAddonNumber = this.Relations["FK_AddonBasis_Addon_ChildAddonNumber"];
            this.relationFK_AddonBasis_Addon_ParentAddonNumber = this.Relations["FK_AddonBasis_Addon_ParentAddonNumber"];
            this.relationFK_AddonBond_ItemId = this.Relations["FK_AddonBond_ItemId"];
            this.relationFK_Assembly_ProdRateUnitName = this.Relations["FK_Assembly_ProdRateUnitName"];
            this.relationFK_Assembly_Unit = this.Relations["FK_Assembly_Unit"];
            this.relationFK_AssemblyAttachment_Assembly = this.Relations["FK_AssemblyAttachment_Assembly"];
            this.relationFK_AssemblyDetail_Assembly = this.Relations["FK_AssemblyDetail_Assembly"];
            this.relationFK_AssemblyDetail_Item = this.Relations["FK_AssemblyDetail_Item"];
            this.relationFK_AssemblyDetail_PhaseCode = this.Relations["FK_AssemblyDetail_PhaseCode"];
            this.relationFK_AssemblyDetail_Unit = this.Relations["FK_AssemblyDetail_Unit"];
            this.relationFK_CityCostIndexDetail_CityCostIndex_CityCostIndexId = this.Relations["FK_CityCostIndexDetail_CityCostIndex_CityCostIndexId"];
            this.relationFK_CrewDetail_Crew = this.Relations["FK_CrewDetail_Crew"];
            this.relationFK_CrewDetail_CrewResource = this.Relations["FK_CrewDetail_CrewResource"];
            this.relationFK_FormattedFieldListItem_AlternateStatusId = this.Relations["FK_FormattedFieldListItem_AlternateStatusId"];
            this.relationFK_Formula_Unit = this.Relations["FK_Formula_Unit"];
            this.relationFK_Item_BomClass = this.Relations["FK_Item_BomClass"];
            this.relationFK_Item_Crew = this.Relations["FK_Item_Crew"];
            this.relationFK_Item_EqpOrderUnitName_Unit = this.Relations["FK_Item_EqpOrderUnitName_Unit"];
            this.relationFK_Item_EqpSubcategoryId_Subcategory = this.Relations["FK_Item_EqpSubcategoryId_Subcategory"];
            this.relationFK_Item_Formula = this.Relations["FK_Item_Formula"];
            this.relationFK_Item_GroupPhase = this.Relations["FK_Item_GroupPhase"];
            this.relationFK_Item_LabOrderUnitName_Unit = this.Relations["FK_Item_LabOrderUnitName_Unit"];
            this.relationFK_Item_LabSubcategoryId_Subcategory = this.Relations["FK_Item_LabSubcategoryId_Subcategory"];
            this.relationFK_Item_MatOrderUnitName_Unit = this.Relations["FK_Item_MatOrderUnitName_Unit"];
            this.relationFK_Item_MatSubcategoryId_Subcategory = this.Relations["FK_Item_MatSubcategoryId_Subcategory"];
            this.relationFK_Item_OthOrderUnitName_Unit = this.Relations["FK_Item_OthOrderUnitName_Unit"];
            this.relationFK_Item_OthSubcategoryId_Subcategory = this.Relations["FK_Item_OthSubcategoryId_Subcategory"];
            this.relationFK_Item_PhaseCode = this.Relations["FK_Item_PhaseCode"];
            this.relationFK_Item_SubOrderUnitName_Unit = this.Relations["FK_Item_SubOrderUnitName_Unit"];
            this.relationFK_Item_SubSubcategoryId_Subcategory = this.Relations["FK_Item_SubSubcategoryId_Subcategory"];
            this.relationFK_Item_Unit = this.Relations["FK_Item_Unit"];
            this.relationFK_ItemAttachment_Item = this.Relations["FK_ItemAttachment_Item"];
            this.relationFK_ItemTableDetail_Item = this.Relations["FK_ItemTableDetail_Item"];
            this.relationFK_ItemTableDetail_ItemTable = this.Relations["FK_ItemTableDetail_ItemTable"];
            this.relationFK_ModelAttachment_Model = this.Relations["FK_ModelAttachment_Model"];
            this.relationFK_ModelField_Model = this.Relations["FK_ModelField_Model"];
            this.relationFK_ModelField_ModelLine = this.Relations["FK_ModelField_ModelLine"];
            this.relationFK_ModelFormula_Model = this.Relations["FK_ModelFormula_Model"];
            this.relationFK_ModelLine_AssemblyName = this.Relations["FK_ModelLine_AssemblyName"];
            this.relationFK_ModelLine_Model = this.Relations["FK_ModelLine_Model"];
            this.relationFK_ModelLine_ModelLineImage = this.Relations["FK_ModelLine_ModelLineImage"];
            this.relationFK_ModelLine_PhaseCode_ItemCode = this.Relations["FK_ModelLine_PhaseCode_ItemCode"];
            this.relationFK_ModelListItem_Model = this.Relations["FK_ModelListItem_Model"];
            this.relationFK_ModelListItem_ModelLine = this.Relations["FK_ModelListItem_ModelLine"];
            this.relationFK_ModelVariable_Model = this.Relations["FK_ModelVariable_Model"];
            this.relationFK_ModelVariable_ModelLine = this.Relations["FK_ModelVariable_ModelLine"];
            this.relationFK_Phase_Unit = this.Relations["FK_Phase_Unit"];
            this.relationFK_RateTableColumnHeading_RateTable = this.Relations["FK_RateTableColumnHeading_RateTable"];
            this.relationFK_RateTableDetail_RateTable = this.Relations["FK_RateTableDetail_RateTable"];
            this.relationFK_RateTableDetail_ResourceName = this.Relations["FK_RateTableDetail_ResourceName"];
            this.relationFK_RateTableDetail_Unit = this.Relations["FK_RateTableDetail_Unit"];
            this.relationFK_Subcategory_Unit = this.Relations["FK_Subcategory_Unit"];
            this.relationFK_TemplateDetail_RowAddonNumber = this.Relations["FK_TemplateDetail_RowAddonNumber"];
            this.relationFK_TemplateDetail_Template = this.Relations["FK_TemplateDetail_Template"];
            this.relationFK_Variable_Assembly = this.Relations["FK_Variable_Assembly"];
            this.relationFK_Variable_Unit = this.Relations["FK_Variable_Unit"];
            this.relationFK_WbsDefinition_Unit = this.Relations["FK_WbsDefinition_Unit"];
            this.relationFK_WbsValue_Unit = this.Relations["FK_WbsValue_Unit"];
        }
    }
}
