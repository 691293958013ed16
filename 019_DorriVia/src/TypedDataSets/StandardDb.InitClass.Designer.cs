#pragma warning disable 1591

namespace DorriVia.TypedDataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class StandardDB : global::System.Data.DataSet {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private void InitClass() {
            this.DataSetName = "StandardDb";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/StandardDb.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.table_BuildInfo = new _BuildInfoDataTable();
            base.Tables.Add(this.table_BuildInfo);
            this.tableXmlStorage = new XmlStorageDataTable();
            base.Tables.Add(this.tableXmlStorage);
            this.table_Construct = new _ConstructDataTable();
            base.Tables.Add(this.table_Construct);
            this.table_CrewCalc = new _CrewCalcDataTable();
            base.Tables.Add(this.table_CrewCalc);
            this.table_GeneralSettings = new _GeneralSettingsDataTable();
            base.Tables.Add(this.table_GeneralSettings);
            this.table_UserFieldNames = new _UserFieldNamesDataTable();
            base.Tables.Add(this.table_UserFieldNames);
            this.tableAddon = new AddonDataTable();
            base.Tables.Add(this.tableAddon);
            this.tableAddonBasis = new AddonBasisDataTable();
            base.Tables.Add(this.tableAddonBasis);
            this.tableAddonBond = new AddonBondDataTable();
            base.Tables.Add(this.tableAddonBond);
            this.tableAssembly = new AssemblyDataTable();
            base.Tables.Add(this.tableAssembly);
            this.tableAssemblyAttachment = new AssemblyAttachmentDataTable();
            base.Tables.Add(this.tableAssemblyAttachment);
            this.tableAssemblyDetail = new AssemblyDetailDataTable();
            base.Tables.Add(this.tableAssemblyDetail);
            this.tableCityCostIndex = new CityCostIndexDataTable();
            base.Tables.Add(this.tableCityCostIndex);
            this.tableCityCostIndexDetail = new CityCostIndexDetailDataTable();
            base.Tables.Add(this.tableCityCostIndexDetail);
            this.tableCrew = new CrewDataTable();
            base.Tables.Add(this.tableCrew);
            this.tableCrewDetail = new CrewDetailDataTable();
            base.Tables.Add(this.tableCrewDetail);
            this.tableCrewResource = new CrewResourceDataTable();
            base.Tables.Add(this.tableCrewResource);
            this.tableDataImportLog = new DataImportLogDataTable();
            base.Tables.Add(this.tableDataImportLog);
            this.tableFormattedField = new FormattedFieldDataTable();
            base.Tables.Add(this.tableFormattedField);
            this.tableFormattedFieldListItem = new FormattedFieldListItemDataTable();
            base.Tables.Add(this.tableFormattedFieldListItem);
            this.tableFormula = new FormulaDataTable();
            base.Tables.Add(this.tableFormula);
            this.tableFormulaTable = new FormulaTableDataTable();
            base.Tables.Add(this.tableFormulaTable);
            this.tableItem = new ItemDataTable();
            base.Tables.Add(this.tableItem);
            this.tableItemAttachment = new ItemAttachmentDataTable();
            base.Tables.Add(this.tableItemAttachment);
            this.tableItemTable = new ItemTableDataTable();
            base.Tables.Add(this.tableItemTable);
            this.tableItemTableDetail = new ItemTableDetailDataTable();
            base.Tables.Add(this.tableItemTableDetail);
            this.tableMaterialClass = new MaterialClassDataTable();
            base.Tables.Add(this.tableMaterialClass);
            this.tableModel = new ModelDataTable();
            base.Tables.Add(this.tableModel);
            this.tableModelAttachment = new ModelAttachmentDataTable();
            base.Tables.Add(this.tableModelAttachment);
            this.tableModelField = new ModelFieldDataTable();
            base.Tables.Add(this.tableModelField);
            this.tableModelFormula = new ModelFormulaDataTable();
            base.Tables.Add(this.tableModelFormula);
            this.tableModelLine = new ModelLineDataTable();
            base.Tables.Add(this.tableModelLine);
            this.tableModelLineImage = new ModelLineImageDataTable();
            base.Tables.Add(this.tableModelLineImage);
            this.tableModelListItem = new ModelListItemDataTable();
            base.Tables.Add(this.tableModelListItem);
            this.tableModelVariable = new ModelVariableDataTable();
            base.Tables.Add(this.tableModelVariable);
            this.tablePhase = new PhaseDataTable();
            base.Tables.Add(this.tablePhase);
            this.tableRateTable = new RateTableDataTable();
            base.Tables.Add(this.tableRateTable);
            this.tableRateTableColumnHeading = new RateTableColumnHeadingDataTable();
            base.Tables.Add(this.tableRateTableColumnHeading);
            this.tableRateTableDetail = new RateTableDetailDataTable();
            base.Tables.Add(this.tableRateTableDetail);
            this.tableSpreadsheetSequence = new SpreadsheetSequenceDataTable();
            base.Tables.Add(this.tableSpreadsheetSequence);
            this.tableStandardDBItemSequence = new StandardDBItemSequenceDataTable();
            base.Tables.Add(this.tableStandardDBItemSequence);
            this.tableSubcategory = new SubcategoryDataTable();
            base.Tables.Add(this.tableSubcategory);
            this.tableTotalsPageTemplate = new TotalsPageTemplateDataTable();
            base.Tables.Add(this.tableTotalsPageTemplate);
            this.tableTotalsPageTemplateDetail = new TotalsPageTemplateDetailDataTable();
            base.Tables.Add(this.tableTotalsPageTemplateDetail);
            this.tableUnit = new UnitDataTable();
            base.Tables.Add(this.tableUnit);
            this.tableVariable = new VariableDataTable();
            base.Tables.Add(this.tableVariable);
            this.tableWbsDefinition = new WbsDefinitionDataTable();
            base.Tables.Add(this.tableWbsDefinition);
            this.tableWbsValue = new WbsValueDataTable();
            base.Tables.Add(this.tableWbsValue);
            this.relationFK__CrewCalc_EqpRateTable = new global::System.Data.DataRelation("FK__CrewCalc_EqpRateTable", new global::System.Data.DataColumn[] {
                        this.tableRateTable.RateTableIdColumn}, new global::System.Data.DataColumn[] {
                        this.table_CrewCalc.EqpRateTableIdColumn}, false);
            this.Relations.Add(this.relationFK__CrewCalc_EqpRateTable);
            this.relationFK__CrewCalc_LabRateTable = new global::System.Data.DataRelation("FK__CrewCalc_LabRateTable", new global::System.Data.DataColumn[] {
                        this.tableRateTable.RateTableIdColumn}, new global::System.Data.DataColumn[] {
                        this.table_CrewCalc.LabRateTableIdColumn}, false);
            this.Relations.Add(this.relationFK__CrewCalc_LabRateTable);
            this.relationFK__GeneralSettings_LastSpreadsheetSequenceId = new global::System.Data.DataRelation("FK__GeneralSettings_LastSpreadsheetSequenceId", new global::System.Data.DataColumn[] {
                        this.tableSpreadsheetSequence.SpreadsheetSequenceIdColumn}, new global::System.Data.DataColumn[] {
                        this.table_GeneralSettings.LastSpreadsheetSequenceIdColumn}, false);
            this.Relations.Add(this.relationFK__GeneralSettings_LastSpreadsheetSequenceId);
            this.relationFK__GeneralSettings_TotalsPageTemplateId = new global::System.Data.DataRelation("FK__GeneralSettings_TotalsPageTemplateId", new global::System.Data.DataColumn[] {
                        this.tableTotalsPageTemplate.TotalsPageTemplateIdColumn}, new global::System.Data.DataColumn[] {
                        this.table_GeneralSettings.DefaultTotalsTemplateIdColumn}, false);
            this.Relations.Add(this.relationFK__GeneralSettings_TotalsPageTemplateId);
            this.relationFK_Addon_SubcategoryId_Subcategory = new global::System.Data.DataRelation("FK_Addon_SubcategoryId_Subcategory", new global::System.Data.DataColumn[] {
                        this.tableSubcategory.SubcategoryIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAddon.SubcategoryIdColumn}, false);
            this.Relations.Add(this.relationFK_Addon_SubcategoryId_Subcategory);
            this.relationFK_AddonBasis_Addon_ChildAddonNumber = new global::System.Data.DataRelation("FK_AddonBasis_Addon_ChildAddonNumber", new global::System.Data.DataColumn[] {
                        this.tableAddon.AddonNumberColumn}, new global::System.Data.DataColumn[] {
                        this.tableAddonBasis.ChildAddonNumberColumn}, false);
            this.Relations.Add(this.relationFK_AddonBasis_Addon_ChildAddonNumber);
            this.relationFK_AddonBasis_Addon_ParentAddonNumber = new global::System.Data.DataRelation("FK_AddonBasis_Addon_ParentAddonNumber", new global::System.Data.DataColumn[] {
                        this.tableAddon.AddonNumberColumn}, new global::System.Data.DataColumn[] {
                        this.tableAddonBasis.ParentAddonNumberColumn}, false);
            this.Relations.Add(this.relationFK_AddonBasis_Addon_ParentAddonNumber);
            this.relationFK_AddonBond_ItemId = new global::System.Data.DataRelation("FK_AddonBond_ItemId", new global::System.Data.DataColumn[] {
                        this.tableAddon.AddonIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAddonBond.AddonIdColumn}, false);
            this.Relations.Add(this.relationFK_AddonBond_ItemId);
            this.relationFK_Assembly_ProdRateUnitName = new global::System.Data.DataRelation("FK_Assembly_ProdRateUnitName", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssembly.ProdRateUnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Assembly_ProdRateUnitName);
            this.relationFK_Assembly_Unit = new global::System.Data.DataRelation("FK_Assembly_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssembly.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Assembly_Unit);
            this.relationFK_AssemblyAttachment_Assembly = new global::System.Data.DataRelation("FK_AssemblyAttachment_Assembly", new global::System.Data.DataColumn[] {
                        this.tableAssembly.AssemblyIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssemblyAttachment.AssemblyIdColumn}, false);
            this.Relations.Add(this.relationFK_AssemblyAttachment_Assembly);
            this.relationFK_AssemblyDetail_Assembly = new global::System.Data.DataRelation("FK_AssemblyDetail_Assembly", new global::System.Data.DataColumn[] {
                        this.tableAssembly.AssemblyIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssemblyDetail.AssemblyIdColumn}, false);
            this.Relations.Add(this.relationFK_AssemblyDetail_Assembly);
            this.relationFK_AssemblyDetail_Item = new global::System.Data.DataRelation("FK_AssemblyDetail_Item", new global::System.Data.DataColumn[] {
                        this.tableItem.PhaseCodeColumn,
                        this.tableItem.ItemCodeColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssemblyDetail.PhaseCodeColumn,
                        this.tableAssemblyDetail.ItemCodeColumn}, false);
            this.Relations.Add(this.relationFK_AssemblyDetail_Item);
            this.relationFK_AssemblyDetail_PhaseCode = new global::System.Data.DataRelation("FK_AssemblyDetail_PhaseCode", new global::System.Data.DataColumn[] {
                        this.tablePhase.PhaseCodeColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssemblyDetail.PhaseCodeColumn}, false);
            this.Relations.Add(this.relationFK_AssemblyDetail_PhaseCode);
            this.relationFK_AssemblyDetail_Unit = new global::System.Data.DataRelation("FK_AssemblyDetail_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableAssemblyDetail.SelectAtTakeoffUnitOfMeasureColumn}, false);
            this.Relations.Add(this.relationFK_AssemblyDetail_Unit);
            this.relationFK_CityCostIndexDetail_CityCostIndex_CityCostIndexId = new global::System.Data.DataRelation("FK_CityCostIndexDetail_CityCostIndex_CityCostIndexId", new global::System.Data.DataColumn[] {
                        this.tableCityCostIndex.CityCostIndexIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCityCostIndexDetail.CityCostIndexIdColumn}, false);
            this.Relations.Add(this.relationFK_CityCostIndexDetail_CityCostIndex_CityCostIndexId);
            this.relationFK_CrewDetail_Crew = new global::System.Data.DataRelation("FK_CrewDetail_Crew", new global::System.Data.DataColumn[] {
                        this.tableCrew.CrewIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCrewDetail.CrewIdColumn}, false);
            this.Relations.Add(this.relationFK_CrewDetail_Crew);
            this.relationFK_CrewDetail_CrewResource = new global::System.Data.DataRelation("FK_CrewDetail_CrewResource", new global::System.Data.DataColumn[] {
                        this.tableCrewResource.CrewResourceIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableCrewDetail.CrewResourceIdColumn}, false);
            this.Relations.Add(this.relationFK_CrewDetail_CrewResource);
            this.relationFK_FormattedFieldListItem_AlternateStatusId = new global::System.Data.DataRelation("FK_FormattedFieldListItem_AlternateStatusId", new global::System.Data.DataColumn[] {
                        this.tableFormattedField.FormattedFieldIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableFormattedFieldListItem.FormattedFieldIdColumn}, false);
            this.Relations.Add(this.relationFK_FormattedFieldListItem_AlternateStatusId);
            this.relationFK_Formula_Unit = new global::System.Data.DataRelation("FK_Formula_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableFormula.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Formula_Unit);
            this.relationFK_Item_BomClass = new global::System.Data.DataRelation("FK_Item_BomClass", new global::System.Data.DataColumn[] {
                        this.tableMaterialClass.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.BomClassColumn}, false);
            this.Relations.Add(this.relationFK_Item_BomClass);
            this.relationFK_Item_Crew = new global::System.Data.DataRelation("FK_Item_Crew", new global::System.Data.DataColumn[] {
                        this.tableCrew.CrewIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.CrewIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_Crew);
            this.relationFK_Item_EqpOrderUnitName_Unit = new global::System.Data.DataRelation("FK_Item_EqpOrderUnitName_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EqpOrderUnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Item_EqpOrderUnitName_Unit);
            this.relationFK_Item_EqpSubcategoryId_Subcategory = new global::System.Data.DataRelation("FK_Item_EqpSubcategoryId_Subcategory", new global::System.Data.DataColumn[] {
                        this.tableSubcategory.SubcategoryIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.EqpSubcategoryIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_EqpSubcategoryId_Subcategory);
            this.relationFK_Item_Formula = new global::System.Data.DataRelation("FK_Item_Formula", new global::System.Data.DataColumn[] {
                        this.tableFormula.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.FormulaColumn}, false);
            this.Relations.Add(this.relationFK_Item_Formula);
            this.relationFK_Item_GroupPhase = new global::System.Data.DataRelation("FK_Item_GroupPhase", new global::System.Data.DataColumn[] {
                        this.tablePhase.PhaseCodeColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.GroupPhaseColumn}, false);
            this.Relations.Add(this.relationFK_Item_GroupPhase);
            this.relationFK_Item_LabOrderUnitName_Unit = new global::System.Data.DataRelation("FK_Item_LabOrderUnitName_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.LabOrderUnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Item_LabOrderUnitName_Unit);
            this.relationFK_Item_LabSubcategoryId_Subcategory = new global::System.Data.DataRelation("FK_Item_LabSubcategoryId_Subcategory", new global::System.Data.DataColumn[] {
                        this.tableSubcategory.SubcategoryIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.LabSubcategoryIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_LabSubcategoryId_Subcategory);
            this.relationFK_Item_MatOrderUnitName_Unit = new global::System.Data.DataRelation("FK_Item_MatOrderUnitName_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.MatOrderUnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Item_MatOrderUnitName_Unit);
            this.relationFK_Item_MatSubcategoryId_Subcategory = new global::System.Data.DataRelation("FK_Item_MatSubcategoryId_Subcategory", new global::System.Data.DataColumn[] {
                        this.tableSubcategory.SubcategoryIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.MatSubcategoryIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_MatSubcategoryId_Subcategory);
            this.relationFK_Item_OthOrderUnitName_Unit = new global::System.Data.DataRelation("FK_Item_OthOrderUnitName_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.OthOrderUnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Item_OthOrderUnitName_Unit);
            this.relationFK_Item_OthSubcategoryId_Subcategory = new global::System.Data.DataRelation("FK_Item_OthSubcategoryId_Subcategory", new global::System.Data.DataColumn[] {
                        this.tableSubcategory.SubcategoryIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.OthSubcategoryIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_OthSubcategoryId_Subcategory);
            this.relationFK_Item_PhaseCode = new global::System.Data.DataRelation("FK_Item_PhaseCode", new global::System.Data.DataColumn[] {
                        this.tablePhase.PhaseCodeColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.PhaseCodeColumn}, false);
            this.Relations.Add(this.relationFK_Item_PhaseCode);
            this.relationFK_Item_SubOrderUnitName_Unit = new global::System.Data.DataRelation("FK_Item_SubOrderUnitName_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.SubOrderUnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Item_SubOrderUnitName_Unit);
            this.relationFK_Item_SubSubcategoryId_Subcategory = new global::System.Data.DataRelation("FK_Item_SubSubcategoryId_Subcategory", new global::System.Data.DataColumn[] {
                        this.tableSubcategory.SubcategoryIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.SubSubcategoryIdColumn}, false);
            this.Relations.Add(this.relationFK_Item_SubSubcategoryId_Subcategory);
            this.relationFK_Item_Unit = new global::System.Data.DataRelation("FK_Item_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableItem.TakeoffUnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Item_Unit);
            this.relationFK_ItemAttachment_Item = new global::System.Data.DataRelation("FK_ItemAttachment_Item", new global::System.Data.DataColumn[] {
                        this.tableItem.ItemIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItemAttachment.ItemIdColumn}, false);
            this.Relations.Add(this.relationFK_ItemAttachment_Item);
            this.relationFK_ItemTableDetail_Item = new global::System.Data.DataRelation("FK_ItemTableDetail_Item", new global::System.Data.DataColumn[] {
                        this.tableItem.PhaseCodeColumn,
                        this.tableItem.ItemCodeColumn}, new global::System.Data.DataColumn[] {
                        this.tableItemTableDetail.PhaseCodeColumn,
                        this.tableItemTableDetail.ItemCodeColumn}, false);
            this.Relations.Add(this.relationFK_ItemTableDetail_Item);
            this.relationFK_ItemTableDetail_ItemTable = new global::System.Data.DataRelation("FK_ItemTableDetail_ItemTable", new global::System.Data.DataColumn[] {
                        this.tableItemTable.ItemTableIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableItemTableDetail.ItemTableIdColumn}, false);
            this.Relations.Add(this.relationFK_ItemTableDetail_ItemTable);
            this.relationFK_ModelAttachment_Model = new global::System.Data.DataRelation("FK_ModelAttachment_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelAttachment.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelAttachment_Model);
            this.relationFK_ModelField_Model = new global::System.Data.DataRelation("FK_ModelField_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelField.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelField_Model);
            this.relationFK_ModelField_ModelLine = new global::System.Data.DataRelation("FK_ModelField_ModelLine", new global::System.Data.DataColumn[] {
                        this.tableModelLine.ModelLineIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelField.ModelLineIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelField_ModelLine);
            this.relationFK_ModelFormula_Model = new global::System.Data.DataRelation("FK_ModelFormula_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelFormula.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelFormula_Model);
            this.relationFK_ModelLine_AssemblyName = new global::System.Data.DataRelation("FK_ModelLine_AssemblyName", new global::System.Data.DataColumn[] {
                        this.tableAssembly.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelLine.AssemblyNameColumn}, false);
            this.Relations.Add(this.relationFK_ModelLine_AssemblyName);
            this.relationFK_ModelLine_Model = new global::System.Data.DataRelation("FK_ModelLine_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelLine.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelLine_Model);
            this.relationFK_ModelLine_ModelLineImage = new global::System.Data.DataRelation("FK_ModelLine_ModelLineImage", new global::System.Data.DataColumn[] {
                        this.tableModelLineImage.ModelLineImageIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelLine.ModelLineImageIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelLine_ModelLineImage);
            this.relationFK_ModelLine_PhaseCode_ItemCode = new global::System.Data.DataRelation("FK_ModelLine_PhaseCode_ItemCode", new global::System.Data.DataColumn[] {
                        this.tableItem.PhaseCodeColumn,
                        this.tableItem.ItemCodeColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelLine.PhaseCodeColumn,
                        this.tableModelLine.ItemCodeColumn}, false);
            this.Relations.Add(this.relationFK_ModelLine_PhaseCode_ItemCode);
            this.relationFK_ModelListItem_Model = new global::System.Data.DataRelation("FK_ModelListItem_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelListItem.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelListItem_Model);
            this.relationFK_ModelListItem_ModelLine = new global::System.Data.DataRelation("FK_ModelListItem_ModelLine", new global::System.Data.DataColumn[] {
                        this.tableModelLine.ModelLineIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelListItem.ModelLineIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelListItem_ModelLine);
            this.relationFK_ModelVariable_Model = new global::System.Data.DataRelation("FK_ModelVariable_Model", new global::System.Data.DataColumn[] {
                        this.tableModel.ModelIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelVariable.ModelIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelVariable_Model);
            this.relationFK_ModelVariable_ModelLine = new global::System.Data.DataRelation("FK_ModelVariable_ModelLine", new global::System.Data.DataColumn[] {
                        this.tableModelLine.ModelLineIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableModelVariable.ModelLineIdColumn}, false);
            this.Relations.Add(this.relationFK_ModelVariable_ModelLine);
            this.relationFK_Phase_Unit = new global::System.Data.DataRelation("FK_Phase_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tablePhase.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Phase_Unit);
            this.relationFK_RateTableColumnHeading_RateTable = new global::System.Data.DataRelation("FK_RateTableColumnHeading_RateTable", new global::System.Data.DataColumn[] {
                        this.tableRateTable.RateTableIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableRateTableColumnHeading.RateTableIdColumn}, false);
            this.Relations.Add(this.relationFK_RateTableColumnHeading_RateTable);
            this.relationFK_RateTableDetail_RateTable = new global::System.Data.DataRelation("FK_RateTableDetail_RateTable", new global::System.Data.DataColumn[] {
                        this.tableRateTable.RateTableIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableRateTableDetail.RateTableIdColumn}, false);
            this.Relations.Add(this.relationFK_RateTableDetail_RateTable);
            this.relationFK_RateTableDetail_ResourceName = new global::System.Data.DataRelation("FK_RateTableDetail_ResourceName", new global::System.Data.DataColumn[] {
                        this.tableCrewResource.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableRateTableDetail.NameColumn}, false);
            this.Relations.Add(this.relationFK_RateTableDetail_ResourceName);
            this.relationFK_RateTableDetail_Unit = new global::System.Data.DataRelation("FK_RateTableDetail_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableRateTableDetail.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_RateTableDetail_Unit);
            this.relationFK_Subcategory_Unit = new global::System.Data.DataRelation("FK_Subcategory_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableSubcategory.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Subcategory_Unit);
            this.relationFK_TemplateDetail_RowAddonNumber = new global::System.Data.DataRelation("FK_TemplateDetail_RowAddonNumber", new global::System.Data.DataColumn[] {
                        this.tableAddon.AddonNumberColumn}, new global::System.Data.DataColumn[] {
                        this.tableTotalsPageTemplateDetail.RowAddonNumberColumn}, false);
            this.Relations.Add(this.relationFK_TemplateDetail_RowAddonNumber);
            this.relationFK_TemplateDetail_Template = new global::System.Data.DataRelation("FK_TemplateDetail_Template", new global::System.Data.DataColumn[] {
                        this.tableTotalsPageTemplate.TotalsPageTemplateIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableTotalsPageTemplateDetail.TemplateIdColumn}, false);
            this.Relations.Add(this.relationFK_TemplateDetail_Template);
            this.relationFK_Variable_Assembly = new global::System.Data.DataRelation("FK_Variable_Assembly", new global::System.Data.DataColumn[] {
                        this.tableAssembly.AssemblyIdColumn}, new global::System.Data.DataColumn[] {
                        this.tableVariable.AssemblyIdColumn}, false);
            this.Relations.Add(this.relationFK_Variable_Assembly);
            this.relationFK_Variable_Unit = new global::System.Data.DataRelation("FK_Variable_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableVariable.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_Variable_Unit);
            this.relationFK_WbsDefinition_Unit = new global::System.Data.DataRelation("FK_WbsDefinition_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableWbsDefinition.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_WbsDefinition_Unit);
            this.relationFK_WbsValue_Unit = new global::System.Data.DataRelation("FK_WbsValue_Unit", new global::System.Data.DataColumn[] {
                        this.tableUnit.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableWbsValue.UnitNameColumn}, false);
            this.Relations.Add(this.relationFK_WbsValue_Unit);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private bool ShouldSerialize_BuildInfo() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private bool ShouldSerializeXmlStorage() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private bool ShouldSerialize_Construct() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private bool ShouldSerialize_CrewCalc() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private bool ShouldSerialize_GeneralSettings() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private bool ShouldSerialize_UserFieldNames() {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        private bool ShouldSerializeAddon() {
            return false;
        }
    }
}

#pragma warning restore 1591
