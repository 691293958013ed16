namespace DorriVia.TypedDataSets.StandardDBTableAdapters {
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    public partial class ItemTableAdapter : global::System.ComponentModel.Component {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(string PhaseCode, string ItemCode, string Description, string TakeoffUnitName, string Formula, int WastePercent, string CategoryCodes, string BomClass, int BomPosition, string BomDescription, string PriceUpdateCode, string Wbs01, string Wbs02, string Wbs03, string Wbs04, string Wbs05, string Wbs06, string Wbs07, string Wbs08, string Wbs09, string Wbs10, string Wbs11, string Wbs12, string Wbs13, string Wbs14, string Wbs15, string Wbs16, string Wbs17, string Wbs18, string Wbs19, string Wbs20, string Wbs21, string Wbs22, string Wbs23, string Wbs24, string Wbs25, string Wbs26, string Wbs27, string Wbs28, string Wbs29, string Wbs30, string Wbs31, string Wbs32, string Wbs33, string Wbs34, string Wbs35, string Wbs36, string Wbs37, string Wbs38, string Wbs39, string Wbs40, string GroupPhase, string Note, int LabPriceLink, int MatPriceLink, int EqpPriceLink, bool LabUseWaste, string LabOrderUnitName, double LabConversionFactor, string LabMultDiv, string LabRoundDirection, double LabRoundUnit, double LabPrice, System.Nullable<System.DateTime> LabPriceChangedDate, System.Nullable<int> LabSubcategoryId, bool LabIsTaxable, string LabJcCostCode, string LabJcCategory, string LabUnitsToJc, bool MatUseWaste, string MatOrderUnitName, double MatConversionFactor, string MatMultDiv, string MatRoundDirection, double MatRoundUnit, double MatPrice, System.Nullable<System.DateTime> MatPriceChangedDate, System.Nullable<int> MatSubcategoryId, bool MatIsTaxable, string MatJcCostCode, string MatJcCategory, string MatUnitsToJc, bool SubUseWaste, string SubOrderUnitName, double SubConversionFactor, string SubMultDiv, string SubRoundDirection, double SubRoundUnit, double SubPrice, System.Nullable<System.DateTime> SubPriceChangedDate, System.Nullable<int> SubSubcategoryId, bool SubIsTaxable, string SubJcCostCode, string SubJcCategory, string SubUnitsToJc, bool EqpUseWaste, string EqpOrderUnitName, double EqpConversionFactor, string EqpMultDiv, string EqpRoundDirection, double EqpRoundUnit, double EqpPrice, System.Nullable<System.DateTime> EqpPriceChangedDate, System.Nullable<int> EqpSubcategoryId, bool EqpIsTaxable, string EqpJcCostCode, string EqpJcCategory, string EqpUnitsToJc, bool OthUseWaste, string OthOrderUnitName, double OthConversionFactor, string OthMultDiv, string OthRoundDirection, double OthRoundUnit, double OthPrice, System.Nullable<System.DateTime> OthPriceChangedDate, System.Nullable<int> OthSubcategoryId, bool OthIsTaxable, string OthJcCostCode, string OthJcCategory, string OthUnitsToJc, System.Nullable<int> CrewId, string LinkedUri, int SubPriceLink, int OthPriceLink) {
            if ((PhaseCode == null)) {
                throw new global::System.ArgumentNullException("PhaseCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[0].Value = ((string)(PhaseCode));
            }
            if ((ItemCode == null)) {
                throw new global::System.ArgumentNullException("ItemCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[1].Value = ((string)(ItemCode));
            }
            if ((Description == null)) {
                throw new global::System.ArgumentNullException("Description");
            }
            else {
                this.Adapter.InsertCommand.Parameters[2].Value = ((string)(Description));
            }
            if ((TakeoffUnitName == null)) {
                throw new global::System.ArgumentNullException("TakeoffUnitName");
            }
            else {
                this.Adapter.InsertCommand.Parameters[3].Value = ((string)(TakeoffUnitName));
            }
            if ((Formula == null)) {
                this.Adapter.InsertCommand.Parameters[4].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[4].Value = ((string)(Formula));
            }
            this.Adapter.InsertCommand.Parameters[5].Value = ((int)(WastePercent));
            if ((CategoryCodes == null)) {
                throw new global::System.ArgumentNullException("CategoryCodes");
            }
            else {
                this.Adapter.InsertCommand.Parameters[6].Value = ((string)(CategoryCodes));
            }
            if ((BomClass == null)) {
                this.Adapter.InsertCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[7].Value = ((string)(BomClass));
            }
            this.Adapter.InsertCommand.Parameters[8].Value = ((int)(BomPosition));
            if ((BomDescription == null)) {
                throw new global::System.ArgumentNullException("BomDescription");
            }
            else {
                this.Adapter.InsertCommand.Parameters[9].Value = ((string)(BomDescription));
            }
            if ((PriceUpdateCode == null)) {
                throw new global::System.ArgumentNullException("PriceUpdateCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[10].Value = ((string)(PriceUpdateCode));
            }
            if ((Wbs01 == null)) {
                throw new global::System.ArgumentNullException("Wbs01");
            }
            else {
                this.Adapter.InsertCommand.Parameters[11].Value = ((string)(Wbs01));
            }
            if ((Wbs02 == null)) {
                throw new global::System.ArgumentNullException("Wbs02");
            }
            else {
                this.Adapter.InsertCommand.Parameters[12].Value = ((string)(Wbs02));
            }
            if ((Wbs03 == null)) {
                throw new global::System.ArgumentNullException("Wbs03");
            }
            else {
                this.Adapter.InsertCommand.Parameters[13].Value = ((string)(Wbs03));
            }
            if ((Wbs04 == null)) {
                throw new global::System.ArgumentNullException("Wbs04");
            }
            else {
                this.Adapter.InsertCommand.Parameters[14].Value = ((string)(Wbs04));
            }
            if ((Wbs05 == null)) {
                throw new global::System.ArgumentNullException("Wbs05");
            }
            else {
                this.Adapter.InsertCommand.Parameters[15].Value = ((string)(Wbs05));
            }
            if ((Wbs06 == null)) {
                throw new global::System.ArgumentNullException("Wbs06");
            }
            else {
                this.Adapter.InsertCommand.Parameters[16].Value = ((string)(Wbs06));
            }
            if ((Wbs07 == null)) {
                throw new global::System.ArgumentNullException("Wbs07");
            }
            else {
                this.Adapter.InsertCommand.Parameters[17].Value = ((string)(Wbs07));
            }
            if ((Wbs08 == null)) {
                throw new global::System.ArgumentNullException("Wbs08");
            }
            else {
                this.Adapter.InsertCommand.Parameters[18].Value = ((string)(Wbs08));
            }
            if ((Wbs09 == null)) {
                throw new global::System.ArgumentNullException("Wbs09");
            }
            else {
                this.Adapter.InsertCommand.Parameters[19].Value = ((string)(Wbs09));
            }
            if ((Wbs10 == null)) {
                throw new global::System.ArgumentNullException("Wbs10");
            }
            else {
                this.Adapter.InsertCommand.Parameters[20].Value = ((string)(Wbs10));
            }
            if ((Wbs11 == null)) {
                throw new global::System.ArgumentNullException("Wbs11");
            }
            else {
                this.Adapter.InsertCommand.Parameters[21].Value = ((string)(Wbs11));
            }
            if ((Wbs12 == null)) {
                throw new global::System.ArgumentNullException("Wbs12");
            }
            else {
                this.Adapter.InsertCommand.Parameters[22].Value = ((string)(Wbs12));
            }
            if ((Wbs13 == null)) {
                throw new global::System.ArgumentNullException("Wbs13");
            }
            else {
                this.Adapter.InsertCommand.Parameters[23].Value = ((string)(Wbs13));
            }
            if ((Wbs14 == null)) {
                throw new global::System.ArgumentNullException("Wbs14");
            }
            else {
                this.Adapter.InsertCommand.Parameters[24].Value = ((string)(Wbs14));
            }
            if ((Wbs15 == null)) {
                throw new global::System.ArgumentNullException("Wbs15");
            }
            else {
                this.Adapter.InsertCommand.Parameters[25].Value = ((string)(Wbs15));
            }
            if ((Wbs16 == null)) {
                throw new global::System.ArgumentNullException("Wbs16");
            }
            else {
                this.Adapter.InsertCommand.Parameters[26].Value = ((string)(Wbs16));
            }
            if ((Wbs17 == null)) {
                throw new global::System.ArgumentNullException("Wbs17");
            }
            else {
                this.Adapter.InsertCommand.Parameters[27].Value = ((string)(Wbs17));
            }
            if ((Wbs18 == null)) {
                throw new global::System.ArgumentNullException("Wbs18");
            }
            else {
                this.Adapter.InsertCommand.Parameters[28].Value = ((string)(Wbs18));
            }
            if ((Wbs19 == null)) {
                throw new global::System.ArgumentNullException("Wbs19");
            }
            else {
                this.Adapter.InsertCommand.Parameters[29].Value = ((string)(Wbs19));
            }
            if ((Wbs20 == null)) {
                throw new global::System.ArgumentNullException("Wbs20");
            }
            else {
                this.Adapter.InsertCommand.Parameters[30].Value = ((string)(Wbs20));
            }
            if ((Wbs21 == null)) {
                throw new global::System.ArgumentNullException("Wbs21");
            }
            else {
                this.Adapter.InsertCommand.Parameters[31].Value = ((string)(Wbs21));
            }
            if ((Wbs22 == null)) {
                throw new global::System.ArgumentNullException("Wbs22");
            }
            else {
                this.Adapter.InsertCommand.Parameters[32].Value = ((string)(Wbs22));
            }
            if ((Wbs23 == null)) {
                throw new global::System.ArgumentNullException("Wbs23");
            }
            else {
                this.Adapter.InsertCommand.Parameters[33].Value = ((string)(Wbs23));
            }
            if ((Wbs24 == null)) {
                throw new global::System.ArgumentNullException("Wbs24");
            }
            else {
                this.Adapter.InsertCommand.Parameters[34].Value = ((string)(Wbs24));
            }
            if ((Wbs25 == null)) {
                throw new global::System.ArgumentNullException("Wbs25");
            }
            else {
                this.Adapter.InsertCommand.Parameters[35].Value = ((string)(Wbs25));
            }
            if ((Wbs26 == null)) {
                throw new global::System.ArgumentNullException("Wbs26");
            }
            else {
                this.Adapter.InsertCommand.Parameters[36].Value = ((string)(Wbs26));
            }
            if ((Wbs27 == null)) {
                throw new global::System.ArgumentNullException("Wbs27");
            }
            else {
                this.Adapter.InsertCommand.Parameters[37].Value = ((string)(Wbs27));
            }
            if ((Wbs28 == null)) {
                throw new global::System.ArgumentNullException("Wbs28");
            }
            else {
                this.Adapter.InsertCommand.Parameters[38].Value = ((string)(Wbs28));
            }
            if ((Wbs29 == null)) {
                throw new global::System.ArgumentNullException("Wbs29");
            }
            else {
                this.Adapter.InsertCommand.Parameters[39].Value = ((string)(Wbs29));
            }
            if ((Wbs30 == null)) {
                throw new global::System.ArgumentNullException("Wbs30");
            }
            else {
                this.Adapter.InsertCommand.Parameters[40].Value = ((string)(Wbs30));
            }
            if ((Wbs31 == null)) {
                throw new global::System.ArgumentNullException("Wbs31");
            }
            else {
                this.Adapter.InsertCommand.Parameters[41].Value = ((string)(Wbs31));
            }
            if ((Wbs32 == null)) {
                throw new global::System.ArgumentNullException("Wbs32");
            }
            else {
                this.Adapter.InsertCommand.Parameters[42].Value = ((string)(Wbs32));
            }
            if ((Wbs33 == null)) {
                throw new global::System.ArgumentNullException("Wbs33");
            }
            else {
                this.Adapter.InsertCommand.Parameters[43].Value = ((string)(Wbs33));
            }
            if ((Wbs34 == null)) {
                throw new global::System.ArgumentNullException("Wbs34");
            }
            else {
                this.Adapter.InsertCommand.Parameters[44].Value = ((string)(Wbs34));
            }
            if ((Wbs35 == null)) {
                throw new global::System.ArgumentNullException("Wbs35");
            }
            else {
                this.Adapter.InsertCommand.Parameters[45].Value = ((string)(Wbs35));
            }
            if ((Wbs36 == null)) {
                throw new global::System.ArgumentNullException("Wbs36");
            }
            else {
                this.Adapter.InsertCommand.Parameters[46].Value = ((string)(Wbs36));
            }
            if ((Wbs37 == null)) {
                throw new global::System.ArgumentNullException("Wbs37");
            }
            else {
                this.Adapter.InsertCommand.Parameters[47].Value = ((string)(Wbs37));
            }
            if ((Wbs38 == null)) {
                throw new global::System.ArgumentNullException("Wbs38");
            }
            else {
                this.Adapter.InsertCommand.Parameters[48].Value = ((string)(Wbs38));
            }
            if ((Wbs39 == null)) {
                throw new global::System.ArgumentNullException("Wbs39");
            }
            else {
                this.Adapter.InsertCommand.Parameters[49].Value = ((string)(Wbs39));
            }
            if ((Wbs40 == null)) {
                throw new global::System.ArgumentNullException("Wbs40");
            }
            else {
                this.Adapter.InsertCommand.Parameters[50].Value = ((string)(Wbs40));
            }
            if ((GroupPhase == null)) {
                this.Adapter.InsertCommand.Parameters[51].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[51].Value = ((string)(GroupPhase));
            }
            if ((Note == null)) {
                throw new global::System.ArgumentNullException("Note");
            }
            else {
                this.Adapter.InsertCommand.Parameters[52].Value = ((string)(Note));
            }
            this.Adapter.InsertCommand.Parameters[53].Value = ((int)(LabPriceLink));
            this.Adapter.InsertCommand.Parameters[54].Value = ((int)(MatPriceLink));
            this.Adapter.InsertCommand.Parameters[55].Value = ((int)(EqpPriceLink));
            this.Adapter.InsertCommand.Parameters[56].Value = ((bool)(LabUseWaste));
            if ((LabOrderUnitName == null)) {
                this.Adapter.InsertCommand.Parameters[57].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[57].Value = ((string)(LabOrderUnitName));
            }
            this.Adapter.InsertCommand.Parameters[58].Value = ((double)(LabConversionFactor));
            if ((LabMultDiv == null)) {
                throw new global::System.ArgumentNullException("LabMultDiv");
            }
            else {
                this.Adapter.InsertCommand.Parameters[59].Value = ((string)(LabMultDiv));
            }
            if ((LabRoundDirection == null)) {
                throw new global::System.ArgumentNullException("LabRoundDirection");
            }
            else {
                this.Adapter.InsertCommand.Parameters[60].Value = ((string)(LabRoundDirection));
            }
            this.Adapter.InsertCommand.Parameters[61].Value = ((double)(LabRoundUnit));
            this.Adapter.InsertCommand.Parameters[62].Value = ((double)(LabPrice));
            if ((LabPriceChangedDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[63].Value = ((System.DateTime)(LabPriceChangedDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[63].Value = global::System.DBNull.Value;
            }
            if ((LabSubcategoryId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[64].Value = ((int)(LabSubcategoryId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[64].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[65].Value = ((bool)(LabIsTaxable));
            if ((LabJcCostCode == null)) {
                throw new global::System.ArgumentNullException("LabJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[66].Value = ((string)(LabJcCostCode));
            }
            if ((LabJcCategory == null)) {
                throw new global::System.ArgumentNullException("LabJcCategory");
            }
            else {
                this.Adapter.InsertCommand.Parameters[67].Value = ((string)(LabJcCategory));
            }
            if ((LabUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("LabUnitsToJc");
            }
            else {
                this.Adapter.InsertCommand.Parameters[68].Value = ((string)(LabUnitsToJc));
            }
            this.Adapter.InsertCommand.Parameters[69].Value = ((bool)(MatUseWaste));
            if ((MatOrderUnitName == null)) {
                this.Adapter.InsertCommand.Parameters[70].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[70].Value = ((string)(MatOrderUnitName));
            }
            this.Adapter.InsertCommand.Parameters[71].Value = ((double)(MatConversionFactor));
            if ((MatMultDiv == null)) {
                throw new global::System.ArgumentNullException("MatMultDiv");
            }
            else {
                this.Adapter.InsertCommand.Parameters[72].Value = ((string)(MatMultDiv));
            }
            if ((MatRoundDirection == null)) {
                throw new global::System.ArgumentNullException("MatRoundDirection");
            }
            else {
                this.Adapter.InsertCommand.Parameters[73].Value = ((string)(MatRoundDirection));
            }
            this.Adapter.InsertCommand.Parameters[74].Value = ((double)(MatRoundUnit));
            this.Adapter.InsertCommand.Parameters[75].Value = ((double)(MatPrice));
            if ((MatPriceChangedDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[76].Value = ((System.DateTime)(MatPriceChangedDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[76].Value = global::System.DBNull.Value;
            }
            if ((MatSubcategoryId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[77].Value = ((int)(MatSubcategoryId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[77].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[78].Value = ((bool)(MatIsTaxable));
            if ((MatJcCostCode == null)) {
                throw new global::System.ArgumentNullException("MatJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[79].Value = ((string)(MatJcCostCode));
            }
            if ((MatJcCategory == null)) {
                throw new global::System.ArgumentNullException("MatJcCategory");
            }
            else {
                this.Adapter.InsertCommand.Parameters[80].Value = ((string)(MatJcCategory));
            }
            if ((MatUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("MatUnitsToJc");
            }
            else {
                this.Adapter.InsertCommand.Parameters[81].Value = ((string)(MatUnitsToJc));
            }
            this.Adapter.InsertCommand.Parameters[82].Value = ((bool)(SubUseWaste));
            if ((SubOrderUnitName == null)) {
                this.Adapter.InsertCommand.Parameters[83].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[83].Value = ((string)(SubOrderUnitName));
            }
            this.Adapter.InsertCommand.Parameters[84].Value = ((double)(SubConversionFactor));
            if ((SubMultDiv == null)) {
                throw new global::System.ArgumentNullException("SubMultDiv");
            }
            else {
                this.Adapter.InsertCommand.Parameters[85].Value = ((string)(SubMultDiv));
            }
            if ((SubRoundDirection == null)) {
                throw new global::System.ArgumentNullException("SubRoundDirection");
            }
            else {
                this.Adapter.InsertCommand.Parameters[86].Value = ((string)(SubRoundDirection));
            }
            this.Adapter.InsertCommand.Parameters[87].Value = ((double)(SubRoundUnit));
            this.Adapter.InsertCommand.Parameters[88].Value = ((double)(SubPrice));
            if ((SubPriceChangedDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[89].Value = ((System.DateTime)(SubPriceChangedDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[89].Value = global::System.DBNull.Value;
            }
            if ((SubSubcategoryId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[90].Value = ((int)(SubSubcategoryId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[90].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[91].Value = ((bool)(SubIsTaxable));
            if ((SubJcCostCode == null)) {
                throw new global::System.ArgumentNullException("SubJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[92].Value = ((string)(SubJcCostCode));
            }
            if ((SubJcCategory == null)) {
                throw new global::System.ArgumentNullException("SubJcCategory");
            }
            else {
                this.Adapter.InsertCommand.Parameters[93].Value = ((string)(SubJcCategory));
            }
            if ((SubUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("SubUnitsToJc");
            }
            else {
                this.Adapter.InsertCommand.Parameters[94].Value = ((string)(SubUnitsToJc));
            }
            this.Adapter.InsertCommand.Parameters[95].Value = ((bool)(EqpUseWaste));
            if ((EqpOrderUnitName == null)) {
                this.Adapter.InsertCommand.Parameters[96].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[96].Value = ((string)(EqpOrderUnitName));
            }
            this.Adapter.InsertCommand.Parameters[97].Value = ((double)(EqpConversionFactor));
            if ((EqpMultDiv == null)) {
                throw new global::System.ArgumentNullException("EqpMultDiv");
            }
            else {
                this.Adapter.InsertCommand.Parameters[98].Value = ((string)(EqpMultDiv));
            }
            if ((EqpRoundDirection == null)) {
                throw new global::System.ArgumentNullException("EqpRoundDirection");
            }
            else {
                this.Adapter.InsertCommand.Parameters[99].Value = ((string)(EqpRoundDirection));
            }
            this.Adapter.InsertCommand.Parameters[100].Value = ((double)(EqpRoundUnit));
            this.Adapter.InsertCommand.Parameters[101].Value = ((double)(EqpPrice));
            if ((EqpPriceChangedDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[102].Value = ((System.DateTime)(EqpPriceChangedDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[102].Value = global::System.DBNull.Value;
            }
            if ((EqpSubcategoryId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[103].Value = ((int)(EqpSubcategoryId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[103].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[104].Value = ((bool)(EqpIsTaxable));
            if ((EqpJcCostCode == null)) {
                throw new global::System.ArgumentNullException("EqpJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[105].Value = ((string)(EqpJcCostCode));
            }
            if ((EqpJcCategory == null)) {
                throw new global::System.ArgumentNullException("EqpJcCategory");
            }
            else {
                this.Adapter.InsertCommand.Parameters[106].Value = ((string)(EqpJcCategory));
            }
            if ((EqpUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("EqpUnitsToJc");
            }
            else {
                this.Adapter.InsertCommand.Parameters[107].Value = ((string)(EqpUnitsToJc));
            }
            this.Adapter.InsertCommand.Parameters[108].Value = ((bool)(OthUseWaste));
            if ((OthOrderUnitName == null)) {
                this.Adapter.InsertCommand.Parameters[109].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[109].Value = ((string)(OthOrderUnitName));
            }
            this.Adapter.InsertCommand.Parameters[110].Value = ((double)(OthConversionFactor));
            if ((OthMultDiv == null)) {
                throw new global::System.ArgumentNullException("OthMultDiv");
            }
            else {
                this.Adapter.InsertCommand.Parameters[111].Value = ((string)(OthMultDiv));
            }
            if ((OthRoundDirection == null)) {
                throw new global::System.ArgumentNullException("OthRoundDirection");
            }
            else {
                this.Adapter.InsertCommand.Parameters[112].Value = ((string)(OthRoundDirection));
            }
            this.Adapter.InsertCommand.Parameters[113].Value = ((double)(OthRoundUnit));
            this.Adapter.InsertCommand.Parameters[114].Value = ((double)(OthPrice));
            if ((OthPriceChangedDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[115].Value = ((System.DateTime)(OthPriceChangedDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[115].Value = global::System.DBNull.Value;
            }
            if ((OthSubcategoryId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[116].Value = ((int)(OthSubcategoryId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[116].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[117].Value = ((bool)(OthIsTaxable));
            if ((OthJcCostCode == null)) {
                throw new global::System.ArgumentNullException("OthJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[118].Value = ((string)(OthJcCostCode));
            }
            if ((OthJcCategory == null)) {
                throw new global::System.ArgumentNullException("OthJcCategory");
            }
            else {
                this.Adapter.InsertCommand.Parameters[119].Value = ((string)(OthJcCategory));
            }
            if ((OthUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("OthUnitsToJc");
            }
            else {
                this.Adapter.InsertCommand.Parameters[120].Value = ((string)(OthUnitsToJc));
            }
            if ((CrewId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[121].Value = ((int)(CrewId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[121].Value = global::System.DBNull.Value;
            }
            if ((LinkedUri == null)) {
                throw new global::System.ArgumentNullException("LinkedUri");
            }
            else {
                this.Adapter.InsertCommand.Parameters[122].Value = ((string)(LinkedUri));
            }
            this.Adapter.InsertCommand.Parameters[123].Value = ((int)(SubPriceLink));
            this.Adapter.InsertCommand.Parameters[124].Value = ((int)(OthPriceLink));
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            if (((this.Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.InsertCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
            return returnValue;
        }
    }
}
#pragma warning restore 1591
