#pragma warning disable 1591

namespace DorriVia.TypedDataSets.StandardDbTableAdapters {
    
    public partial class ItemTableAdapter {
        
        /// <summary>
        ///Deletes rows from the Item table.
        ///</summary>
        ///<param name="Original_ItemId">Original value of the ItemId field.</param>
        ///<param name="Original_PhaseCode">Original value of the PhaseCode field.</param>
        ///<param name="Original_ItemCode">Original value of the ItemCode field.</param>
        ///<param name="Original_Description">Original value of the Description field.</param>
        ///<param name="Original_TakeoffUnitName">Original value of the TakeoffUnitName field.</param>
        ///<param name="Original_Formula">Original value of the Formula field.</param>
        ///<param name="Original_WastePercent">Original value of the WastePercent field.</param>
        ///<param name="Original_CategoryCodes">Original value of the CategoryCodes field.</param>
        ///<param name="Original_BomClass">Original value of the BomClass field.</param>
        ///<param name="Original_BomPosition">Original value of the BomPosition field.</param>
        ///<param name="Original_BomDescription">Original value of the BomDescription field.</param>
        ///<param name="Original_PriceUpdateCode">Original value of the PriceUpdateCode field.</param>
        ///<param name="Original_Wbs01">Original value of the Wbs01 field.</param>
        ///<param name="Original_Wbs02">Original value of the Wbs02 field.</param>
        ///<param name="Original_Wbs03">Original value of the Wbs03 field.</param>
        ///<param name="Original_Wbs04">Original value of the Wbs04 field.</param>
        ///<param name="Original_Wbs05">Original value of the Wbs05 field.</param>
        ///<param name="Original_Wbs06">Original value of the Wbs06 field.</param>
        ///<param name="Original_Wbs07">Original value of the Wbs07 field.</param>
        ///<param name="Original_Wbs08">Original value of the Wbs08 field.</param>
        ///<param name="Original_Wbs09">Original value of the Wbs09 field.</param>
        ///<param name="Original_Wbs10">Original value of the Wbs10 field.</param>
        ///<param name="Original_Wbs11">Original value of the Wbs11 field.</param>
        ///<param name="Original_Wbs12">Original value of the Wbs12 field.</param>
        ///<param name="Original_Wbs13">Original value of the Wbs13 field.</param>
        ///<param name="Original_Wbs14">Original value of the Wbs14 field.</param>
        ///<param name="Original_Wbs15">Original value of the Wbs15 field.</param>
        ///<param name="Original_Wbs16">Original value of the Wbs16 field.</param>
        ///<param name="Original_Wbs17">Original value of the Wbs17 field.</param>
        ///<param name="Original_Wbs18">Original value of the Wbs18 field.</param>
        ///<param name="Original_Wbs19">Original value of the Wbs19 field.</param>
        ///<param name="Original_Wbs20">Original value of the Wbs20 field.</param>
        ///<param name="Original_Wbs21">Original value of the Wbs21 field.</param>
        ///<param name="Original_Wbs22">Original value of the Wbs22 field.</param>
        ///<param name="Original_Wbs23">Original value of the Wbs23 field.</param>
        ///<param name="Original_Wbs24">Original value of the Wbs24 field.</param>
        ///<param name="Original_Wbs25">Original value of the Wbs25 field.</param>
        ///<param name="Original_Wbs26">Original value of the Wbs26 field.</param>
        ///<param name="Original_Wbs27">Original value of the Wbs27 field.</param>
        ///<param name="Original_Wbs28">Original value of the Wbs28 field.</param>
        ///<param name="Original_Wbs29">Original value of the Wbs29 field.</param>
        ///<param name="Original_Wbs30">Original value of the Wbs30 field.</param>
        ///<param name="Original_Wbs31">Original value of the Wbs31 field.</param>
        ///<param name="Original_Wbs32">Original value of the Wbs32 field.</param>
        ///<param name="Original_Wbs33">Original value of the Wbs33 field.</param>
        ///<param name="Original_Wbs34">Original value of the Wbs34 field.</param>
        ///<param name="Original_Wbs35">Original value of the Wbs35 field.</param>
        ///<param name="Original_Wbs36">Original value of the Wbs36 field.</param>
        ///<param name="Original_Wbs37">Original value of the Wbs37 field.</param>
        ///<param name="Original_Wbs38">Original value of the Wbs38 field.</param>
        ///<param name="Original_Wbs39">Original value of the Wbs39 field.</param>
        ///<param name="Original_Wbs40">Original value of the Wbs40 field.</param>
        ///<param name="Original_GroupPhase">Original value of the GroupPhase field.</param>
        ///<param name="Original_CombinedJcCostCode">Original value of the CombinedJcCostCode field.</param>
        ///<param name="Original_LabPriceLink">Original value of the LabPriceLink field.</param>
        ///<param name="Original_MatPriceLink">Original value of the MatPriceLink field.</param>
        ///<param name="Original_EqpPriceLink">Original value of the EqpPriceLink field.</param>
        ///<param name="Original_LabUseWaste">Original value of the LabUseWaste field.</param>
        ///<param name="Original_LabOrderUnitName">Original value of the LabOrderUnitName field.</param>
        ///<param name="Original_LabConversionFactor">Original value of the LabConversionFactor field.</param>
        ///<param name="Original_LabMultDiv">Original value of the LabMultDiv field.</param>
        ///<param name="Original_LabRoundDirection">Original value of the LabRoundDirection field.</param>
        ///<param name="Original_LabRoundUnit">Original value of the LabRoundUnit field.</param>
        ///<param name="Original_LabPrice">Original value of the LabPrice field.</param>
        ///<param name="Original_LabPriceChangedDate">Original value of the LabPriceChangedDate field.</param>
        ///<param name="Original_LabSubcategoryId">Original value of the LabSubcategoryId field.</param>
        ///<param name="Original_LabIsTaxable">Original value of the LabIsTaxable field.</param>
        ///<param name="Original_LabJcCostCode">Original value of the LabJcCostCode field.</param>
        ///<param name="Original_LabJcCategory">Original value of the LabJcCategory field.</param>
        ///<param name="Original_LabUnitsToJc">Original value of the LabUnitsToJc field.</param>
        ///<param name="Original_MatUseWaste">Original value of the MatUseWaste field.</param>
        ///<param name="Original_MatOrderUnitName">Original value of the MatOrderUnitName field.</param>
        ///<param name="Original_MatConversionFactor">Original value of the MatConversionFactor field.</param>
        ///<param name="Original_MatMultDiv">Original value of the MatMultDiv field.</param>
        ///<param name="Original_MatRoundDirection">Original value of the MatRoundDirection field.</param>
        ///<param name="Original_MatRoundUnit">Original value of the MatRoundUnit field.</param>
        ///<param name="Original_MatPrice">Original value of the MatPrice field.</param>
        ///<param name="Original_MatPriceChangedDate">Original value of the MatPriceChangedDate field.</param>
        ///<param name="Original_MatSubcategoryId">Original value of the MatSubcategoryId field.</param>
        ///<param name="Original_MatIsTaxable">Original value of the MatIsTaxable field.</param>
        ///<param name="Original_MatJcCostCode">Original value of the MatJcCostCode field.</param>
        ///<param name="Original_MatJcCategory">Original value of the MatJcCategory field.</param>
        ///<param name="Original_MatUnitsToJc">Original value of the MatUnitsToJc field.</param>
        ///<param name="Original_SubUseWaste">Original value of the SubUseWaste field.</param>
        ///<param name="Original_SubOrderUnitName">Original value of the SubOrderUnitName field.</param>
        ///<param name="Original_SubConversionFactor">Original value of the SubConversionFactor field.</param>
        ///<param name="Original_SubMultDiv">Original value of the SubMultDiv field.</param>
        ///<param name="Original_SubRoundDirection">Original value of the SubRoundDirection field.</param>
        ///<param name="Original_SubRoundUnit">Original value of the SubRoundUnit field.</param>
        ///<param name="Original_SubPrice">Original value of the SubPrice field.</param>
        ///<param name="Original_SubPriceChangedDate">Original value of the SubPriceChangedDate field.</param>
        ///<param name="Original_SubSubcategoryId">Original value of the SubSubcategoryId field.</param>
        ///<param name="Original_SubIsTaxable">Original value of the SubIsTaxable field.</param>
        ///<param name="Original_SubJcCostCode">Original value of the SubJcCostCode field.</param>
        ///<param name="Original_SubJcCategory">Original value of the SubJcCategory field.</param>
        ///<param name="Original_SubUnitsToJc">Original value of the SubUnitsToJc field.</param>
        ///<param name="Original_EqpUseWaste">Original value of the EqpUseWaste field.</param>
        ///<param name="Original_EqpOrderUnitName">Original value of the EqpOrderUnitName field.</param>
        ///<param name="Original_EqpConversionFactor">Original value of the EqpConversionFactor field.</param>
        ///<param name="Original_EqpMultDiv">Original value of the EqpMultDiv field.</param>
        ///<param name="Original_EqpRoundDirection">Original value of the EqpRoundDirection field.</param>
        ///<param name="Original_EqpRoundUnit">Original value of the EqpRoundUnit field.</param>
        ///<param name="Original_EqpPrice">Original value of the EqpPrice field.</param>
        ///<param name="Original_EqpPriceChangedDate">Original value of the EqpPriceChangedDate field.</param>
        ///<param name="Original_EqpSubcategoryId">Original value of the EqpSubcategoryId field.</param>
        ///<param name="Original_EqpIsTaxable">Original value of the EqpIsTaxable field.</param>
        ///<param name="Original_EqpJcCostCode">Original value of the EqpJcCostCode field.</param>
        ///<param name="Original_EqpJcCategory">Original value of the EqpJcCategory field.</param>
        ///<param name="Original_EqpUnitsToJc">Original value of the EqpUnitsToJc field.</param>
        ///<param name="Original_OthUseWaste">Original value of the OthUseWaste field.</param>
        ///<param name="Original_OthOrderUnitName">Original value of the OthOrderUnitName field.</param>
        ///<param name="Original_OthConversionFactor">Original value of the OthConversionFactor field.</param>
        ///<param name="Original_OthMultDiv">Original value of the OthMultDiv field.</param>
        ///<param name="Original_OthRoundDirection">Original value of the OthRoundDirection field.</param>
        ///<param name="Original_OthRoundUnit">Original value of the OthRoundUnit field.</param>
        ///<param name="Original_OthPrice">Original value of the OthPrice field.</param>
        ///<param name="Original_OthPriceChangedDate">Original value of the OthPriceChangedDate field.</param>
        ///<param name="Original_OthSubcategoryId">Original value of the OthSubcategoryId field.</param>
        ///<param name="Original_OthIsTaxable">Original value of the OthIsTaxable field.</param>
        ///<param name="Original_OthJcCostCode">Original value of the OthJcCostCode field.</param>
        ///<param name="Original_OthJcCategory">Original value of the OthJcCategory field.</param>
        ///<param name="Original_OthUnitsToJc">Original value of the OthUnitsToJc field.</param>
        ///<param name="Original_CrewId">Original value of the CrewId field.</param>
        ///<param name="Original_GlobalRowIdentifier">Original value of the GlobalRowIdentifier field.</param>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Delete, true)]
        public virtual int Delete(int Original_ItemId, string Original_PhaseCode, string Original_ItemCode, string Original_Description, string Original_TakeoffUnitName, string Original_Formula, int Original_WastePercent, string Original_CategoryCodes, string Original_BomClass, int Original_BomPosition, string Original_BomDescription, string Original_PriceUpdateCode, string Original_Wbs01, string Original_Wbs02, string Original_Wbs03, string Original_Wbs04, string Original_Wbs05, string Original_Wbs06, string Original_Wbs07, string Original_Wbs08, string Original_Wbs09, string Original_Wbs10, string Original_Wbs11, string Original_Wbs12, string Original_Wbs13, string Original_Wbs14, string Original_Wbs15, string Original_Wbs16, string Original_Wbs17, string Original_Wbs18, string Original_Wbs19, string Original_Wbs20, string Original_Wbs21, string Original_Wbs22, string Original_Wbs23, string Original_Wbs24, string Original_Wbs25, string Original_Wbs26, string Original_Wbs27, string Original_Wbs28, string Original_Wbs29, string Original_Wbs30, string Original_Wbs31, string Original_Wbs32, string Original_Wbs33, string Original_Wbs34, string Original_Wbs35, string Original_Wbs36, string Original_Wbs37, string Original_Wbs38, string Original_Wbs39, string Original_Wbs40, string Original_GroupPhase, string Original_CombinedJcCostCode, int Original_LabPriceLink, int Original_MatPriceLink, int Original_EqpPriceLink, bool Original_LabUseWaste, string Original_LabOrderUnitName, double Original_LabConversionFactor, string Original_LabMultDiv, string Original_LabRoundDirection, double Original_LabRoundUnit, double Original_LabPrice, System.Nullable<global::System.DateTime> Original_LabPriceChangedDate, System.Nullable<int> Original_LabSubcategoryId, bool Original_LabIsTaxable, string Original_LabJcCostCode, string Original_LabJcCategory, string Original_LabUnitsToJc, bool Original_MatUseWaste, string Original_MatOrderUnitName, double Original_MatConversionFactor, string Original_MatMultDiv, string Original_MatRoundDirection, double Original_MatRoundUnit, double Original_MatPrice, System.Nullable<global::System.DateTime> Original_MatPriceChangedDate, System.Nullable<int> Original_MatSubcategoryId, bool Original_MatIsTaxable, string Original_MatJcCostCode, string Original_MatJcCategory, string Original_MatUnitsToJc, bool Original_SubUseWaste, string Original_SubOrderUnitName, double Original_SubConversionFactor, string Original_SubMultDiv, string Original_SubRoundDirection, double Original_SubRoundUnit, double Original_SubPrice, System.Nullable<global::System.DateTime> Original_SubPriceChangedDate, System.Nullable<int> Original_SubSubcategoryId, bool Original_SubIsTaxable, string Original_SubJcCostCode, string Original_SubJcCategory, string Original_SubUnitsToJc, bool Original_EqpUseWaste, string Original_EqpOrderUnitName, double Original_EqpConversionFactor, string Original_EqpMultDiv, string Original_EqpRoundDirection, double Original_EqpRoundUnit, double Original_EqpPrice, System.Nullable<global::System.DateTime> Original_EqpPriceChangedDate, System.Nullable<int> Original_EqpSubcategoryId, bool Original_EqpIsTaxable, string Original_EqpJcCostCode, string Original_EqpJcCategory, string Original_EqpUnitsToJc, bool Original_OthUseWaste, string Original_OthOrderUnitName, double Original_OthConversionFactor, string Original_OthMultDiv, string Original_OthRoundDirection, double Original_OthRoundUnit, double Original_OthPrice, System.Nullable<global::System.DateTime> Original_OthPriceChangedDate, System.Nullable<int> Original_OthSubcategoryId, bool Original_OthIsTaxable, string Original_OthJcCostCode, string Original_OthJcCategory, string Original_OthUnitsToJc, System.Nullable<int> Original_CrewId, System.Guid Original_GlobalRowIdentifier) {
            this.Adapter.DeleteCommand.Parameters[0].Value = ((int)(Original_ItemId));
            if ((Original_PhaseCode == null)) {
                throw new global::System.ArgumentNullException("Original_PhaseCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[1].Value = ((string)(Original_PhaseCode));
            }
            if ((Original_ItemCode == null)) {
                throw new global::System.ArgumentNullException("Original_ItemCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[2].Value = ((string)(Original_ItemCode));
            }
            if ((Original_Description == null)) {
                throw new global::System.ArgumentNullException("Original_Description");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[3].Value = ((string)(Original_Description));
            }
            if ((Original_TakeoffUnitName == null)) {
                throw new global::System.ArgumentNullException("Original_TakeoffUnitName");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[4].Value = ((string)(Original_TakeoffUnitName));
            }
            if ((Original_Formula == null)) {
                this.Adapter.DeleteCommand.Parameters[5].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[5].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[6].Value = ((object)(Original_Formula));
            }
            this.Adapter.DeleteCommand.Parameters[7].Value = ((int)(Original_WastePercent));
            if ((Original_CategoryCodes == null)) {
                throw new global::System.ArgumentNullException("Original_CategoryCodes");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[8].Value = ((string)(Original_CategoryCodes));
            }
            if ((Original_BomClass == null)) {
                this.Adapter.DeleteCommand.Parameters[9].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[10].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[9].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[10].Value = ((object)(Original_BomClass));
            }
            this.Adapter.DeleteCommand.Parameters[11].Value = ((int)(Original_BomPosition));
            if ((Original_BomDescription == null)) {
                throw new global::System.ArgumentNullException("Original_BomDescription");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[12].Value = ((string)(Original_BomDescription));
            }
            if ((Original_PriceUpdateCode == null)) {
                throw new global::System.ArgumentNullException("Original_PriceUpdateCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[13].Value = ((string)(Original_PriceUpdateCode));
            }
            if ((Original_Wbs01 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs01");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[14].Value = ((string)(Original_Wbs01));
            }
            if ((Original_Wbs02 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs02");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[15].Value = ((string)(Original_Wbs02));
            }
            if ((Original_Wbs03 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs03");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[16].Value = ((string)(Original_Wbs03));
            }
            if ((Original_Wbs04 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs04");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[17].Value = ((string)(Original_Wbs04));
            }
            if ((Original_Wbs05 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs05");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[18].Value = ((string)(Original_Wbs05));
            }
            if ((Original_Wbs06 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs06");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[19].Value = ((string)(Original_Wbs06));
            }
            if ((Original_Wbs07 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs07");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[20].Value = ((string)(Original_Wbs07));
            }
            if ((Original_Wbs08 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs08");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[21].Value = ((string)(Original_Wbs08));
            }
            if ((Original_Wbs09 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs09");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[22].Value = ((string)(Original_Wbs09));
            }
            if ((Original_Wbs10 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs10");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[23].Value = ((string)(Original_Wbs10));
            }
            if ((Original_Wbs11 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs11");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[24].Value = ((string)(Original_Wbs11));
            }
            if ((Original_Wbs12 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs12");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[25].Value = ((string)(Original_Wbs12));
            }
            if ((Original_Wbs13 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs13");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[26].Value = ((string)(Original_Wbs13));
            }
            if ((Original_Wbs14 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs14");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[27].Value = ((string)(Original_Wbs14));
            }
            if ((Original_Wbs15 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs15");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[28].Value = ((string)(Original_Wbs15));
            }
            if ((Original_Wbs16 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs16");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[29].Value = ((string)(Original_Wbs16));
            }
            if ((Original_Wbs17 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs17");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[30].Value = ((string)(Original_Wbs17));
            }
            if ((Original_Wbs18 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs18");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[31].Value = ((string)(Original_Wbs18));
            }
            if ((Original_Wbs19 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs19");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[32].Value = ((string)(Original_Wbs19));
            }
            if ((Original_Wbs20 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs20");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[33].Value = ((string)(Original_Wbs20));
            }
            if ((Original_Wbs21 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs21");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[34].Value = ((string)(Original_Wbs21));
            }
            if ((Original_Wbs22 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs22");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[35].Value = ((string)(Original_Wbs22));
            }
            if ((Original_Wbs23 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs23");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[36].Value = ((string)(Original_Wbs23));
            }
            if ((Original_Wbs24 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs24");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[37].Value = ((string)(Original_Wbs24));
            }
            if ((Original_Wbs25 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs25");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[38].Value = ((string)(Original_Wbs25));
            }
            if ((Original_Wbs26 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs26");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[39].Value = ((string)(Original_Wbs26));
            }
            if ((Original_Wbs27 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs27");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[40].Value = ((string)(Original_Wbs27));
            }
            if ((Original_Wbs28 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs28");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[41].Value = ((string)(Original_Wbs28));
            }
            if ((Original_Wbs29 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs29");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[42].Value = ((string)(Original_Wbs29));
            }
            if ((Original_Wbs30 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs30");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[43].Value = ((string)(Original_Wbs30));
            }
            if ((Original_Wbs31 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs31");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[44].Value = ((string)(Original_Wbs31));
            }
            if ((Original_Wbs32 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs32");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[45].Value = ((string)(Original_Wbs32));
            }
            if ((Original_Wbs33 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs33");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[46].Value = ((string)(Original_Wbs33));
            }
            if ((Original_Wbs34 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs34");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[47].Value = ((string)(Original_Wbs34));
            }
            if ((Original_Wbs35 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs35");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[48].Value = ((string)(Original_Wbs35));
            }
            if ((Original_Wbs36 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs36");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[49].Value = ((string)(Original_Wbs36));
            }
            if ((Original_Wbs37 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs37");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[50].Value = ((string)(Original_Wbs37));
            }
            if ((Original_Wbs38 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs38");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[51].Value = ((string)(Original_Wbs38));
            }
            if ((Original_Wbs39 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs39");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[52].Value = ((string)(Original_Wbs39));
            }
            if ((Original_Wbs40 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs40");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[53].Value = ((string)(Original_Wbs40));
            }
            if ((Original_GroupPhase == null)) {
                this.Adapter.DeleteCommand.Parameters[54].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[55].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[54].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[55].Value = ((object)(Original_GroupPhase));
            }
            if ((Original_CombinedJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_CombinedJcCostCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[56].Value = ((string)(Original_CombinedJcCostCode));
            }
            this.Adapter.DeleteCommand.Parameters[57].Value = ((int)(Original_LabPriceLink));
            this.Adapter.DeleteCommand.Parameters[58].Value = ((int)(Original_MatPriceLink));
            this.Adapter.DeleteCommand.Parameters[59].Value = ((int)(Original_EqpPriceLink));
            this.Adapter.DeleteCommand.Parameters[60].Value = ((bool)(Original_LabUseWaste));
            if ((Original_LabOrderUnitName == null)) {
                this.Adapter.DeleteCommand.Parameters[61].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[62].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[61].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[62].Value = ((object)(Original_LabOrderUnitName));
            }
            this.Adapter.DeleteCommand.Parameters[63].Value = ((double)(Original_LabConversionFactor));
            if ((Original_LabMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_LabMultDiv");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[64].Value = ((string)(Original_LabMultDiv));
            }
            if ((Original_LabRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_LabRoundDirection");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[65].Value = ((string)(Original_LabRoundDirection));
            }
            this.Adapter.DeleteCommand.Parameters[66].Value = ((double)(Original_LabRoundUnit));
            this.Adapter.DeleteCommand.Parameters[67].Value = ((double)(Original_LabPrice));
            if ((Original_LabPriceChangedDate.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[68].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[69].Value = ((object)(Original_LabPriceChangedDate.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[68].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[69].Value = global::System.DBNull.Value;
            }
            if ((Original_LabSubcategoryId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[70].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[71].Value = ((object)(Original_LabSubcategoryId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[70].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[71].Value = global::System.DBNull.Value;
            }
            this.Adapter.DeleteCommand.Parameters[72].Value = ((bool)(Original_LabIsTaxable));
            if ((Original_LabJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_LabJcCostCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[73].Value = ((string)(Original_LabJcCostCode));
            }
            if ((Original_LabJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_LabJcCategory");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[74].Value = ((string)(Original_LabJcCategory));
            }
            if ((Original_LabUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_LabUnitsToJc");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[75].Value = ((string)(Original_LabUnitsToJc));
            }
            this.Adapter.DeleteCommand.Parameters[76].Value = ((bool)(Original_MatUseWaste));
            if ((Original_MatOrderUnitName == null)) {
                this.Adapter.DeleteCommand.Parameters[77].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[78].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[77].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[78].Value = ((object)(Original_MatOrderUnitName));
            }
            this.Adapter.DeleteCommand.Parameters[79].Value = ((double)(Original_MatConversionFactor));
            if ((Original_MatMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_MatMultDiv");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[80].Value = ((string)(Original_MatMultDiv));
            }
            if ((Original_MatRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_MatRoundDirection");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[81].Value = ((string)(Original_MatRoundDirection));
            }
            this.Adapter.DeleteCommand.Parameters[82].Value = ((double)(Original_MatRoundUnit));
            this.Adapter.DeleteCommand.Parameters[83].Value = ((double)(Original_MatPrice));
            if ((Original_MatPriceChangedDate.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[84].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[85].Value = ((object)(Original_MatPriceChangedDate.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[84].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[85].Value = global::System.DBNull.Value;
            }
            if ((Original_MatSubcategoryId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[86].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[87].Value = ((object)(Original_MatSubcategoryId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[86].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[87].Value = global::System.DBNull.Value;
            }
            this.Adapter.DeleteCommand.Parameters[88].Value = ((bool)(Original_MatIsTaxable));
            if ((Original_MatJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_MatJcCostCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[89].Value = ((string)(Original_MatJcCostCode));
            }
            if ((Original_MatJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_MatJcCategory");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[90].Value = ((string)(Original_MatJcCategory));
            }
            if ((Original_MatUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_MatUnitsToJc");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[91].Value = ((string)(Original_MatUnitsToJc));
            }
            this.Adapter.DeleteCommand.Parameters[92].Value = ((bool)(Original_SubUseWaste));
            if ((Original_SubOrderUnitName == null)) {
                this.Adapter.DeleteCommand.Parameters[93].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[94].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[93].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[94].Value = ((object)(Original_SubOrderUnitName));
            }
            this.Adapter.DeleteCommand.Parameters[95].Value = ((double)(Original_SubConversionFactor));
            if ((Original_SubMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_SubMultDiv");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[96].Value = ((string)(Original_SubMultDiv));
            }
            if ((Original_SubRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_SubRoundDirection");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[97].Value = ((string)(Original_SubRoundDirection));
            }
            this.Adapter.DeleteCommand.Parameters[98].Value = ((double)(Original_SubRoundUnit));
            this.Adapter.DeleteCommand.Parameters[99].Value = ((double)(Original_SubPrice));
            if ((Original_SubPriceChangedDate.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[100].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[101].Value = ((object)(Original_SubPriceChangedDate.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[100].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[101].Value = global::System.DBNull.Value;
            }
            if ((Original_SubSubcategoryId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[102].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[103].Value = ((object)(Original_SubSubcategoryId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[102].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[103].Value = global::System.DBNull.Value;
            }
            this.Adapter.DeleteCommand.Parameters[104].Value = ((bool)(Original_SubIsTaxable));
            if ((Original_SubJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_SubJcCostCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[105].Value = ((string)(Original_SubJcCostCode));
            }
            if ((Original_SubJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_SubJcCategory");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[106].Value = ((string)(Original_SubJcCategory));
            }
            if ((Original_SubUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_SubUnitsToJc");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[107].Value = ((string)(Original_SubUnitsToJc));
            }
            this.Adapter.DeleteCommand.Parameters[108].Value = ((bool)(Original_EqpUseWaste));
            if ((Original_EqpOrderUnitName == null)) {
                this.Adapter.DeleteCommand.Parameters[109].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[110].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[109].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[110].Value = ((object)(Original_EqpOrderUnitName));
            }
            this.Adapter.DeleteCommand.Parameters[111].Value = ((double)(Original_EqpConversionFactor));
            if ((Original_EqpMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_EqpMultDiv");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[112].Value = ((string)(Original_EqpMultDiv));
            }
            if ((Original_EqpRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_EqpRoundDirection");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[113].Value = ((string)(Original_EqpRoundDirection));
            }
            this.Adapter.DeleteCommand.Parameters[114].Value = ((double)(Original_EqpRoundUnit));
            this.Adapter.DeleteCommand.Parameters[115].Value = ((double)(Original_EqpPrice));
            if ((Original_EqpPriceChangedDate.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[116].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[117].Value = ((object)(Original_EqpPriceChangedDate.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[116].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[117].Value = global::System.DBNull.Value;
            }
            if ((Original_EqpSubcategoryId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[118].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[119].Value = ((object)(Original_EqpSubcategoryId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[118].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[119].Value = global::System.DBNull.Value;
            }
            this.Adapter.DeleteCommand.Parameters[120].Value = ((bool)(Original_EqpIsTaxable));
            if ((Original_EqpJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_EqpJcCostCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[121].Value = ((string)(Original_EqpJcCostCode));
            }
            if ((Original_EqpJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_EqpJcCategory");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[122].Value = ((string)(Original_EqpJcCategory));
            }
            if ((Original_EqpUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_EqpUnitsToJc");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[123].Value = ((string)(Original_EqpUnitsToJc));
            }
            this.Adapter.DeleteCommand.Parameters[124].Value = ((bool)(Original_OthUseWaste));
            if ((Original_OthOrderUnitName == null)) {
                this.Adapter.DeleteCommand.Parameters[125].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[126].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[125].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[126].Value = ((object)(Original_OthOrderUnitName));
            }
            this.Adapter.DeleteCommand.Parameters[127].Value = ((double)(Original_OthConversionFactor));
            if ((Original_OthMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_OthMultDiv");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[128].Value = ((string)(Original_OthMultDiv));
            }
            if ((Original_OthRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_OthRoundDirection");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[129].Value = ((string)(Original_OthRoundDirection));
            }
            this.Adapter.DeleteCommand.Parameters[130].Value = ((double)(Original_OthRoundUnit));
            this.Adapter.DeleteCommand.Parameters[131].Value = ((double)(Original_OthPrice));
            if ((Original_OthPriceChangedDate.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[132].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[133].Value = ((object)(Original_OthPriceChangedDate.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[132].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[133].Value = global::System.DBNull.Value;
            }
            if ((Original_OthSubcategoryId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[134].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[135].Value = ((object)(Original_OthSubcategoryId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[134].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[135].Value = global::System.DBNull.Value;
            }
            this.Adapter.DeleteCommand.Parameters[136].Value = ((bool)(Original_OthIsTaxable));
            if ((Original_OthJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_OthJcCostCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[137].Value = ((string)(Original_OthJcCostCode));
            }
            if ((Original_OthJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_OthJcCategory");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[138].Value = ((string)(Original_OthJcCategory));
            }
            if ((Original_OthUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_OthUnitsToJc");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[139].Value = ((string)(Original_OthUnitsToJc));
            }
            if ((Original_CrewId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[140].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[141].Value = ((object)(Original_CrewId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[140].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[141].Value = global::System.DBNull.Value;
            }
            this.Adapter.DeleteCommand.Parameters[142].Value = ((System.Guid)(Original_GlobalRowIdentifier));
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.DeleteCommand.Connection.State;
            if (((this.Adapter.DeleteCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.DeleteCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.DeleteCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.DeleteCommand.Connection.Close();
                }
            }
            return returnValue;
        }
    }
}

#pragma warning restore 1591
