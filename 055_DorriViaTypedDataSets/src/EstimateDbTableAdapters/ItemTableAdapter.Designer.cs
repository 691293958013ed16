#pragma warning disable 1591

#region Disabled Warnings
#pragma warning disable 0109
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0612
#pragma warning disable 0618
#pragma warning disable 0649
#pragma warning disable 1573
#pragma warning disable 1591
#pragma warning disable 1998
#pragma warning disable 8019
#pragma warning disable 8600
#pragma warning disable 8601
#pragma warning disable 8602
#pragma warning disable 8603
#pragma warning disable 8604
#pragma warning disable 8618
#endregion

namespace DorriVia.TypedDataSets.EstimateDbTableAdapters {
    /// <summary>
    /// Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public partial class ItemTableAdapter : global::System.ComponentModel.Component {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Delete, true)]
        public virtual int Delete(int Original_ItemId, string Original_PhaseCode, string Original_ItemCode, string Original_Description, string Original_TakeoffUnitName, string Original_Formula, int Original_WastePercent, string Original_CategoryCodes, string Original_BomClass, int Original_BomPosition, string Original_BomDescription, string Original_PriceUpdateCode, string Original_Wbs01, string Original_Wbs02, string Original_Wbs03, string Original_Wbs04, string Original_Wbs05, string Original_Wbs06, string Original_Wbs07, string Original_Wbs08, string Original_Wbs09, string Original_Wbs10, string Original_Wbs11, string Original_Wbs12, string Original_Wbs13, string Original_Wbs14, string Original_Wbs15, string Original_Wbs16, string Original_Wbs17, string Original_Wbs18, string Original_Wbs19, string Original_Wbs20, string Original_Wbs21, string Original_Wbs22, string Original_Wbs23, string Original_Wbs24, string Original_Wbs25, string Original_Wbs26, string Original_Wbs27, string Original_Wbs28, string Original_Wbs29, string Original_Wbs30, string Original_Wbs31, string Original_Wbs32, string Original_Wbs33, string Original_Wbs34, string Original_Wbs35, string Original_Wbs36, string Original_Wbs37, string Original_Wbs38, string Original_Wbs39, string Original_Wbs40, string Original_GroupPhase, string Original_CombinedJcCostCode, int Original_LabPriceLink, int Original_MatPriceLink, int Original_EqpPriceLink, bool Original_LabUseWaste, string Original_LabOrderUnitName, double Original_LabConversionFactor, string Original_LabMultDiv, string Original_LabRoundDirection, double Original_LabRoundUnit, double Original_LabPrice, double Original_LabAmount, int Original_LabIncluded, bool Original_LabLump, global::System.Nullable<int> Original_LabSubcategoryId, bool Original_LabIsTaxable, string Original_LabJcCostCode, string Original_LabJcCategory, string Original_LabUnitsToJc, string Original_LabAdjustmentType, double Original_LabOriginalPrice, double Original_LabOriginalAmount, double Original_LabOriginalConversion, double Original_LabUnroundedPrice, double Original_LabFactor, bool Original_MatUseWaste, string Original_MatOrderUnitName, double Original_MatConversionFactor, string Original_MatMultDiv, string Original_MatRoundDirection, double Original_MatRoundUnit, double Original_MatPrice, double Original_MatAmount, int Original_MatIncluded, bool Original_MatLump, global::System.Nullable<int> Original_MatSubcategoryId, bool Original_MatIsTaxable, string Original_MatJcCostCode, string Original_MatJcCategory, string Original_MatUnitsToJc, string Original_MatAdjustmentType, double Original_MatOriginalPrice, double Original_MatOriginalAmount, double Original_MatOriginalConversion, double Original_MatUnroundedPrice, double Original_MatFactor, bool Original_SubUseWaste, string Original_SubOrderUnitName, double Original_SubConversionFactor, string Original_SubMultDiv, string Original_SubRoundDirection, double Original_SubRoundUnit, double Original_SubPrice, double Original_SubAmount, int Original_SubIncluded, bool Original_SubLump, global::System.Nullable<int> Original_SubSubcategoryId, bool Original_SubIsTaxable, string Original_SubJcCostCode, string Original_SubJcCategory, string Original_SubUnitsToJc, string Original_SubAdjustmentType, double Original_SubOriginalPrice, double Original_SubOriginalAmount, double Original_SubOriginalConversion, double Original_SubUnroundedPrice, double Original_SubFactor, bool Original_EqpUseWaste, string Original_EqpOrderUnitName, double Original_EqpConversionFactor, string Original_EqpMultDiv, string Original_EqpRoundDirection, double Original_EqpRoundUnit, double Original_EqpPrice, double Original_EqpAmount, int Original_EqpIncluded, bool Original_EqpLump, global::System.Nullable<int> Original_EqpSubcategoryId, bool Original_EqpIsTaxable, string Original_EqpJcCostCode, string Original_EqpJcCategory, string Original_EqpUnitsToJc, string Original_EqpAdjustmentType, double Original_EqpOriginalPrice, double Original_EqpOriginalAmount, double Original_EqpOriginalConversion, double Original_EqpUnroundedPrice, double Original_EqpFactor, bool Original_OthUseWaste, string Original_OthOrderUnitName, double Original_OthConversionFactor, string Original_OthMultDiv, string Original_OthRoundDirection, double Original_OthRoundUnit, double Original_OthPrice, double Original_OthAmount, int Original_OthIncluded, bool Original_OthLump, global::System.Nullable<int> Original_OthSubcategoryId, bool Original_OthIsTaxable, string Original_OthJcCostCode, string Original_OthJcCategory, string Original_OthUnitsToJc, string Original_OthAdjustmentType, double Original_OthOriginalPrice, double Original_OthOriginalAmount, double Original_OthOriginalConversion, double Original_OthUnroundedPrice, double Original_OthFactor, double Original_LabProductivityFactor, double Original_EqpProductivityFactor, global::System.Nullable<int> Original_CrewId, bool Original_IsOneTimeCrew, global::System.Nullable<int> Original_LabRateTableId, global::System.Nullable<int> Original_EqpRateTableId, double Original_LabCrewTotalPrice, double Original_LabCrewBasePrice, double Original_EqpCrewTotalPrice, double Original_EqpCrewBasePrice, global::System.Nullable<int> Original_TakeoffAuditId, string Original_AssemblyName, int Original_AssemblyOrdinality, global::System.Nullable<int> Original_BidGroupId, global::System.Nullable<int> Original_ModelId, string Original_ModelName, int Original_CombinedAssemblyId, bool Original_UpdateDatabase, string Original_LabCurrencyAbbrev, double Original_LabForeignCurrencyPrice, double Original_LabForeignCurrencyAmount, bool Original_LabForeignCurrencyControlPrice, double Original_LabManHours, double Original_LabCount, string Original_MatCurrencyAbbrev, double Original_MatForeignCurrencyPrice, double Original_MatForeignCurrencyAmount, bool Original_MatForeignCurrencyControlPrice, string Original_SubCurrencyAbbrev, double Original_SubForeignCurrencyPrice, double Original_SubForeignCurrencyAmount, bool Original_SubForeignCurrencyControlPrice, string Original_EqpCurrencyAbbrev, double Original_EqpForeignCurrencyPrice, double Original_EqpForeignCurrencyAmount, bool Original_EqpForeignCurrencyControlPrice, double Original_EqpManHours, double Original_EqpCount, string Original_OthCurrencyAbbrev, double Original_OthForeignCurrencyPrice, double Original_OthForeignCurrencyAmount, bool Original_OthForeignCurrencyControlPrice, double Original_TakeoffQuantity, string Original_QuantityAdjustmentType, double Original_OriginalQuantity, int Original_QuantityIncluded, string Original_Location, System.DateTime Original_AuditDate, global::System.Nullable<int> Original_AssemblyId, global::System.Nullable<int> Original_AssemblyDetailId, string Original_LabConversionFactorAdjustmentType, double Original_LabOriginalConversionFactor, string Original_TotalAdjustmentType, double Original_TotalOriginalPrice, double Original_TotalOriginalAmt, global::System.Nullable<global::System.Guid> Original_SubcontractorCompanyId, string Original_SubcontractorCompanySortAs, global::System.Nullable<global::System.Guid> Original_VendorCompanyId, string Original_VendorCompanySortAs, global::System.Nullable<int> Original_ParentDataSourceId, int Original_SequenceNumber, int Original_EstimateId, System.Guid Original_GlobalRowIdentifier, global::System.Nullable<int> Original_AlternateId, double Original_LabCurrencyConversionFactor, double Original_MatCurrencyConversionFactor, double Original_SubCurrencyConversionFactor, double Original_EqpCurrencyConversionFactor, double Original_OthCurrencyConversionFactor, string Original_EqpConversionFactorAdjustmentType, double Original_LabOriginalFactor, double Original_MatOriginalFactor, double Original_SubOriginalFactor, double Original_EqpOriginalFactor, double Original_OthOriginalFactor, double Original_EqpOriginalConversionFactor, double Original_LabOriginalProductivityFactor, double Original_EqpOriginalProductivityFactor) {
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[0].Value = ((int)(Original_ItemId));
            if ((Original_PhaseCode == null)) {
                throw new global::System.ArgumentNullException("Original_PhaseCode");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[1].Value = ((string)(Original_PhaseCode));
            }
            if ((Original_ItemCode == null)) {
                throw new global::System.ArgumentNullException("Original_ItemCode");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[2].Value = ((string)(Original_ItemCode));
            }
            if ((Original_Description == null)) {
                throw new global::System.ArgumentNullException("Original_Description");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[3].Value = ((string)(Original_Description));
            }
            if ((Original_TakeoffUnitName == null)) {
                throw new global::System.ArgumentNullException("Original_TakeoffUnitName");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[4].Value = ((string)(Original_TakeoffUnitName));
            }
            if ((Original_Formula == null)) {
                throw new global::System.ArgumentNullException("Original_Formula");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[5].Value = ((string)(Original_Formula));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[6].Value = ((int)(Original_WastePercent));
            if ((Original_CategoryCodes == null)) {
                throw new global::System.ArgumentNullException("Original_CategoryCodes");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[7].Value = ((string)(Original_CategoryCodes));
            }
            if ((Original_BomClass == null)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[8].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[9].Value = global::System.DBNull.Value;
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[8].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[9].Value = ((string)(Original_BomClass));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[10].Value = ((int)(Original_BomPosition));
            if ((Original_BomDescription == null)) {
                throw new global::System.ArgumentNullException("Original_BomDescription");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[11].Value = ((string)(Original_BomDescription));
            }
            if ((Original_PriceUpdateCode == null)) {
                throw new global::System.ArgumentNullException("Original_PriceUpdateCode");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[12].Value = ((string)(Original_PriceUpdateCode));
            }
            if ((Original_Wbs01 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs01");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[13].Value = ((string)(Original_Wbs01));
            }
            if ((Original_Wbs02 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs02");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[14].Value = ((string)(Original_Wbs02));
            }
            if ((Original_Wbs03 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs03");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[15].Value = ((string)(Original_Wbs03));
            }
            if ((Original_Wbs04 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs04");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[16].Value = ((string)(Original_Wbs04));
            }
            if ((Original_Wbs05 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs05");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[17].Value = ((string)(Original_Wbs05));
            }
            if ((Original_Wbs06 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs06");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[18].Value = ((string)(Original_Wbs06));
            }
            if ((Original_Wbs07 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs07");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[19].Value = ((string)(Original_Wbs07));
            }
            if ((Original_Wbs08 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs08");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[20].Value = ((string)(Original_Wbs08));
            }
            if ((Original_Wbs09 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs09");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[21].Value = ((string)(Original_Wbs09));
            }
            if ((Original_Wbs10 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs10");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[22].Value = ((string)(Original_Wbs10));
            }
            if ((Original_Wbs11 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs11");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[23].Value = ((string)(Original_Wbs11));
            }
            if ((Original_Wbs12 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs12");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[24].Value = ((string)(Original_Wbs12));
            }
            if ((Original_Wbs13 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs13");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[25].Value = ((string)(Original_Wbs13));
            }
            if ((Original_Wbs14 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs14");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[26].Value = ((string)(Original_Wbs14));
            }
            if ((Original_Wbs15 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs15");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[27].Value = ((string)(Original_Wbs15));
            }
            if ((Original_Wbs16 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs16");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[28].Value = ((string)(Original_Wbs16));
            }
            if ((Original_Wbs17 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs17");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[29].Value = ((string)(Original_Wbs17));
            }
            if ((Original_Wbs18 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs18");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[30].Value = ((string)(Original_Wbs18));
            }
            if ((Original_Wbs19 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs19");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[31].Value = ((string)(Original_Wbs19));
            }
            if ((Original_Wbs20 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs20");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[32].Value = ((string)(Original_Wbs20));
            }
            if ((Original_Wbs21 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs21");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[33].Value = ((string)(Original_Wbs21));
            }
            if ((Original_Wbs22 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs22");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[34].Value = ((string)(Original_Wbs22));
            }
            if ((Original_Wbs23 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs23");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[35].Value = ((string)(Original_Wbs23));
            }
            if ((Original_Wbs24 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs24");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[36].Value = ((string)(Original_Wbs24));
            }
            if ((Original_Wbs25 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs25");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[37].Value = ((string)(Original_Wbs25));
            }
            if ((Original_Wbs26 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs26");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[38].Value = ((string)(Original_Wbs26));
            }
            if ((Original_Wbs27 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs27");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[39].Value = ((string)(Original_Wbs27));
            }
            if ((Original_Wbs28 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs28");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[40].Value = ((string)(Original_Wbs28));
            }
            if ((Original_Wbs29 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs29");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[41].Value = ((string)(Original_Wbs29));
            }
            if ((Original_Wbs30 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs30");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[42].Value = ((string)(Original_Wbs30));
            }
            if ((Original_Wbs31 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs31");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[43].Value = ((string)(Original_Wbs31));
            }
            if ((Original_Wbs32 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs32");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[44].Value = ((string)(Original_Wbs32));
            }
            if ((Original_Wbs33 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs33");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[45].Value = ((string)(Original_Wbs33));
            }
            if ((Original_Wbs34 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs34");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[46].Value = ((string)(Original_Wbs34));
            }
            if ((Original_Wbs35 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs35");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[47].Value = ((string)(Original_Wbs35));
            }
            if ((Original_Wbs36 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs36");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[48].Value = ((string)(Original_Wbs36));
            }
            if ((Original_Wbs37 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs37");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[49].Value = ((string)(Original_Wbs37));
            }
            if ((Original_Wbs38 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs38");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[50].Value = ((string)(Original_Wbs38));
            }
            if ((Original_Wbs39 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs39");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[51].Value = ((string)(Original_Wbs39));
            }
            if ((Original_Wbs40 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs40");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[52].Value = ((string)(Original_Wbs40));
            }
            if ((Original_GroupPhase == null)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[53].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[54].Value = global::System.DBNull.Value;
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[53].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[54].Value = ((string)(Original_GroupPhase));
            }
            if ((Original_CombinedJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_CombinedJcCostCode");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[55].Value = ((string)(Original_CombinedJcCostCode));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[56].Value = ((int)(Original_LabPriceLink));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[57].Value = ((int)(Original_MatPriceLink));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[58].Value = ((int)(Original_EqpPriceLink));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[59].Value = ((bool)(Original_LabUseWaste));
            if ((Original_LabOrderUnitName == null)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[60].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[61].Value = global::System.DBNull.Value;
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[60].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[61].Value = ((string)(Original_LabOrderUnitName));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[62].Value = ((object)(Original_LabConversionFactor));
            if ((Original_LabMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_LabMultDiv");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[63].Value = ((string)(Original_LabMultDiv));
            }
            if ((Original_LabRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_LabRoundDirection");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[64].Value = ((string)(Original_LabRoundDirection));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[65].Value = ((object)(Original_LabRoundUnit));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[66].Value = ((object)(Original_LabPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[67].Value = ((object)(Original_LabAmount));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[68].Value = ((int)(Original_LabIncluded));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[69].Value = ((bool)(Original_LabLump));
            if ((Original_LabSubcategoryId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[70].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[71].Value = ((int)(Original_LabSubcategoryId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[70].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[71].Value = global::System.DBNull.Value;
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[72].Value = ((bool)(Original_LabIsTaxable));
            if ((Original_LabJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_LabJcCostCode");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[73].Value = ((string)(Original_LabJcCostCode));
            }
            if ((Original_LabJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_LabJcCategory");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[74].Value = ((string)(Original_LabJcCategory));
            }
            if ((Original_LabUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_LabUnitsToJc");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[75].Value = ((string)(Original_LabUnitsToJc));
            }
            if ((Original_LabAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_LabAdjustmentType");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[76].Value = ((string)(Original_LabAdjustmentType));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[77].Value = ((object)(Original_LabOriginalPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[78].Value = ((object)(Original_LabOriginalAmount));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[79].Value = ((object)(Original_LabOriginalConversion));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[80].Value = ((object)(Original_LabUnroundedPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[81].Value = ((object)(Original_LabFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[82].Value = ((bool)(Original_MatUseWaste));
            if ((Original_MatOrderUnitName == null)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[83].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[84].Value = global::System.DBNull.Value;
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[83].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[84].Value = ((string)(Original_MatOrderUnitName));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[85].Value = ((object)(Original_MatConversionFactor));
            if ((Original_MatMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_MatMultDiv");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[86].Value = ((string)(Original_MatMultDiv));
            }
            if ((Original_MatRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_MatRoundDirection");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[87].Value = ((string)(Original_MatRoundDirection));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[88].Value = ((object)(Original_MatRoundUnit));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[89].Value = ((object)(Original_MatPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[90].Value = ((object)(Original_MatAmount));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[91].Value = ((int)(Original_MatIncluded));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[92].Value = ((bool)(Original_MatLump));
            if ((Original_MatSubcategoryId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[93].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[94].Value = ((int)(Original_MatSubcategoryId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[93].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[94].Value = global::System.DBNull.Value;
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[95].Value = ((bool)(Original_MatIsTaxable));
            if ((Original_MatJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_MatJcCostCode");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[96].Value = ((string)(Original_MatJcCostCode));
            }
            if ((Original_MatJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_MatJcCategory");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[97].Value = ((string)(Original_MatJcCategory));
            }
            if ((Original_MatUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_MatUnitsToJc");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[98].Value = ((string)(Original_MatUnitsToJc));
            }
            if ((Original_MatAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_MatAdjustmentType");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[99].Value = ((string)(Original_MatAdjustmentType));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[100].Value = ((object)(Original_MatOriginalPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[101].Value = ((object)(Original_MatOriginalAmount));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[102].Value = ((object)(Original_MatOriginalConversion));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[103].Value = ((object)(Original_MatUnroundedPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[104].Value = ((object)(Original_MatFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[105].Value = ((bool)(Original_SubUseWaste));
            if ((Original_SubOrderUnitName == null)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[106].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[107].Value = global::System.DBNull.Value;
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[106].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[107].Value = ((string)(Original_SubOrderUnitName));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[108].Value = ((object)(Original_SubConversionFactor));
            if ((Original_SubMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_SubMultDiv");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[109].Value = ((string)(Original_SubMultDiv));
            }
            if ((Original_SubRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_SubRoundDirection");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[110].Value = ((string)(Original_SubRoundDirection));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[111].Value = ((object)(Original_SubRoundUnit));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[112].Value = ((object)(Original_SubPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[113].Value = ((object)(Original_SubAmount));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[114].Value = ((int)(Original_SubIncluded));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[115].Value = ((bool)(Original_SubLump));
            if ((Original_SubSubcategoryId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[116].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[117].Value = ((int)(Original_SubSubcategoryId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[116].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[117].Value = global::System.DBNull.Value;
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[118].Value = ((bool)(Original_SubIsTaxable));
            if ((Original_SubJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_SubJcCostCode");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[119].Value = ((string)(Original_SubJcCostCode));
            }
            if ((Original_SubJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_SubJcCategory");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[120].Value = ((string)(Original_SubJcCategory));
            }
            if ((Original_SubUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_SubUnitsToJc");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[121].Value = ((string)(Original_SubUnitsToJc));
            }
            if ((Original_SubAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_SubAdjustmentType");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[122].Value = ((string)(Original_SubAdjustmentType));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[123].Value = ((object)(Original_SubOriginalPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[124].Value = ((object)(Original_SubOriginalAmount));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[125].Value = ((object)(Original_SubOriginalConversion));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[126].Value = ((object)(Original_SubUnroundedPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[127].Value = ((object)(Original_SubFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[128].Value = ((bool)(Original_EqpUseWaste));
            if ((Original_EqpOrderUnitName == null)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[129].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[130].Value = global::System.DBNull.Value;
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[129].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[130].Value = ((string)(Original_EqpOrderUnitName));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[131].Value = ((object)(Original_EqpConversionFactor));
            if ((Original_EqpMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_EqpMultDiv");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[132].Value = ((string)(Original_EqpMultDiv));
            }
            if ((Original_EqpRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_EqpRoundDirection");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[133].Value = ((string)(Original_EqpRoundDirection));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[134].Value = ((object)(Original_EqpRoundUnit));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[135].Value = ((object)(Original_EqpPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[136].Value = ((object)(Original_EqpAmount));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[137].Value = ((int)(Original_EqpIncluded));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[138].Value = ((bool)(Original_EqpLump));
            if ((Original_EqpSubcategoryId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[139].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[140].Value = ((int)(Original_EqpSubcategoryId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[139].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[140].Value = global::System.DBNull.Value;
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[141].Value = ((bool)(Original_EqpIsTaxable));
            if ((Original_EqpJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_EqpJcCostCode");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[142].Value = ((string)(Original_EqpJcCostCode));
            }
            if ((Original_EqpJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_EqpJcCategory");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[143].Value = ((string)(Original_EqpJcCategory));
            }
            if ((Original_EqpUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_EqpUnitsToJc");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[144].Value = ((string)(Original_EqpUnitsToJc));
            }
            if ((Original_EqpAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_EqpAdjustmentType");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[145].Value = ((string)(Original_EqpAdjustmentType));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[146].Value = ((object)(Original_EqpOriginalPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[147].Value = ((object)(Original_EqpOriginalAmount));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[148].Value = ((object)(Original_EqpOriginalConversion));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[149].Value = ((object)(Original_EqpUnroundedPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[150].Value = ((object)(Original_EqpFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[151].Value = ((bool)(Original_OthUseWaste));
            if ((Original_OthOrderUnitName == null)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[152].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[153].Value = global::System.DBNull.Value;
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[152].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[153].Value = ((string)(Original_OthOrderUnitName));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[154].Value = ((object)(Original_OthConversionFactor));
            if ((Original_OthMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_OthMultDiv");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[155].Value = ((string)(Original_OthMultDiv));
            }
            if ((Original_OthRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_OthRoundDirection");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[156].Value = ((string)(Original_OthRoundDirection));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[157].Value = ((object)(Original_OthRoundUnit));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[158].Value = ((object)(Original_OthPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[159].Value = ((object)(Original_OthAmount));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[160].Value = ((int)(Original_OthIncluded));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[161].Value = ((bool)(Original_OthLump));
            if ((Original_OthSubcategoryId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[162].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[163].Value = ((int)(Original_OthSubcategoryId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[162].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[163].Value = global::System.DBNull.Value;
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[164].Value = ((bool)(Original_OthIsTaxable));
            if ((Original_OthJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_OthJcCostCode");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[165].Value = ((string)(Original_OthJcCostCode));
            }
            if ((Original_OthJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_OthJcCategory");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[166].Value = ((string)(Original_OthJcCategory));
            }
            if ((Original_OthUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_OthUnitsToJc");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[167].Value = ((string)(Original_OthUnitsToJc));
            }
            if ((Original_OthAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_OthAdjustmentType");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[168].Value = ((string)(Original_OthAdjustmentType));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[169].Value = ((object)(Original_OthOriginalPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[170].Value = ((object)(Original_OthOriginalAmount));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[171].Value = ((object)(Original_OthOriginalConversion));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[172].Value = ((object)(Original_OthUnroundedPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[173].Value = ((object)(Original_OthFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[174].Value = ((object)(Original_LabProductivityFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[175].Value = ((object)(Original_EqpProductivityFactor));
            if ((Original_CrewId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[176].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[177].Value = ((int)(Original_CrewId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[176].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[177].Value = global::System.DBNull.Value;
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[178].Value = ((bool)(Original_IsOneTimeCrew));
            if ((Original_LabRateTableId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[179].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[180].Value = ((int)(Original_LabRateTableId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[179].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[180].Value = global::System.DBNull.Value;
            }
            if ((Original_EqpRateTableId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[181].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[182].Value = ((int)(Original_EqpRateTableId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[181].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[182].Value = global::System.DBNull.Value;
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[183].Value = ((object)(Original_LabCrewTotalPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[184].Value = ((object)(Original_LabCrewBasePrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[185].Value = ((object)(Original_EqpCrewTotalPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[186].Value = ((object)(Original_EqpCrewBasePrice));
            if ((Original_TakeoffAuditId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[187].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[188].Value = ((int)(Original_TakeoffAuditId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[187].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[188].Value = global::System.DBNull.Value;
            }
            if ((Original_AssemblyName == null)) {
                throw new global::System.ArgumentNullException("Original_AssemblyName");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[189].Value = ((string)(Original_AssemblyName));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[190].Value = ((int)(Original_AssemblyOrdinality));
            if ((Original_BidGroupId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[191].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[192].Value = ((int)(Original_BidGroupId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[191].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[192].Value = global::System.DBNull.Value;
            }
            if ((Original_ModelId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[193].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[194].Value = ((int)(Original_ModelId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[193].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[194].Value = global::System.DBNull.Value;
            }
            if ((Original_ModelName == null)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[195].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[196].Value = global::System.DBNull.Value;
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[195].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[196].Value = ((string)(Original_ModelName));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[197].Value = ((int)(Original_CombinedAssemblyId));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[198].Value = ((bool)(Original_UpdateDatabase));
            if ((Original_LabCurrencyAbbrev == null)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[199].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[200].Value = global::System.DBNull.Value;
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[199].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[200].Value = ((string)(Original_LabCurrencyAbbrev));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[201].Value = ((object)(Original_LabForeignCurrencyPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[202].Value = ((object)(Original_LabForeignCurrencyAmount));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[203].Value = ((bool)(Original_LabForeignCurrencyControlPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[204].Value = ((object)(Original_LabManHours));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[205].Value = ((object)(Original_LabCount));
            if ((Original_MatCurrencyAbbrev == null)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[206].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[207].Value = global::System.DBNull.Value;
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[206].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[207].Value = ((string)(Original_MatCurrencyAbbrev));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[208].Value = ((object)(Original_MatForeignCurrencyPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[209].Value = ((object)(Original_MatForeignCurrencyAmount));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[210].Value = ((bool)(Original_MatForeignCurrencyControlPrice));
            if ((Original_SubCurrencyAbbrev == null)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[211].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[212].Value = global::System.DBNull.Value;
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[211].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[212].Value = ((string)(Original_SubCurrencyAbbrev));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[213].Value = ((object)(Original_SubForeignCurrencyPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[214].Value = ((object)(Original_SubForeignCurrencyAmount));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[215].Value = ((bool)(Original_SubForeignCurrencyControlPrice));
            if ((Original_EqpCurrencyAbbrev == null)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[216].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[217].Value = global::System.DBNull.Value;
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[216].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[217].Value = ((string)(Original_EqpCurrencyAbbrev));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[218].Value = ((object)(Original_EqpForeignCurrencyPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[219].Value = ((object)(Original_EqpForeignCurrencyAmount));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[220].Value = ((bool)(Original_EqpForeignCurrencyControlPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[221].Value = ((object)(Original_EqpManHours));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[222].Value = ((object)(Original_EqpCount));
            if ((Original_OthCurrencyAbbrev == null)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[223].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[224].Value = global::System.DBNull.Value;
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[223].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[224].Value = ((string)(Original_OthCurrencyAbbrev));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[225].Value = ((object)(Original_OthForeignCurrencyPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[226].Value = ((object)(Original_OthForeignCurrencyAmount));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[227].Value = ((bool)(Original_OthForeignCurrencyControlPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[228].Value = ((object)(Original_TakeoffQuantity));
            if ((Original_QuantityAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_QuantityAdjustmentType");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[229].Value = ((string)(Original_QuantityAdjustmentType));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[230].Value = ((object)(Original_OriginalQuantity));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[231].Value = ((int)(Original_QuantityIncluded));
            if ((Original_Location == null)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[232].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[233].Value = global::System.DBNull.Value;
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[232].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[233].Value = ((string)(Original_Location));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[234].Value = ((System.DateTime)(Original_AuditDate));
            if ((Original_AssemblyId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[235].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[236].Value = ((int)(Original_AssemblyId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[235].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[236].Value = global::System.DBNull.Value;
            }
            if ((Original_AssemblyDetailId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[237].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[238].Value = ((int)(Original_AssemblyDetailId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[237].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[238].Value = global::System.DBNull.Value;
            }
            if ((Original_LabConversionFactorAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_LabConversionFactorAdjustmentType");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[239].Value = ((string)(Original_LabConversionFactorAdjustmentType));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[240].Value = ((object)(Original_LabOriginalConversionFactor));
            if ((Original_TotalAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_TotalAdjustmentType");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[241].Value = ((string)(Original_TotalAdjustmentType));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[242].Value = ((object)(Original_TotalOriginalPrice));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[243].Value = ((object)(Original_TotalOriginalAmt));
            if ((Original_SubcontractorCompanyId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[244].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[245].Value = ((System.Guid)(Original_SubcontractorCompanyId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[244].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[245].Value = global::System.DBNull.Value;
            }
            if ((Original_SubcontractorCompanySortAs == null)) {
                throw new global::System.ArgumentNullException("Original_SubcontractorCompanySortAs");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[246].Value = ((string)(Original_SubcontractorCompanySortAs));
            }
            if ((Original_VendorCompanyId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[247].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[248].Value = ((System.Guid)(Original_VendorCompanyId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[247].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[248].Value = global::System.DBNull.Value;
            }
            if ((Original_VendorCompanySortAs == null)) {
                throw new global::System.ArgumentNullException("Original_VendorCompanySortAs");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[249].Value = ((string)(Original_VendorCompanySortAs));
            }
            if ((Original_ParentDataSourceId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[250].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[251].Value = ((int)(Original_ParentDataSourceId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[250].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[251].Value = global::System.DBNull.Value;
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[252].Value = ((int)(Original_SequenceNumber));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[253].Value = ((int)(Original_EstimateId));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[254].Value = ((System.Guid)(Original_GlobalRowIdentifier));
            if ((Original_AlternateId.HasValue == true)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[255].Value = ((object)(0));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[256].Value = ((int)(Original_AlternateId.Value));
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[255].Value = ((object)(1));
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[256].Value = global::System.DBNull.Value;
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[257].Value = ((object)(Original_LabCurrencyConversionFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[258].Value = ((object)(Original_MatCurrencyConversionFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[259].Value = ((object)(Original_SubCurrencyConversionFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[260].Value = ((object)(Original_EqpCurrencyConversionFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[261].Value = ((object)(Original_OthCurrencyConversionFactor));
            if ((Original_EqpConversionFactorAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_EqpConversionFactorAdjustmentType");
            }
            else {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[262].Value = ((string)(Original_EqpConversionFactorAdjustmentType));
            }
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[263].Value = ((object)(Original_LabOriginalFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[264].Value = ((object)(Original_MatOriginalFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[265].Value = ((object)(Original_SubOriginalFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[266].Value = ((object)(Original_EqpOriginalFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[267].Value = ((object)(Original_OthOriginalFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[268].Value = ((object)(Original_EqpOriginalConversionFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[269].Value = ((object)(Original_LabOriginalProductivityFactor));
            ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Parameters[270].Value = ((object)(Original_EqpOriginalProductivityFactor));
            global::System.Data.ConnectionState previousConnectionState = ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Connection.State;
            if (((((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Connection.Open();
            }
            try {
                int returnValue = ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).ExecuteNonQuery();
                return returnValue;
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    ((global::System.Data.SqlClient.SqlCommand)(this.Adapter.DeleteCommand)).Connection.Close();
                }
            }
        }
    }
}

#pragma warning restore 1591
