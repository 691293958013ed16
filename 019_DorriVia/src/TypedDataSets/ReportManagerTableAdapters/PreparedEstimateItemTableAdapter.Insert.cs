/*
 * Writes one row of prepared estimate item data through the adapter's insert command. Insert
 * copies each of its 192 arguments into the command parameter at the same position, from
 * EstimateId at index 0 to OthPriceLink at index 191. It then runs the command once and returns
 * the affected-row count. Three null rules apply: a required string that is null throws before the
 * command runs, optional strings and Nullable values become DBNull, and plain value types are
 * bound as given. The connection is opened only when it is not already open, and it is closed
 * afterwards only if it started closed.
 */
namespace DorriVia.TypedDataSets.ReportManagerTableAdapters {
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public partial class PreparedEstimateItemTableAdapter : global::System.ComponentModel.Component {
        /// <summary>
        /// Debuggers that show only user code step over this method. The DataObjectMethod attribute
        /// two lines below marks Insert as the component's default insert method for data-binding
        /// tools. Those tools therefore see this exact signature, and changing it changes what they
        /// bind to.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(int EstimateId, int ItemId, int SequenceNumber, int SpreadsheetOrdinality, bool UpdateDatabase, string PhaseCode, string ItemCode, string Description, double TakeoffQuantity, string TakeoffUnitName, int WastePercent, global::System.Nullable<int> CrewId, bool IsOneTimeCrew, string CategoryCodes, bool LabUseWaste, string LabOrderUnitName, double LabConversionFactor, string LabMultDiv, string LabRoundDirection, double LabRoundUnit, double LabPrice, double LabAmount, global::System.Nullable<int> LabSubcategoryId, bool LabIsTaxable, string LabJcCostCode, string LabJcCategory, string LabUnitsToJc, double LabFactor, int LabPriceLink, double LabProductivityFactor, global::System.Nullable<int> LabRateTableId, double LabCrewTotalPrice, double LabCrewBasePrice, double LabManHours, double LabCount, bool MatUseWaste, string MatOrderUnitName, double MatConversionFactor, string MatMultDiv, string MatRoundDirection, double MatRoundUnit, double MatPrice, double MatAmount, global::System.Nullable<int> MatSubcategoryId, bool MatIsTaxable, string MatJcCostCode, string MatJcCategory, string MatUnitsToJc, double MatFactor, int MatPriceLink, string BomClass, int BomPosition, string BomDescription, global::System.Nullable<global::System.Guid> VendorCompanyId, bool SubUseWaste, string SubOrderUnitName, double SubConversionFactor, string SubMultDiv, string SubRoundDirection, double SubRoundUnit, double SubPrice, double SubAmount, global::System.Nullable<int> SubSubcategoryId, bool SubIsTaxable, string SubJcCostCode, string SubJcCategory, string SubUnitsToJc, double SubFactor, global::System.Nullable<global::System.Guid> SubcontractorCompanyId, global::System.Nullable<int> BidGroupId, bool EqpUseWaste, string EqpOrderUnitName, double EqpConversionFactor, string EqpMultDiv, string EqpRoundDirection, double EqpRoundUnit, double EqpPrice, double EqpAmount, global::System.Nullable<int> EqpSubcategoryId, bool EqpIsTaxable, string EqpJcCostCode, string EqpJcCategory, string EqpUnitsToJc, double EqpFactor, int EqpPriceLink, double EqpProductivityFactor, global::System.Nullable<int> EqpRateTableId, double EqpCrewTotalPrice, double EqpCrewBasePrice, double EqpManHours, double EqpCount, bool OthUseWaste, string OthOrderUnitName, double OthConversionFactor, string OthMultDiv, string OthRoundDirection, double OthRoundUnit, double OthPrice, double OthAmount, global::System.Nullable<int> OthSubcategoryId, bool OthIsTaxable, string OthJcCostCode, string OthJcCategory, string OthUnitsToJc, double OthFactor, global::System.DateTime AuditDate, string Location, string PriceUpdateCode, string Wbs01, string Wbs02, string Wbs03, string Wbs04, string Wbs05, string Wbs06, string Wbs07, string Wbs08, string Wbs09, string Wbs10, string Wbs11, string Wbs12, string Wbs13, string Wbs14, string Wbs15, string Wbs16, string Wbs17, string Wbs18, string Wbs19, string Wbs20, string Wbs21, string Wbs22, string Wbs23, string Wbs24, string Wbs25, string Wbs26, string Wbs27, string Wbs28, string Wbs29, string Wbs30, string Wbs31, string Wbs32, string Wbs33, string Wbs34, string Wbs35, string Wbs36, string Wbs37, string Wbs38, string Wbs39, string Wbs40, string Note, string Formula, global::System.Nullable<int> AssemblyDetailId, string LinkedUri, global::System.Nullable<int> ModelId, string CombinedJcCostCode, int CombinedAssemblyId, global::System.Nullable<int> AssemblyId, global::System.Nullable<int> AlternateId, string AlternateName, global::System.Nullable<int> AlternateStatusId, string AlternateStatusName, bool AlternateStatusIncluded, double LabAllocatedAmount, double MatAllocatedAmount, double SubAllocatedAmount, double EqpAllocatedAmount, double OthAllocatedAmount, double LabBaseProductivity, double EqpBaseProductivity, double LabBaseOrderQuantity, double EqpBaseOrderQuantity, double LabOrderQuantity, double MatOrderQuantity, double SubOrderQuantity, double EqpOrderQuantity, double OthOrderQuantity, double LabBasePrice, double MatBasePrice, double SubBasePrice, double EqpBasePrice, double OthBasePrice, double LabBaseAmount, double MatBaseAmount, double SubBaseAmount, double EqpBaseAmount, double OthBaseAmount, global::System.Nullable<global::System.DateTime> LabPriceChangedDate, global::System.Nullable<global::System.DateTime> MatPriceChangedDate, global::System.Nullable<global::System.DateTime> SubPriceChangedDate, global::System.Nullable<global::System.DateTime> EqpPriceChangedDate, global::System.Nullable<global::System.DateTime> OthPriceChangedDate, int SubPriceLink, int OthPriceLink) {
            // The first five values are ints and a bool, so they have no null case and are bound
            // at once. The casts do not change the value; they only box it into the parameter's
            // object-typed Value.
            this.Adapter.InsertCommand.Parameters[0].Value = ((int)(EstimateId));
            this.Adapter.InsertCommand.Parameters[1].Value = ((int)(ItemId));
            this.Adapter.InsertCommand.Parameters[2].Value = ((int)(SequenceNumber));
            this.Adapter.InsertCommand.Parameters[3].Value = ((int)(SpreadsheetOrdinality));
            this.Adapter.InsertCommand.Parameters[4].Value = ((bool)(UpdateDatabase));
            // Required string rule: a null PhaseCode throws ArgumentNullException naming the
            // argument. Checks run in argument order, so if both PhaseCode and Note are null, the
            // exception names PhaseCode. Parameters 0 to 4 already hold this call's values when it
            // throws, and they stay on the command until a later call overwrites them. No
            // connection has been opened at that point.
            if ((PhaseCode == null)) {
                throw new global::System.ArgumentNullException("PhaseCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[5].Value = ((string)(PhaseCode));
            }
            // ItemCode and Description follow the same required rule at parameters 6 and 7. Only
            // null is rejected: any non-null string passes and is bound unchanged, with no length
            // or format check here.
            if ((ItemCode == null)) {
                throw new global::System.ArgumentNullException("ItemCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[6].Value = ((string)(ItemCode));
            }
            if ((Description == null)) {
                throw new global::System.ArgumentNullException("Description");
            }
            else {
                this.Adapter.InsertCommand.Parameters[7].Value = ((string)(Description));
            }
            // TakeoffQuantity is a double and is bound without a check. TakeoffUnitName at
            // parameter 9 is required, while the order units in each cost block below are
            // optional.
            this.Adapter.InsertCommand.Parameters[8].Value = ((double)(TakeoffQuantity));
            if ((TakeoffUnitName == null)) {
                throw new global::System.ArgumentNullException("TakeoffUnitName");
            }
            else {
                this.Adapter.InsertCommand.Parameters[9].Value = ((string)(TakeoffUnitName));
            }
            // WastePercent is a plain int. Nothing here limits its range, so any int, including
            // negatives or values above 100, reaches the command unchanged.
            this.Adapter.InsertCommand.Parameters[10].Value = ((int)(WastePercent));
            // Nullable rule: if CrewId has a value, it is unwrapped and bound as an int. If it has
            // none, DBNull.Value is bound instead of a C# null, because ADO.NET parameters express
            // database NULL with DBNull. The same pattern repeats for every Nullable argument
            // below, including the Guid and DateTime ones.
            if ((CrewId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[11].Value = ((int)(CrewId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[11].Value = global::System.DBNull.Value;
            }
            // IsOneTimeCrew is a bool. It is bound independently of CrewId, so a true flag with no
            // CrewId, or the reverse, is passed through as given.
            this.Adapter.InsertCommand.Parameters[12].Value = ((bool)(IsOneTimeCrew));
            // CategoryCodes is required like PhaseCode. It is the last field before the Lab block
            // begins at parameter 14.
            if ((CategoryCodes == null)) {
                throw new global::System.ArgumentNullException("CategoryCodes");
            }
            else {
                this.Adapter.InsertCommand.Parameters[13].Value = ((string)(CategoryCodes));
            }
            // The Lab block covers parameters 14 to 34 in this order: waste flag, order unit,
            // conversion factor, mult/div text, round direction, round unit, price, amount,
            // subcategory, tax flag, three job-cost strings, factor, price link, productivity
            // factor, rate table, crew total and base prices, man-hours and count. The Mat, Sub,
            // Eqp and Oth blocks reuse the first part of this order. Only Lab and Eqp carry the
            // productivity, rate table and crew fields.
            this.Adapter.InsertCommand.Parameters[14].Value = ((bool)(LabUseWaste));
            // Optional string rule: a null LabOrderUnitName does not throw; it is bound as DBNull.
            // Only the five OrderUnitName arguments, BomClass and Location follow this rule. Every
            // other string argument in the method is required.
            if ((LabOrderUnitName == null)) {
                this.Adapter.InsertCommand.Parameters[15].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[15].Value = ((string)(LabOrderUnitName));
            }
            // LabConversionFactor is bound as given. Any conversion or rounding it implies is not
            // applied here, so the amounts stored are exactly the ones the caller computed.
            this.Adapter.InsertCommand.Parameters[16].Value = ((double)(LabConversionFactor));
            // LabMultDiv and LabRoundDirection are required strings. The method passes them
            // through without checking their content against any fixed set of values.
            if ((LabMultDiv == null)) {
                throw new global::System.ArgumentNullException("LabMultDiv");
            }
            else {
                this.Adapter.InsertCommand.Parameters[17].Value = ((string)(LabMultDiv));
            }
            if ((LabRoundDirection == null)) {
                throw new global::System.ArgumentNullException("LabRoundDirection");
            }
            else {
                this.Adapter.InsertCommand.Parameters[18].Value = ((string)(LabRoundDirection));
            }
            // LabRoundUnit, LabPrice and LabAmount are bound exactly as given. No rounding or
            // recalculation happens here, so LabAmount is stored even if it disagrees with the
            // other Lab values.
            this.Adapter.InsertCommand.Parameters[19].Value = ((double)(LabRoundUnit));
            this.Adapter.InsertCommand.Parameters[20].Value = ((double)(LabPrice));
            this.Adapter.InsertCommand.Parameters[21].Value = ((double)(LabAmount));
            // For example, LabSubcategoryId = 7 binds 7 to parameter 22, while a LabSubcategoryId
            // with no value binds DBNull.Value.
            if ((LabSubcategoryId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[22].Value = ((int)(LabSubcategoryId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[22].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[23].Value = ((bool)(LabIsTaxable));
            // The three Lab job-cost strings at parameters 24, 25 and 26 are all required. A null
            // in any of them stops the call before the Lab numeric fields after them are bound.
            if ((LabJcCostCode == null)) {
                throw new global::System.ArgumentNullException("LabJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[24].Value = ((string)(LabJcCostCode));
            }
            if ((LabJcCategory == null)) {
                throw new global::System.ArgumentNullException("LabJcCategory");
            }
            else {
                this.Adapter.InsertCommand.Parameters[25].Value = ((string)(LabJcCategory));
            }
            if ((LabUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("LabUnitsToJc");
            }
            else {
                this.Adapter.InsertCommand.Parameters[26].Value = ((string)(LabUnitsToJc));
            }
            this.Adapter.InsertCommand.Parameters[27].Value = ((double)(LabFactor));
            // LabPriceLink is a plain int at index 28. MatPriceLink and EqpPriceLink also sit
            // inside their blocks, at 49 and 84. SubPriceLink and OthPriceLink are bound last, at
            // 190 and 191.
            this.Adapter.InsertCommand.Parameters[28].Value = ((int)(LabPriceLink));
            this.Adapter.InsertCommand.Parameters[29].Value = ((double)(LabProductivityFactor));
            // LabRateTableId is nullable and falls back to DBNull. The crew prices, man-hours and
            // count that follow, at 31 to 34, are doubles and are always bound.
            if ((LabRateTableId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[30].Value = ((int)(LabRateTableId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[30].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[31].Value = ((double)(LabCrewTotalPrice));
            this.Adapter.InsertCommand.Parameters[32].Value = ((double)(LabCrewBasePrice));
            this.Adapter.InsertCommand.Parameters[33].Value = ((double)(LabManHours));
            this.Adapter.InsertCommand.Parameters[34].Value = ((double)(LabCount));
            // The Mat block covers parameters 35 to 49. It has the same layout as Lab up to the
            // price link, without the productivity, rate table and crew fields. For example,
            // MatUseWaste at 35 matches LabUseWaste at 14, and MatPriceLink at 49 matches
            // LabPriceLink at 28.
            this.Adapter.InsertCommand.Parameters[35].Value = ((bool)(MatUseWaste));
            // MatOrderUnitName is optional and maps null to DBNull, matching LabOrderUnitName at
            // index 15.
            if ((MatOrderUnitName == null)) {
                this.Adapter.InsertCommand.Parameters[36].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[36].Value = ((string)(MatOrderUnitName));
            }
            this.Adapter.InsertCommand.Parameters[37].Value = ((double)(MatConversionFactor));
            // MatMultDiv and MatRoundDirection are required, at 38 and 39, as in every block.
            if ((MatMultDiv == null)) {
                throw new global::System.ArgumentNullException("MatMultDiv");
            }
            else {
                this.Adapter.InsertCommand.Parameters[38].Value = ((string)(MatMultDiv));
            }
            if ((MatRoundDirection == null)) {
                throw new global::System.ArgumentNullException("MatRoundDirection");
            }
            else {
                this.Adapter.InsertCommand.Parameters[39].Value = ((string)(MatRoundDirection));
            }
            this.Adapter.InsertCommand.Parameters[40].Value = ((double)(MatRoundUnit));
            this.Adapter.InsertCommand.Parameters[41].Value = ((double)(MatPrice));
            this.Adapter.InsertCommand.Parameters[42].Value = ((double)(MatAmount));
            // MatSubcategoryId is nullable. With no value, parameter 43 gets DBNull.
            if ((MatSubcategoryId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[43].Value = ((int)(MatSubcategoryId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[43].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[44].Value = ((bool)(MatIsTaxable));
            // The Mat job-cost strings at 45, 46 and 47 are required. A null here leaves the Lab
            // values already written to the command.
            if ((MatJcCostCode == null)) {
                throw new global::System.ArgumentNullException("MatJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[45].Value = ((string)(MatJcCostCode));
            }
            if ((MatJcCategory == null)) {
                throw new global::System.ArgumentNullException("MatJcCategory");
            }
            else {
                this.Adapter.InsertCommand.Parameters[46].Value = ((string)(MatJcCategory));
            }
            if ((MatUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("MatUnitsToJc");
            }
            else {
                this.Adapter.InsertCommand.Parameters[47].Value = ((string)(MatUnitsToJc));
            }
            this.Adapter.InsertCommand.Parameters[48].Value = ((double)(MatFactor));
            this.Adapter.InsertCommand.Parameters[49].Value = ((int)(MatPriceLink));
            // BomClass is optional (null becomes DBNull), but BomDescription at 52 is required. A
            // caller must therefore pass a non-null string for BomDescription even when BomClass
            // is null. BomPosition between them is a plain int.
            if ((BomClass == null)) {
                this.Adapter.InsertCommand.Parameters[50].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[50].Value = ((string)(BomClass));
            }
            this.Adapter.InsertCommand.Parameters[51].Value = ((int)(BomPosition));
            if ((BomDescription == null)) {
                throw new global::System.ArgumentNullException("BomDescription");
            }
            else {
                this.Adapter.InsertCommand.Parameters[52].Value = ((string)(BomDescription));
            }
            // VendorCompanyId is a nullable Guid. A value is bound as a Guid, and no value is
            // bound as DBNull.
            if ((VendorCompanyId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[53].Value = ((System.Guid)(VendorCompanyId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[53].Value = global::System.DBNull.Value;
            }
            // The Sub block covers parameters 54 to 67 and matches the Mat layout, with each index
            // 19 above its Mat counterpart: MatFactor at 48 corresponds to SubFactor at 67. The
            // block has no in-block price link, because SubPriceLink is bound at 190.
            this.Adapter.InsertCommand.Parameters[54].Value = ((bool)(SubUseWaste));
            // SubOrderUnitName is optional; a null becomes DBNull.
            if ((SubOrderUnitName == null)) {
                this.Adapter.InsertCommand.Parameters[55].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[55].Value = ((string)(SubOrderUnitName));
            }
            this.Adapter.InsertCommand.Parameters[56].Value = ((double)(SubConversionFactor));
            // The Sub text fields follow the same required rule as those in Lab and Mat.
            if ((SubMultDiv == null)) {
                throw new global::System.ArgumentNullException("SubMultDiv");
            }
            else {
                this.Adapter.InsertCommand.Parameters[57].Value = ((string)(SubMultDiv));
            }
            if ((SubRoundDirection == null)) {
                throw new global::System.ArgumentNullException("SubRoundDirection");
            }
            else {
                this.Adapter.InsertCommand.Parameters[58].Value = ((string)(SubRoundDirection));
            }
            this.Adapter.InsertCommand.Parameters[59].Value = ((double)(SubRoundUnit));
            this.Adapter.InsertCommand.Parameters[60].Value = ((double)(SubPrice));
            this.Adapter.InsertCommand.Parameters[61].Value = ((double)(SubAmount));
            // SubSubcategoryId is nullable; parameter 62 gets DBNull when it has no value.
            if ((SubSubcategoryId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[62].Value = ((int)(SubSubcategoryId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[62].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[63].Value = ((bool)(SubIsTaxable));
            // The Sub job-cost strings at 64, 65 and 66 are required.
            if ((SubJcCostCode == null)) {
                throw new global::System.ArgumentNullException("SubJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[64].Value = ((string)(SubJcCostCode));
            }
            if ((SubJcCategory == null)) {
                throw new global::System.ArgumentNullException("SubJcCategory");
            }
            else {
                this.Adapter.InsertCommand.Parameters[65].Value = ((string)(SubJcCategory));
            }
            if ((SubUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("SubUnitsToJc");
            }
            else {
                this.Adapter.InsertCommand.Parameters[66].Value = ((string)(SubUnitsToJc));
            }
            this.Adapter.InsertCommand.Parameters[67].Value = ((double)(SubFactor));
            // SubcontractorCompanyId at 68 is a nullable Guid and BidGroupId at 69 is a nullable
            // int. Both become DBNull when empty, so neither link is needed for the row to be
            // written.
            if ((SubcontractorCompanyId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[68].Value = ((System.Guid)(SubcontractorCompanyId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[68].Value = global::System.DBNull.Value;
            }
            if ((BidGroupId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[69].Value = ((int)(BidGroupId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[69].Value = global::System.DBNull.Value;
            }
            // The Eqp block covers 70 to 90 and mirrors the Lab block slot for slot. Each Eqp
            // index is its Lab counterpart plus 56, for example LabRateTableId at 30 and
            // EqpRateTableId at 86.
            this.Adapter.InsertCommand.Parameters[70].Value = ((bool)(EqpUseWaste));
            // EqpOrderUnitName is optional; a null becomes DBNull.
            if ((EqpOrderUnitName == null)) {
                this.Adapter.InsertCommand.Parameters[71].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[71].Value = ((string)(EqpOrderUnitName));
            }
            this.Adapter.InsertCommand.Parameters[72].Value = ((double)(EqpConversionFactor));
            // EqpMultDiv and EqpRoundDirection are required, at 73 and 74.
            if ((EqpMultDiv == null)) {
                throw new global::System.ArgumentNullException("EqpMultDiv");
            }
            else {
                this.Adapter.InsertCommand.Parameters[73].Value = ((string)(EqpMultDiv));
            }
            if ((EqpRoundDirection == null)) {
                throw new global::System.ArgumentNullException("EqpRoundDirection");
            }
            else {
                this.Adapter.InsertCommand.Parameters[74].Value = ((string)(EqpRoundDirection));
            }
            this.Adapter.InsertCommand.Parameters[75].Value = ((double)(EqpRoundUnit));
            this.Adapter.InsertCommand.Parameters[76].Value = ((double)(EqpPrice));
            this.Adapter.InsertCommand.Parameters[77].Value = ((double)(EqpAmount));
            // EqpSubcategoryId is nullable and falls back to DBNull at 78.
            if ((EqpSubcategoryId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[78].Value = ((int)(EqpSubcategoryId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[78].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[79].Value = ((bool)(EqpIsTaxable));
            // The Eqp job-cost strings at 80, 81 and 82 are required.
            if ((EqpJcCostCode == null)) {
                throw new global::System.ArgumentNullException("EqpJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[80].Value = ((string)(EqpJcCostCode));
            }
            if ((EqpJcCategory == null)) {
                throw new global::System.ArgumentNullException("EqpJcCategory");
            }
            else {
                this.Adapter.InsertCommand.Parameters[81].Value = ((string)(EqpJcCategory));
            }
            if ((EqpUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("EqpUnitsToJc");
            }
            else {
                this.Adapter.InsertCommand.Parameters[82].Value = ((string)(EqpUnitsToJc));
            }
            this.Adapter.InsertCommand.Parameters[83].Value = ((double)(EqpFactor));
            // EqpPriceLink is a plain int at 84, matching LabPriceLink at 28.
            this.Adapter.InsertCommand.Parameters[84].Value = ((int)(EqpPriceLink));
            this.Adapter.InsertCommand.Parameters[85].Value = ((double)(EqpProductivityFactor));
            // EqpRateTableId is nullable. The crew and count doubles after it are always bound.
            if ((EqpRateTableId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[86].Value = ((int)(EqpRateTableId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[86].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[87].Value = ((double)(EqpCrewTotalPrice));
            this.Adapter.InsertCommand.Parameters[88].Value = ((double)(EqpCrewBasePrice));
            this.Adapter.InsertCommand.Parameters[89].Value = ((double)(EqpManHours));
            this.Adapter.InsertCommand.Parameters[90].Value = ((double)(EqpCount));
            // The Oth block covers 91 to 104 and matches the Mat layout up to the factor, without
            // a price link. Each Oth index is its Mat counterpart plus 56, for example MatFactor
            // at 48 and OthFactor at 104. OthPriceLink is bound at 191.
            this.Adapter.InsertCommand.Parameters[91].Value = ((bool)(OthUseWaste));
            // OthOrderUnitName is the fifth and last optional OrderUnitName; a null becomes
            // DBNull.
            if ((OthOrderUnitName == null)) {
                this.Adapter.InsertCommand.Parameters[92].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[92].Value = ((string)(OthOrderUnitName));
            }
            this.Adapter.InsertCommand.Parameters[93].Value = ((double)(OthConversionFactor));
            // OthMultDiv and OthRoundDirection are required, at 94 and 95.
            if ((OthMultDiv == null)) {
                throw new global::System.ArgumentNullException("OthMultDiv");
            }
            else {
                this.Adapter.InsertCommand.Parameters[94].Value = ((string)(OthMultDiv));
            }
            if ((OthRoundDirection == null)) {
                throw new global::System.ArgumentNullException("OthRoundDirection");
            }
            else {
                this.Adapter.InsertCommand.Parameters[95].Value = ((string)(OthRoundDirection));
            }
            this.Adapter.InsertCommand.Parameters[96].Value = ((double)(OthRoundUnit));
            this.Adapter.InsertCommand.Parameters[97].Value = ((double)(OthPrice));
            this.Adapter.InsertCommand.Parameters[98].Value = ((double)(OthAmount));
            // OthSubcategoryId is nullable and becomes DBNull at 99 when empty.
            if ((OthSubcategoryId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[99].Value = ((int)(OthSubcategoryId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[99].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[100].Value = ((bool)(OthIsTaxable));
            // The Oth job-cost strings at 101, 102 and 103 are required.
            if ((OthJcCostCode == null)) {
                throw new global::System.ArgumentNullException("OthJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[101].Value = ((string)(OthJcCostCode));
            }
            if ((OthJcCategory == null)) {
                throw new global::System.ArgumentNullException("OthJcCategory");
            }
            else {
                this.Adapter.InsertCommand.Parameters[102].Value = ((string)(OthJcCategory));
            }
            if ((OthUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("OthUnitsToJc");
            }
            else {
                this.Adapter.InsertCommand.Parameters[103].Value = ((string)(OthUnitsToJc));
            }
            this.Adapter.InsertCommand.Parameters[104].Value = ((double)(OthFactor));
            // AuditDate is a non-nullable DateTime, so it is always bound and cannot become
            // DBNull. Whatever DateTime the caller passes, including a default value, is sent as
            // is. Location at 106 is the last optional string.
            this.Adapter.InsertCommand.Parameters[105].Value = ((System.DateTime)(AuditDate));
            if ((Location == null)) {
                this.Adapter.InsertCommand.Parameters[106].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[106].Value = ((string)(Location));
            }
            // PriceUpdateCode at 107 is required.
            if ((PriceUpdateCode == null)) {
                throw new global::System.ArgumentNullException("PriceUpdateCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[107].Value = ((string)(PriceUpdateCode));
            }
            // Wbs01 through Wbs40 map to parameters 108 to 147, with WbsN at index 107 + N; for
            // example, Wbs15 goes to 122. All forty are required, so a caller must pass a non-null
            // string for each one.
            if ((Wbs01 == null)) {
                throw new global::System.ArgumentNullException("Wbs01");
            }
            else {
                this.Adapter.InsertCommand.Parameters[108].Value = ((string)(Wbs01));
            }
            if ((Wbs02 == null)) {
                throw new global::System.ArgumentNullException("Wbs02");
            }
            else {
                this.Adapter.InsertCommand.Parameters[109].Value = ((string)(Wbs02));
            }
            if ((Wbs03 == null)) {
                throw new global::System.ArgumentNullException("Wbs03");
            }
            else {
                this.Adapter.InsertCommand.Parameters[110].Value = ((string)(Wbs03));
            }
            if ((Wbs04 == null)) {
                throw new global::System.ArgumentNullException("Wbs04");
            }
            else {
                this.Adapter.InsertCommand.Parameters[111].Value = ((string)(Wbs04));
            }
            if ((Wbs05 == null)) {
                throw new global::System.ArgumentNullException("Wbs05");
            }
            else {
                this.Adapter.InsertCommand.Parameters[112].Value = ((string)(Wbs05));
            }
            if ((Wbs06 == null)) {
                throw new global::System.ArgumentNullException("Wbs06");
            }
            else {
                this.Adapter.InsertCommand.Parameters[113].Value = ((string)(Wbs06));
            }
            if ((Wbs07 == null)) {
                throw new global::System.ArgumentNullException("Wbs07");
            }
            else {
                this.Adapter.InsertCommand.Parameters[114].Value = ((string)(Wbs07));
            }
            if ((Wbs08 == null)) {
                throw new global::System.ArgumentNullException("Wbs08");
            }
            else {
                this.Adapter.InsertCommand.Parameters[115].Value = ((string)(Wbs08));
            }
            if ((Wbs09 == null)) {
                throw new global::System.ArgumentNullException("Wbs09");
            }
            else {
                this.Adapter.InsertCommand.Parameters[116].Value = ((string)(Wbs09));
            }
            if ((Wbs10 == null)) {
                throw new global::System.ArgumentNullException("Wbs10");
            }
            else {
                this.Adapter.InsertCommand.Parameters[117].Value = ((string)(Wbs10));
            }
            if ((Wbs11 == null)) {
                throw new global::System.ArgumentNullException("Wbs11");
            }
            else {
                this.Adapter.InsertCommand.Parameters[118].Value = ((string)(Wbs11));
            }
            if ((Wbs12 == null)) {
                throw new global::System.ArgumentNullException("Wbs12");
            }
            else {
                this.Adapter.InsertCommand.Parameters[119].Value = ((string)(Wbs12));
            }
            if ((Wbs13 == null)) {
                throw new global::System.ArgumentNullException("Wbs13");
            }
            else {
                this.Adapter.InsertCommand.Parameters[120].Value = ((string)(Wbs13));
            }
            if ((Wbs14 == null)) {
                throw new global::System.ArgumentNullException("Wbs14");
            }
            else {
                this.Adapter.InsertCommand.Parameters[121].Value = ((string)(Wbs14));
            }
            if ((Wbs15 == null)) {
                throw new global::System.ArgumentNullException("Wbs15");
            }
            else {
                this.Adapter.InsertCommand.Parameters[122].Value = ((string)(Wbs15));
            }
            if ((Wbs16 == null)) {
                throw new global::System.ArgumentNullException("Wbs16");
            }
            else {
                this.Adapter.InsertCommand.Parameters[123].Value = ((string)(Wbs16));
            }
            if ((Wbs17 == null)) {
                throw new global::System.ArgumentNullException("Wbs17");
            }
            else {
                this.Adapter.InsertCommand.Parameters[124].Value = ((string)(Wbs17));
            }
            if ((Wbs18 == null)) {
                throw new global::System.ArgumentNullException("Wbs18");
            }
            else {
                this.Adapter.InsertCommand.Parameters[125].Value = ((string)(Wbs18));
            }
            if ((Wbs19 == null)) {
                throw new global::System.ArgumentNullException("Wbs19");
            }
            else {
                this.Adapter.InsertCommand.Parameters[126].Value = ((string)(Wbs19));
            }
            // Wbs20 goes to 127. A null in any Wbs argument throws with all earlier Wbs values
            // already written to the command.
            if ((Wbs20 == null)) {
                throw new global::System.ArgumentNullException("Wbs20");
            }
            else {
                this.Adapter.InsertCommand.Parameters[127].Value = ((string)(Wbs20));
            }
            if ((Wbs21 == null)) {
                throw new global::System.ArgumentNullException("Wbs21");
            }
            else {
                this.Adapter.InsertCommand.Parameters[128].Value = ((string)(Wbs21));
            }
            if ((Wbs22 == null)) {
                throw new global::System.ArgumentNullException("Wbs22");
            }
            else {
                this.Adapter.InsertCommand.Parameters[129].Value = ((string)(Wbs22));
            }
            if ((Wbs23 == null)) {
                throw new global::System.ArgumentNullException("Wbs23");
            }
            else {
                this.Adapter.InsertCommand.Parameters[130].Value = ((string)(Wbs23));
            }
            if ((Wbs24 == null)) {
                throw new global::System.ArgumentNullException("Wbs24");
            }
            else {
                this.Adapter.InsertCommand.Parameters[131].Value = ((string)(Wbs24));
            }
            if ((Wbs25 == null)) {
                throw new global::System.ArgumentNullException("Wbs25");
            }
            else {
                this.Adapter.InsertCommand.Parameters[132].Value = ((string)(Wbs25));
            }
            if ((Wbs26 == null)) {
                throw new global::System.ArgumentNullException("Wbs26");
            }
            else {
                this.Adapter.InsertCommand.Parameters[133].Value = ((string)(Wbs26));
            }
            if ((Wbs27 == null)) {
                throw new global::System.ArgumentNullException("Wbs27");
            }
            else {
                this.Adapter.InsertCommand.Parameters[134].Value = ((string)(Wbs27));
            }
            if ((Wbs28 == null)) {
                throw new global::System.ArgumentNullException("Wbs28");
            }
            else {
                this.Adapter.InsertCommand.Parameters[135].Value = ((string)(Wbs28));
            }
            if ((Wbs29 == null)) {
                throw new global::System.ArgumentNullException("Wbs29");
            }
            else {
                this.Adapter.InsertCommand.Parameters[136].Value = ((string)(Wbs29));
            }
            if ((Wbs30 == null)) {
                throw new global::System.ArgumentNullException("Wbs30");
            }
            else {
                this.Adapter.InsertCommand.Parameters[137].Value = ((string)(Wbs30));
            }
            if ((Wbs31 == null)) {
                throw new global::System.ArgumentNullException("Wbs31");
            }
            else {
                this.Adapter.InsertCommand.Parameters[138].Value = ((string)(Wbs31));
            }
            if ((Wbs32 == null)) {
                throw new global::System.ArgumentNullException("Wbs32");
            }
            else {
                this.Adapter.InsertCommand.Parameters[139].Value = ((string)(Wbs32));
            }
            if ((Wbs33 == null)) {
                throw new global::System.ArgumentNullException("Wbs33");
            }
            else {
                this.Adapter.InsertCommand.Parameters[140].Value = ((string)(Wbs33));
            }
            if ((Wbs34 == null)) {
                throw new global::System.ArgumentNullException("Wbs34");
            }
            else {
                this.Adapter.InsertCommand.Parameters[141].Value = ((string)(Wbs34));
            }
            if ((Wbs35 == null)) {
                throw new global::System.ArgumentNullException("Wbs35");
            }
            else {
                this.Adapter.InsertCommand.Parameters[142].Value = ((string)(Wbs35));
            }
            if ((Wbs36 == null)) {
                throw new global::System.ArgumentNullException("Wbs36");
            }
            else {
                this.Adapter.InsertCommand.Parameters[143].Value = ((string)(Wbs36));
            }
            if ((Wbs37 == null)) {
                throw new global::System.ArgumentNullException("Wbs37");
            }
            else {
                this.Adapter.InsertCommand.Parameters[144].Value = ((string)(Wbs37));
            }
            if ((Wbs38 == null)) {
                throw new global::System.ArgumentNullException("Wbs38");
            }
            else {
                this.Adapter.InsertCommand.Parameters[145].Value = ((string)(Wbs38));
            }
            if ((Wbs39 == null)) {
                throw new global::System.ArgumentNullException("Wbs39");
            }
            else {
                this.Adapter.InsertCommand.Parameters[146].Value = ((string)(Wbs39));
            }
            // Wbs40 at 147 is the last Wbs slot. Note follows at 148.
            if ((Wbs40 == null)) {
                throw new global::System.ArgumentNullException("Wbs40");
            }
            else {
                this.Adapter.InsertCommand.Parameters[147].Value = ((string)(Wbs40));
            }
            // Note and Formula are required strings at 148 and 149. Formula is bound as plain text
            // and is not evaluated by this method.
            if ((Note == null)) {
                throw new global::System.ArgumentNullException("Note");
            }
            else {
                this.Adapter.InsertCommand.Parameters[148].Value = ((string)(Note));
            }
            if ((Formula == null)) {
                throw new global::System.ArgumentNullException("Formula");
            }
            else {
                this.Adapter.InsertCommand.Parameters[149].Value = ((string)(Formula));
            }
            // AssemblyDetailId is nullable. LinkedUri at 151 is a required plain string, and its
            // format is not checked here.
            if ((AssemblyDetailId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[150].Value = ((int)(AssemblyDetailId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[150].Value = global::System.DBNull.Value;
            }
            if ((LinkedUri == null)) {
                throw new global::System.ArgumentNullException("LinkedUri");
            }
            else {
                this.Adapter.InsertCommand.Parameters[151].Value = ((string)(LinkedUri));
            }
            // ModelId is nullable and becomes DBNull at 152 when empty.
            if ((ModelId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[152].Value = ((int)(ModelId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[152].Value = global::System.DBNull.Value;
            }
            // CombinedJcCostCode is required. CombinedAssemblyId at 154 is a plain int, so unlike
            // the nullable AssemblyId at 155 it has no DBNull path.
            if ((CombinedJcCostCode == null)) {
                throw new global::System.ArgumentNullException("CombinedJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[153].Value = ((string)(CombinedJcCostCode));
            }
            this.Adapter.InsertCommand.Parameters[154].Value = ((int)(CombinedAssemblyId));
            if ((AssemblyId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[155].Value = ((int)(AssemblyId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[155].Value = global::System.DBNull.Value;
            }
            // AlternateId and AlternateStatusId are nullable ids. Their names, AlternateName and
            // AlternateStatusName, are required strings, so a row whose ids are empty must still
            // pass non-null names.
            if ((AlternateId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[156].Value = ((int)(AlternateId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[156].Value = global::System.DBNull.Value;
            }
            if ((AlternateName == null)) {
                throw new global::System.ArgumentNullException("AlternateName");
            }
            else {
                this.Adapter.InsertCommand.Parameters[157].Value = ((string)(AlternateName));
            }
            if ((AlternateStatusId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[158].Value = ((int)(AlternateStatusId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[158].Value = global::System.DBNull.Value;
            }
            if ((AlternateStatusName == null)) {
                throw new global::System.ArgumentNullException("AlternateStatusName");
            }
            else {
                this.Adapter.InsertCommand.Parameters[159].Value = ((string)(AlternateStatusName));
            }
            // AlternateStatusIncluded is a plain bool and is bound regardless of whether
            // AlternateStatusId has a value.
            this.Adapter.InsertCommand.Parameters[160].Value = ((bool)(AlternateStatusIncluded));
            // Parameters 161 to 184 are 24 doubles bound without checks: five allocated amounts,
            // base productivity and base order quantity for Lab and Eqp only, then order quantity,
            // base price and base amount for all five blocks. Each five-value run uses the order
            // Lab, Mat, Sub, Eqp, Oth.
            this.Adapter.InsertCommand.Parameters[161].Value = ((double)(LabAllocatedAmount));
            this.Adapter.InsertCommand.Parameters[162].Value = ((double)(MatAllocatedAmount));
            this.Adapter.InsertCommand.Parameters[163].Value = ((double)(SubAllocatedAmount));
            this.Adapter.InsertCommand.Parameters[164].Value = ((double)(EqpAllocatedAmount));
            this.Adapter.InsertCommand.Parameters[165].Value = ((double)(OthAllocatedAmount));
            // Only Lab and Eqp have base productivity and base order quantity, at 166 to 169. This
            // matches the productivity fields found only in those two blocks.
            this.Adapter.InsertCommand.Parameters[166].Value = ((double)(LabBaseProductivity));
            this.Adapter.InsertCommand.Parameters[167].Value = ((double)(EqpBaseProductivity));
            this.Adapter.InsertCommand.Parameters[168].Value = ((double)(LabBaseOrderQuantity));
            this.Adapter.InsertCommand.Parameters[169].Value = ((double)(EqpBaseOrderQuantity));
            // The five order quantities, at 170 to 174, are stored as given. They are not derived
            // here from the conversion factors or round units bound earlier.
            this.Adapter.InsertCommand.Parameters[170].Value = ((double)(LabOrderQuantity));
            this.Adapter.InsertCommand.Parameters[171].Value = ((double)(MatOrderQuantity));
            this.Adapter.InsertCommand.Parameters[172].Value = ((double)(SubOrderQuantity));
            this.Adapter.InsertCommand.Parameters[173].Value = ((double)(EqpOrderQuantity));
            this.Adapter.InsertCommand.Parameters[174].Value = ((double)(OthOrderQuantity));
            // The base prices at 175 to 179 and base amounts at 180 to 184 are separate values
            // from the Price and Amount parameters inside each block, and no relation between them
            // is enforced here.
            this.Adapter.InsertCommand.Parameters[175].Value = ((double)(LabBasePrice));
            this.Adapter.InsertCommand.Parameters[176].Value = ((double)(MatBasePrice));
            this.Adapter.InsertCommand.Parameters[177].Value = ((double)(SubBasePrice));
            this.Adapter.InsertCommand.Parameters[178].Value = ((double)(EqpBasePrice));
            this.Adapter.InsertCommand.Parameters[179].Value = ((double)(OthBasePrice));
            this.Adapter.InsertCommand.Parameters[180].Value = ((double)(LabBaseAmount));
            this.Adapter.InsertCommand.Parameters[181].Value = ((double)(MatBaseAmount));
            this.Adapter.InsertCommand.Parameters[182].Value = ((double)(SubBaseAmount));
            this.Adapter.InsertCommand.Parameters[183].Value = ((double)(EqpBaseAmount));
            this.Adapter.InsertCommand.Parameters[184].Value = ((double)(OthBaseAmount));
            // The five PriceChangedDate arguments at 185 to 189 are nullable DateTimes in the
            // order Lab, Mat, Sub, Eqp, Oth. Each one without a value is bound as DBNull.
            if ((LabPriceChangedDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[185].Value = ((System.DateTime)(LabPriceChangedDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[185].Value = global::System.DBNull.Value;
            }
            if ((MatPriceChangedDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[186].Value = ((System.DateTime)(MatPriceChangedDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[186].Value = global::System.DBNull.Value;
            }
            if ((SubPriceChangedDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[187].Value = ((System.DateTime)(SubPriceChangedDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[187].Value = global::System.DBNull.Value;
            }
            if ((EqpPriceChangedDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[188].Value = ((System.DateTime)(EqpPriceChangedDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[188].Value = global::System.DBNull.Value;
            }
            if ((OthPriceChangedDate.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[189].Value = ((System.DateTime)(OthPriceChangedDate.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[189].Value = global::System.DBNull.Value;
            }
            // SubPriceLink and OthPriceLink are also last in the signature, so the rule that
            // argument position equals parameter index still holds for them.
            this.Adapter.InsertCommand.Parameters[190].Value = ((int)(SubPriceLink));
            this.Adapter.InsertCommand.Parameters[191].Value = ((int)(OthPriceLink));
            // The state is captured before any open so that the finally block can tell whether
            // this method was the one that opened the connection.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            // ConnectionState is a flags enum, so the test masks out the Open bit instead of
            // comparing the whole value. A connection that already has the Open bit set is left as
            // it is.
            if (((this.Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.InsertCommand.Connection.Open();
            }
            int returnValue;
            try {
                // ExecuteNonQuery runs the insert with all 192 bound values and returns the
                // rows-affected count. If it throws, the finally block still runs before the
                // exception propagates to the caller.
                returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
            }
            finally {
                // The connection is closed only when it was Closed on entry, meaning this method
                // opened it. A connection the caller opened earlier stays open for that caller's
                // further commands.
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
            // The count is returned exactly as the provider reported it; this method does not
            // compare it to any expected value.
            return returnValue;
        }
}
}
