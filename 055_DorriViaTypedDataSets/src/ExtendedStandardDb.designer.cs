namespace DorriVia.TypedDataSets {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    public class ExtendedStandardDb : StandardDb {
        public ExtendedStandardDb() { 

            this.Addon.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_Addon_AddonNumber", new global::System.Data.DataColumn[] {
                        this.Addon.AddonNumberColumn}, false));
            
            this.Assembly.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_Assembly_Name", new global::System.Data.DataColumn[] {
                        this.Assembly.NameColumn}, false));
            
            this.AssemblyAttachment.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_AssemblyAttachment_Assembly_Name", new global::System.Data.DataColumn[] {
                        this.AssemblyAttachment.AssemblyIdColumn,
						this.AssemblyAttachment.NameColumn}, false));

			this.CityCostIndex.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_CityCostIndex_Status_City", new global::System.Data.DataColumn[] {
						this.CityCostIndex.StatusColumn,
						this.CityCostIndex.CityColumn}, false));
			
            this.Crew.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_Crew_Name", new global::System.Data.DataColumn[] {
                        this.Crew.NameColumn}, false));

            this.CrewDetail.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_CrewDetail_Resource", new global::System.Data.DataColumn[] {
                        this.CrewDetail.CrewIdColumn,
						this.CrewDetail.CrewResourceIdColumn}, false));

            this.CrewResource.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_CrewResource_Name", new global::System.Data.DataColumn[] {
                        this.CrewResource.NameColumn}, false));
            
            this.Formula.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_Formula_Name", new global::System.Data.DataColumn[] {
                        this.Formula.NameColumn}, false));
            
            this.FormulaTable.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_FormulaTable_Name_RecordCode", new global::System.Data.DataColumn[] {
                        this.FormulaTable.NameColumn,
						this.FormulaTable.RecordCodeColumn}, false));
            
            this.Item.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_Item_PhaseCode_ItemCode_Include_LabPriceLink_MatPriceLink_EqpPriceLink", new global::System.Data.DataColumn[] {
                        this.Item.PhaseCodeColumn,
						this.Item.ItemCodeColumn}, false));
            
            this.ItemAttachment.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_ItemAttachment_Item_Name", new global::System.Data.DataColumn[] {
                        this.ItemAttachment.ItemIdColumn,
						this.ItemAttachment.NameColumn}, false));
            
            this.ItemTable.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_ItemTable_Name", new global::System.Data.DataColumn[] {
                        this.ItemTable.NameColumn}, false));
            
            this.MaterialClass.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_MaterialClass_Name", new global::System.Data.DataColumn[] {
                        this.MaterialClass.NameColumn}, false));
            
            this.Model.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_Model_Name", new global::System.Data.DataColumn[] {
                        this.Model.NameColumn}, false));
            
            this.ModelField.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_ModelField_ModelId_ModelLineId_FieldType", new global::System.Data.DataColumn[] {
                        this.ModelField.ModelIdColumn,
						this.ModelField.ModelLineIdColumn,
						this.ModelField.FieldTypeColumn}, false));
            
            this.ModelVariable.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_ModelVariable_ModelId_ModelLineId_Name_IsQuantity", new global::System.Data.DataColumn[] {
                        this.ModelVariable.ModelIdColumn,
						this.ModelVariable.ModelLineIdColumn,
						this.ModelVariable.NameColumn,
						this.ModelVariable.IsQuantityColumn}, false));
            
            this.Phase.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_Phase_PhaseCode", new global::System.Data.DataColumn[] {
                        this.Phase.PhaseCodeColumn}, false));
            
            this.RateTable.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_RateTable_Name_Category", new global::System.Data.DataColumn[] {
                        this.RateTable.NameColumn,
						this.RateTable.CategoryColumn}, false));
            
            this.RateTableColumnHeading.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_RateTableColumnHeading_RateTableId_DisplayPosition", new global::System.Data.DataColumn[] {
                        this.RateTableColumnHeading.RateTableIdColumn,
						this.RateTableColumnHeading.DisplayPositionColumn,
						this.RateTableColumnHeading.DefaultHeadingCategoryColumn}, false));
            
            this.RateTableDetail.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_RateTableDetail_RateTableId_Name_BenefitNumber", new global::System.Data.DataColumn[] {
                        this.RateTableDetail.RateTableIdColumn,
						this.RateTableDetail.NameColumn,
						this.RateTableDetail.BenefitNumberColumn}, false));
            
            this.Subcategory.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_Subcategory_Description", new global::System.Data.DataColumn[] {
                        this.Subcategory.DescriptionColumn}, false));
            
            this.TotalsPageTemplate.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_TotalsPageTemplate_Name", new global::System.Data.DataColumn[] {
                        this.TotalsPageTemplate.NameColumn}, false));
            
            this.TotalsPageTemplateDetail.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_TotalsPageTemplateDetail_Seq", new global::System.Data.DataColumn[] {
                        this.TotalsPageTemplateDetail.TemplateIdColumn,
						this.TotalsPageTemplateDetail.TemplateRowColumn}, false));
            
            this.Unit.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_Unit_Name", new global::System.Data.DataColumn[] {
                        this.Unit.NameColumn}, false));
            
            this.Variable.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_Variable_Name_AssemblyId", new global::System.Data.DataColumn[] {
                        this.Variable.NameColumn,
						this.Variable.AssemblyIdColumn}, false));
            
            this.WbsDefinition.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_WbsDefinition_WbsIndex", new global::System.Data.DataColumn[] {
                        this.WbsDefinition.WbsIndexColumn}, false));
            
            this.WbsValue.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_WbsValue_Sequence_Value", new global::System.Data.DataColumn[] {
                        this.WbsValue.SequenceColumn,
						this.WbsValue.ValueColumn}, false));
            
            this.XmlStorage.Constraints.Add(new global::System.Data.UniqueConstraint("UIX_XmlStorage_Name", new global::System.Data.DataColumn[] {
                        this.XmlStorage.NameColumn}, false));
        }

        protected ExtendedStandardDb(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
            base(info, context) {
        }
    }
}
