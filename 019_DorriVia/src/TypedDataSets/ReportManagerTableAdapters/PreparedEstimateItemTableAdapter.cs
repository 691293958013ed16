/*
 * Deletes one prepared-estimate item row through the adapter's DeleteCommand and returns the
 * affected-row count that ExecuteNonQuery reports. Each original column value is written into a
 * fixed index of DeleteCommand.Parameters, so the order of the assignments has to match the
 * command's parameter order. Non-nullable string arguments are rejected with ArgumentNullException
 * before any connection work starts. Each nullable argument fills two neighbouring slots: a flag
 * of 0 or 1, then the value or DBNull.Value. After every index is filled, the connection is opened
 * only if it is not already open, and closed afterwards only if it started out closed.
 */
namespace DorriVia.TypedDataSets.ReportManagerTableAdapters {
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    public partial class PreparedEstimateItemTableAdapter : global::System.ComponentModel.Component {

        /// <summary>
        ///Deletes rows in the database
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Delete, true)]
        public virtual int Delete(
                    int Original_EstimateId, 
                    int Original_ItemId, 
                    int Original_SequenceNumber, 
                    int Original_SpreadsheetOrdinality, 
                    bool Original_UpdateDatabase, 
                    string Original_PhaseCode, 
                    string Original_ItemCode, 
                    string Original_Description, 
                    double Original_TakeoffQuantity, 
                    string Original_TakeoffUnitName, 
                    int Original_WastePercent, 
                    global::System.Nullable<int> Original_CrewId, 
                    bool Original_IsOneTimeCrew, 
                    string Original_CategoryCodes, 
                    bool Original_LabUseWaste, 
                    string Original_LabOrderUnitName, 
                    double Original_LabConversionFactor, 
                    string Original_LabMultDiv, 
                    string Original_LabRoundDirection, 
                    double Original_LabRoundUnit, 
                    double Original_LabPrice, 
                    double Original_LabAmount, 
                    global::System.Nullable<int> Original_LabSubcategoryId, 
                    bool Original_LabIsTaxable, 
                    string Original_LabJcCostCode, 
                    string Original_LabJcCategory, 
                    string Original_LabUnitsToJc, 
                    double Original_LabFactor, 
                    int Original_LabPriceLink, 
                    double Original_LabProductivityFactor, 
                    global::System.Nullable<int> Original_LabRateTableId, 
                    double Original_LabCrewTotalPrice, 
                    double Original_LabCrewBasePrice, 
                    double Original_LabManHours, 
                    double Original_LabCount, 
                    bool Original_MatUseWaste, 
                    string Original_MatOrderUnitName, 
                    double Original_MatConversionFactor, 
                    string Original_MatMultDiv, 
                    string Original_MatRoundDirection, 
                    double Original_MatRoundUnit, 
                    double Original_MatPrice, 
                    double Original_MatAmount, 
                    global::System.Nullable<int> Original_MatSubcategoryId, 
                    bool Original_MatIsTaxable, 
                    string Original_MatJcCostCode, 
                    string Original_MatJcCategory, 
                    string Original_MatUnitsToJc, 
                    double Original_MatFactor, 
                    int Original_MatPriceLink, 
                    string Original_BomClass, 
                    int Original_BomPosition, 
                    string Original_BomDescription, 
                    global::System.Nullable<global::System.Guid> Original_VendorCompanyId, 
                    bool Original_SubUseWaste, 
                    string Original_SubOrderUnitName, 
                    double Original_SubConversionFactor, 
                    string Original_SubMultDiv, 
                    string Original_SubRoundDirection, 
                    double Original_SubRoundUnit, 
                    double Original_SubPrice, 
                    double Original_SubAmount, 
                    global::System.Nullable<int> Original_SubSubcategoryId, 
                    bool Original_SubIsTaxable, 
                    string Original_SubJcCostCode, 
                    string Original_SubJcCategory, 
                    string Original_SubUnitsToJc, 
                    double Original_SubFactor, 
                    global::System.Nullable<global::System.Guid> Original_SubcontractorCompanyId, 
                    global::System.Nullable<int> Original_BidGroupId, 
                    bool Original_EqpUseWaste, 
                    string Original_EqpOrderUnitName, 
                    double Original_EqpConversionFactor, 
                    string Original_EqpMultDiv, 
                    string Original_EqpRoundDirection, 
                    double Original_EqpRoundUnit, 
                    double Original_EqpPrice, 
                    double Original_EqpAmount, 
                    global::System.Nullable<int> Original_EqpSubcategoryId, 
                    bool Original_EqpIsTaxable, 
                    string Original_EqpJcCostCode, 
                    string Original_EqpJcCategory, 
                    string Original_EqpUnitsToJc, 
                    double Original_EqpFactor, 
                    int Original_EqpPriceLink, 
                    double Original_EqpProductivityFactor, 
                    global::System.Nullable<int> Original_EqpRateTableId, 
                    double Original_EqpCrewTotalPrice, 
                    double Original_EqpCrewBasePrice, 
                    double Original_EqpManHours, 
                    double Original_EqpCount, 
                    bool Original_OthUseWaste, 
                    string Original_OthOrderUnitName, 
                    double Original_OthConversionFactor, 
                    string Original_OthMultDiv, 
                    string Original_OthRoundDirection, 
                    double Original_OthRoundUnit, 
                    double Original_OthPrice, 
                    double Original_OthAmount, 
                    global::System.Nullable<int> Original_OthSubcategoryId, 
                    bool Original_OthIsTaxable, 
                    string Original_OthJcCostCode, 
                    string Original_OthJcCategory, 
                    string Original_OthUnitsToJc, 
                    double Original_OthFactor, 
                    System.DateTime Original_AuditDate, 
                    string Original_Location, 
                    string Original_PriceUpdateCode, 
                    string Original_Wbs01, 
                    string Original_Wbs02, 
                    string Original_Wbs03, 
                    string Original_Wbs04, 
                    string Original_Wbs05, 
                    string Original_Wbs06, 
                    string Original_Wbs07, 
                    string Original_Wbs08, 
                    string Original_Wbs09, 
                    string Original_Wbs10, 
                    string Original_Wbs11, 
                    string Original_Wbs12, 
                    string Original_Wbs13, 
                    string Original_Wbs14, 
                    string Original_Wbs15, 
                    string Original_Wbs16, 
                    string Original_Wbs17, 
                    string Original_Wbs18, 
                    string Original_Wbs19, 
                    string Original_Wbs20, 
                    string Original_Wbs21, 
                    string Original_Wbs22, 
                    string Original_Wbs23, 
                    string Original_Wbs24, 
                    string Original_Wbs25, 
                    string Original_Wbs26, 
                    string Original_Wbs27, 
                    string Original_Wbs28, 
                    string Original_Wbs29, 
                    string Original_Wbs30, 
                    string Original_Wbs31, 
                    string Original_Wbs32, 
                    string Original_Wbs33, 
                    string Original_Wbs34, 
                    string Original_Wbs35, 
                    string Original_Wbs36, 
                    string Original_Wbs37, 
                    string Original_Wbs38, 
                    string Original_Wbs39, 
                    string Original_Wbs40, 
                    string Original_Formula, 
                    global::System.Nullable<int> Original_AssemblyDetailId, 
                    global::System.Nullable<int> Original_ModelId, 
                    string Original_CombinedJcCostCode, 
                    int Original_CombinedAssemblyId, 
                    global::System.Nullable<int> Original_AssemblyId, 
                    global::System.Nullable<int> Original_AlternateId, 
                    string Original_AlternateName, 
                    global::System.Nullable<int> Original_AlternateStatusId, 
                    string Original_AlternateStatusName, 
                    bool Original_AlternateStatusIncluded, 
                    double Original_LabAllocatedAmount, 
                    double Original_MatAllocatedAmount, 
                    double Original_SubAllocatedAmount, 
                    double Original_EqpAllocatedAmount, 
                    double Original_OthAllocatedAmount, 
                    double Original_LabBaseProductivity, 
                    double Original_EqpBaseProductivity, 
                    double Original_LabBaseOrderQuantity, 
                    double Original_EqpBaseOrderQuantity, 
                    double Original_LabOrderQuantity, 
                    double Original_MatOrderQuantity, 
                    double Original_SubOrderQuantity, 
                    double Original_EqpOrderQuantity, 
                    double Original_OthOrderQuantity, 
                    double Original_LabBasePrice, 
                    double Original_MatBasePrice, 
                    double Original_SubBasePrice, 
                    double Original_EqpBasePrice, 
                    double Original_OthBasePrice, 
                    double Original_LabBaseAmount, 
                    double Original_MatBaseAmount, 
                    double Original_SubBaseAmount, 
                    double Original_EqpBaseAmount, 
                    double Original_OthBaseAmount, 
                    global::System.Nullable<System.DateTime> Original_LabPriceChangedDate, 
                    global::System.Nullable<System.DateTime> Original_MatPriceChangedDate, 
                    global::System.Nullable<System.DateTime> Original_SubPriceChangedDate, 
                    global::System.Nullable<System.DateTime> Original_EqpPriceChangedDate, 
                    global::System.Nullable<System.DateTime> Original_OthPriceChangedDate, 
                    int Original_SubPriceLink, 
                    int Original_OthPriceLink) {
            // Indexes 0 to 4 take the leading int and bool arguments as they are. Value-type
            // arguments can never be null, so they skip any check and are boxed straight into
            // Parameter.Value. Slots are addressed by position, not by name. If an argument is
            // added or removed without shifting every later index, each later value binds to the
            // wrong parameter, and nothing here detects that before the command runs.
            this.Adapter.DeleteCommand.Parameters[0].Value = ((int)(Original_EstimateId));
            this.Adapter.DeleteCommand.Parameters[1].Value = ((int)(Original_ItemId));
            this.Adapter.DeleteCommand.Parameters[2].Value = ((int)(Original_SequenceNumber));
            this.Adapter.DeleteCommand.Parameters[3].Value = ((int)(Original_SpreadsheetOrdinality));
            this.Adapter.DeleteCommand.Parameters[4].Value = ((bool)(Original_UpdateDatabase));
            // A null throws before index 5 is written. Indexes 0 to 4 already hold this call's
            // values, but the connection has not been opened and nothing has run, so the database
            // is untouched. Every later null check behaves the same way. For example, a null
            // Original_Wbs40 is caught only after indexes 0 through 164 have been overwritten, and
            // those values stay on the command until the next call replaces them.
            if ((Original_PhaseCode == null)) {
                throw new global::System.ArgumentNullException("Original_PhaseCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[5].Value = ((string)(Original_PhaseCode));
            }
            // ItemCode (index 6) and Description (index 7) are both required. Only a null
            // reference is rejected. Any non-null string passes the check and is stored without
            // trimming or length checks.
            if ((Original_ItemCode == null)) {
                throw new global::System.ArgumentNullException("Original_ItemCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[6].Value = ((string)(Original_ItemCode));
            }
            if ((Original_Description == null)) {
                throw new global::System.ArgumentNullException("Original_Description");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[7].Value = ((string)(Original_Description));
            }
            // TakeoffQuantity goes to index 8 as a double, boxed unchanged with no rounding or
            // range check.
            this.Adapter.DeleteCommand.Parameters[8].Value = ((double)(Original_TakeoffQuantity));
            if ((Original_TakeoffUnitName == null)) {
                throw new global::System.ArgumentNullException("Original_TakeoffUnitName");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[9].Value = ((string)(Original_TakeoffUnitName));
            }
            // WastePercent fills index 10 as a plain int. It is not clamped, so whatever integer
            // the caller passes, negative or above 100, is what the command receives.
            this.Adapter.DeleteCommand.Parameters[10].Value = ((int)(Original_WastePercent));
            // First two-slot nullable pair. CrewId = 7 gives [11] = 0 and [12] = 7. A null CrewId
            // gives [11] = 1 and [12] = DBNull.Value. Both branches write both slots, so an
            // earlier call's value cannot linger in either half of the pair. The flag is a boxed
            // int, not a bool, and the command can use it to tell a null original apart from a
            // real one.
            if ((Original_CrewId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[11].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[12].Value = ((int)(Original_CrewId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[11].Value = ((object)(1));
                // DBNull.Value is the ADO.NET marker for a database NULL, which is what the null
                // branch has to send in the value slot.
                this.Adapter.DeleteCommand.Parameters[12].Value = global::System.DBNull.Value;
            }
            // IsOneTimeCrew takes index 13 directly. It is independent of whether CrewId was null
            // just above; no combination of the two is checked.
            this.Adapter.DeleteCommand.Parameters[13].Value = ((bool)(Original_IsOneTimeCrew));
            // CategoryCodes (index 14) is required. A null throws here, before the cost-type
            // blocks that follow are filled.
            if ((Original_CategoryCodes == null)) {
                throw new global::System.ArgumentNullException("Original_CategoryCodes");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[14].Value = ((string)(Original_CategoryCodes));
            }
            // The labour block starts here and runs through index 38. Its first 16 slots, indexes
            // 15 to 30, form a core that the other four cost types repeat in the same order:
            // UseWaste, OrderUnitName flag and value, ConversionFactor, MultDiv, RoundDirection,
            // RoundUnit, Price, Amount, SubcategoryId flag and value, IsTaxable, JcCostCode,
            // JcCategory, UnitsToJc, Factor. Material repeats it at 39, subcontract at 62,
            // equipment at 82 and other at 106.
            this.Adapter.DeleteCommand.Parameters[15].Value = ((bool)(Original_LabUseWaste));
            // Unlike most strings, OrderUnitName may be null and uses the flag pair instead of
            // throwing. Seven string arguments work this way: the five OrderUnitName arguments,
            // BomClass and Location. Every other string argument throws on null. Only a null
            // reference takes the flag-1 branch. Any non-null string, however short, is sent with
            // flag 0.
            if ((Original_LabOrderUnitName == null)) {
                this.Adapter.DeleteCommand.Parameters[16].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[16].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[17].Value = ((string)(Original_LabOrderUnitName));
            }
            // ConversionFactor (index 18) is not checked, so a zero or negative factor is passed
            // through unchanged.
            this.Adapter.DeleteCommand.Parameters[18].Value = ((double)(Original_LabConversionFactor));
            // MultDiv (19) and RoundDirection (20) are required strings. Their contents are not
            // validated here; any non-null text is accepted.
            if ((Original_LabMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_LabMultDiv");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[19].Value = ((string)(Original_LabMultDiv));
            }
            if ((Original_LabRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_LabRoundDirection");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[20].Value = ((string)(Original_LabRoundDirection));
            }
            // Indexes 21, 22 and 23 hold RoundUnit, Price and Amount. Here they are three
            // independent doubles, and nothing compares Amount with Price.
            this.Adapter.DeleteCommand.Parameters[21].Value = ((double)(Original_LabRoundUnit));
            this.Adapter.DeleteCommand.Parameters[22].Value = ((double)(Original_LabPrice));
            this.Adapter.DeleteCommand.Parameters[23].Value = ((double)(Original_LabAmount));
            // Labour subcategory pair: flag at 24, value at 25. For example, 12 gives 0 and 12,
            // while null gives 1 and DBNull.Value.
            if ((Original_LabSubcategoryId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[24].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[25].Value = ((int)(Original_LabSubcategoryId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[24].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[25].Value = global::System.DBNull.Value;
            }
            // IsTaxable at 26 is followed by three required job-cost strings at 27, 28 and 29. A
            // null in any of them stops the call before the labour block is finished.
            this.Adapter.DeleteCommand.Parameters[26].Value = ((bool)(Original_LabIsTaxable));
            if ((Original_LabJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_LabJcCostCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[27].Value = ((string)(Original_LabJcCostCode));
            }
            if ((Original_LabJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_LabJcCategory");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[28].Value = ((string)(Original_LabJcCategory));
            }
            if ((Original_LabUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_LabUnitsToJc");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[29].Value = ((string)(Original_LabUnitsToJc));
            }
            // Factor at index 30 closes the shared core. Labour then adds PriceLink (31), an int
            // that is never null, and ProductivityFactor (32), fields that only labour and
            // equipment carry inside their blocks.
            this.Adapter.DeleteCommand.Parameters[30].Value = ((double)(Original_LabFactor));
            this.Adapter.DeleteCommand.Parameters[31].Value = ((int)(Original_LabPriceLink));
            this.Adapter.DeleteCommand.Parameters[32].Value = ((double)(Original_LabProductivityFactor));
            // Rate table pair: flag at 33, value at 34. The same shape reappears for equipment at
            // 100 and 101.
            if ((Original_LabRateTableId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[33].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[34].Value = ((int)(Original_LabRateTableId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[33].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[34].Value = global::System.DBNull.Value;
            }
            // Indexes 35 to 38 (CrewTotalPrice, CrewBasePrice, ManHours, Count) end the labour
            // block. The equipment block copies indexes 15 to 38 exactly, shifted by 67, so for
            // example LabCount at 38 has its counterpart EqpCount at 105.
            this.Adapter.DeleteCommand.Parameters[35].Value = ((double)(Original_LabCrewTotalPrice));
            this.Adapter.DeleteCommand.Parameters[36].Value = ((double)(Original_LabCrewBasePrice));
            this.Adapter.DeleteCommand.Parameters[37].Value = ((double)(Original_LabManHours));
            this.Adapter.DeleteCommand.Parameters[38].Value = ((double)(Original_LabCount));
            // The material block begins at 39. Its core mirrors labour's shifted by 24, so
            // LabPrice at 22 corresponds to MatPrice at 46, and LabFactor at 30 to MatFactor at
            // 54.
            this.Adapter.DeleteCommand.Parameters[39].Value = ((bool)(Original_MatUseWaste));
            // Material order-unit pair at 40 and 41. It uses the same null-allowed flag pattern as
            // the labour pair at 16 and 17.
            if ((Original_MatOrderUnitName == null)) {
                this.Adapter.DeleteCommand.Parameters[40].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[41].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[40].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[41].Value = ((string)(Original_MatOrderUnitName));
            }
            this.Adapter.DeleteCommand.Parameters[42].Value = ((double)(Original_MatConversionFactor));
            if ((Original_MatMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_MatMultDiv");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[43].Value = ((string)(Original_MatMultDiv));
            }
            if ((Original_MatRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_MatRoundDirection");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[44].Value = ((string)(Original_MatRoundDirection));
            }
            this.Adapter.DeleteCommand.Parameters[45].Value = ((double)(Original_MatRoundUnit));
            this.Adapter.DeleteCommand.Parameters[46].Value = ((double)(Original_MatPrice));
            this.Adapter.DeleteCommand.Parameters[47].Value = ((double)(Original_MatAmount));
            // Material subcategory pair: flag at 48, value at 49.
            if ((Original_MatSubcategoryId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[48].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[49].Value = ((int)(Original_MatSubcategoryId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[48].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[49].Value = global::System.DBNull.Value;
            }
            this.Adapter.DeleteCommand.Parameters[50].Value = ((bool)(Original_MatIsTaxable));
            // Material job-cost strings at 51, 52 and 53 are all required, exactly like their
            // labour counterparts.
            if ((Original_MatJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_MatJcCostCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[51].Value = ((string)(Original_MatJcCostCode));
            }
            if ((Original_MatJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_MatJcCategory");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[52].Value = ((string)(Original_MatJcCategory));
            }
            if ((Original_MatUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_MatUnitsToJc");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[53].Value = ((string)(Original_MatUnitsToJc));
            }
            this.Adapter.DeleteCommand.Parameters[54].Value = ((double)(Original_MatFactor));
            // MatPriceLink takes index 55 right after the core. Material has no productivity,
            // rate-table or crew fields, so the bill-of-materials arguments start immediately at
            // 56.
            this.Adapter.DeleteCommand.Parameters[55].Value = ((int)(Original_MatPriceLink));
            // BomClass is one of the nullable strings: flag at 56, value at 57.
            if ((Original_BomClass == null)) {
                this.Adapter.DeleteCommand.Parameters[56].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[57].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[56].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[57].Value = ((string)(Original_BomClass));
            }
            // BomPosition (58) is a plain int. BomDescription (59) is required even when BomClass
            // is null, because nothing here ties the two together.
            this.Adapter.DeleteCommand.Parameters[58].Value = ((int)(Original_BomPosition));
            if ((Original_BomDescription == null)) {
                throw new global::System.ArgumentNullException("Original_BomDescription");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[59].Value = ((string)(Original_BomDescription));
            }
            // VendorCompanyId is a nullable Guid using the same pair pattern (60, 61), with the
            // unwrapped Guid boxed into the value slot.
            if ((Original_VendorCompanyId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[60].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[61].Value = ((System.Guid)(Original_VendorCompanyId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[60].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[61].Value = global::System.DBNull.Value;
            }
            // The subcontract block starts at 62 with the same core, 23 slots after material's.
            // MatPrice at 46 becomes SubPrice at 69. Unlike labour, material and equipment,
            // subcontract has no PriceLink inside its block; SubPriceLink is written near the end
            // at index 216.
            this.Adapter.DeleteCommand.Parameters[62].Value = ((bool)(Original_SubUseWaste));
            // Subcontract order-unit pair at 63 and 64, using the null-allowed pattern.
            if ((Original_SubOrderUnitName == null)) {
                this.Adapter.DeleteCommand.Parameters[63].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[64].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[63].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[64].Value = ((string)(Original_SubOrderUnitName));
            }
            this.Adapter.DeleteCommand.Parameters[65].Value = ((double)(Original_SubConversionFactor));
            if ((Original_SubMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_SubMultDiv");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[66].Value = ((string)(Original_SubMultDiv));
            }
            if ((Original_SubRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_SubRoundDirection");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[67].Value = ((string)(Original_SubRoundDirection));
            }
            this.Adapter.DeleteCommand.Parameters[68].Value = ((double)(Original_SubRoundUnit));
            this.Adapter.DeleteCommand.Parameters[69].Value = ((double)(Original_SubPrice));
            this.Adapter.DeleteCommand.Parameters[70].Value = ((double)(Original_SubAmount));
            // Subcontract subcategory pair: flag at 71, value at 72.
            if ((Original_SubSubcategoryId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[71].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[72].Value = ((int)(Original_SubSubcategoryId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[71].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[72].Value = global::System.DBNull.Value;
            }
            this.Adapter.DeleteCommand.Parameters[73].Value = ((bool)(Original_SubIsTaxable));
            // Subcontract job-cost strings at 74, 75 and 76 are required.
            if ((Original_SubJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_SubJcCostCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[74].Value = ((string)(Original_SubJcCostCode));
            }
            if ((Original_SubJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_SubJcCategory");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[75].Value = ((string)(Original_SubJcCategory));
            }
            if ((Original_SubUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_SubUnitsToJc");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[76].Value = ((string)(Original_SubUnitsToJc));
            }
            // SubFactor at 77 closes the subcontract core. Two nullable pairs follow it:
            // SubcontractorCompanyId (78, 79) and BidGroupId (80, 81).
            this.Adapter.DeleteCommand.Parameters[77].Value = ((double)(Original_SubFactor));
            // Subcontractor Guid pair. For example, a null leaves [78] = 1 and [79] =
            // DBNull.Value.
            if ((Original_SubcontractorCompanyId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[78].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[79].Value = ((System.Guid)(Original_SubcontractorCompanyId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[78].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[79].Value = global::System.DBNull.Value;
            }
            // BidGroupId pair at 80 and 81. It is set independently of the subcontractor pair, so
            // either may be null without the other.
            if ((Original_BidGroupId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[80].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[81].Value = ((int)(Original_BidGroupId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[80].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[81].Value = global::System.DBNull.Value;
            }
            // The equipment block fills 82 to 105 and mirrors labour's 15 to 38 plus 67.
            // LabRateTableId's pair at 33 and 34 reappears as EqpRateTableId at 100 and 101, and
            // LabPriceLink at 31 as EqpPriceLink at 98.
            this.Adapter.DeleteCommand.Parameters[82].Value = ((bool)(Original_EqpUseWaste));
            // Equipment order-unit pair at 83 and 84, following the same null-allowed pattern.
            if ((Original_EqpOrderUnitName == null)) {
                this.Adapter.DeleteCommand.Parameters[83].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[84].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[83].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[84].Value = ((string)(Original_EqpOrderUnitName));
            }
            this.Adapter.DeleteCommand.Parameters[85].Value = ((double)(Original_EqpConversionFactor));
            if ((Original_EqpMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_EqpMultDiv");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[86].Value = ((string)(Original_EqpMultDiv));
            }
            if ((Original_EqpRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_EqpRoundDirection");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[87].Value = ((string)(Original_EqpRoundDirection));
            }
            this.Adapter.DeleteCommand.Parameters[88].Value = ((double)(Original_EqpRoundUnit));
            this.Adapter.DeleteCommand.Parameters[89].Value = ((double)(Original_EqpPrice));
            this.Adapter.DeleteCommand.Parameters[90].Value = ((double)(Original_EqpAmount));
            // Equipment subcategory pair: flag at 91, value at 92.
            if ((Original_EqpSubcategoryId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[91].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[92].Value = ((int)(Original_EqpSubcategoryId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[91].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[92].Value = global::System.DBNull.Value;
            }
            this.Adapter.DeleteCommand.Parameters[93].Value = ((bool)(Original_EqpIsTaxable));
            // Equipment job-cost strings at 94, 95 and 96 are required.
            if ((Original_EqpJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_EqpJcCostCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[94].Value = ((string)(Original_EqpJcCostCode));
            }
            if ((Original_EqpJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_EqpJcCategory");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[95].Value = ((string)(Original_EqpJcCategory));
            }
            if ((Original_EqpUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_EqpUnitsToJc");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[96].Value = ((string)(Original_EqpUnitsToJc));
            }
            // EqpFactor (97), EqpPriceLink (98) and EqpProductivityFactor (99) follow the core in
            // the same order labour uses at 30, 31 and 32.
            this.Adapter.DeleteCommand.Parameters[97].Value = ((double)(Original_EqpFactor));
            this.Adapter.DeleteCommand.Parameters[98].Value = ((int)(Original_EqpPriceLink));
            this.Adapter.DeleteCommand.Parameters[99].Value = ((double)(Original_EqpProductivityFactor));
            // Equipment rate table pair: flag at 100, value at 101.
            if ((Original_EqpRateTableId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[100].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[101].Value = ((int)(Original_EqpRateTableId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[100].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[101].Value = global::System.DBNull.Value;
            }
            // Indexes 102 to 105 end the equipment block in the same order as labour's 35 to 38.
            this.Adapter.DeleteCommand.Parameters[102].Value = ((double)(Original_EqpCrewTotalPrice));
            this.Adapter.DeleteCommand.Parameters[103].Value = ((double)(Original_EqpCrewBasePrice));
            this.Adapter.DeleteCommand.Parameters[104].Value = ((double)(Original_EqpManHours));
            this.Adapter.DeleteCommand.Parameters[105].Value = ((double)(Original_EqpCount));
            // The "other" block fills 106 to 121. Its core is material's shifted by 67, so
            // MatUseWaste at 39 becomes OthUseWaste at 106. Like subcontract, it has no price link
            // here; OthPriceLink goes last, at 217.
            this.Adapter.DeleteCommand.Parameters[106].Value = ((bool)(Original_OthUseWaste));
            // Other order-unit pair at 107 and 108, the last of the five OrderUnitName pairs.
            if ((Original_OthOrderUnitName == null)) {
                this.Adapter.DeleteCommand.Parameters[107].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[108].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[107].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[108].Value = ((string)(Original_OthOrderUnitName));
            }
            this.Adapter.DeleteCommand.Parameters[109].Value = ((double)(Original_OthConversionFactor));
            if ((Original_OthMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_OthMultDiv");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[110].Value = ((string)(Original_OthMultDiv));
            }
            if ((Original_OthRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_OthRoundDirection");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[111].Value = ((string)(Original_OthRoundDirection));
            }
            this.Adapter.DeleteCommand.Parameters[112].Value = ((double)(Original_OthRoundUnit));
            this.Adapter.DeleteCommand.Parameters[113].Value = ((double)(Original_OthPrice));
            this.Adapter.DeleteCommand.Parameters[114].Value = ((double)(Original_OthAmount));
            // Other subcategory pair: flag at 115, value at 116.
            if ((Original_OthSubcategoryId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[115].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[116].Value = ((int)(Original_OthSubcategoryId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[115].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[116].Value = global::System.DBNull.Value;
            }
            this.Adapter.DeleteCommand.Parameters[117].Value = ((bool)(Original_OthIsTaxable));
            // Other job-cost strings at 118, 119 and 120 are required; OthFactor at 121 then
            // closes the last core.
            if ((Original_OthJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_OthJcCostCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[118].Value = ((string)(Original_OthJcCostCode));
            }
            if ((Original_OthJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_OthJcCategory");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[119].Value = ((string)(Original_OthJcCategory));
            }
            if ((Original_OthUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_OthUnitsToJc");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[120].Value = ((string)(Original_OthUnitsToJc));
            }
            this.Adapter.DeleteCommand.Parameters[121].Value = ((double)(Original_OthFactor));
            // AuditDate (122) is a non-nullable DateTime, so it has no flag slot. A default
            // DateTime is sent like any other value.
            this.Adapter.DeleteCommand.Parameters[122].Value = ((System.DateTime)(Original_AuditDate));
            // Location is the seventh nullable string: flag at 123, value at 124.
            if ((Original_Location == null)) {
                this.Adapter.DeleteCommand.Parameters[123].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[124].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[123].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[124].Value = ((string)(Original_Location));
            }
            // PriceUpdateCode (125) is required. It is immediately followed by the forty WBS
            // strings.
            if ((Original_PriceUpdateCode == null)) {
                throw new global::System.ArgumentNullException("Original_PriceUpdateCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[125].Value = ((string)(Original_PriceUpdateCode));
            }
            // Wbs01 to Wbs40 occupy 126 to 165, so WbsNN always lands at 125 + NN. For example,
            // Wbs01 goes to 126, Wbs17 to 142 and Wbs40 to 165. All forty are required; there is
            // no nullable pair among them.
            if ((Original_Wbs01 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs01");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[126].Value = ((string)(Original_Wbs01));
            }
            if ((Original_Wbs02 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs02");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[127].Value = ((string)(Original_Wbs02));
            }
            if ((Original_Wbs03 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs03");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[128].Value = ((string)(Original_Wbs03));
            }
            if ((Original_Wbs04 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs04");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[129].Value = ((string)(Original_Wbs04));
            }
            if ((Original_Wbs05 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs05");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[130].Value = ((string)(Original_Wbs05));
            }
            if ((Original_Wbs06 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs06");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[131].Value = ((string)(Original_Wbs06));
            }
            if ((Original_Wbs07 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs07");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[132].Value = ((string)(Original_Wbs07));
            }
            if ((Original_Wbs08 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs08");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[133].Value = ((string)(Original_Wbs08));
            }
            if ((Original_Wbs09 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs09");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[134].Value = ((string)(Original_Wbs09));
            }
            if ((Original_Wbs10 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs10");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[135].Value = ((string)(Original_Wbs10));
            }
            if ((Original_Wbs11 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs11");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[136].Value = ((string)(Original_Wbs11));
            }
            if ((Original_Wbs12 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs12");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[137].Value = ((string)(Original_Wbs12));
            }
            if ((Original_Wbs13 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs13");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[138].Value = ((string)(Original_Wbs13));
            }
            if ((Original_Wbs14 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs14");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[139].Value = ((string)(Original_Wbs14));
            }
            if ((Original_Wbs15 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs15");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[140].Value = ((string)(Original_Wbs15));
            }
            if ((Original_Wbs16 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs16");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[141].Value = ((string)(Original_Wbs16));
            }
            if ((Original_Wbs17 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs17");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[142].Value = ((string)(Original_Wbs17));
            }
            if ((Original_Wbs18 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs18");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[143].Value = ((string)(Original_Wbs18));
            }
            if ((Original_Wbs19 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs19");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[144].Value = ((string)(Original_Wbs19));
            }
            if ((Original_Wbs20 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs20");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[145].Value = ((string)(Original_Wbs20));
            }
            // Wbs21 takes index 146, which is 125 + 21, the same arithmetic used for the whole
            // run.
            if ((Original_Wbs21 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs21");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[146].Value = ((string)(Original_Wbs21));
            }
            if ((Original_Wbs22 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs22");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[147].Value = ((string)(Original_Wbs22));
            }
            if ((Original_Wbs23 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs23");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[148].Value = ((string)(Original_Wbs23));
            }
            if ((Original_Wbs24 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs24");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[149].Value = ((string)(Original_Wbs24));
            }
            if ((Original_Wbs25 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs25");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[150].Value = ((string)(Original_Wbs25));
            }
            if ((Original_Wbs26 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs26");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[151].Value = ((string)(Original_Wbs26));
            }
            if ((Original_Wbs27 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs27");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[152].Value = ((string)(Original_Wbs27));
            }
            if ((Original_Wbs28 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs28");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[153].Value = ((string)(Original_Wbs28));
            }
            if ((Original_Wbs29 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs29");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[154].Value = ((string)(Original_Wbs29));
            }
            if ((Original_Wbs30 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs30");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[155].Value = ((string)(Original_Wbs30));
            }
            if ((Original_Wbs31 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs31");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[156].Value = ((string)(Original_Wbs31));
            }
            if ((Original_Wbs32 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs32");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[157].Value = ((string)(Original_Wbs32));
            }
            if ((Original_Wbs33 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs33");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[158].Value = ((string)(Original_Wbs33));
            }
            if ((Original_Wbs34 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs34");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[159].Value = ((string)(Original_Wbs34));
            }
            if ((Original_Wbs35 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs35");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[160].Value = ((string)(Original_Wbs35));
            }
            if ((Original_Wbs36 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs36");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[161].Value = ((string)(Original_Wbs36));
            }
            if ((Original_Wbs37 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs37");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[162].Value = ((string)(Original_Wbs37));
            }
            if ((Original_Wbs38 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs38");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[163].Value = ((string)(Original_Wbs38));
            }
            if ((Original_Wbs39 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs39");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[164].Value = ((string)(Original_Wbs39));
            }
            // Wbs40 at 165 is the last WBS slot. A null here throws after 165 earlier slots have
            // been written, still before the connection is touched.
            if ((Original_Wbs40 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs40");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[165].Value = ((string)(Original_Wbs40));
            }
            // Formula (166) is required. Any non-null string, however long, is passed on without
            // inspection.
            if ((Original_Formula == null)) {
                throw new global::System.ArgumentNullException("Original_Formula");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[166].Value = ((string)(Original_Formula));
            }
            // Two nullable assembly-related int pairs follow back to back: AssemblyDetailId at 167
            // and 168, and ModelId at 169 and 170.
            if ((Original_AssemblyDetailId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[167].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[168].Value = ((int)(Original_AssemblyDetailId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[167].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[168].Value = global::System.DBNull.Value;
            }
            // ModelId pair. For example, 3 gives [169] = 0 and [170] = 3, while null gives 1 and
            // DBNull.Value.
            if ((Original_ModelId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[169].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[170].Value = ((int)(Original_ModelId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[169].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[170].Value = global::System.DBNull.Value;
            }
            // CombinedJcCostCode (171) is required. CombinedAssemblyId (172) is a plain int, while
            // AssemblyId just after it is nullable and uses the pair at 173 and 174.
            if ((Original_CombinedJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_CombinedJcCostCode");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[171].Value = ((string)(Original_CombinedJcCostCode));
            }
            this.Adapter.DeleteCommand.Parameters[172].Value = ((int)(Original_CombinedAssemblyId));
            if ((Original_AssemblyId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[173].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[174].Value = ((int)(Original_AssemblyId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[173].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[174].Value = global::System.DBNull.Value;
            }
            // AlternateId pair at 175 and 176. AlternateName (177) is still required when
            // AlternateId is null, because the two are checked independently.
            if ((Original_AlternateId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[175].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[176].Value = ((int)(Original_AlternateId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[175].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[176].Value = global::System.DBNull.Value;
            }
            if ((Original_AlternateName == null)) {
                throw new global::System.ArgumentNullException("Original_AlternateName");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[177].Value = ((string)(Original_AlternateName));
            }
            // AlternateStatusId pair at 178 and 179. AlternateStatusName (180) is required, and
            // AlternateStatusIncluded (181) is a plain bool.
            if ((Original_AlternateStatusId.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[178].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[179].Value = ((int)(Original_AlternateStatusId.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[178].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[179].Value = global::System.DBNull.Value;
            }
            if ((Original_AlternateStatusName == null)) {
                throw new global::System.ArgumentNullException("Original_AlternateStatusName");
            }
            else {
                this.Adapter.DeleteCommand.Parameters[180].Value = ((string)(Original_AlternateStatusName));
            }
            this.Adapter.DeleteCommand.Parameters[181].Value = ((bool)(Original_AlternateStatusIncluded));
            // Indexes 182 to 205 are plain doubles in groups of five, in Lab, Mat, Sub, Eqp, Oth
            // order. The exceptions are base productivity (187, 188) and base order quantity (189,
            // 190), which exist only for Lab and Eqp. Allocated amounts take 182 to 186, order
            // quantities 191 to 195, base prices 196 to 200 and base amounts 201 to 205. For
            // example, SubBasePrice is 196 + 2 = 198.
            this.Adapter.DeleteCommand.Parameters[182].Value = ((double)(Original_LabAllocatedAmount));
            this.Adapter.DeleteCommand.Parameters[183].Value = ((double)(Original_MatAllocatedAmount));
            this.Adapter.DeleteCommand.Parameters[184].Value = ((double)(Original_SubAllocatedAmount));
            this.Adapter.DeleteCommand.Parameters[185].Value = ((double)(Original_EqpAllocatedAmount));
            this.Adapter.DeleteCommand.Parameters[186].Value = ((double)(Original_OthAllocatedAmount));
            // Base productivity and base order quantity have just two members each, Lab then Eqp,
            // which is why order quantities start at 191 rather than later.
            this.Adapter.DeleteCommand.Parameters[187].Value = ((double)(Original_LabBaseProductivity));
            this.Adapter.DeleteCommand.Parameters[188].Value = ((double)(Original_EqpBaseProductivity));
            this.Adapter.DeleteCommand.Parameters[189].Value = ((double)(Original_LabBaseOrderQuantity));
            this.Adapter.DeleteCommand.Parameters[190].Value = ((double)(Original_EqpBaseOrderQuantity));
            this.Adapter.DeleteCommand.Parameters[191].Value = ((double)(Original_LabOrderQuantity));
            this.Adapter.DeleteCommand.Parameters[192].Value = ((double)(Original_MatOrderQuantity));
            this.Adapter.DeleteCommand.Parameters[193].Value = ((double)(Original_SubOrderQuantity));
            this.Adapter.DeleteCommand.Parameters[194].Value = ((double)(Original_EqpOrderQuantity));
            this.Adapter.DeleteCommand.Parameters[195].Value = ((double)(Original_OthOrderQuantity));
            // Base prices run Lab at 196 through Oth at 200. EqpBasePrice, the fourth member, is
            // at 199.
            this.Adapter.DeleteCommand.Parameters[196].Value = ((double)(Original_LabBasePrice));
            this.Adapter.DeleteCommand.Parameters[197].Value = ((double)(Original_MatBasePrice));
            this.Adapter.DeleteCommand.Parameters[198].Value = ((double)(Original_SubBasePrice));
            this.Adapter.DeleteCommand.Parameters[199].Value = ((double)(Original_EqpBasePrice));
            this.Adapter.DeleteCommand.Parameters[200].Value = ((double)(Original_OthBasePrice));
            this.Adapter.DeleteCommand.Parameters[201].Value = ((double)(Original_LabBaseAmount));
            this.Adapter.DeleteCommand.Parameters[202].Value = ((double)(Original_MatBaseAmount));
            this.Adapter.DeleteCommand.Parameters[203].Value = ((double)(Original_SubBaseAmount));
            this.Adapter.DeleteCommand.Parameters[204].Value = ((double)(Original_EqpBaseAmount));
            this.Adapter.DeleteCommand.Parameters[205].Value = ((double)(Original_OthBaseAmount));
            // Five nullable date pairs fill 206 to 215 in Lab, Mat, Sub, Eqp, Oth order. For the
            // k-th type, counting from 0, the flag sits at 206 + 2k and the value right after it.
            // Eqp, with k = 3, therefore uses 212 and 213.
            if ((Original_LabPriceChangedDate.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[206].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[207].Value = ((System.DateTime)(Original_LabPriceChangedDate.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[206].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[207].Value = global::System.DBNull.Value;
            }
            if ((Original_MatPriceChangedDate.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[208].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[209].Value = ((System.DateTime)(Original_MatPriceChangedDate.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[208].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[209].Value = global::System.DBNull.Value;
            }
            if ((Original_SubPriceChangedDate.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[210].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[211].Value = ((System.DateTime)(Original_SubPriceChangedDate.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[210].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[211].Value = global::System.DBNull.Value;
            }
            if ((Original_EqpPriceChangedDate.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[212].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[213].Value = ((System.DateTime)(Original_EqpPriceChangedDate.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[212].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[213].Value = global::System.DBNull.Value;
            }
            if ((Original_OthPriceChangedDate.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[214].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[215].Value = ((System.DateTime)(Original_OthPriceChangedDate.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[214].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[215].Value = global::System.DBNull.Value;
            }
            // SubPriceLink and OthPriceLink take the last two indexes, 216 and 217, not positions
            // inside their cost blocks. A successful pass has now written every index from 0 to
            // 217, replacing all values left by an earlier call.
            this.Adapter.DeleteCommand.Parameters[216].Value = ((int)(Original_SubPriceLink));
            this.Adapter.DeleteCommand.Parameters[217].Value = ((int)(Original_OthPriceLink));
            // The state is captured before any Open call, so the finally block can restore the
            // caller's situation rather than assuming the connection started closed.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.DeleteCommand.Connection.State;
            // ConnectionState is a flags enum, so the test asks whether the Open bit is set rather
            // than comparing for equality. Open combined with Executing or Fetching counts as
            // already open, and Open() is not called again.
            if (((this.Adapter.DeleteCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                // If Open throws, the exception leaves the method before the try block. The
                // parameters keep this call's values, but nothing has been executed.
                this.Adapter.DeleteCommand.Connection.Open();
            }
            // Assigned only inside the try block. If ExecuteNonQuery throws, no value is returned
            // and the exception reaches the caller after the finally block has run.
            int returnValue;
            try {
                // ExecuteNonQuery returns the number of rows the database reports as affected. A
                // result of 0 means no row was deleted, and it is returned as is rather than
                // raised as an error, so the caller has to check it.
                returnValue = this.Adapter.DeleteCommand.ExecuteNonQuery();
            }
            finally {
                // The connection is closed only if it was Closed on entry. A caller that opened
                // the connection itself, for example to run several deletes in a row, keeps it
                // open afterwards. A connection this method opened from Closed is closed here even
                // when execution throws.
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.DeleteCommand.Connection.Close();
                }
            }
            // Returns the count from ExecuteNonQuery. The DataObjectMethod attribute marks this
            // overload as the default Delete method for data-binding designers. Because every call
            // writes into the same parameter objects on one DeleteCommand, calls on a single
            // adapter instance must not overlap, or one call's values could be sent with
            // another's.
            return returnValue;
        }
    }
}
