/*
 * Updates one estimate-item row through the adapter's UpdateCommand and returns the number of rows
 * the database reports as affected. The command's 410 parameters are filled by position in two
 * passes. Slots 0 to 191 take the new values, one slot each. Slots 192 to 409 take the Original_
 * values, where each nullable original uses a 0/1 flag slot followed by a value slot. A null
 * non-nullable string throws ArgumentNullException as soon as it is reached, and only after all
 * 410 slots are filled does the method open the connection if needed, execute, and restore a
 * closed connection in a finally block.
 */
namespace DorriVia.TypedDataSets.ReportManagerTableAdapters {

    public partial class PreparedEstimateItemTableAdapter : global::System.ComponentModel.Component {

        /// <summary>
        /// Takes every column twice, once as the value to write and once as an Original_ value, and
        /// binds both into Adapter.UpdateCommand by index before running it. DebuggerNonUserCode
        /// makes the debugger step over the body. DataObjectMethodAttribute with Update and true
        /// marks this as the default update method for designers that bind data objects. The result
        /// is whatever ExecuteNonQuery reports for the statement: the number of rows changed, so 0
        /// means no row met the command's conditions.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(int EstimateId, int ItemId, int SequenceNumber, int SpreadsheetOrdinality, bool UpdateDatabase, string PhaseCode, string ItemCode, string Description, double TakeoffQuantity, string TakeoffUnitName, int WastePercent, int? CrewId, bool IsOneTimeCrew, string CategoryCodes, bool LabUseWaste, string LabOrderUnitName, double LabConversionFactor, string LabMultDiv, string LabRoundDirection, double LabRoundUnit, double LabPrice, double LabAmount, int? LabSubcategoryId, bool LabIsTaxable, string LabJcCostCode, string LabJcCategory, string LabUnitsToJc, double LabFactor, int LabPriceLink, double LabProductivityFactor, int? LabRateTableId, double LabCrewTotalPrice, double LabCrewBasePrice, double LabManHours, double LabCount, bool MatUseWaste, string MatOrderUnitName, double MatConversionFactor, string MatMultDiv, string MatRoundDirection, double MatRoundUnit, double MatPrice, double MatAmount, int? MatSubcategoryId, bool MatIsTaxable, string MatJcCostCode, string MatJcCategory, string MatUnitsToJc, double MatFactor, int MatPriceLink, string BomClass, int BomPosition, string BomDescription, System.Nullable<global::System.Guid> VendorCompanyId, bool SubUseWaste, string SubOrderUnitName, double SubConversionFactor, string SubMultDiv, string SubRoundDirection, double SubRoundUnit, double SubPrice, double SubAmount, int? SubSubcategoryId, bool SubIsTaxable, string SubJcCostCode, string SubJcCategory, string SubUnitsToJc, double SubFactor, System.Nullable<global::System.Guid> SubcontractorCompanyId, System.Nullable<int> BidGroupId, bool EqpUseWaste, string EqpOrderUnitName, double EqpConversionFactor, string EqpMultDiv, string EqpRoundDirection, double EqpRoundUnit, double EqpPrice, double EqpAmount, int? EqpSubcategoryId, bool EqpIsTaxable, string EqpJcCostCode, string EqpJcCategory, string EqpUnitsToJc, double EqpFactor, int EqpPriceLink, double EqpProductivityFactor, int? EqpRateTableId, double EqpCrewTotalPrice, double EqpCrewBasePrice, double EqpManHours, double EqpCount, bool OthUseWaste, string OthOrderUnitName, double OthConversionFactor, string OthMultDiv, string OthRoundDirection, double OthRoundUnit, double OthPrice, double OthAmount, int? OthSubcategoryId, bool OthIsTaxable, string OthJcCostCode, string OthJcCategory, string OthUnitsToJc, double OthFactor, System.DateTime AuditDate, string Location, string PriceUpdateCode, string Wbs01, string Wbs02, string Wbs03, string Wbs04, string Wbs05, string Wbs06, string Wbs07, string Wbs08, string Wbs09, string Wbs10, string Wbs11, string Wbs12, string Wbs13, string Wbs14, string Wbs15, string Wbs16, string Wbs17, string Wbs18, string Wbs19, string Wbs20, string Wbs21, string Wbs22, string Wbs23, string Wbs24, string Wbs25, string Wbs26, string Wbs27, string Wbs28, string Wbs29, string Wbs30, string Wbs31, string Wbs32, string Wbs33, string Wbs34, string Wbs35, string Wbs36, string Wbs37, string Wbs38, string Wbs39, string Wbs40, string Note, string Formula, int? AssemblyDetailId, string LinkedUri, int? ModelId, string CombinedJcCostCode, int CombinedAssemblyId, int? AssemblyId, int? AlternateId, string AlternateName, int? AlternateStatusId, string AlternateStatusName, bool AlternateStatusIncluded, double LabAllocatedAmount, double MatAllocatedAmount, double SubAllocatedAmount, double EqpAllocatedAmount, double OthAllocatedAmount, double LabBaseProductivity, double EqpBaseProductivity, double LabBaseOrderQuantity, double EqpBaseOrderQuantity, double LabOrderQuantity, double MatOrderQuantity, double SubOrderQuantity, double EqpOrderQuantity, double OthOrderQuantity, double LabBasePrice, double MatBasePrice, double SubBasePrice, double EqpBasePrice, double OthBasePrice, double LabBaseAmount, double MatBaseAmount, double SubBaseAmount, double EqpBaseAmount, double OthBaseAmount, System.Nullable<global::System.DateTime> LabPriceChangedDate, System.Nullable<global::System.DateTime> MatPriceChangedDate, System.Nullable<global::System.DateTime> SubPriceChangedDate, System.Nullable<global::System.DateTime> EqpPriceChangedDate, System.Nullable<global::System.DateTime> OthPriceChangedDate, int SubPriceLink, int OthPriceLink, int Original_EstimateId, int Original_ItemId, int Original_SequenceNumber, int Original_SpreadsheetOrdinality, bool Original_UpdateDatabase, string Original_PhaseCode, string Original_ItemCode, string Original_Description, double Original_TakeoffQuantity, string Original_TakeoffUnitName, int Original_WastePercent, int? Original_CrewId, bool Original_IsOneTimeCrew, string Original_CategoryCodes, bool Original_LabUseWaste, string Original_LabOrderUnitName, double Original_LabConversionFactor, string Original_LabMultDiv, string Original_LabRoundDirection, double Original_LabRoundUnit, double Original_LabPrice, double Original_LabAmount, int? Original_LabSubcategoryId, bool Original_LabIsTaxable, string Original_LabJcCostCode, string Original_LabJcCategory, string Original_LabUnitsToJc, double Original_LabFactor, int Original_LabPriceLink, double Original_LabProductivityFactor, int? Original_LabRateTableId, double Original_LabCrewTotalPrice, double Original_LabCrewBasePrice, double Original_LabManHours, double Original_LabCount, bool Original_MatUseWaste, string Original_MatOrderUnitName, double Original_MatConversionFactor, string Original_MatMultDiv, string Original_MatRoundDirection, double Original_MatRoundUnit, double Original_MatPrice, double Original_MatAmount, int? Original_MatSubcategoryId, bool Original_MatIsTaxable, string Original_MatJcCostCode, string Original_MatJcCategory, string Original_MatUnitsToJc, double Original_MatFactor, int Original_MatPriceLink, string Original_BomClass, int Original_BomPosition, string Original_BomDescription, System.Nullable<global::System.Guid> Original_VendorCompanyId, bool Original_SubUseWaste, string Original_SubOrderUnitName, double Original_SubConversionFactor, string Original_SubMultDiv, string Original_SubRoundDirection, double Original_SubRoundUnit, double Original_SubPrice, double Original_SubAmount, int? Original_SubSubcategoryId, bool Original_SubIsTaxable, string Original_SubJcCostCode, string Original_SubJcCategory, string Original_SubUnitsToJc, double Original_SubFactor, System.Nullable<global::System.Guid> Original_SubcontractorCompanyId, System.Nullable<int> Original_BidGroupId, bool Original_EqpUseWaste, string Original_EqpOrderUnitName, double Original_EqpConversionFactor, string Original_EqpMultDiv, string Original_EqpRoundDirection, double Original_EqpRoundUnit, double Original_EqpPrice, double Original_EqpAmount, int? Original_EqpSubcategoryId, bool Original_EqpIsTaxable, string Original_EqpJcCostCode, string Original_EqpJcCategory, string Original_EqpUnitsToJc, double Original_EqpFactor, int Original_EqpPriceLink, double Original_EqpProductivityFactor, int? Original_EqpRateTableId, double Original_EqpCrewTotalPrice, double Original_EqpCrewBasePrice, double Original_EqpManHours, double Original_EqpCount, bool Original_OthUseWaste, string Original_OthOrderUnitName, double Original_OthConversionFactor, string Original_OthMultDiv, string Original_OthRoundDirection, double Original_OthRoundUnit, double Original_OthPrice, double Original_OthAmount, int? Original_OthSubcategoryId, bool Original_OthIsTaxable, string Original_OthJcCostCode, string Original_OthJcCategory, string Original_OthUnitsToJc, double Original_OthFactor, System.DateTime Original_AuditDate, string Original_Location, string Original_PriceUpdateCode, string Original_Wbs01, string Original_Wbs02, string Original_Wbs03, string Original_Wbs04, string Original_Wbs05, string Original_Wbs06, string Original_Wbs07, string Original_Wbs08, string Original_Wbs09, string Original_Wbs10, string Original_Wbs11, string Original_Wbs12, string Original_Wbs13, string Original_Wbs14, string Original_Wbs15, string Original_Wbs16, string Original_Wbs17, string Original_Wbs18, string Original_Wbs19, string Original_Wbs20, string Original_Wbs21, string Original_Wbs22, string Original_Wbs23, string Original_Wbs24, string Original_Wbs25, string Original_Wbs26, string Original_Wbs27, string Original_Wbs28, string Original_Wbs29, string Original_Wbs30, string Original_Wbs31, string Original_Wbs32, string Original_Wbs33, string Original_Wbs34, string Original_Wbs35, string Original_Wbs36, string Original_Wbs37, string Original_Wbs38, string Original_Wbs39, string Original_Wbs40, string Original_Formula, int? Original_AssemblyDetailId, int? Original_ModelId, string Original_CombinedJcCostCode, int Original_CombinedAssemblyId, int? Original_AssemblyId, int? Original_AlternateId, string Original_AlternateName, int? Original_AlternateStatusId, string Original_AlternateStatusName, bool Original_AlternateStatusIncluded, double Original_LabAllocatedAmount, double Original_MatAllocatedAmount, double Original_SubAllocatedAmount, double Original_EqpAllocatedAmount, double Original_OthAllocatedAmount, double Original_LabBaseProductivity, double Original_EqpBaseProductivity, double Original_LabBaseOrderQuantity, double Original_EqpBaseOrderQuantity, double Original_LabOrderQuantity, double Original_MatOrderQuantity, double Original_SubOrderQuantity, double Original_EqpOrderQuantity, double Original_OthOrderQuantity, double Original_LabBasePrice, double Original_MatBasePrice, double Original_SubBasePrice, double Original_EqpBasePrice, double Original_OthBasePrice, double Original_LabBaseAmount, double Original_MatBaseAmount, double Original_SubBaseAmount, double Original_EqpBaseAmount, double Original_OthBaseAmount, System.Nullable<global::System.DateTime> Original_LabPriceChangedDate, System.Nullable<global::System.DateTime> Original_MatPriceChangedDate, System.Nullable<global::System.DateTime> Original_SubPriceChangedDate, System.Nullable<global::System.DateTime> Original_EqpPriceChangedDate, System.Nullable<global::System.DateTime> Original_OthPriceChangedDate, int Original_SubPriceLink, int Original_OthPriceLink) {
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[0].Value = ((int)(EstimateId));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[1].Value = ((int)(ItemId));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[2].Value = ((int)(SequenceNumber));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[3].Value = ((int)(SpreadsheetOrdinality));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[4].Value = ((bool)(UpdateDatabase));
            // Slots 0 to 4 above take ints and a bool unconditionally, since value types cannot be
            // null; from here each string is checked before it is bound. PhaseCode is one of the
            // strings that may not be null, and passing null throws here, after slots 0 to 4 have
            // already been written. Pass an empty string when the column has no text, because
            // DBNull is never substituted for a required string.
            if ((PhaseCode == null)) {
                // The exception stops the method long before the connection is touched, because
                // the connection is opened only after every slot is filled, so a null argument
                // never opens or closes it.
                throw new global::System.ArgumentNullException("PhaseCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[5].Value = ((string)(PhaseCode));
            }
            // ItemCode goes to slot 6 under the same rule. When several required strings are null,
            // the first one in parameter order is the one named in the exception: with PhaseCode
            // and ItemCode both null, the message names PhaseCode.
            if ((ItemCode == null)) {
                throw new global::System.ArgumentNullException("ItemCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[6].Value = ((string)(ItemCode));
            }
            // Description fills slot 7. An empty Description is accepted and bound as an empty
            // string, which is not the same as SQL NULL; only a C# null is rejected.
            if ((Description == null)) {
                throw new global::System.ArgumentNullException("Description");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[7].Value = ((string)(Description));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[8].Value = ((double)(TakeoffQuantity));
            // TakeoffUnitName fills slot 9, directly after TakeoffQuantity in slot 8. The quantity
            // is a double with no range check, so zero, negative or NaN quantities pass through to
            // the parameter as given.
            if ((TakeoffUnitName == null)) {
                throw new global::System.ArgumentNullException("TakeoffUnitName");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[9].Value = ((string)(TakeoffUnitName));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[10].Value = ((int)(WastePercent));
            // CrewId is the first nullable value on the new-value side. Here a nullable takes a
            // single slot, 11, which receives either the integer or DBNull.Value; there is no flag
            // slot as there is later for Original_CrewId. For example, CrewId = 7 writes 7 to slot
            // 11, and CrewId = null writes DBNull.Value so the column can be set to SQL NULL.
            if ((CrewId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[11].Value = ((int)(CrewId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[11].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[12].Value = ((bool)(IsOneTimeCrew));
            // CategoryCodes fills slot 13 and, like the other required strings, has no DBNull
            // fallback. Slot 12 before it takes IsOneTimeCrew as a plain bool.
            if ((CategoryCodes == null)) {
                throw new global::System.ArgumentNullException("CategoryCodes");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[13].Value = ((string)(CategoryCodes));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[14].Value = ((bool)(LabUseWaste));
            // LabOrderUnitName is one of seven strings that are optional on the new-value side;
            // the others are MatOrderUnitName, BomClass, SubOrderUnitName, EqpOrderUnitName,
            // OthOrderUnitName and Location. For these, a null is written as DBNull.Value in the
            // slot, here 15, instead of throwing. Every other string argument that is null throws.
            if ((LabOrderUnitName == null)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[15].Value = global::System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[15].Value = ((string)(LabOrderUnitName));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[16].Value = ((double)(LabConversionFactor));
            // LabMultDiv fills slot 17. Its content is not inspected: any non-null string,
            // including an empty one, is bound unchanged, and whether it is acceptable is left to
            // the database.
            if ((LabMultDiv == null)) {
                throw new global::System.ArgumentNullException("LabMultDiv");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[17].Value = ((string)(LabMultDiv));
            }
            // LabRoundDirection fills slot 18 and is also required. Slots 19 to 21 after it take
            // LabRoundUnit, LabPrice and LabAmount as doubles with no checks, so zero, negative or
            // NaN values are bound as they are.
            if ((LabRoundDirection == null)) {
                throw new global::System.ArgumentNullException("LabRoundDirection");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[18].Value = ((string)(LabRoundDirection));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[19].Value = ((double)(LabRoundUnit));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[20].Value = ((double)(LabPrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[21].Value = ((double)(LabAmount));
            // LabSubcategoryId, slot 22, follows the single-slot nullable rule: the integer when
            // present, DBNull.Value when absent. The subcategory slots of the five groups sit at
            // 22, 43, 62, 78 and 99.
            if ((LabSubcategoryId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[22].Value = ((int)(LabSubcategoryId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[22].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[23].Value = ((bool)(LabIsTaxable));
            // The Lab Jc triplet fills slots 24, 25 and 26, and all three are required. The five
            // groups repeat the triplet at their own offsets: Lab 24 to 26, Mat 45 to 47, Sub 64
            // to 66, Eqp 80 to 82, Oth 101 to 103.
            if ((LabJcCostCode == null)) {
                throw new global::System.ArgumentNullException("LabJcCostCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[24].Value = ((string)(LabJcCostCode));
            }
            // Slots are addressed by index, not by name, so this value lands in whatever parameter
            // the UpdateCommand holds at position 25. Adding or removing a parameter on that
            // command without renumbering every later index here would shift each later value into
            // the wrong parameter.
            if ((LabJcCategory == null)) {
                throw new global::System.ArgumentNullException("LabJcCategory");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[25].Value = ((string)(LabJcCategory));
            }
            // LabUnitsToJc completes the triplet at slot 26. Slots 27 to 29 then take LabFactor,
            // LabPriceLink and LabProductivityFactor without null handling, since they are double,
            // int and double.
            if ((LabUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("LabUnitsToJc");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[26].Value = ((string)(LabUnitsToJc));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[27].Value = ((double)(LabFactor));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[28].Value = ((int)(LabPriceLink));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[29].Value = ((double)(LabProductivityFactor));
            // LabRateTableId, slot 30, is nullable. Only Lab and Eqp carry a rate table, crew
            // prices, man-hours and count, which is why the groups differ in width. Lab spans
            // slots 14 to 34 and Eqp 70 to 90, 21 slots each, while Mat spans 15, and Sub and Oth
            // 14 each.
            if ((LabRateTableId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[30].Value = ((int)(LabRateTableId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[30].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[31].Value = ((double)(LabCrewTotalPrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[32].Value = ((double)(LabCrewBasePrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[33].Value = ((double)(LabManHours));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[34].Value = ((double)(LabCount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[35].Value = ((bool)(MatUseWaste));
            // The Mat group runs from MatUseWaste at slot 35 to MatPriceLink at 49, 15 slots, with
            // no rate table or crew values. MatOrderUnitName in slot 36 is optional, and a null is
            // written as DBNull.Value.
            if ((MatOrderUnitName == null)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[36].Value = global::System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[36].Value = ((string)(MatOrderUnitName));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[37].Value = ((double)(MatConversionFactor));
            // MatMultDiv and MatRoundDirection, slots 38 and 39, are required in the same way as
            // their Lab counterparts at 17 and 18.
            if ((MatMultDiv == null)) {
                throw new global::System.ArgumentNullException("MatMultDiv");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[38].Value = ((string)(MatMultDiv));
            }
            // A null MatRoundDirection throws after slots 0 to 38 are already set. Those values
            // stay on the command until the next call, which overwrites them, because every call
            // that reaches execution assigns all 410 slots.
            if ((MatRoundDirection == null)) {
                throw new global::System.ArgumentNullException("MatRoundDirection");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[39].Value = ((string)(MatRoundDirection));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[40].Value = ((double)(MatRoundUnit));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[41].Value = ((double)(MatPrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[42].Value = ((double)(MatAmount));
            // MatSubcategoryId in slot 43 takes the integer or DBNull.Value. Slot 44 after it
            // takes MatIsTaxable as a bool.
            if ((MatSubcategoryId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[43].Value = ((int)(MatSubcategoryId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[43].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[44].Value = ((bool)(MatIsTaxable));
            // The Mat Jc triplet sits at slots 45 to 47, each required. MatFactor and MatPriceLink
            // follow at 48 and 49 without checks.
            if ((MatJcCostCode == null)) {
                throw new global::System.ArgumentNullException("MatJcCostCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[45].Value = ((string)(MatJcCostCode));
            }
            if ((MatJcCategory == null)) {
                throw new global::System.ArgumentNullException("MatJcCategory");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[46].Value = ((string)(MatJcCategory));
            }
            if ((MatUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("MatUnitsToJc");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[47].Value = ((string)(MatUnitsToJc));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[48].Value = ((double)(MatFactor));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[49].Value = ((int)(MatPriceLink));
            // BomClass in slot 50 is optional and becomes DBNull.Value when null, while
            // BomDescription two slots later is required. BomPosition between them is a plain int.
            // The three Bom values sit between the Mat and Sub groups.
            if ((BomClass == null)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[50].Value = global::System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[50].Value = ((string)(BomClass));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[51].Value = ((int)(BomPosition));
            // BomDescription in slot 52 throws on null even though BomClass beside it does not, so
            // a caller with no description must pass an empty string here.
            if ((BomDescription == null)) {
                throw new global::System.ArgumentNullException("BomDescription");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[52].Value = ((string)(BomDescription));
            }
            // VendorCompanyId is a nullable Guid bound to slot 53, or DBNull.Value when absent.
            // Only HasValue is tested, so Guid.Empty counts as present and is written as a value,
            // not as NULL.
            if ((VendorCompanyId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[53].Value = ((System.Guid)(VendorCompanyId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[53].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[54].Value = ((bool)(SubUseWaste));
            // The Sub group occupies slots 54 to 67. SubOrderUnitName, slot 55, is optional like
            // the other OrderUnitName strings.
            if ((SubOrderUnitName == null)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[55].Value = global::System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[55].Value = ((string)(SubOrderUnitName));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[56].Value = ((double)(SubConversionFactor));
            // SubMultDiv at slot 57 and SubRoundDirection at 58 are required. SubRoundUnit,
            // SubPrice and SubAmount follow as unchecked doubles at 59 to 61.
            if ((SubMultDiv == null)) {
                throw new global::System.ArgumentNullException("SubMultDiv");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[57].Value = ((string)(SubMultDiv));
            }
            if ((SubRoundDirection == null)) {
                throw new global::System.ArgumentNullException("SubRoundDirection");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[58].Value = ((string)(SubRoundDirection));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[59].Value = ((double)(SubRoundUnit));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[60].Value = ((double)(SubPrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[61].Value = ((double)(SubAmount));
            // SubSubcategoryId, slot 62, takes the integer or DBNull.Value.
            if ((SubSubcategoryId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[62].Value = ((int)(SubSubcategoryId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[62].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[63].Value = ((bool)(SubIsTaxable));
            // The Sub Jc triplet sits at 64 to 66. Unlike Lab, Mat and Eqp, the Sub group binds no
            // price link here; SubPriceLink is placed near the end of the new-value section, at
            // slot 190.
            if ((SubJcCostCode == null)) {
                throw new global::System.ArgumentNullException("SubJcCostCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[64].Value = ((string)(SubJcCostCode));
            }
            if ((SubJcCategory == null)) {
                throw new global::System.ArgumentNullException("SubJcCategory");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[65].Value = ((string)(SubJcCategory));
            }
            if ((SubUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("SubUnitsToJc");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[66].Value = ((string)(SubUnitsToJc));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[67].Value = ((double)(SubFactor));
            // SubcontractorCompanyId and BidGroupId, slots 68 and 69, are nullable and written
            // between the Sub and Eqp groups. As with VendorCompanyId, an empty Guid is written as
            // a value, not as NULL.
            if ((SubcontractorCompanyId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[68].Value = ((System.Guid)(SubcontractorCompanyId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[68].Value = global::System.DBNull.Value;
            }
            if ((BidGroupId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[69].Value = ((int)(BidGroupId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[69].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[70].Value = ((bool)(EqpUseWaste));
            // The Eqp group runs from EqpUseWaste at slot 70 to EqpCount at 90. It mirrors the Lab
            // layout from 14 to 34 with an offset of 56: LabRateTableId is slot 30 and
            // EqpRateTableId is slot 86. EqpOrderUnitName here, slot 71, is optional.
            if ((EqpOrderUnitName == null)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[71].Value = global::System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[71].Value = ((string)(EqpOrderUnitName));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[72].Value = ((double)(EqpConversionFactor));
            // EqpMultDiv at slot 73 and EqpRoundDirection at 74 are required, each 56 past its Lab
            // counterpart.
            if ((EqpMultDiv == null)) {
                throw new global::System.ArgumentNullException("EqpMultDiv");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[73].Value = ((string)(EqpMultDiv));
            }
            if ((EqpRoundDirection == null)) {
                throw new global::System.ArgumentNullException("EqpRoundDirection");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[74].Value = ((string)(EqpRoundDirection));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[75].Value = ((double)(EqpRoundUnit));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[76].Value = ((double)(EqpPrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[77].Value = ((double)(EqpAmount));
            // EqpSubcategoryId, slot 78, takes the integer or DBNull.Value.
            if ((EqpSubcategoryId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[78].Value = ((int)(EqpSubcategoryId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[78].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[79].Value = ((bool)(EqpIsTaxable));
            // The Eqp Jc triplet sits at slots 80 to 82. EqpFactor, EqpPriceLink and
            // EqpProductivityFactor then fill 83 to 85 without checks.
            if ((EqpJcCostCode == null)) {
                throw new global::System.ArgumentNullException("EqpJcCostCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[80].Value = ((string)(EqpJcCostCode));
            }
            if ((EqpJcCategory == null)) {
                throw new global::System.ArgumentNullException("EqpJcCategory");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[81].Value = ((string)(EqpJcCategory));
            }
            if ((EqpUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("EqpUnitsToJc");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[82].Value = ((string)(EqpUnitsToJc));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[83].Value = ((double)(EqpFactor));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[84].Value = ((int)(EqpPriceLink));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[85].Value = ((double)(EqpProductivityFactor));
            // EqpRateTableId, slot 86, is nullable. Slots 87 to 90 take the Eqp crew prices,
            // man-hours and count as doubles.
            if ((EqpRateTableId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[86].Value = ((int)(EqpRateTableId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[86].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[87].Value = ((double)(EqpCrewTotalPrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[88].Value = ((double)(EqpCrewBasePrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[89].Value = ((double)(EqpManHours));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[90].Value = ((double)(EqpCount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[91].Value = ((bool)(OthUseWaste));
            // The Oth group spans slots 91 to 104 with the same shape as Sub: no rate table, no
            // crew values and no price link here. OthPriceLink is bound at slot 191 instead.
            // OthOrderUnitName, slot 92, is optional.
            if ((OthOrderUnitName == null)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[92].Value = global::System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[92].Value = ((string)(OthOrderUnitName));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[93].Value = ((double)(OthConversionFactor));
            // OthMultDiv at slot 94 and OthRoundDirection at 95 are required.
            if ((OthMultDiv == null)) {
                throw new global::System.ArgumentNullException("OthMultDiv");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[94].Value = ((string)(OthMultDiv));
            }
            if ((OthRoundDirection == null)) {
                throw new global::System.ArgumentNullException("OthRoundDirection");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[95].Value = ((string)(OthRoundDirection));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[96].Value = ((double)(OthRoundUnit));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[97].Value = ((double)(OthPrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[98].Value = ((double)(OthAmount));
            // OthSubcategoryId at slot 99 is the last of the five subcategory slots.
            if ((OthSubcategoryId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[99].Value = ((int)(OthSubcategoryId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[99].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[100].Value = ((bool)(OthIsTaxable));
            // The Oth Jc triplet sits at slots 101 to 103. Slot 104 takes OthFactor and slot 105
            // takes AuditDate, a non-nullable DateTime, so this method cannot write NULL into that
            // column.
            if ((OthJcCostCode == null)) {
                throw new global::System.ArgumentNullException("OthJcCostCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[101].Value = ((string)(OthJcCostCode));
            }
            if ((OthJcCategory == null)) {
                throw new global::System.ArgumentNullException("OthJcCategory");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[102].Value = ((string)(OthJcCategory));
            }
            if ((OthUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("OthUnitsToJc");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[103].Value = ((string)(OthUnitsToJc));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[104].Value = ((double)(OthFactor));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[105].Value = ((System.DateTime)(AuditDate));
            // Location, slot 106, is the last optional string on the new-value side, and a null is
            // written as DBNull.Value.
            if ((Location == null)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[106].Value = global::System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[106].Value = ((string)(Location));
            }
            // PriceUpdateCode, slot 107, is required and sits just before the forty Wbs strings.
            if ((PriceUpdateCode == null)) {
                throw new global::System.ArgumentNullException("PriceUpdateCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[107].Value = ((string)(PriceUpdateCode));
            }
            // Wbs01 through Wbs40 each take one slot, numbered 107 plus the suffix: Wbs01 is slot
            // 108 and Wbs40 is slot 147. All forty are required, so a caller using only some of
            // them must still pass a non-null string for every one.
            if ((Wbs01 == null)) {
                throw new global::System.ArgumentNullException("Wbs01");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[108].Value = ((string)(Wbs01));
            }
            // Wbs02 goes to slot 109. The forty checks run in suffix order, so the lowest-numbered
            // null Wbs is the one reported.
            if ((Wbs02 == null)) {
                throw new global::System.ArgumentNullException("Wbs02");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[109].Value = ((string)(Wbs02));
            }
            if ((Wbs03 == null)) {
                throw new global::System.ArgumentNullException("Wbs03");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[110].Value = ((string)(Wbs03));
            }
            if ((Wbs04 == null)) {
                throw new global::System.ArgumentNullException("Wbs04");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[111].Value = ((string)(Wbs04));
            }
            if ((Wbs05 == null)) {
                throw new global::System.ArgumentNullException("Wbs05");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[112].Value = ((string)(Wbs05));
            }
            if ((Wbs06 == null)) {
                throw new global::System.ArgumentNullException("Wbs06");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[113].Value = ((string)(Wbs06));
            }
            if ((Wbs07 == null)) {
                throw new global::System.ArgumentNullException("Wbs07");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[114].Value = ((string)(Wbs07));
            }
            if ((Wbs08 == null)) {
                throw new global::System.ArgumentNullException("Wbs08");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[115].Value = ((string)(Wbs08));
            }
            if ((Wbs09 == null)) {
                throw new global::System.ArgumentNullException("Wbs09");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[116].Value = ((string)(Wbs09));
            }
            // Wbs10 lands in slot 117, following the 107-plus-suffix rule.
            if ((Wbs10 == null)) {
                throw new global::System.ArgumentNullException("Wbs10");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[117].Value = ((string)(Wbs10));
            }
            if ((Wbs11 == null)) {
                throw new global::System.ArgumentNullException("Wbs11");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[118].Value = ((string)(Wbs11));
            }
            if ((Wbs12 == null)) {
                throw new global::System.ArgumentNullException("Wbs12");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[119].Value = ((string)(Wbs12));
            }
            if ((Wbs13 == null)) {
                throw new global::System.ArgumentNullException("Wbs13");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[120].Value = ((string)(Wbs13));
            }
            if ((Wbs14 == null)) {
                throw new global::System.ArgumentNullException("Wbs14");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[121].Value = ((string)(Wbs14));
            }
            if ((Wbs15 == null)) {
                throw new global::System.ArgumentNullException("Wbs15");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[122].Value = ((string)(Wbs15));
            }
            if ((Wbs16 == null)) {
                throw new global::System.ArgumentNullException("Wbs16");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[123].Value = ((string)(Wbs16));
            }
            if ((Wbs17 == null)) {
                throw new global::System.ArgumentNullException("Wbs17");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[124].Value = ((string)(Wbs17));
            }
            if ((Wbs18 == null)) {
                throw new global::System.ArgumentNullException("Wbs18");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[125].Value = ((string)(Wbs18));
            }
            if ((Wbs19 == null)) {
                throw new global::System.ArgumentNullException("Wbs19");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[126].Value = ((string)(Wbs19));
            }
            // Wbs20 lands in slot 127. A null at any Wbs position throws after every lower slot
            // has been written, so the exception's parameter name is the only sign of which of the
            // forty was missing.
            if ((Wbs20 == null)) {
                throw new global::System.ArgumentNullException("Wbs20");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[127].Value = ((string)(Wbs20));
            }
            if ((Wbs21 == null)) {
                throw new global::System.ArgumentNullException("Wbs21");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[128].Value = ((string)(Wbs21));
            }
            if ((Wbs22 == null)) {
                throw new global::System.ArgumentNullException("Wbs22");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[129].Value = ((string)(Wbs22));
            }
            if ((Wbs23 == null)) {
                throw new global::System.ArgumentNullException("Wbs23");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[130].Value = ((string)(Wbs23));
            }
            if ((Wbs24 == null)) {
                throw new global::System.ArgumentNullException("Wbs24");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[131].Value = ((string)(Wbs24));
            }
            if ((Wbs25 == null)) {
                throw new global::System.ArgumentNullException("Wbs25");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[132].Value = ((string)(Wbs25));
            }
            if ((Wbs26 == null)) {
                throw new global::System.ArgumentNullException("Wbs26");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[133].Value = ((string)(Wbs26));
            }
            if ((Wbs27 == null)) {
                throw new global::System.ArgumentNullException("Wbs27");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[134].Value = ((string)(Wbs27));
            }
            if ((Wbs28 == null)) {
                throw new global::System.ArgumentNullException("Wbs28");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[135].Value = ((string)(Wbs28));
            }
            if ((Wbs29 == null)) {
                throw new global::System.ArgumentNullException("Wbs29");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[136].Value = ((string)(Wbs29));
            }
            // Wbs30 lands in slot 137.
            if ((Wbs30 == null)) {
                throw new global::System.ArgumentNullException("Wbs30");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[137].Value = ((string)(Wbs30));
            }
            if ((Wbs31 == null)) {
                throw new global::System.ArgumentNullException("Wbs31");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[138].Value = ((string)(Wbs31));
            }
            if ((Wbs32 == null)) {
                throw new global::System.ArgumentNullException("Wbs32");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[139].Value = ((string)(Wbs32));
            }
            if ((Wbs33 == null)) {
                throw new global::System.ArgumentNullException("Wbs33");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[140].Value = ((string)(Wbs33));
            }
            if ((Wbs34 == null)) {
                throw new global::System.ArgumentNullException("Wbs34");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[141].Value = ((string)(Wbs34));
            }
            if ((Wbs35 == null)) {
                throw new global::System.ArgumentNullException("Wbs35");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[142].Value = ((string)(Wbs35));
            }
            if ((Wbs36 == null)) {
                throw new global::System.ArgumentNullException("Wbs36");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[143].Value = ((string)(Wbs36));
            }
            if ((Wbs37 == null)) {
                throw new global::System.ArgumentNullException("Wbs37");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[144].Value = ((string)(Wbs37));
            }
            if ((Wbs38 == null)) {
                throw new global::System.ArgumentNullException("Wbs38");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[145].Value = ((string)(Wbs38));
            }
            if ((Wbs39 == null)) {
                throw new global::System.ArgumentNullException("Wbs39");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[146].Value = ((string)(Wbs39));
            }
            // Wbs40, slot 147, ends the series. Note follows at 148.
            if ((Wbs40 == null)) {
                throw new global::System.ArgumentNullException("Wbs40");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[147].Value = ((string)(Wbs40));
            }
            // Note, slot 148, is required. The method takes no Original_Note, so nothing about the
            // previous Note value is sent to the command.
            if ((Note == null)) {
                throw new global::System.ArgumentNullException("Note");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[148].Value = ((string)(Note));
            }
            // Formula, slot 149, is required.
            if ((Formula == null)) {
                throw new global::System.ArgumentNullException("Formula");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[149].Value = ((string)(Formula));
            }
            // AssemblyDetailId, slot 150, takes the integer or DBNull.Value.
            if ((AssemblyDetailId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[150].Value = ((int)(AssemblyDetailId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[150].Value = global::System.DBNull.Value;
            }
            // LinkedUri, slot 151, is required and, like Note, has no Original_ parameter. These
            // two are the only new values without one, which is why 192 new-value arguments pair
            // with 190 Original_ arguments.
            if ((LinkedUri == null)) {
                throw new global::System.ArgumentNullException("LinkedUri");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[151].Value = ((string)(LinkedUri));
            }
            // ModelId, slot 152, is nullable.
            if ((ModelId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[152].Value = ((int)(ModelId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[152].Value = global::System.DBNull.Value;
            }
            // CombinedJcCostCode at slot 153 is required. CombinedAssemblyId at 154 is a plain
            // int, so unlike AssemblyId at 155 it cannot be sent as NULL.
            if ((CombinedJcCostCode == null)) {
                throw new global::System.ArgumentNullException("CombinedJcCostCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[153].Value = ((string)(CombinedJcCostCode));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[154].Value = ((int)(CombinedAssemblyId));
            // AssemblyId at slot 155 and AlternateId at 156 are nullable integers, each bound as
            // the value or DBNull.Value.
            if ((AssemblyId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[155].Value = ((int)(AssemblyId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[155].Value = global::System.DBNull.Value;
            }
            if ((AlternateId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[156].Value = ((int)(AlternateId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[156].Value = global::System.DBNull.Value;
            }
            // AlternateName, slot 157, is required even when AlternateId is null. The method does
            // not relate the two, so a null AlternateId with a non-null name is bound as given.
            if ((AlternateName == null)) {
                throw new global::System.ArgumentNullException("AlternateName");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[157].Value = ((string)(AlternateName));
            }
            // AlternateStatusId at slot 158 is nullable, AlternateStatusName at 159 is required,
            // and AlternateStatusIncluded at 160 is a bool.
            if ((AlternateStatusId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[158].Value = ((int)(AlternateStatusId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[158].Value = global::System.DBNull.Value;
            }
            if ((AlternateStatusName == null)) {
                throw new global::System.ArgumentNullException("AlternateStatusName");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[159].Value = ((string)(AlternateStatusName));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[160].Value = ((bool)(AlternateStatusIncluded));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[161].Value = ((double)(LabAllocatedAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[162].Value = ((double)(MatAllocatedAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[163].Value = ((double)(SubAllocatedAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[164].Value = ((double)(EqpAllocatedAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[165].Value = ((double)(OthAllocatedAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[166].Value = ((double)(LabBaseProductivity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[167].Value = ((double)(EqpBaseProductivity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[168].Value = ((double)(LabBaseOrderQuantity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[169].Value = ((double)(EqpBaseOrderQuantity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[170].Value = ((double)(LabOrderQuantity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[171].Value = ((double)(MatOrderQuantity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[172].Value = ((double)(SubOrderQuantity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[173].Value = ((double)(EqpOrderQuantity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[174].Value = ((double)(OthOrderQuantity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[175].Value = ((double)(LabBasePrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[176].Value = ((double)(MatBasePrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[177].Value = ((double)(SubBasePrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[178].Value = ((double)(EqpBasePrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[179].Value = ((double)(OthBasePrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[180].Value = ((double)(LabBaseAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[181].Value = ((double)(MatBaseAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[182].Value = ((double)(SubBaseAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[183].Value = ((double)(EqpBaseAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[184].Value = ((double)(OthBaseAmount));
            // Slots 161 to 184 before this point take twenty-four unchecked doubles: five
            // allocated amounts, two base productivities, two base order quantities, five order
            // quantities, five base prices and five base amounts. The five PriceChangedDate values
            // start here at 185, and each becomes DBNull.Value when absent, so passing null clears
            // that date.
            if ((LabPriceChangedDate.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[185].Value = ((System.DateTime)(LabPriceChangedDate.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[185].Value = global::System.DBNull.Value;
            }
            // MatPriceChangedDate, slot 186, takes the DateTime or DBNull.Value.
            if ((MatPriceChangedDate.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[186].Value = ((System.DateTime)(MatPriceChangedDate.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[186].Value = global::System.DBNull.Value;
            }
            // SubPriceChangedDate, slot 187, takes the DateTime or DBNull.Value.
            if ((SubPriceChangedDate.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[187].Value = ((System.DateTime)(SubPriceChangedDate.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[187].Value = global::System.DBNull.Value;
            }
            // EqpPriceChangedDate, slot 188, takes the DateTime or DBNull.Value.
            if ((EqpPriceChangedDate.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[188].Value = ((System.DateTime)(EqpPriceChangedDate.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[188].Value = global::System.DBNull.Value;
            }
            // OthPriceChangedDate at slot 189 is the last nullable on the new-value side.
            // SubPriceLink and OthPriceLink follow at 190 and 191, ending the 192 new-value slots.
            // From slot 192 on, every value comes from an Original_ argument.
            if ((OthPriceChangedDate.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[189].Value = ((System.DateTime)(OthPriceChangedDate.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[189].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[190].Value = ((int)(SubPriceLink));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[191].Value = ((int)(OthPriceLink));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[192].Value = ((int)(Original_EstimateId));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[193].Value = ((int)(Original_ItemId));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[194].Value = ((int)(Original_SequenceNumber));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[195].Value = ((int)(Original_SpreadsheetOrdinality));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[196].Value = ((bool)(Original_UpdateDatabase));
            // The Original_ section begins at slot 192, with the five non-nullable leading values
            // in 192 to 196, then repeats the checks of the new-value side. A null
            // Original_PhaseCode throws just as PhaseCode does.
            if ((Original_PhaseCode == null)) {
                throw new global::System.ArgumentNullException("Original_PhaseCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[197].Value = ((string)(Original_PhaseCode));
            }
            // Original_ItemCode goes to slot 198, exactly 192 past ItemCode, since no flag slot
            // has been added yet.
            if ((Original_ItemCode == null)) {
                throw new global::System.ArgumentNullException("Original_ItemCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[198].Value = ((string)(Original_ItemCode));
            }
            // Original_Description, slot 199, is required.
            if ((Original_Description == null)) {
                throw new global::System.ArgumentNullException("Original_Description");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[199].Value = ((string)(Original_Description));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[200].Value = ((double)(Original_TakeoffQuantity));
            // Original_TakeoffUnitName goes to slot 201, after Original_TakeoffQuantity at 200.
            // The shift from the new-value slot is 192 up to here, since TakeoffUnitName was 9. It
            // grows by one for each nullable original, starting with Original_CrewId just below.
            if ((Original_TakeoffUnitName == null)) {
                throw new global::System.ArgumentNullException("Original_TakeoffUnitName");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[201].Value = ((string)(Original_TakeoffUnitName));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[202].Value = ((int)(Original_WastePercent));
            // Original_CrewId takes two slots instead of one. Slot 203 gets 0 when a value is
            // present and 1 when it is null, and slot 204 gets the value or DBNull.Value. For
            // example, Original_CrewId = 7 gives 203 = 0 and 204 = 7, while null gives 203 = 1 and
            // 204 = DBNull. SQL equality never matches NULL, so the flag carries the null case
            // that the value slot alone cannot express.
            if ((Original_CrewId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[203].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[204].Value = ((int)(Original_CrewId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[203].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[204].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[205].Value = ((bool)(Original_IsOneTimeCrew));
            // Original_CategoryCodes goes to slot 206: CategoryCodes' slot 13, plus 193 now that
            // Original_CrewId has added one extra slot.
            if ((Original_CategoryCodes == null)) {
                throw new global::System.ArgumentNullException("Original_CategoryCodes");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[206].Value = ((string)(Original_CategoryCodes));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[207].Value = ((bool)(Original_LabUseWaste));
            // For optional original strings the branches are written null first, but the flag
            // means the same: for null, slot 208 gets 1 and slot 209 gets DBNull.Value; otherwise
            // 208 gets 0 and 209 gets the string. An empty string counts as present and yields
            // flag 0.
            if ((Original_LabOrderUnitName == null)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[208].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[209].Value = global::System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[208].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[209].Value = ((string)(Original_LabOrderUnitName));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[210].Value = ((double)(Original_LabConversionFactor));
            // Original_LabMultDiv at slot 211 and Original_LabRoundDirection at 212 are required.
            // The shift is now 194, because two flag slots precede them: LabMultDiv was 17.
            if ((Original_LabMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_LabMultDiv");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[211].Value = ((string)(Original_LabMultDiv));
            }
            if ((Original_LabRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_LabRoundDirection");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[212].Value = ((string)(Original_LabRoundDirection));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[213].Value = ((double)(Original_LabRoundUnit));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[214].Value = ((double)(Original_LabPrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[215].Value = ((double)(Original_LabAmount));
            // Original_LabSubcategoryId uses flag slot 216 and value slot 217. LabSubcategoryId
            // was slot 22, so the value now sits 195 further on, one more than before because of
            // this pair's own flag.
            if ((Original_LabSubcategoryId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[216].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[217].Value = ((int)(Original_LabSubcategoryId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[216].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[217].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[218].Value = ((bool)(Original_LabIsTaxable));
            // The original Lab Jc triplet sits at slots 219 to 221, each required.
            if ((Original_LabJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_LabJcCostCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[219].Value = ((string)(Original_LabJcCostCode));
            }
            if ((Original_LabJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_LabJcCategory");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[220].Value = ((string)(Original_LabJcCategory));
            }
            if ((Original_LabUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_LabUnitsToJc");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[221].Value = ((string)(Original_LabUnitsToJc));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[222].Value = ((double)(Original_LabFactor));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[223].Value = ((int)(Original_LabPriceLink));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[224].Value = ((double)(Original_LabProductivityFactor));
            // Original_LabRateTableId uses flag 225 and value 226. Four flags now precede the rest
            // of the Lab group, so Original_LabCount lands at 230 where LabCount was 34 (34 + 192
            // + 4).
            if ((Original_LabRateTableId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[225].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[226].Value = ((int)(Original_LabRateTableId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[225].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[226].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[227].Value = ((double)(Original_LabCrewTotalPrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[228].Value = ((double)(Original_LabCrewBasePrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[229].Value = ((double)(Original_LabManHours));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[230].Value = ((double)(Original_LabCount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[231].Value = ((bool)(Original_MatUseWaste));
            // Original_MatOrderUnitName uses flag 232 and value 233, with the string branch first
            // and the same 1-for-null rule.
            if ((Original_MatOrderUnitName == null)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[232].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[233].Value = global::System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[232].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[233].Value = ((string)(Original_MatOrderUnitName));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[234].Value = ((double)(Original_MatConversionFactor));
            // Original_MatMultDiv at slot 235 and Original_MatRoundDirection at 236 are required:
            // MatMultDiv's 38 plus 192 plus five flags.
            if ((Original_MatMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_MatMultDiv");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[235].Value = ((string)(Original_MatMultDiv));
            }
            if ((Original_MatRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_MatRoundDirection");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[236].Value = ((string)(Original_MatRoundDirection));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[237].Value = ((double)(Original_MatRoundUnit));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[238].Value = ((double)(Original_MatPrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[239].Value = ((double)(Original_MatAmount));
            // Original_MatSubcategoryId uses flag 240 and value 241.
            if ((Original_MatSubcategoryId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[240].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[241].Value = ((int)(Original_MatSubcategoryId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[240].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[241].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[242].Value = ((bool)(Original_MatIsTaxable));
            // The original Mat Jc triplet sits at 243 to 245, each required. Original_MatFactor
            // and Original_MatPriceLink follow at 246 and 247.
            if ((Original_MatJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_MatJcCostCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[243].Value = ((string)(Original_MatJcCostCode));
            }
            if ((Original_MatJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_MatJcCategory");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[244].Value = ((string)(Original_MatJcCategory));
            }
            if ((Original_MatUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_MatUnitsToJc");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[245].Value = ((string)(Original_MatUnitsToJc));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[246].Value = ((double)(Original_MatFactor));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[247].Value = ((int)(Original_MatPriceLink));
            // Original_BomClass uses flag 248 and value 249. BomClass is optional on both sides,
            // while Original_BomDescription at 251 throws on null just as BomDescription does.
            if ((Original_BomClass == null)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[248].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[249].Value = global::System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[248].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[249].Value = ((string)(Original_BomClass));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[250].Value = ((int)(Original_BomPosition));
            if ((Original_BomDescription == null)) {
                throw new global::System.ArgumentNullException("Original_BomDescription");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[251].Value = ((string)(Original_BomDescription));
            }
            // Original_VendorCompanyId uses flag 252 and value 253. A present Guid, empty or not,
            // sets the flag to 0.
            if ((Original_VendorCompanyId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[252].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[253].Value = ((System.Guid)(Original_VendorCompanyId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[252].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[253].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[254].Value = ((bool)(Original_SubUseWaste));
            // The original Sub group starts with Original_SubUseWaste at 254.
            // Original_SubOrderUnitName uses flag 255 and value 256.
            if ((Original_SubOrderUnitName == null)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[255].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[256].Value = global::System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[255].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[256].Value = ((string)(Original_SubOrderUnitName));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[257].Value = ((double)(Original_SubConversionFactor));
            // Original_SubMultDiv at 258 and Original_SubRoundDirection at 259 are required.
            if ((Original_SubMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_SubMultDiv");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[258].Value = ((string)(Original_SubMultDiv));
            }
            if ((Original_SubRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_SubRoundDirection");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[259].Value = ((string)(Original_SubRoundDirection));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[260].Value = ((double)(Original_SubRoundUnit));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[261].Value = ((double)(Original_SubPrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[262].Value = ((double)(Original_SubAmount));
            // Original_SubSubcategoryId uses flag 263 and value 264.
            if ((Original_SubSubcategoryId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[263].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[264].Value = ((int)(Original_SubSubcategoryId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[263].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[264].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[265].Value = ((bool)(Original_SubIsTaxable));
            // The original Sub Jc triplet sits at 266 to 268, with Original_SubFactor at 269.
            // Original_SubPriceLink is again placed near the end, at 408.
            if ((Original_SubJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_SubJcCostCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[266].Value = ((string)(Original_SubJcCostCode));
            }
            if ((Original_SubJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_SubJcCategory");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[267].Value = ((string)(Original_SubJcCategory));
            }
            if ((Original_SubUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_SubUnitsToJc");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[268].Value = ((string)(Original_SubUnitsToJc));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[269].Value = ((double)(Original_SubFactor));
            // Original_SubcontractorCompanyId uses flag 270 and value 271.
            if ((Original_SubcontractorCompanyId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[270].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[271].Value = ((System.Guid)(Original_SubcontractorCompanyId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[270].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[271].Value = global::System.DBNull.Value;
            }
            // Original_BidGroupId uses flag 272 and value 273. Twelve nullable originals have now
            // each added a flag, so the shift has grown from 192 to 204: BidGroupId was 69 and its
            // original value is at 273.
            if ((Original_BidGroupId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[272].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[273].Value = ((int)(Original_BidGroupId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[272].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[273].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[274].Value = ((bool)(Original_EqpUseWaste));
            // The original Eqp group starts with Original_EqpUseWaste at 274.
            // Original_EqpOrderUnitName uses flag 275 and value 276.
            if ((Original_EqpOrderUnitName == null)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[275].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[276].Value = global::System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[275].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[276].Value = ((string)(Original_EqpOrderUnitName));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[277].Value = ((double)(Original_EqpConversionFactor));
            // Original_EqpMultDiv at 278 and Original_EqpRoundDirection at 279 are required.
            if ((Original_EqpMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_EqpMultDiv");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[278].Value = ((string)(Original_EqpMultDiv));
            }
            if ((Original_EqpRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_EqpRoundDirection");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[279].Value = ((string)(Original_EqpRoundDirection));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[280].Value = ((double)(Original_EqpRoundUnit));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[281].Value = ((double)(Original_EqpPrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[282].Value = ((double)(Original_EqpAmount));
            // Original_EqpSubcategoryId uses flag 283 and value 284.
            if ((Original_EqpSubcategoryId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[283].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[284].Value = ((int)(Original_EqpSubcategoryId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[283].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[284].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[285].Value = ((bool)(Original_EqpIsTaxable));
            // The original Eqp Jc triplet sits at 286 to 288. Factor, price link and productivity
            // factor follow at 289 to 291.
            if ((Original_EqpJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_EqpJcCostCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[286].Value = ((string)(Original_EqpJcCostCode));
            }
            if ((Original_EqpJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_EqpJcCategory");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[287].Value = ((string)(Original_EqpJcCategory));
            }
            if ((Original_EqpUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_EqpUnitsToJc");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[288].Value = ((string)(Original_EqpUnitsToJc));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[289].Value = ((double)(Original_EqpFactor));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[290].Value = ((int)(Original_EqpPriceLink));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[291].Value = ((double)(Original_EqpProductivityFactor));
            // Original_EqpRateTableId uses flag 292 and value 293, followed by the four Eqp crew
            // doubles at 294 to 297.
            if ((Original_EqpRateTableId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[292].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[293].Value = ((int)(Original_EqpRateTableId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[292].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[293].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[294].Value = ((double)(Original_EqpCrewTotalPrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[295].Value = ((double)(Original_EqpCrewBasePrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[296].Value = ((double)(Original_EqpManHours));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[297].Value = ((double)(Original_EqpCount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[298].Value = ((bool)(Original_OthUseWaste));
            // The original Oth group starts at 298. Original_OthOrderUnitName uses flag 299 and
            // value 300.
            if ((Original_OthOrderUnitName == null)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[299].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[300].Value = global::System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[299].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[300].Value = ((string)(Original_OthOrderUnitName));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[301].Value = ((double)(Original_OthConversionFactor));
            // Original_OthMultDiv at 302 and Original_OthRoundDirection at 303 are required.
            if ((Original_OthMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_OthMultDiv");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[302].Value = ((string)(Original_OthMultDiv));
            }
            if ((Original_OthRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_OthRoundDirection");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[303].Value = ((string)(Original_OthRoundDirection));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[304].Value = ((double)(Original_OthRoundUnit));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[305].Value = ((double)(Original_OthPrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[306].Value = ((double)(Original_OthAmount));
            // Original_OthSubcategoryId uses flag 307 and value 308.
            if ((Original_OthSubcategoryId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[307].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[308].Value = ((int)(Original_OthSubcategoryId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[307].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[308].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[309].Value = ((bool)(Original_OthIsTaxable));
            // The original Oth Jc triplet sits at 310 to 312. Original_OthFactor at 313 and
            // Original_AuditDate at 314 have no null form, since AuditDate is a plain DateTime on
            // both sides.
            if ((Original_OthJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_OthJcCostCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[310].Value = ((string)(Original_OthJcCostCode));
            }
            if ((Original_OthJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_OthJcCategory");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[311].Value = ((string)(Original_OthJcCategory));
            }
            if ((Original_OthUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_OthUnitsToJc");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[312].Value = ((string)(Original_OthUnitsToJc));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[313].Value = ((double)(Original_OthFactor));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[314].Value = ((System.DateTime)(Original_AuditDate));
            // Original_Location uses flag 315 and value 316. It is the last optional string among
            // the originals and brings the flag count to eighteen, so its value sits at 106 + 192
            // + 18.
            if ((Original_Location == null)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[315].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[316].Value = global::System.DBNull.Value;
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[315].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[316].Value = ((string)(Original_Location));
            }
            // Original_PriceUpdateCode, slot 317, is required.
            if ((Original_PriceUpdateCode == null)) {
                throw new global::System.ArgumentNullException("Original_PriceUpdateCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[317].Value = ((string)(Original_PriceUpdateCode));
            }
            // Original_Wbs01 through Original_Wbs40 map to 317 plus the suffix, 318 to 357, which
            // is exactly 210 past their new-value slots because 18 flags precede them. Every one
            // throws on null.
            if ((Original_Wbs01 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs01");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[318].Value = ((string)(Original_Wbs01));
            }
            // Original_Wbs02 goes to slot 319. As on the new-value side, the lowest-numbered null
            // is the one reported.
            if ((Original_Wbs02 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs02");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[319].Value = ((string)(Original_Wbs02));
            }
            if ((Original_Wbs03 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs03");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[320].Value = ((string)(Original_Wbs03));
            }
            if ((Original_Wbs04 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs04");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[321].Value = ((string)(Original_Wbs04));
            }
            if ((Original_Wbs05 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs05");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[322].Value = ((string)(Original_Wbs05));
            }
            if ((Original_Wbs06 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs06");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[323].Value = ((string)(Original_Wbs06));
            }
            if ((Original_Wbs07 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs07");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[324].Value = ((string)(Original_Wbs07));
            }
            if ((Original_Wbs08 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs08");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[325].Value = ((string)(Original_Wbs08));
            }
            if ((Original_Wbs09 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs09");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[326].Value = ((string)(Original_Wbs09));
            }
            if ((Original_Wbs10 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs10");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[327].Value = ((string)(Original_Wbs10));
            }
            if ((Original_Wbs11 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs11");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[328].Value = ((string)(Original_Wbs11));
            }
            if ((Original_Wbs12 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs12");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[329].Value = ((string)(Original_Wbs12));
            }
            if ((Original_Wbs13 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs13");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[330].Value = ((string)(Original_Wbs13));
            }
            if ((Original_Wbs14 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs14");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[331].Value = ((string)(Original_Wbs14));
            }
            if ((Original_Wbs15 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs15");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[332].Value = ((string)(Original_Wbs15));
            }
            if ((Original_Wbs16 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs16");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[333].Value = ((string)(Original_Wbs16));
            }
            if ((Original_Wbs17 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs17");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[334].Value = ((string)(Original_Wbs17));
            }
            if ((Original_Wbs18 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs18");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[335].Value = ((string)(Original_Wbs18));
            }
            if ((Original_Wbs19 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs19");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[336].Value = ((string)(Original_Wbs19));
            }
            // Original_Wbs20 lands in slot 337.
            if ((Original_Wbs20 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs20");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[337].Value = ((string)(Original_Wbs20));
            }
            if ((Original_Wbs21 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs21");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[338].Value = ((string)(Original_Wbs21));
            }
            if ((Original_Wbs22 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs22");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[339].Value = ((string)(Original_Wbs22));
            }
            if ((Original_Wbs23 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs23");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[340].Value = ((string)(Original_Wbs23));
            }
            if ((Original_Wbs24 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs24");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[341].Value = ((string)(Original_Wbs24));
            }
            if ((Original_Wbs25 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs25");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[342].Value = ((string)(Original_Wbs25));
            }
            if ((Original_Wbs26 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs26");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[343].Value = ((string)(Original_Wbs26));
            }
            if ((Original_Wbs27 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs27");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[344].Value = ((string)(Original_Wbs27));
            }
            if ((Original_Wbs28 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs28");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[345].Value = ((string)(Original_Wbs28));
            }
            if ((Original_Wbs29 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs29");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[346].Value = ((string)(Original_Wbs29));
            }
            // Original_Wbs30 lands in slot 347.
            if ((Original_Wbs30 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs30");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[347].Value = ((string)(Original_Wbs30));
            }
            if ((Original_Wbs31 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs31");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[348].Value = ((string)(Original_Wbs31));
            }
            if ((Original_Wbs32 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs32");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[349].Value = ((string)(Original_Wbs32));
            }
            if ((Original_Wbs33 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs33");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[350].Value = ((string)(Original_Wbs33));
            }
            if ((Original_Wbs34 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs34");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[351].Value = ((string)(Original_Wbs34));
            }
            if ((Original_Wbs35 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs35");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[352].Value = ((string)(Original_Wbs35));
            }
            if ((Original_Wbs36 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs36");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[353].Value = ((string)(Original_Wbs36));
            }
            if ((Original_Wbs37 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs37");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[354].Value = ((string)(Original_Wbs37));
            }
            if ((Original_Wbs38 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs38");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[355].Value = ((string)(Original_Wbs38));
            }
            if ((Original_Wbs39 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs39");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[356].Value = ((string)(Original_Wbs39));
            }
            // Original_Wbs40 at 357 ends the series. There is no Original_Note, so
            // Original_Formula comes next.
            if ((Original_Wbs40 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs40");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[357].Value = ((string)(Original_Wbs40));
            }
            // Original_Formula lands in slot 358, one less than Formula's 149 plus 210, because
            // the absent Original_Note removes one slot from the original section.
            if ((Original_Formula == null)) {
                throw new global::System.ArgumentNullException("Original_Formula");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[358].Value = ((string)(Original_Formula));
            }
            // Original_AssemblyDetailId uses flag 359 and value 360.
            if ((Original_AssemblyDetailId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[359].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[360].Value = ((int)(Original_AssemblyDetailId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[359].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[360].Value = global::System.DBNull.Value;
            }
            // Original_ModelId uses flag 361 and value 362. With no Original_LinkedUri between
            // them, it follows Original_AssemblyDetailId directly.
            if ((Original_ModelId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[361].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[362].Value = ((int)(Original_ModelId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[361].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[362].Value = global::System.DBNull.Value;
            }
            // Original_CombinedJcCostCode at 363 is required. Original_CombinedAssemblyId at 364
            // is a plain int.
            if ((Original_CombinedJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_CombinedJcCostCode");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[363].Value = ((string)(Original_CombinedJcCostCode));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[364].Value = ((int)(Original_CombinedAssemblyId));
            // Original_AssemblyId uses flag 365 and value 366.
            if ((Original_AssemblyId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[365].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[366].Value = ((int)(Original_AssemblyId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[365].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[366].Value = global::System.DBNull.Value;
            }
            // Original_AlternateId uses flag 367 and value 368.
            if ((Original_AlternateId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[367].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[368].Value = ((int)(Original_AlternateId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[367].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[368].Value = global::System.DBNull.Value;
            }
            // Original_AlternateName at 369 is required whether or not Original_AlternateId has a
            // value.
            if ((Original_AlternateName == null)) {
                throw new global::System.ArgumentNullException("Original_AlternateName");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[369].Value = ((string)(Original_AlternateName));
            }
            // Original_AlternateStatusId uses flag 370 and value 371. Original_AlternateStatusName
            // at 372 is required, and Original_AlternateStatusIncluded at 373 is a bool.
            if ((Original_AlternateStatusId.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[370].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[371].Value = ((int)(Original_AlternateStatusId.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[370].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[371].Value = global::System.DBNull.Value;
            }
            // Original_AlternateStatusName is the last required string of the method. After it, no
            // argument can throw ArgumentNullException.
            if ((Original_AlternateStatusName == null)) {
                throw new global::System.ArgumentNullException("Original_AlternateStatusName");
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[372].Value = ((string)(Original_AlternateStatusName));
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[373].Value = ((bool)(Original_AlternateStatusIncluded));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[374].Value = ((double)(Original_LabAllocatedAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[375].Value = ((double)(Original_MatAllocatedAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[376].Value = ((double)(Original_SubAllocatedAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[377].Value = ((double)(Original_EqpAllocatedAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[378].Value = ((double)(Original_OthAllocatedAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[379].Value = ((double)(Original_LabBaseProductivity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[380].Value = ((double)(Original_EqpBaseProductivity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[381].Value = ((double)(Original_LabBaseOrderQuantity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[382].Value = ((double)(Original_EqpBaseOrderQuantity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[383].Value = ((double)(Original_LabOrderQuantity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[384].Value = ((double)(Original_MatOrderQuantity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[385].Value = ((double)(Original_SubOrderQuantity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[386].Value = ((double)(Original_EqpOrderQuantity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[387].Value = ((double)(Original_OthOrderQuantity));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[388].Value = ((double)(Original_LabBasePrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[389].Value = ((double)(Original_MatBasePrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[390].Value = ((double)(Original_SubBasePrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[391].Value = ((double)(Original_EqpBasePrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[392].Value = ((double)(Original_OthBasePrice));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[393].Value = ((double)(Original_LabBaseAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[394].Value = ((double)(Original_MatBaseAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[395].Value = ((double)(Original_SubBaseAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[396].Value = ((double)(Original_EqpBaseAmount));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[397].Value = ((double)(Original_OthBaseAmount));
            // The twenty-four original doubles, from allocated amounts to base amounts, occupy 374
            // to 397 in the same order as on the new-value side. The five original
            // PriceChangedDate values each take a flag and a value, starting here with flag 398
            // and value 399.
            if ((Original_LabPriceChangedDate.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[398].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[399].Value = ((System.DateTime)(Original_LabPriceChangedDate.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[398].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[399].Value = global::System.DBNull.Value;
            }
            // Original_MatPriceChangedDate uses flag 400 and value 401.
            if ((Original_MatPriceChangedDate.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[400].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[401].Value = ((System.DateTime)(Original_MatPriceChangedDate.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[400].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[401].Value = global::System.DBNull.Value;
            }
            // Original_SubPriceChangedDate uses flag 402 and value 403.
            if ((Original_SubPriceChangedDate.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[402].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[403].Value = ((System.DateTime)(Original_SubPriceChangedDate.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[402].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[403].Value = global::System.DBNull.Value;
            }
            // Original_EqpPriceChangedDate uses flag 404 and value 405.
            if ((Original_EqpPriceChangedDate.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[404].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[405].Value = ((System.DateTime)(Original_EqpPriceChangedDate.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[404].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[405].Value = global::System.DBNull.Value;
            }
            // Original_OthPriceChangedDate uses flag 406 and value 407, the twenty-eighth and last
            // flag pair. Original_SubPriceLink and Original_OthPriceLink then fill 408 and 409.
            // That is 192 + 190 + 28 = 410 slots, so the UpdateCommand must hold at least 410
            // parameters in this order.
            if ((Original_OthPriceChangedDate.HasValue == true)) {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[406].Value = ((object)(0));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[407].Value = ((System.DateTime)(Original_OthPriceChangedDate.Value));
            }
            else {
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[406].Value = ((object)(1));
                ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[407].Value = global::System.DBNull.Value;
            }
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[408].Value = ((int)(Original_SubPriceLink));
            ((System.Data.SqlClient.SqlCommand)(this.Adapter.UpdateCommand)).Parameters[409].Value = ((int)(Original_OthPriceLink));
            // Records the connection state before touching it, so that the finally block can close
            // a connection this method opened without closing one the caller had opened. This runs
            // only after all 410 slots are assigned, so argument errors never reach the
            // connection.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.UpdateCommand.Connection.State;
            // ConnectionState is a flags enumeration, so the test masks for the Open bit. Any
            // state without that bit leads to Open() being called.
            if (((this.Adapter.UpdateCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                // Opens only when needed. A connection the caller already opened is used as it is.
                this.Adapter.UpdateCommand.Connection.Open();
            }
            // The try makes the close in the finally block run whether ExecuteNonQuery returns or
            // throws, for example on a timeout or an error reported by the server.
            try {
                // Sends the statement with all 410 bound parameters and gets back the number of
                // rows the server reports as affected; 0 when no row satisfied the command's
                // conditions.
                int returnValue = this.Adapter.UpdateCommand.ExecuteNonQuery();
                // The count is returned as it is. A result of 0 raises no error here, so callers
                // must check it themselves to learn that no row was updated.
                return returnValue;
            }
            finally {
                // Only a connection that was Closed on entry is closed again. One the caller had
                // left open stays open after the call, even when the command failed.
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.UpdateCommand.Connection.Close();
                }
            }
        }
    }
}
#pragma warning restore 1591
