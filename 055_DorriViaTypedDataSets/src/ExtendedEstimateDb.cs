/*
 * Extends the estimate data set by adding a unique constraint to each of its tables once the base
 * constructor has built them. Most constraints lead with the EstimateId column, so a name or key
 * must be unique only within one estimate, and several estimates can sit in the same data set. A
 * few tables, such as layouts, report layouts and unit conversion systems, are constrained without
 * EstimateId and so are unique across the whole data set. While the data set enforces constraints,
 * adding or editing a row that repeats a constrained combination raises a ConstraintException.
 */
using System;
using System.Runtime.Serialization;
using System.Data;

namespace DorriVia.TypedDataSets
{
    [Serializable]
    public class ExtendedEstimateDb : EstimateDb
    {
        /// <summary>
        /// Constraints are added after base() so the typed tables and their columns already exist.
        /// Adding a constraint fails if that table already holds rows that break it or already has
        /// a constraint with the same name.
        /// </summary>
        public ExtendedEstimateDb() : base()
        {
            // The parent and child addon numbers are unique only together with EstimateId, so a
            // given parent–child link appears once per estimate.
            AddonBasis.Constraints.Add(new UniqueConstraint("UIX_AddonBasis_ParentAddonNumber_ChildAddonNumber", AddonBasis.EstimateIdColumn, AddonBasis.ParentAddonNumberColumn, AddonBasis.ChildAddonNumberColumn));
            // Including EstimateId scopes the name: two estimates may each have an alternate with
            // the same name, but one estimate cannot have two.
            Alternate.Constraints.Add(new UniqueConstraint("UIX_Alternate_Name", Alternate.EstimateIdColumn, Alternate.NameColumn));
            AlternateStatus.Constraints.Add(new UniqueConstraint("UIX_AlternateStatus_Name", AlternateStatus.EstimateIdColumn, AlternateStatus.NameColumn));
            AssemblyAttachment.Constraints.Add(new UniqueConstraint("UIX_AssemblyAttachment_Assembly_Name", AssemblyAttachment.EstimateIdColumn, AssemblyAttachment.AssemblyIdColumn, AssemblyAttachment.NameColumn));
            BidGroup.Constraints.Add(new UniqueConstraint("UIX_BidGroup_Name", BidGroup.EstimateIdColumn, BidGroup.NameColumn));
            BidGroupSelection.Constraints.Add(new UniqueConstraint("UIX_BidGroupSelection_BidGroupId", BidGroupSelection.EstimateIdColumn, BidGroupSelection.BidGroupIdColumn));
            CityCostIndex.Constraints.Add(new UniqueConstraint("UIX_CityCostIndex_City", CityCostIndex.EstimateIdColumn, CityCostIndex.CityColumn));
            Crew.Constraints.Add(new UniqueConstraint("UIX_Crew_Name", Crew.EstimateIdColumn, Crew.NameColumn));
            CrewDetail.Constraints.Add(new UniqueConstraint("UIX_CrewDetail_Resource", CrewDetail.EstimateIdColumn, CrewDetail.CrewIdColumn, CrewDetail.CrewResourceIdColumn));
            CrewResource.Constraints.Add(new UniqueConstraint("UIX_CrewResource_Name", CrewResource.EstimateIdColumn, CrewResource.NameColumn));
            DataSource.Constraints.Add(new UniqueConstraint("UIX_DataSource_GlobalDataSourceId", DataSource.EstimateIdColumn, DataSource.GlobalDataSourceIdColumn));
            // Without EstimateId, each user gets one default layout per spreadsheet sequence
            // display name across the whole data set.
            DefaultSpreadsheetLayout.Constraints.Add(new UniqueConstraint("UIX_DefaultSpreadsheetLayout_UserName_SpreadsheetSequenceDisplayName", DefaultSpreadsheetLayout.UserNameColumn, DefaultSpreadsheetLayout.SpreadsheetSequenceDisplayNameColumn));
            // An estimate name must be unique within a branch, so the same name can still be used
            // under two different BranchId values.
            Estimate.Constraints.Add(new UniqueConstraint("UIX_Estimate_Name_BranchId", Estimate.NameColumn, Estimate.BranchIdColumn));
            ItemAttachment.Constraints.Add(new UniqueConstraint("UIX_ItemAttachment_Item_Name", ItemAttachment.EstimateIdColumn, ItemAttachment.ItemIdColumn, ItemAttachment.NameColumn));
            ItemCellFormat.Constraints.Add(new UniqueConstraint("UIX_ItemCellFormat_ItemId_ColumnId", ItemCellFormat.EstimateIdColumn, ItemCellFormat.ItemIdColumn, ItemCellFormat.ColumnIdColumn));
            Location.Constraints.Add(new UniqueConstraint("UIX_Location_Name", Location.EstimateIdColumn, Location.NameColumn));
            MaterialClass.Constraints.Add(new UniqueConstraint("UIX_MaterialClass_Name", MaterialClass.EstimateIdColumn, MaterialClass.NameColumn));
            ModelField.Constraints.Add(new UniqueConstraint("UIX_ModelField_ModelId_ModelLineId_FieldType", ModelField.EstimateIdColumn, ModelField.ModelIdColumn, ModelField.ModelLineIdColumn, ModelField.FieldTypeColumn));
            ModelFieldValue.Constraints.Add(new UniqueConstraint("UIX_ModelFieldValue_ModelId_ModelLineId_ModelTakeoffPassId_FieldType", ModelFieldValue.EstimateIdColumn, ModelFieldValue.ModelIdColumn, ModelFieldValue.ModelLineIdColumn, ModelFieldValue.ModelTakeoffPassIdColumn, ModelFieldValue.FieldTypeColumn));
            // IsQuantity is part of the key, so one model line can hold a variable with a given
            // name once with IsQuantity true and once with it false.
            ModelVariable.Constraints.Add(new UniqueConstraint("UIX_ModelVariable_ModelId_ModelLineId_Name_IsQuantity", ModelVariable.EstimateIdColumn, ModelVariable.ModelIdColumn, ModelVariable.ModelLineIdColumn, ModelVariable.NameColumn, ModelVariable.IsQuantityColumn));
            MultiCurrencyConversion.Constraints.Add(new UniqueConstraint("UIX_MultiCurrencyConversion_ForeignCurrency", MultiCurrencyConversion.EstimateIdColumn, MultiCurrencyConversion.ForeignCurrencyColumn));
            NamedNote.Constraints.Add(new UniqueConstraint("UIX_NamedNote_Name", NamedNote.EstimateIdColumn, NamedNote.NameColumn));
            Phase.Constraints.Add(new UniqueConstraint("UIX_Phase_PhaseCode", Phase.EstimateIdColumn, Phase.PhaseCodeColumn));
            RateTable.Constraints.Add(new UniqueConstraint("UIX_RateTable_Name_Category", RateTable.EstimateIdColumn, RateTable.NameColumn, RateTable.CategoryColumn));
            // The constraint covers four columns, including DefaultHeadingCategory, so two
            // headings may share a display position in one rate table if their default heading
            // categories differ.
            RateTableColumnHeading.Constraints.Add(new UniqueConstraint("UIX_RateTableColumnHeading_RateTableId_DisplayPosition", RateTableColumnHeading.EstimateIdColumn, RateTableColumnHeading.RateTableIdColumn, RateTableColumnHeading.DisplayPositionColumn, RateTableColumnHeading.DefaultHeadingCategoryColumn));
            RateTableDetail.Constraints.Add(new UniqueConstraint("UIX_RateTableDetail_RateTableId_Name_BenefitNumber", RateTableDetail.EstimateIdColumn, RateTableDetail.RateTableIdColumn, RateTableDetail.NameColumn, RateTableDetail.BenefitNumberColumn));
            // Report layout names are unique across the whole data set, not per estimate.
            ReportLayout.Constraints.Add(new UniqueConstraint("UIX_ReportLayout_Name", ReportLayout.NameColumn));
            SpreadsheetItemOrder.Constraints.Add(new UniqueConstraint("UIX_SpreadsheetItemOrder_SpreadsheetSequenceId_UserName_ColumnId", SpreadsheetItemOrder.EstimateIdColumn, SpreadsheetItemOrder.SpreadsheetSequenceIdColumn, SpreadsheetItemOrder.UserNameColumn, SpreadsheetItemOrder.ColumnIdColumn));
            SpreadsheetLayout.Constraints.Add(new UniqueConstraint("UIX_SpreadsheetLayout_UserName_Name", SpreadsheetLayout.UserNameColumn, SpreadsheetLayout.NameColumn));
            Subcategory.Constraints.Add(new UniqueConstraint("UIX_Subcategory_Description", Subcategory.EstimateIdColumn, Subcategory.DescriptionColumn));
            Unit.Constraints.Add(new UniqueConstraint("UIX_Unit_Name", Unit.EstimateIdColumn, Unit.NameColumn));
            // A native unit name may appear once per conversion system, and because EstimateId is
            // not part of the key, this holds across all estimates.
            UnitConversion.Constraints.Add(new UniqueConstraint("UIX_UnitConversion_UnitConversionSystemId_NativeUnitName", UnitConversion.UnitConversionSystemIdColumn, UnitConversion.NativeUnitNameColumn));
            UnitConversionSystem.Constraints.Add(new UniqueConstraint("UIX_UnitConversionSystem_Name", UnitConversionSystem.NameColumn));
            WbsDefinition.Constraints.Add(new UniqueConstraint("UIX_WbsDefinition_WbsIndex", WbsDefinition.EstimateIdColumn, WbsDefinition.WbsIndexColumn));
            WbsValue.Constraints.Add(new UniqueConstraint("UIX_WbsValue_Sequence_Value", WbsValue.EstimateIdColumn, WbsValue.SequenceColumn, WbsValue.ValueColumn));
            XmlStorage.Constraints.Add(new UniqueConstraint("UIX_XmlStorage_Name", XmlStorage.EstimateIdColumn, XmlStorage.NameColumn));
        }

        /// <summary>
        /// The deserialization constructor adds no constraints itself, so after deserialization the
        /// unique constraints present are only those the base constructor restores.
        /// </summary>
        protected ExtendedEstimateDb(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
