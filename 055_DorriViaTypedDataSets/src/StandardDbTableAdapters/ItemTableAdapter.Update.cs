/*
 * Writes one edited Item row back to the database through the adapter's UpdateCommand, binding
 * each argument to a parameter purely by position. The single Update method takes every column
 * twice: new values go into slots 0 to 124, the row's original values into slots 125 to 267, and
 * ItemId alone into slot 268. Required text arguments are checked for null before any database
 * work starts. Optional text and empty nullable values become DBNull, and each nullable original
 * is sent as an is-null flag plus a value. The connection is opened only when needed and is closed
 * again only if it was closed on entry.
 */
namespace DorriVia.TypedDataSets.StandardDbTableAdapters {
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    public partial class ItemTableAdapter : global::System.ComponentModel.Component {
        /// <summary>
        /// Fills all 269 parameter slots of UpdateCommand, 0 through 268, from the arguments, then
        /// runs the command once and returns the count ExecuteNonQuery reports. No parameter is
        /// looked up by name, so UpdateCommand's collection must hold at least 269 entries in
        /// exactly this order. Adding, removing or reordering a column shifts every later slot and
        /// sends values to the wrong place. The DataObjectMethod attribute marks this overload as
        /// the default update method for design-time data-source tools. DebuggerNonUserCode lets
        /// the debugger step over it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(string PhaseCode, string ItemCode, string Description, string TakeoffUnitName, string Formula, int WastePercent, string CategoryCodes, string BomClass, int BomPosition, string BomDescription, string PriceUpdateCode, string Wbs01, string Wbs02, string Wbs03, string Wbs04, string Wbs05, string Wbs06, string Wbs07, string Wbs08, string Wbs09, string Wbs10, string Wbs11, string Wbs12, string Wbs13, string Wbs14, string Wbs15, string Wbs16, string Wbs17, string Wbs18, string Wbs19, string Wbs20, string Wbs21, string Wbs22, string Wbs23, string Wbs24, string Wbs25, string Wbs26, string Wbs27, string Wbs28, string Wbs29, string Wbs30, string Wbs31, string Wbs32, string Wbs33, string Wbs34, string Wbs35, string Wbs36, string Wbs37, string Wbs38, string Wbs39, string Wbs40, string GroupPhase, string CombinedJcCostCode, string Note, int LabPriceLink, int MatPriceLink, int EqpPriceLink, bool LabUseWaste, string LabOrderUnitName, double LabConversionFactor, string LabMultDiv, string LabRoundDirection, double LabRoundUnit, double LabPrice, System.Nullable<System.DateTime> LabPriceChangedDate, System.Nullable<int> LabSubcategoryId, bool LabIsTaxable, string LabJcCostCode, string LabJcCategory, string LabUnitsToJc, bool MatUseWaste, string MatOrderUnitName, double MatConversionFactor, string MatMultDiv, string MatRoundDirection, double MatRoundUnit, double MatPrice, System.Nullable<System.DateTime> MatPriceChangedDate, System.Nullable<int> MatSubcategoryId, bool MatIsTaxable, string MatJcCostCode, string MatJcCategory, string MatUnitsToJc, bool SubUseWaste, string SubOrderUnitName, double SubConversionFactor, string SubMultDiv, string SubRoundDirection, double SubRoundUnit, double SubPrice, System.Nullable<System.DateTime> SubPriceChangedDate, System.Nullable<int> SubSubcategoryId, bool SubIsTaxable, string SubJcCostCode, string SubJcCategory, string SubUnitsToJc, bool EqpUseWaste, string EqpOrderUnitName, double EqpConversionFactor, string EqpMultDiv, string EqpRoundDirection, double EqpRoundUnit, double EqpPrice, System.Nullable<System.DateTime> EqpPriceChangedDate, System.Nullable<int> EqpSubcategoryId, bool EqpIsTaxable, string EqpJcCostCode, string EqpJcCategory, string EqpUnitsToJc, bool OthUseWaste, string OthOrderUnitName, double OthConversionFactor, string OthMultDiv, string OthRoundDirection, double OthRoundUnit, double OthPrice, System.Nullable<System.DateTime> OthPriceChangedDate, System.Nullable<int> OthSubcategoryId, bool OthIsTaxable, string OthJcCostCode, string OthJcCategory, string OthUnitsToJc, System.Nullable<int> CrewId, string LinkedUri, System.Guid GlobalRowIdentifier, int Original_ItemId, string Original_PhaseCode, string Original_ItemCode, string Original_Description, string Original_TakeoffUnitName, string Original_Formula, int Original_WastePercent, string Original_CategoryCodes, string Original_BomClass, int Original_BomPosition, string Original_BomDescription, string Original_PriceUpdateCode, string Original_Wbs01, string Original_Wbs02, string Original_Wbs03, string Original_Wbs04, string Original_Wbs05, string Original_Wbs06, string Original_Wbs07, string Original_Wbs08, string Original_Wbs09, string Original_Wbs10, string Original_Wbs11, string Original_Wbs12, string Original_Wbs13, string Original_Wbs14, string Original_Wbs15, string Original_Wbs16, string Original_Wbs17, string Original_Wbs18, string Original_Wbs19, string Original_Wbs20, string Original_Wbs21, string Original_Wbs22, string Original_Wbs23, string Original_Wbs24, string Original_Wbs25, string Original_Wbs26, string Original_Wbs27, string Original_Wbs28, string Original_Wbs29, string Original_Wbs30, string Original_Wbs31, string Original_Wbs32, string Original_Wbs33, string Original_Wbs34, string Original_Wbs35, string Original_Wbs36, string Original_Wbs37, string Original_Wbs38, string Original_Wbs39, string Original_Wbs40, string Original_GroupPhase, string Original_CombinedJcCostCode, int Original_LabPriceLink, int Original_MatPriceLink, int Original_EqpPriceLink, bool Original_LabUseWaste, string Original_LabOrderUnitName, double Original_LabConversionFactor, string Original_LabMultDiv, string Original_LabRoundDirection, double Original_LabRoundUnit, double Original_LabPrice, System.Nullable<System.DateTime> Original_LabPriceChangedDate, System.Nullable<int> Original_LabSubcategoryId, bool Original_LabIsTaxable, string Original_LabJcCostCode, string Original_LabJcCategory, string Original_LabUnitsToJc, bool Original_MatUseWaste, string Original_MatOrderUnitName, double Original_MatConversionFactor, string Original_MatMultDiv, string Original_MatRoundDirection, double Original_MatRoundUnit, double Original_MatPrice, System.Nullable<System.DateTime> Original_MatPriceChangedDate, System.Nullable<int> Original_MatSubcategoryId, bool Original_MatIsTaxable, string Original_MatJcCostCode, string Original_MatJcCategory, string Original_MatUnitsToJc, bool Original_SubUseWaste, string Original_SubOrderUnitName, double Original_SubConversionFactor, string Original_SubMultDiv, string Original_SubRoundDirection, double Original_SubRoundUnit, double Original_SubPrice, System.Nullable<System.DateTime> Original_SubPriceChangedDate, System.Nullable<int> Original_SubSubcategoryId, bool Original_SubIsTaxable, string Original_SubJcCostCode, string Original_SubJcCategory, string Original_SubUnitsToJc, bool Original_EqpUseWaste, string Original_EqpOrderUnitName, double Original_EqpConversionFactor, string Original_EqpMultDiv, string Original_EqpRoundDirection, double Original_EqpRoundUnit, double Original_EqpPrice, System.Nullable<System.DateTime> Original_EqpPriceChangedDate, System.Nullable<int> Original_EqpSubcategoryId, bool Original_EqpIsTaxable, string Original_EqpJcCostCode, string Original_EqpJcCategory, string Original_EqpUnitsToJc, bool Original_OthUseWaste, string Original_OthOrderUnitName, double Original_OthConversionFactor, string Original_OthMultDiv, string Original_OthRoundDirection, double Original_OthRoundUnit, double Original_OthPrice, System.Nullable<System.DateTime> Original_OthPriceChangedDate, System.Nullable<int> Original_OthSubcategoryId, bool Original_OthIsTaxable, string Original_OthJcCostCode, string Original_OthJcCategory, string Original_OthUnitsToJc, System.Nullable<int> Original_CrewId, System.Guid Original_GlobalRowIdentifier, int ItemId) {
            // Each required text argument follows this shape: null throws ArgumentNullException
            // carrying the argument's name, and anything else, the empty string included, is
            // stored. Slots are filled in order, so a throw here or further down leaves earlier
            // slots already holding this call's values. The command never runs and the connection
            // is never touched in that case, because both happen only after the last slot is
            // bound. The next successful call overwrites every slot, so no leftover value reaches
            // the database.
            if ((PhaseCode == null)) {
                throw new global::System.ArgumentNullException("PhaseCode");
            }
            else {
                // Slot 0 takes the new PhaseCode. The string cast is an identity conversion and
                // the value is stored as an object in the parameter. The slot number, not the
                // parameter's name, decides which column receives it.
                this.Adapter.UpdateCommand.Parameters[0].Value = ((string)(PhaseCode));
            }
            if ((ItemCode == null)) {
                throw new global::System.ArgumentNullException("ItemCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[1].Value = ((string)(ItemCode));
            }
            // Description and TakeoffUnitName in slots 2 and 3 are also required, so four null
            // checks must pass before the first optional column is reached.
            if ((Description == null)) {
                throw new global::System.ArgumentNullException("Description");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[2].Value = ((string)(Description));
            }
            if ((TakeoffUnitName == null)) {
                throw new global::System.ArgumentNullException("TakeoffUnitName");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[3].Value = ((string)(TakeoffUnitName));
            }
            // Formula is the first optional text column. Null is not rejected; it is written as
            // DBNull.Value, which the data provider sends as SQL NULL, so a missing formula clears
            // the column instead of failing the call. On the new-value side this column needs only
            // slot 4; the original-value side below adds a second, flag slot for it.
            if ((Formula == null)) {
                this.Adapter.UpdateCommand.Parameters[4].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[4].Value = ((string)(Formula));
            }
            // WastePercent is an int, so it cannot be null and has no check. Any value, negative
            // ones included, is boxed into slot 5 unchanged, and no range is enforced here.
            this.Adapter.UpdateCommand.Parameters[5].Value = ((int)(WastePercent));
            // CategoryCodes sits between two optional-or-value slots but is itself required: a
            // null throws before slot 6 is written.
            if ((CategoryCodes == null)) {
                throw new global::System.ArgumentNullException("CategoryCodes");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[6].Value = ((string)(CategoryCodes));
            }
            // BomClass in slot 7 is optional like Formula and becomes DBNull when null.
            if ((BomClass == null)) {
                this.Adapter.UpdateCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[7].Value = ((string)(BomClass));
            }
            // BomPosition goes to slot 8 as given; zero and negative values are accepted without a
            // check.
            this.Adapter.UpdateCommand.Parameters[8].Value = ((int)(BomPosition));
            if ((BomDescription == null)) {
                throw new global::System.ArgumentNullException("BomDescription");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[9].Value = ((string)(BomDescription));
            }
            // PriceUpdateCode is required and fills slot 10, the last slot before the forty
            // numbered Wbs columns begin.
            if ((PriceUpdateCode == null)) {
                throw new global::System.ArgumentNullException("PriceUpdateCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[10].Value = ((string)(PriceUpdateCode));
            }
            // Wbs01 through Wbs40 are all required and occupy one contiguous run. WbsNN lands in
            // slot 10 + NN, so Wbs01 goes to slot 11, Wbs20 to slot 30 and Wbs40 to slot 50. A
            // null in any of them throws with that column's own name, which shows which of the
            // forty was missing.
            if ((Wbs01 == null)) {
                throw new global::System.ArgumentNullException("Wbs01");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[11].Value = ((string)(Wbs01));
            }
            if ((Wbs02 == null)) {
                throw new global::System.ArgumentNullException("Wbs02");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[12].Value = ((string)(Wbs02));
            }
            if ((Wbs03 == null)) {
                throw new global::System.ArgumentNullException("Wbs03");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[13].Value = ((string)(Wbs03));
            }
            if ((Wbs04 == null)) {
                throw new global::System.ArgumentNullException("Wbs04");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[14].Value = ((string)(Wbs04));
            }
            if ((Wbs05 == null)) {
                throw new global::System.ArgumentNullException("Wbs05");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[15].Value = ((string)(Wbs05));
            }
            if ((Wbs06 == null)) {
                throw new global::System.ArgumentNullException("Wbs06");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[16].Value = ((string)(Wbs06));
            }
            if ((Wbs07 == null)) {
                throw new global::System.ArgumentNullException("Wbs07");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[17].Value = ((string)(Wbs07));
            }
            if ((Wbs08 == null)) {
                throw new global::System.ArgumentNullException("Wbs08");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[18].Value = ((string)(Wbs08));
            }
            if ((Wbs09 == null)) {
                throw new global::System.ArgumentNullException("Wbs09");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[19].Value = ((string)(Wbs09));
            }
            if ((Wbs10 == null)) {
                throw new global::System.ArgumentNullException("Wbs10");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[20].Value = ((string)(Wbs10));
            }
            if ((Wbs11 == null)) {
                throw new global::System.ArgumentNullException("Wbs11");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[21].Value = ((string)(Wbs11));
            }
            if ((Wbs12 == null)) {
                throw new global::System.ArgumentNullException("Wbs12");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[22].Value = ((string)(Wbs12));
            }
            if ((Wbs13 == null)) {
                throw new global::System.ArgumentNullException("Wbs13");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[23].Value = ((string)(Wbs13));
            }
            if ((Wbs14 == null)) {
                throw new global::System.ArgumentNullException("Wbs14");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[24].Value = ((string)(Wbs14));
            }
            if ((Wbs15 == null)) {
                throw new global::System.ArgumentNullException("Wbs15");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[25].Value = ((string)(Wbs15));
            }
            if ((Wbs16 == null)) {
                throw new global::System.ArgumentNullException("Wbs16");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[26].Value = ((string)(Wbs16));
            }
            if ((Wbs17 == null)) {
                throw new global::System.ArgumentNullException("Wbs17");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[27].Value = ((string)(Wbs17));
            }
            if ((Wbs18 == null)) {
                throw new global::System.ArgumentNullException("Wbs18");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[28].Value = ((string)(Wbs18));
            }
            if ((Wbs19 == null)) {
                throw new global::System.ArgumentNullException("Wbs19");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[29].Value = ((string)(Wbs19));
            }
            if ((Wbs20 == null)) {
                throw new global::System.ArgumentNullException("Wbs20");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[30].Value = ((string)(Wbs20));
            }
            if ((Wbs21 == null)) {
                throw new global::System.ArgumentNullException("Wbs21");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[31].Value = ((string)(Wbs21));
            }
            if ((Wbs22 == null)) {
                throw new global::System.ArgumentNullException("Wbs22");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[32].Value = ((string)(Wbs22));
            }
            if ((Wbs23 == null)) {
                throw new global::System.ArgumentNullException("Wbs23");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[33].Value = ((string)(Wbs23));
            }
            if ((Wbs24 == null)) {
                throw new global::System.ArgumentNullException("Wbs24");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[34].Value = ((string)(Wbs24));
            }
            if ((Wbs25 == null)) {
                throw new global::System.ArgumentNullException("Wbs25");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[35].Value = ((string)(Wbs25));
            }
            if ((Wbs26 == null)) {
                throw new global::System.ArgumentNullException("Wbs26");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[36].Value = ((string)(Wbs26));
            }
            if ((Wbs27 == null)) {
                throw new global::System.ArgumentNullException("Wbs27");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[37].Value = ((string)(Wbs27));
            }
            if ((Wbs28 == null)) {
                throw new global::System.ArgumentNullException("Wbs28");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[38].Value = ((string)(Wbs28));
            }
            if ((Wbs29 == null)) {
                throw new global::System.ArgumentNullException("Wbs29");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[39].Value = ((string)(Wbs29));
            }
            if ((Wbs30 == null)) {
                throw new global::System.ArgumentNullException("Wbs30");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[40].Value = ((string)(Wbs30));
            }
            if ((Wbs31 == null)) {
                throw new global::System.ArgumentNullException("Wbs31");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[41].Value = ((string)(Wbs31));
            }
            if ((Wbs32 == null)) {
                throw new global::System.ArgumentNullException("Wbs32");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[42].Value = ((string)(Wbs32));
            }
            if ((Wbs33 == null)) {
                throw new global::System.ArgumentNullException("Wbs33");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[43].Value = ((string)(Wbs33));
            }
            if ((Wbs34 == null)) {
                throw new global::System.ArgumentNullException("Wbs34");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[44].Value = ((string)(Wbs34));
            }
            if ((Wbs35 == null)) {
                throw new global::System.ArgumentNullException("Wbs35");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[45].Value = ((string)(Wbs35));
            }
            if ((Wbs36 == null)) {
                throw new global::System.ArgumentNullException("Wbs36");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[46].Value = ((string)(Wbs36));
            }
            if ((Wbs37 == null)) {
                throw new global::System.ArgumentNullException("Wbs37");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[47].Value = ((string)(Wbs37));
            }
            if ((Wbs38 == null)) {
                throw new global::System.ArgumentNullException("Wbs38");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[48].Value = ((string)(Wbs38));
            }
            if ((Wbs39 == null)) {
                throw new global::System.ArgumentNullException("Wbs39");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[49].Value = ((string)(Wbs39));
            }
            // Wbs40 closes the run at slot 50. Inserting another numbered column would push
            // GroupPhase and everything after it one slot later.
            if ((Wbs40 == null)) {
                throw new global::System.ArgumentNullException("Wbs40");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[50].Value = ((string)(Wbs40));
            }
            // GroupPhase in slot 51 is optional and becomes DBNull when null, unlike the required
            // Wbs columns before it.
            if ((GroupPhase == null)) {
                this.Adapter.UpdateCommand.Parameters[51].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[51].Value = ((string)(GroupPhase));
            }
            // CombinedJcCostCode is required and takes slot 52.
            if ((CombinedJcCostCode == null)) {
                throw new global::System.ArgumentNullException("CombinedJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[52].Value = ((string)(CombinedJcCostCode));
            }
            // Note in slot 53 is required here, yet the method has no Original_Note argument, so
            // the note's earlier value is never bound on the original-value side. The same holds
            // for LinkedUri in slot 123.
            if ((Note == null)) {
                throw new global::System.ArgumentNullException("Note");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[53].Value = ((string)(Note));
            }
            // Slots 54 to 56 carry integer price links for the Lab, Mat and Eqp groups only. The
            // Sub and Oth groups have no such argument, so these three slots come before the group
            // blocks rather than inside each one.
            this.Adapter.UpdateCommand.Parameters[54].Value = ((int)(LabPriceLink));
            this.Adapter.UpdateCommand.Parameters[55].Value = ((int)(MatPriceLink));
            this.Adapter.UpdateCommand.Parameters[56].Value = ((int)(EqpPriceLink));
            // From slot 57 the five groups Lab, Mat, Sub, Eqp and Oth follow in that order, each
            // filling 13 consecutive slots with the same layout. The layout is UseWaste,
            // OrderUnitName, ConversionFactor, MultDiv, RoundDirection, RoundUnit, Price,
            // PriceChangedDate, SubcategoryId, IsTaxable, JcCostCode, JcCategory and UnitsToJc.
            // Group n, counting Lab as 0, starts at 57 + 13n, and a field's slot is that start
            // plus its position. SubPrice is group 2, position 6, so 57 + 26 + 6 = 89.
            this.Adapter.UpdateCommand.Parameters[57].Value = ((bool)(LabUseWaste));
            // The order unit name is optional in every group and becomes DBNull when null. MultDiv
            // and RoundDirection, right after it, are required and throw instead.
            if ((LabOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[58].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[58].Value = ((string)(LabOrderUnitName));
            }
            // Conversion factor, round unit and price are doubles stored as given. Zero, negative
            // values and NaN all pass, because nothing here validates them.
            this.Adapter.UpdateCommand.Parameters[59].Value = ((double)(LabConversionFactor));
            // LabMultDiv and LabRoundDirection fill slots 60 and 61. Both are required, so unlike
            // the order unit name just before them they cannot be cleared to NULL through this
            // method.
            if ((LabMultDiv == null)) {
                throw new global::System.ArgumentNullException("LabMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[60].Value = ((string)(LabMultDiv));
            }
            if ((LabRoundDirection == null)) {
                throw new global::System.ArgumentNullException("LabRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[61].Value = ((string)(LabRoundDirection));
            }
            // RoundUnit and Price are positions 5 and 6 of the Lab block, which places them in
            // slots 62 and 63.
            this.Adapter.UpdateCommand.Parameters[62].Value = ((double)(LabRoundUnit));
            this.Adapter.UpdateCommand.Parameters[63].Value = ((double)(LabPrice));
            // Nullable values are tested with HasValue rather than compared to null. A present
            // date is stored as a DateTime in slot 64, and an empty one becomes DBNull.Value so
            // the column is written as NULL. The same one-slot rule covers each group's
            // SubcategoryId and CrewId on the new-value side.
            if ((LabPriceChangedDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[64].Value = ((System.DateTime)(LabPriceChangedDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[64].Value = global::System.DBNull.Value;
            }
            // LabSubcategoryId in slot 65 follows the same nullable rule: the int when present,
            // DBNull when empty.
            if ((LabSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[65].Value = ((int)(LabSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[65].Value = global::System.DBNull.Value;
            }
            // IsTaxable is a plain bool in slot 66. The three required job-cost strings that end
            // the Lab block follow in slots 67 to 69.
            this.Adapter.UpdateCommand.Parameters[66].Value = ((bool)(LabIsTaxable));
            // LabJcCostCode, LabJcCategory and LabUnitsToJc are each required. A null in any of
            // them throws with its own name.
            if ((LabJcCostCode == null)) {
                throw new global::System.ArgumentNullException("LabJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[67].Value = ((string)(LabJcCostCode));
            }
            if ((LabJcCategory == null)) {
                throw new global::System.ArgumentNullException("LabJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[68].Value = ((string)(LabJcCategory));
            }
            if ((LabUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("LabUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[69].Value = ((string)(LabUnitsToJc));
            }
            // The Mat block is group 1 and spans slots 70 to 82, since 57 + 13 = 70, as the layout
            // rule predicts.
            this.Adapter.UpdateCommand.Parameters[70].Value = ((bool)(MatUseWaste));
            if ((MatOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[71].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[71].Value = ((string)(MatOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[72].Value = ((double)(MatConversionFactor));
            if ((MatMultDiv == null)) {
                throw new global::System.ArgumentNullException("MatMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[73].Value = ((string)(MatMultDiv));
            }
            if ((MatRoundDirection == null)) {
                throw new global::System.ArgumentNullException("MatRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[74].Value = ((string)(MatRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[75].Value = ((double)(MatRoundUnit));
            this.Adapter.UpdateCommand.Parameters[76].Value = ((double)(MatPrice));
            // MatPriceChangedDate is position 7 of the Mat block, so 70 + 7 = 77. An empty date
            // sends NULL and a present one sends its DateTime.
            if ((MatPriceChangedDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[77].Value = ((System.DateTime)(MatPriceChangedDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[77].Value = global::System.DBNull.Value;
            }
            if ((MatSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[78].Value = ((int)(MatSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[78].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[79].Value = ((bool)(MatIsTaxable));
            if ((MatJcCostCode == null)) {
                throw new global::System.ArgumentNullException("MatJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[80].Value = ((string)(MatJcCostCode));
            }
            if ((MatJcCategory == null)) {
                throw new global::System.ArgumentNullException("MatJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[81].Value = ((string)(MatJcCategory));
            }
            if ((MatUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("MatUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[82].Value = ((string)(MatUnitsToJc));
            }
            // The Sub block is group 2 and spans slots 83 to 95.
            this.Adapter.UpdateCommand.Parameters[83].Value = ((bool)(SubUseWaste));
            if ((SubOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[84].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[84].Value = ((string)(SubOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[85].Value = ((double)(SubConversionFactor));
            if ((SubMultDiv == null)) {
                throw new global::System.ArgumentNullException("SubMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[86].Value = ((string)(SubMultDiv));
            }
            if ((SubRoundDirection == null)) {
                throw new global::System.ArgumentNullException("SubRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[87].Value = ((string)(SubRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[88].Value = ((double)(SubRoundUnit));
            this.Adapter.UpdateCommand.Parameters[89].Value = ((double)(SubPrice));
            if ((SubPriceChangedDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[90].Value = ((System.DateTime)(SubPriceChangedDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[90].Value = global::System.DBNull.Value;
            }
            // Slot 91 holds this nullable id: the int when present, DBNull when empty.
            if ((SubSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[91].Value = ((int)(SubSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[91].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[92].Value = ((bool)(SubIsTaxable));
            if ((SubJcCostCode == null)) {
                throw new global::System.ArgumentNullException("SubJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[93].Value = ((string)(SubJcCostCode));
            }
            if ((SubJcCategory == null)) {
                throw new global::System.ArgumentNullException("SubJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[94].Value = ((string)(SubJcCategory));
            }
            if ((SubUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("SubUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[95].Value = ((string)(SubUnitsToJc));
            }
            // The Eqp block is group 3 and spans slots 96 to 108. EqpPrice at position 6 lands in
            // 96 + 6 = 102.
            this.Adapter.UpdateCommand.Parameters[96].Value = ((bool)(EqpUseWaste));
            if ((EqpOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[97].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[97].Value = ((string)(EqpOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[98].Value = ((double)(EqpConversionFactor));
            if ((EqpMultDiv == null)) {
                throw new global::System.ArgumentNullException("EqpMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[99].Value = ((string)(EqpMultDiv));
            }
            if ((EqpRoundDirection == null)) {
                throw new global::System.ArgumentNullException("EqpRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[100].Value = ((string)(EqpRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[101].Value = ((double)(EqpRoundUnit));
            this.Adapter.UpdateCommand.Parameters[102].Value = ((double)(EqpPrice));
            if ((EqpPriceChangedDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[103].Value = ((System.DateTime)(EqpPriceChangedDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[103].Value = global::System.DBNull.Value;
            }
            if ((EqpSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[104].Value = ((int)(EqpSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[104].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[105].Value = ((bool)(EqpIsTaxable));
            if ((EqpJcCostCode == null)) {
                throw new global::System.ArgumentNullException("EqpJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[106].Value = ((string)(EqpJcCostCode));
            }
            if ((EqpJcCategory == null)) {
                throw new global::System.ArgumentNullException("EqpJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[107].Value = ((string)(EqpJcCategory));
            }
            if ((EqpUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("EqpUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[108].Value = ((string)(EqpUnitsToJc));
            }
            // The Oth block is group 4. It starts at 57 + 52 = 109 and ends with OthUnitsToJc in
            // slot 121. After it only CrewId, LinkedUri and GlobalRowIdentifier remain on the
            // new-value side.
            this.Adapter.UpdateCommand.Parameters[109].Value = ((bool)(OthUseWaste));
            if ((OthOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[110].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[110].Value = ((string)(OthOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[111].Value = ((double)(OthConversionFactor));
            if ((OthMultDiv == null)) {
                throw new global::System.ArgumentNullException("OthMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[112].Value = ((string)(OthMultDiv));
            }
            if ((OthRoundDirection == null)) {
                throw new global::System.ArgumentNullException("OthRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[113].Value = ((string)(OthRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[114].Value = ((double)(OthRoundUnit));
            this.Adapter.UpdateCommand.Parameters[115].Value = ((double)(OthPrice));
            if ((OthPriceChangedDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[116].Value = ((System.DateTime)(OthPriceChangedDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[116].Value = global::System.DBNull.Value;
            }
            if ((OthSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[117].Value = ((int)(OthSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[117].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[118].Value = ((bool)(OthIsTaxable));
            if ((OthJcCostCode == null)) {
                throw new global::System.ArgumentNullException("OthJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[119].Value = ((string)(OthJcCostCode));
            }
            if ((OthJcCategory == null)) {
                throw new global::System.ArgumentNullException("OthJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[120].Value = ((string)(OthJcCategory));
            }
            if ((OthUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("OthUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[121].Value = ((string)(OthUnitsToJc));
            }
            // CrewId in slot 122 is nullable: the int when present, DBNull otherwise.
            if ((CrewId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[122].Value = ((int)(CrewId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[122].Value = global::System.DBNull.Value;
            }
            // LinkedUri is required and goes to slot 123. A null throws even though the string is
            // only bound here and never parsed.
            if ((LinkedUri == null)) {
                throw new global::System.ArgumentNullException("LinkedUri");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[123].Value = ((string)(LinkedUri));
            }
            // GlobalRowIdentifier is a Guid value type and needs no null check; slot 124 is the
            // last new value. The Guid passed as Original_GlobalRowIdentifier goes separately to
            // slot 267, and the method does not compare the two.
            this.Adapter.UpdateCommand.Parameters[124].Value = ((System.Guid)(GlobalRowIdentifier));
            // The original-value section starts at slot 125 with Original_ItemId; ItemId has no
            // slot among the new values. The originals keep the same column order but use a
            // different layout. Start from the 125 new-value columns, drop Note and LinkedUri, add
            // Original_ItemId, then add one flag slot for each of 19 nullable columns. That gives
            // 125 - 2 + 1 + 19 = 143 slots, 125 through 267.
            this.Adapter.UpdateCommand.Parameters[125].Value = ((int)(Original_ItemId));
            // Required originals get the same null check as the new values, so a caller must pass
            // the row's earlier values even for columns that were not edited. Original_PhaseCode
            // goes to slot 126.
            if ((Original_PhaseCode == null)) {
                throw new global::System.ArgumentNullException("Original_PhaseCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[126].Value = ((string)(Original_PhaseCode));
            }
            if ((Original_ItemCode == null)) {
                throw new global::System.ArgumentNullException("Original_ItemCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[127].Value = ((string)(Original_ItemCode));
            }
            if ((Original_Description == null)) {
                throw new global::System.ArgumentNullException("Original_Description");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[128].Value = ((string)(Original_Description));
            }
            if ((Original_TakeoffUnitName == null)) {
                throw new global::System.ArgumentNullException("Original_TakeoffUnitName");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[129].Value = ((string)(Original_TakeoffUnitName));
            }
            // Nullable originals take two slots. The first is a flag, 1 when the original was null
            // and 0 otherwise, and the second holds DBNull or the value. For a formula that was
            // null, slot 130 gets 1 and slot 131 gets DBNull. For an original formula with any
            // text, slot 130 gets 0 and slot 131 that text. In SQL a comparison against NULL is
            // never true, so the separate flag is what lets the command recognise a null original.
            if ((Original_Formula == null)) {
                this.Adapter.UpdateCommand.Parameters[130].Value = ((int)(1));
                this.Adapter.UpdateCommand.Parameters[131].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[130].Value = ((int)(0));
                this.Adapter.UpdateCommand.Parameters[131].Value = ((string)(Original_Formula));
            }
            // Original_WastePercent goes to slot 132 with no flag, since an int original cannot be
            // null.
            this.Adapter.UpdateCommand.Parameters[132].Value = ((int)(Original_WastePercent));
            if ((Original_CategoryCodes == null)) {
                throw new global::System.ArgumentNullException("Original_CategoryCodes");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[133].Value = ((string)(Original_CategoryCodes));
            }
            // Original_BomClass uses the same flag pair in slots 134 and 135. Each pair moves
            // every later original one slot further from its new-value counterpart.
            // Original_PhaseCode sits 126 slots after PhaseCode, but Original_BomPosition sits in
            // 136 while BomPosition was in 8, a distance of 128.
            if ((Original_BomClass == null)) {
                this.Adapter.UpdateCommand.Parameters[134].Value = ((int)(1));
                this.Adapter.UpdateCommand.Parameters[135].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[134].Value = ((int)(0));
                this.Adapter.UpdateCommand.Parameters[135].Value = ((string)(Original_BomClass));
            }
            this.Adapter.UpdateCommand.Parameters[136].Value = ((int)(Original_BomPosition));
            if ((Original_BomDescription == null)) {
                throw new global::System.ArgumentNullException("Original_BomDescription");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[137].Value = ((string)(Original_BomDescription));
            }
            if ((Original_PriceUpdateCode == null)) {
                throw new global::System.ArgumentNullException("Original_PriceUpdateCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[138].Value = ((string)(Original_PriceUpdateCode));
            }
            // The original Wbs columns run from slot 139 to 178, so Original_WbsNN sits at 138 +
            // NN. Each is required, matching the rule for the new values.
            if ((Original_Wbs01 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs01");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[139].Value = ((string)(Original_Wbs01));
            }
            if ((Original_Wbs02 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs02");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[140].Value = ((string)(Original_Wbs02));
            }
            if ((Original_Wbs03 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs03");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[141].Value = ((string)(Original_Wbs03));
            }
            if ((Original_Wbs04 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs04");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[142].Value = ((string)(Original_Wbs04));
            }
            if ((Original_Wbs05 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs05");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[143].Value = ((string)(Original_Wbs05));
            }
            if ((Original_Wbs06 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs06");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[144].Value = ((string)(Original_Wbs06));
            }
            if ((Original_Wbs07 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs07");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[145].Value = ((string)(Original_Wbs07));
            }
            if ((Original_Wbs08 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs08");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[146].Value = ((string)(Original_Wbs08));
            }
            if ((Original_Wbs09 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs09");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[147].Value = ((string)(Original_Wbs09));
            }
            if ((Original_Wbs10 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs10");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[148].Value = ((string)(Original_Wbs10));
            }
            if ((Original_Wbs11 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs11");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[149].Value = ((string)(Original_Wbs11));
            }
            if ((Original_Wbs12 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs12");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[150].Value = ((string)(Original_Wbs12));
            }
            if ((Original_Wbs13 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs13");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[151].Value = ((string)(Original_Wbs13));
            }
            if ((Original_Wbs14 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs14");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[152].Value = ((string)(Original_Wbs14));
            }
            if ((Original_Wbs15 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs15");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[153].Value = ((string)(Original_Wbs15));
            }
            if ((Original_Wbs16 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs16");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[154].Value = ((string)(Original_Wbs16));
            }
            if ((Original_Wbs17 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs17");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[155].Value = ((string)(Original_Wbs17));
            }
            if ((Original_Wbs18 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs18");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[156].Value = ((string)(Original_Wbs18));
            }
            if ((Original_Wbs19 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs19");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[157].Value = ((string)(Original_Wbs19));
            }
            if ((Original_Wbs20 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs20");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[158].Value = ((string)(Original_Wbs20));
            }
            if ((Original_Wbs21 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs21");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[159].Value = ((string)(Original_Wbs21));
            }
            if ((Original_Wbs22 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs22");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[160].Value = ((string)(Original_Wbs22));
            }
            if ((Original_Wbs23 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs23");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[161].Value = ((string)(Original_Wbs23));
            }
            if ((Original_Wbs24 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs24");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[162].Value = ((string)(Original_Wbs24));
            }
            if ((Original_Wbs25 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs25");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[163].Value = ((string)(Original_Wbs25));
            }
            if ((Original_Wbs26 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs26");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[164].Value = ((string)(Original_Wbs26));
            }
            if ((Original_Wbs27 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs27");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[165].Value = ((string)(Original_Wbs27));
            }
            if ((Original_Wbs28 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs28");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[166].Value = ((string)(Original_Wbs28));
            }
            if ((Original_Wbs29 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs29");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[167].Value = ((string)(Original_Wbs29));
            }
            if ((Original_Wbs30 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs30");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[168].Value = ((string)(Original_Wbs30));
            }
            if ((Original_Wbs31 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs31");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[169].Value = ((string)(Original_Wbs31));
            }
            if ((Original_Wbs32 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs32");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[170].Value = ((string)(Original_Wbs32));
            }
            if ((Original_Wbs33 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs33");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[171].Value = ((string)(Original_Wbs33));
            }
            if ((Original_Wbs34 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs34");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[172].Value = ((string)(Original_Wbs34));
            }
            if ((Original_Wbs35 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs35");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[173].Value = ((string)(Original_Wbs35));
            }
            if ((Original_Wbs36 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs36");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[174].Value = ((string)(Original_Wbs36));
            }
            if ((Original_Wbs37 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs37");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[175].Value = ((string)(Original_Wbs37));
            }
            if ((Original_Wbs38 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs38");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[176].Value = ((string)(Original_Wbs38));
            }
            if ((Original_Wbs39 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs39");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[177].Value = ((string)(Original_Wbs39));
            }
            if ((Original_Wbs40 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs40");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[178].Value = ((string)(Original_Wbs40));
            }
            // Original_GroupPhase takes the flag pair 179 and 180, and Original_CombinedJcCostCode
            // follows in 181. Note has no original slot, so the original price links come straight
            // after, in 182 to 184.
            if ((Original_GroupPhase == null)) {
                this.Adapter.UpdateCommand.Parameters[179].Value = ((int)(1));
                this.Adapter.UpdateCommand.Parameters[180].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[179].Value = ((int)(0));
                this.Adapter.UpdateCommand.Parameters[180].Value = ((string)(Original_GroupPhase));
            }
            if ((Original_CombinedJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_CombinedJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[181].Value = ((string)(Original_CombinedJcCostCode));
            }
            // These three original price links are plain ints with no flag, for the same three
            // groups as slots 54 to 56.
            this.Adapter.UpdateCommand.Parameters[182].Value = ((int)(Original_LabPriceLink));
            this.Adapter.UpdateCommand.Parameters[183].Value = ((int)(Original_MatPriceLink));
            this.Adapter.UpdateCommand.Parameters[184].Value = ((int)(Original_EqpPriceLink));
            // The original group blocks start at slot 185 and take 16 slots each. That is three
            // more than on the new-value side, because OrderUnitName, PriceChangedDate and
            // SubcategoryId each gain a flag slot. Group n starts at 185 + 16n. Original_EqpPrice
            // is in group 3, and Price sits at offset 7 of a block, after UseWaste, the
            // OrderUnitName pair, ConversionFactor, MultDiv, RoundDirection and RoundUnit, so 185
            // + 48 + 7 = 240.
            this.Adapter.UpdateCommand.Parameters[185].Value = ((bool)(Original_LabUseWaste));
            // The Lab order-unit pair in slots 186 and 187 follows the flag rule: 1 and DBNull for
            // a null original, 0 and the name otherwise.
            if ((Original_LabOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[186].Value = ((int)(1));
                this.Adapter.UpdateCommand.Parameters[187].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[186].Value = ((int)(0));
                this.Adapter.UpdateCommand.Parameters[187].Value = ((string)(Original_LabOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[188].Value = ((double)(Original_LabConversionFactor));
            if ((Original_LabMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_LabMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[189].Value = ((string)(Original_LabMultDiv));
            }
            if ((Original_LabRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_LabRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[190].Value = ((string)(Original_LabRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[191].Value = ((double)(Original_LabRoundUnit));
            this.Adapter.UpdateCommand.Parameters[192].Value = ((double)(Original_LabPrice));
            // For Nullable originals the flag is written as ((object)(0)) or ((object)(1)) rather
            // than with an int cast. Both forms box the same int, so the parameter gets the same
            // value as in the string pairs. Slot 193 is the flag and slot 194 the date, which is
            // read from .Value only after HasValue has confirmed it exists.
            if ((Original_LabPriceChangedDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[193].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[194].Value = ((System.DateTime)(Original_LabPriceChangedDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[193].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[194].Value = global::System.DBNull.Value;
            }
            // The Original_LabSubcategoryId pair in slots 195 and 196 uses the same flag
            // convention: 0 and the int when present, 1 and DBNull when empty.
            if ((Original_LabSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[195].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[196].Value = ((int)(Original_LabSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[195].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[196].Value = global::System.DBNull.Value;
            }
            // Original_LabIsTaxable at offset 12 lands in slot 197. The three required job-cost
            // originals fill 198 to 200 and end the Lab block.
            this.Adapter.UpdateCommand.Parameters[197].Value = ((bool)(Original_LabIsTaxable));
            if ((Original_LabJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_LabJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[198].Value = ((string)(Original_LabJcCostCode));
            }
            if ((Original_LabJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_LabJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[199].Value = ((string)(Original_LabJcCategory));
            }
            if ((Original_LabUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_LabUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[200].Value = ((string)(Original_LabUnitsToJc));
            }
            // The original Mat block is group 1 and spans slots 201 to 216.
            this.Adapter.UpdateCommand.Parameters[201].Value = ((bool)(Original_MatUseWaste));
            if ((Original_MatOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[202].Value = ((int)(1));
                this.Adapter.UpdateCommand.Parameters[203].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[202].Value = ((int)(0));
                this.Adapter.UpdateCommand.Parameters[203].Value = ((string)(Original_MatOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[204].Value = ((double)(Original_MatConversionFactor));
            if ((Original_MatMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_MatMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[205].Value = ((string)(Original_MatMultDiv));
            }
            if ((Original_MatRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_MatRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[206].Value = ((string)(Original_MatRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[207].Value = ((double)(Original_MatRoundUnit));
            this.Adapter.UpdateCommand.Parameters[208].Value = ((double)(Original_MatPrice));
            // Worked check: the price-date flag sits at offset 8 of an original block, so for Mat
            // it is 201 + 8 = 209, with the date in 210.
            if ((Original_MatPriceChangedDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[209].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[210].Value = ((System.DateTime)(Original_MatPriceChangedDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[209].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[210].Value = global::System.DBNull.Value;
            }
            if ((Original_MatSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[211].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[212].Value = ((int)(Original_MatSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[211].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[212].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[213].Value = ((bool)(Original_MatIsTaxable));
            if ((Original_MatJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_MatJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[214].Value = ((string)(Original_MatJcCostCode));
            }
            if ((Original_MatJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_MatJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[215].Value = ((string)(Original_MatJcCategory));
            }
            if ((Original_MatUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_MatUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[216].Value = ((string)(Original_MatUnitsToJc));
            }
            // The original Sub block is group 2 and spans slots 217 to 232.
            this.Adapter.UpdateCommand.Parameters[217].Value = ((bool)(Original_SubUseWaste));
            if ((Original_SubOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[218].Value = ((int)(1));
                this.Adapter.UpdateCommand.Parameters[219].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[218].Value = ((int)(0));
                this.Adapter.UpdateCommand.Parameters[219].Value = ((string)(Original_SubOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[220].Value = ((double)(Original_SubConversionFactor));
            if ((Original_SubMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_SubMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[221].Value = ((string)(Original_SubMultDiv));
            }
            if ((Original_SubRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_SubRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[222].Value = ((string)(Original_SubRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[223].Value = ((double)(Original_SubRoundUnit));
            this.Adapter.UpdateCommand.Parameters[224].Value = ((double)(Original_SubPrice));
            if ((Original_SubPriceChangedDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[225].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[226].Value = ((System.DateTime)(Original_SubPriceChangedDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[225].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[226].Value = global::System.DBNull.Value;
            }
            if ((Original_SubSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[227].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[228].Value = ((int)(Original_SubSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[227].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[228].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[229].Value = ((bool)(Original_SubIsTaxable));
            if ((Original_SubJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_SubJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[230].Value = ((string)(Original_SubJcCostCode));
            }
            if ((Original_SubJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_SubJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[231].Value = ((string)(Original_SubJcCategory));
            }
            if ((Original_SubUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_SubUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[232].Value = ((string)(Original_SubUnitsToJc));
            }
            // The original Eqp block is group 3 and spans slots 233 to 248.
            this.Adapter.UpdateCommand.Parameters[233].Value = ((bool)(Original_EqpUseWaste));
            if ((Original_EqpOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[234].Value = ((int)(1));
                this.Adapter.UpdateCommand.Parameters[235].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[234].Value = ((int)(0));
                this.Adapter.UpdateCommand.Parameters[235].Value = ((string)(Original_EqpOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[236].Value = ((double)(Original_EqpConversionFactor));
            if ((Original_EqpMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_EqpMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[237].Value = ((string)(Original_EqpMultDiv));
            }
            if ((Original_EqpRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_EqpRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[238].Value = ((string)(Original_EqpRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[239].Value = ((double)(Original_EqpRoundUnit));
            // Original_EqpPrice lands in slot 240, as worked out from the 185 + 16n rule.
            this.Adapter.UpdateCommand.Parameters[240].Value = ((double)(Original_EqpPrice));
            if ((Original_EqpPriceChangedDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[241].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[242].Value = ((System.DateTime)(Original_EqpPriceChangedDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[241].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[242].Value = global::System.DBNull.Value;
            }
            if ((Original_EqpSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[243].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[244].Value = ((int)(Original_EqpSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[243].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[244].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[245].Value = ((bool)(Original_EqpIsTaxable));
            if ((Original_EqpJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_EqpJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[246].Value = ((string)(Original_EqpJcCostCode));
            }
            if ((Original_EqpJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_EqpJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[247].Value = ((string)(Original_EqpJcCategory));
            }
            if ((Original_EqpUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_EqpUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[248].Value = ((string)(Original_EqpUnitsToJc));
            }
            // The original Oth block is group 4 and spans slots 249 to 264, which ends the group
            // layout.
            this.Adapter.UpdateCommand.Parameters[249].Value = ((bool)(Original_OthUseWaste));
            if ((Original_OthOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[250].Value = ((int)(1));
                this.Adapter.UpdateCommand.Parameters[251].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[250].Value = ((int)(0));
                this.Adapter.UpdateCommand.Parameters[251].Value = ((string)(Original_OthOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[252].Value = ((double)(Original_OthConversionFactor));
            if ((Original_OthMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_OthMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[253].Value = ((string)(Original_OthMultDiv));
            }
            if ((Original_OthRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_OthRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[254].Value = ((string)(Original_OthRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[255].Value = ((double)(Original_OthRoundUnit));
            this.Adapter.UpdateCommand.Parameters[256].Value = ((double)(Original_OthPrice));
            if ((Original_OthPriceChangedDate.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[257].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[258].Value = ((System.DateTime)(Original_OthPriceChangedDate.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[257].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[258].Value = global::System.DBNull.Value;
            }
            if ((Original_OthSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[259].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[260].Value = ((int)(Original_OthSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[259].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[260].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[261].Value = ((bool)(Original_OthIsTaxable));
            if ((Original_OthJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_OthJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[262].Value = ((string)(Original_OthJcCostCode));
            }
            if ((Original_OthJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_OthJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[263].Value = ((string)(Original_OthJcCategory));
            }
            if ((Original_OthUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_OthUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[264].Value = ((string)(Original_OthUnitsToJc));
            }
            // Original_CrewId takes the last flag pair, slots 265 and 266.
            if ((Original_CrewId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[265].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[266].Value = ((int)(Original_CrewId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[265].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[266].Value = global::System.DBNull.Value;
            }
            // Original_GlobalRowIdentifier fills slot 267, the final original-value slot.
            this.Adapter.UpdateCommand.Parameters[267].Value = ((System.Guid)(Original_GlobalRowIdentifier));
            // ItemId, the method's last argument, fills slot 268 after all the originals. It is
            // separate from Original_ItemId in slot 125, and the method does not compare the two,
            // so the caller supplies each one independently.
            this.Adapter.UpdateCommand.Parameters[268].Value = ((int)(ItemId));
            // The state is captured before any open so the finally block can restore it. A
            // connection the caller left closed is closed again, and one the caller had open stays
            // open afterward.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.UpdateCommand.Connection.State;
            // ConnectionState is a flags enum, so the test masks the Open bit instead of comparing
            // for equality. Any state that includes Open skips the call to Open.
            if (((this.Adapter.UpdateCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                // Opening happens only after every slot is bound, so an ArgumentNullException
                // above never opens a connection.
                this.Adapter.UpdateCommand.Connection.Open();
            }
            // The try wraps only the execution. An exception thrown by Open itself happens before
            // it and therefore skips the close in finally.
            try {
                // ExecuteNonQuery returns the number of rows the provider reports as affected, and
                // that count is returned unchanged. A result of 0 tells the caller the statement
                // changed no row.
                int returnValue = this.Adapter.UpdateCommand.ExecuteNonQuery();
                return returnValue;
            }
            finally {
                // The close runs only when the state on entry was exactly Closed, and it runs
                // whether the command succeeded or threw, so a connection opened here is not left
                // open. Any other state on entry leaves the connection as it is after execution.
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.UpdateCommand.Connection.Close();
                }
            }
        }
    }
}
#pragma warning restore 1591
