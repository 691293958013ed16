namespace DorriVia.TypedDataSets.StandardDBTableAdapters {

	public partial class ItemTableAdapter : global::System.ComponentModel.Component {
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
		[global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
		[global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Delete, true)]
		public virtual int Delete(int Original_ItemId, string Original_PhaseCode, string Original_ItemCode, string Original_Description, string Original_TakeoffUnitName, string Original_Formula, int Original_WastePercent, string Original_CategoryCodes, string Original_BomClass, int Original_BomPosition, string Original_BomDescription, string Original_PriceUpdateCode, string Original_Wbs01, string Original_Wbs02, string Original_Wbs03, string Original_Wbs04, string Original_Wbs05, string Original_Wbs06, string Original_Wbs07, string Original_Wbs08, string Original_Wbs09, string Original_Wbs10, string Original_Wbs11, string Original_Wbs12, string Original_Wbs13, string Original_Wbs14, string Original_Wbs15, string Original_Wbs16, string Original_Wbs17, string Original_Wbs18, string Original_Wbs19, string Original_Wbs20, string Original_Wbs21, string Original_Wbs22, string Original_Wbs23, string Original_Wbs24, string Original_Wbs25, string Original_Wbs26, string Original_Wbs27, string Original_Wbs28, string Original_Wbs29, string Original_Wbs30, string Original_Wbs31, string Original_Wbs32, string Original_Wbs33, string Original_Wbs34, string Original_Wbs35, string Original_Wbs36, string Original_Wbs37, string Original_Wbs38, string Original_Wbs39, string Original_Wbs40, string Original_GroupPhase, int Original_LabPriceLink, int Original_MatPriceLink, int Original_EqpPriceLink, bool Original_LabUseWaste, string Original_LabOrderUnitName, double Original_LabConversionFactor, string Original_LabMultDiv, string Original_LabRoundDirection, double Original_LabRoundUnit, double Original_LabPrice, System.Nullable<System.DateTime> Original_LabPriceChangedDate, System.Nullable<int> Original_LabSubcategoryId, bool Original_LabIsTaxable, string Original_LabJcCostCode, string Original_LabJcCategory, string Original_LabUnitsToJc, bool Original_MatUseWaste, string Original_MatOrderUnitName, double Original_MatConversionFactor, string Original_MatMultDiv, string Original_MatRoundDirection, double Original_MatRoundUnit, double Original_MatPrice, System.Nullable<System.DateTime> Original_MatPriceChangedDate, System.Nullable<int> Original_MatSubcategoryId, bool Original_MatIsTaxable, string Original_MatJcCostCode, string Original_MatJcCategory, string Original_MatUnitsToJc, bool Original_SubUseWaste, string Original_SubOrderUnitName, double Original_SubConversionFactor, string Original_SubMultDiv, string Original_SubRoundDirection, double Original_SubRoundUnit, double Original_SubPrice, System.Nullable<System.DateTime> Original_SubPriceChangedDate, System.Nullable<int> Original_SubSubcategoryId, bool Original_SubIsTaxable, string Original_SubJcCostCode, string Original_SubJcCategory, string Original_SubUnitsToJc, bool Original_EqpUseWaste, string Original_EqpOrderUnitName, double Original_EqpConversionFactor, string Original_EqpMultDiv, string Original_EqpRoundDirection, double Original_EqpRoundUnit, double Original_EqpPrice, System.Nullable<System.DateTime> Original_EqpPriceChangedDate, System.Nullable<int> Original_EqpSubcategoryId, bool Original_EqpIsTaxable, string Original_EqpJcCostCode, string Original_EqpJcCategory, string Original_EqpUnitsToJc, bool Original_OthUseWaste, string Original_OthOrderUnitName, double Original_OthConversionFactor, string Original_OthMultDiv, string Original_OthRoundDirection, double Original_OthRoundUnit, double Original_OthPrice, System.Nullable<System.DateTime> Original_OthPriceChangedDate, System.Nullable<int> Original_OthSubcategoryId, bool Original_OthIsTaxable, string Original_OthJcCostCode, string Original_OthJcCategory, string Original_OthUnitsToJc, System.Nullable<int> Original_CrewId, int Original_SubPriceLink, int Original_OthPriceLink) {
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
				this.Adapter.DeleteCommand.Parameters[6].Value = ((string)(Original_Formula));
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
				this.Adapter.DeleteCommand.Parameters[10].Value = ((string)(Original_BomClass));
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
				this.Adapter.DeleteCommand.Parameters[55].Value = ((string)(Original_GroupPhase));
			}
			this.Adapter.DeleteCommand.Parameters[56].Value = ((int)(Original_LabPriceLink));
			this.Adapter.DeleteCommand.Parameters[57].Value = ((int)(Original_MatPriceLink));
			this.Adapter.DeleteCommand.Parameters[58].Value = ((int)(Original_EqpPriceLink));
			this.Adapter.DeleteCommand.Parameters[59].Value = ((bool)(Original_LabUseWaste));
			if ((Original_LabOrderUnitName == null)) {
				this.Adapter.DeleteCommand.Parameters[60].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[61].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.DeleteCommand.Parameters[60].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[61].Value = ((string)(Original_LabOrderUnitName));
			}
			this.Adapter.DeleteCommand.Parameters[62].Value = ((double)(Original_LabConversionFactor));
			if ((Original_LabMultDiv == null)) {
				throw new global::System.ArgumentNullException("Original_LabMultDiv");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[63].Value = ((string)(Original_LabMultDiv));
			}
			if ((Original_LabRoundDirection == null)) {
				throw new global::System.ArgumentNullException("Original_LabRoundDirection");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[64].Value = ((string)(Original_LabRoundDirection));
			}
			this.Adapter.DeleteCommand.Parameters[65].Value = ((double)(Original_LabRoundUnit));
			this.Adapter.DeleteCommand.Parameters[66].Value = ((double)(Original_LabPrice));
			if ((Original_LabPriceChangedDate.HasValue == true)) {
				this.Adapter.DeleteCommand.Parameters[67].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[68].Value = ((System.DateTime)(Original_LabPriceChangedDate.Value));
			}
			else {
				this.Adapter.DeleteCommand.Parameters[67].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[68].Value = global::System.DBNull.Value;
			}
			if ((Original_LabSubcategoryId.HasValue == true)) {
				this.Adapter.DeleteCommand.Parameters[69].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[70].Value = ((int)(Original_LabSubcategoryId.Value));
			}
			else {
				this.Adapter.DeleteCommand.Parameters[69].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[70].Value = global::System.DBNull.Value;
			}
			this.Adapter.DeleteCommand.Parameters[71].Value = ((bool)(Original_LabIsTaxable));
			if ((Original_LabJcCostCode == null)) {
				throw new global::System.ArgumentNullException("Original_LabJcCostCode");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[72].Value = ((string)(Original_LabJcCostCode));
			}
			if ((Original_LabJcCategory == null)) {
				throw new global::System.ArgumentNullException("Original_LabJcCategory");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[73].Value = ((string)(Original_LabJcCategory));
			}
			if ((Original_LabUnitsToJc == null)) {
				throw new global::System.ArgumentNullException("Original_LabUnitsToJc");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[74].Value = ((string)(Original_LabUnitsToJc));
			}
			this.Adapter.DeleteCommand.Parameters[75].Value = ((bool)(Original_MatUseWaste));
			if ((Original_MatOrderUnitName == null)) {
				this.Adapter.DeleteCommand.Parameters[76].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[77].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.DeleteCommand.Parameters[76].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[77].Value = ((string)(Original_MatOrderUnitName));
			}
			this.Adapter.DeleteCommand.Parameters[78].Value = ((double)(Original_MatConversionFactor));
			if ((Original_MatMultDiv == null)) {
				throw new global::System.ArgumentNullException("Original_MatMultDiv");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[79].Value = ((string)(Original_MatMultDiv));
			}
			if ((Original_MatRoundDirection == null)) {
				throw new global::System.ArgumentNullException("Original_MatRoundDirection");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[80].Value = ((string)(Original_MatRoundDirection));
			}
			this.Adapter.DeleteCommand.Parameters[81].Value = ((double)(Original_MatRoundUnit));
			this.Adapter.DeleteCommand.Parameters[82].Value = ((double)(Original_MatPrice));
			if ((Original_MatPriceChangedDate.HasValue == true)) {
				this.Adapter.DeleteCommand.Parameters[83].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[84].Value = ((System.DateTime)(Original_MatPriceChangedDate.Value));
			}
			else {
				this.Adapter.DeleteCommand.Parameters[83].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[84].Value = global::System.DBNull.Value;
			}
			if ((Original_MatSubcategoryId.HasValue == true)) {
				this.Adapter.DeleteCommand.Parameters[85].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[86].Value = ((int)(Original_MatSubcategoryId.Value));
			}
			else {
				this.Adapter.DeleteCommand.Parameters[85].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[86].Value = global::System.DBNull.Value;
			}
			this.Adapter.DeleteCommand.Parameters[87].Value = ((bool)(Original_MatIsTaxable));
			if ((Original_MatJcCostCode == null)) {
				throw new global::System.ArgumentNullException("Original_MatJcCostCode");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[88].Value = ((string)(Original_MatJcCostCode));
			}
			if ((Original_MatJcCategory == null)) {
				throw new global::System.ArgumentNullException("Original_MatJcCategory");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[89].Value = ((string)(Original_MatJcCategory));
			}
			if ((Original_MatUnitsToJc == null)) {
				throw new global::System.ArgumentNullException("Original_MatUnitsToJc");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[90].Value = ((string)(Original_MatUnitsToJc));
			}
			this.Adapter.DeleteCommand.Parameters[91].Value = ((bool)(Original_SubUseWaste));
			if ((Original_SubOrderUnitName == null)) {
				this.Adapter.DeleteCommand.Parameters[92].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[93].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.DeleteCommand.Parameters[92].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[93].Value = ((string)(Original_SubOrderUnitName));
			}
			this.Adapter.DeleteCommand.Parameters[94].Value = ((double)(Original_SubConversionFactor));
			if ((Original_SubMultDiv == null)) {
				throw new global::System.ArgumentNullException("Original_SubMultDiv");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[95].Value = ((string)(Original_SubMultDiv));
			}
			if ((Original_SubRoundDirection == null)) {
				throw new global::System.ArgumentNullException("Original_SubRoundDirection");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[96].Value = ((string)(Original_SubRoundDirection));
			}
			this.Adapter.DeleteCommand.Parameters[97].Value = ((double)(Original_SubRoundUnit));
			this.Adapter.DeleteCommand.Parameters[98].Value = ((double)(Original_SubPrice));
			if ((Original_SubPriceChangedDate.HasValue == true)) {
				this.Adapter.DeleteCommand.Parameters[99].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[100].Value = ((System.DateTime)(Original_SubPriceChangedDate.Value));
			}
			else {
				this.Adapter.DeleteCommand.Parameters[99].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[100].Value = global::System.DBNull.Value;
			}
			if ((Original_SubSubcategoryId.HasValue == true)) {
				this.Adapter.DeleteCommand.Parameters[101].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[102].Value = ((int)(Original_SubSubcategoryId.Value));
			}
			else {
				this.Adapter.DeleteCommand.Parameters[101].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[102].Value = global::System.DBNull.Value;
			}
			this.Adapter.DeleteCommand.Parameters[103].Value = ((bool)(Original_SubIsTaxable));
			if ((Original_SubJcCostCode == null)) {
				throw new global::System.ArgumentNullException("Original_SubJcCostCode");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[104].Value = ((string)(Original_SubJcCostCode));
			}
			if ((Original_SubJcCategory == null)) {
				throw new global::System.ArgumentNullException("Original_SubJcCategory");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[105].Value = ((string)(Original_SubJcCategory));
			}
			if ((Original_SubUnitsToJc == null)) {
				throw new global::System.ArgumentNullException("Original_SubUnitsToJc");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[106].Value = ((string)(Original_SubUnitsToJc));
			}
			this.Adapter.DeleteCommand.Parameters[107].Value = ((bool)(Original_EqpUseWaste));
			if ((Original_EqpOrderUnitName == null)) {
				this.Adapter.DeleteCommand.Parameters[108].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[109].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.DeleteCommand.Parameters[108].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[109].Value = ((string)(Original_EqpOrderUnitName));
			}
			this.Adapter.DeleteCommand.Parameters[110].Value = ((double)(Original_EqpConversionFactor));
			if ((Original_EqpMultDiv == null)) {
				throw new global::System.ArgumentNullException("Original_EqpMultDiv");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[111].Value = ((string)(Original_EqpMultDiv));
			}
			if ((Original_EqpRoundDirection == null)) {
				throw new global::System.ArgumentNullException("Original_EqpRoundDirection");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[112].Value = ((string)(Original_EqpRoundDirection));
			}
			this.Adapter.DeleteCommand.Parameters[113].Value = ((double)(Original_EqpRoundUnit));
			this.Adapter.DeleteCommand.Parameters[114].Value = ((double)(Original_EqpPrice));
			if ((Original_EqpPriceChangedDate.HasValue == true)) {
				this.Adapter.DeleteCommand.Parameters[115].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[116].Value = ((System.DateTime)(Original_EqpPriceChangedDate.Value));
			}
			else {
				this.Adapter.DeleteCommand.Parameters[115].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[116].Value = global::System.DBNull.Value;
			}
			if ((Original_EqpSubcategoryId.HasValue == true)) {
				this.Adapter.DeleteCommand.Parameters[117].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[118].Value = ((int)(Original_EqpSubcategoryId.Value));
			}
			else {
				this.Adapter.DeleteCommand.Parameters[117].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[118].Value = global::System.DBNull.Value;
			}
			this.Adapter.DeleteCommand.Parameters[119].Value = ((bool)(Original_EqpIsTaxable));
			if ((Original_EqpJcCostCode == null)) {
				throw new global::System.ArgumentNullException("Original_EqpJcCostCode");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[120].Value = ((string)(Original_EqpJcCostCode));
			}
			if ((Original_EqpJcCategory == null)) {
				throw new global::System.ArgumentNullException("Original_EqpJcCategory");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[121].Value = ((string)(Original_EqpJcCategory));
			}
			if ((Original_EqpUnitsToJc == null)) {
				throw new global::System.ArgumentNullException("Original_EqpUnitsToJc");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[122].Value = ((string)(Original_EqpUnitsToJc));
			}
			this.Adapter.DeleteCommand.Parameters[123].Value = ((bool)(Original_OthUseWaste));
			if ((Original_OthOrderUnitName == null)) {
				this.Adapter.DeleteCommand.Parameters[124].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[125].Value = global::System.DBNull.Value;
			}
			else {
				this.Adapter.DeleteCommand.Parameters[124].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[125].Value = ((string)(Original_OthOrderUnitName));
			}
			this.Adapter.DeleteCommand.Parameters[126].Value = ((double)(Original_OthConversionFactor));
			if ((Original_OthMultDiv == null)) {
				throw new global::System.ArgumentNullException("Original_OthMultDiv");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[127].Value = ((string)(Original_OthMultDiv));
			}
			if ((Original_OthRoundDirection == null)) {
				throw new global::System.ArgumentNullException("Original_OthRoundDirection");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[128].Value = ((string)(Original_OthRoundDirection));
			}
			this.Adapter.DeleteCommand.Parameters[129].Value = ((double)(Original_OthRoundUnit));
			this.Adapter.DeleteCommand.Parameters[130].Value = ((double)(Original_OthPrice));
			if ((Original_OthPriceChangedDate.HasValue == true)) {
				this.Adapter.DeleteCommand.Parameters[131].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[132].Value = ((System.DateTime)(Original_OthPriceChangedDate.Value));
			}
			else {
				this.Adapter.DeleteCommand.Parameters[131].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[132].Value = global::System.DBNull.Value;
			}
			if ((Original_OthSubcategoryId.HasValue == true)) {
				this.Adapter.DeleteCommand.Parameters[133].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[134].Value = ((int)(Original_OthSubcategoryId.Value));
			}
			else {
				this.Adapter.DeleteCommand.Parameters[133].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[134].Value = global::System.DBNull.Value;
			}
			this.Adapter.DeleteCommand.Parameters[135].Value = ((bool)(Original_OthIsTaxable));
			if ((Original_OthJcCostCode == null)) {
				throw new global::System.ArgumentNullException("Original_OthJcCostCode");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[136].Value = ((string)(Original_OthJcCostCode));
			}
			if ((Original_OthJcCategory == null)) {
				throw new global::System.ArgumentNullException("Original_OthJcCategory");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[137].Value = ((string)(Original_OthJcCategory));
			}
			if ((Original_OthUnitsToJc == null)) {
				throw new global::System.ArgumentNullException("Original_OthUnitsToJc");
			}
			else {
				this.Adapter.DeleteCommand.Parameters[138].Value = ((string)(Original_OthUnitsToJc));
			}
			if ((Original_CrewId.HasValue == true)) {
				this.Adapter.DeleteCommand.Parameters[139].Value = ((object)(0));
				this.Adapter.DeleteCommand.Parameters[140].Value = ((int)(Original_CrewId.Value));
			}
			else {
				this.Adapter.DeleteCommand.Parameters[139].Value = ((object)(1));
				this.Adapter.DeleteCommand.Parameters[140].Value = global::System.DBNull.Value;
			}
			this.Adapter.DeleteCommand.Parameters[141].Value = ((int)(Original_SubPriceLink));
			this.Adapter.DeleteCommand.Parameters[142].Value = ((int)(Original_OthPriceLink));
			global::System.Data.ConnectionState previousConnectionState = this.Adapter.DeleteCommand.Connection.State;
			if (((this.Adapter.DeleteCommand.Connection.State & global::System.Data.ConnectionState.Open) 
						!= global::System.Data.ConnectionState.Open)) {
				this.Adapter.DeleteCommand.Connection.Open();
			}
			try {
				int returnValue = this.Adapter.DeleteCommand.ExecuteNonQuery();
				return returnValue;
			}
			finally {
				if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
					this.Adapter.DeleteCommand.Connection.Close();
				}
			}
		}
	}
}
