#pragma warning disable 1591

namespace DorriVia.TypedDataSets.EstimateDbTableAdapters {
    
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public partial class ItemTableAdapter : global::System.ComponentModel.Component {
        
        /// <summary>
        /// The method's contract is purely positional: argument number n lands in
        /// InsertCommand.Parameters[n], and the parameter names in this signature play no part in
        /// matching. Reordering either the signature or the command's parameter collection
        /// therefore shifts values into the wrong parameters, with no error when the types still
        /// convert. DataObjectMethodAttribute with Insert and true marks this as the default insert
        /// method for design-time data-source tools. DebuggerNonUserCode makes the debugger step
        /// over the body under Just My Code. Because the method is virtual, a derived adapter can
        /// replace the whole binding and execution sequence.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(string PhaseCode, string ItemCode, string Description, string TakeoffUnitName, string Formula, int WastePercent, string CategoryCodes, string BomClass, int BomPosition, string BomDescription, string PriceUpdateCode, string Wbs01, string Wbs02, string Wbs03, string Wbs04, string Wbs05, string Wbs06, string Wbs07, string Wbs08, string Wbs09, string Wbs10, string Wbs11, string Wbs12, string Wbs13, string Wbs14, string Wbs15, string Wbs16, string Wbs17, string Wbs18, string Wbs19, string Wbs20, string Wbs21, string Wbs22, string Wbs23, string Wbs24, string Wbs25, string Wbs26, string Wbs27, string Wbs28, string Wbs29, string Wbs30, string Wbs31, string Wbs32, string Wbs33, string Wbs34, string Wbs35, string Wbs36, string Wbs37, string Wbs38, string Wbs39, string Wbs40, string GroupPhase, string CombinedJcCostCode, string Note, int LabPriceLink, int MatPriceLink, int EqpPriceLink, bool LabUseWaste, string LabOrderUnitName, double LabConversionFactor, string LabMultDiv, string LabRoundDirection, double LabRoundUnit, double LabPrice, double LabAmount, int LabIncluded, bool LabLump, global::System.Nullable<int> LabSubcategoryId, bool LabIsTaxable, string LabJcCostCode, string LabJcCategory, string LabUnitsToJc, string LabAdjustmentType, double LabOriginalPrice, double LabOriginalAmount, double LabOriginalConversion, double LabUnroundedPrice, double LabFactor, bool MatUseWaste, string MatOrderUnitName, double MatConversionFactor, string MatMultDiv, string MatRoundDirection, double MatRoundUnit, double MatPrice, double MatAmount, int MatIncluded, bool MatLump, global::System.Nullable<int> MatSubcategoryId, bool MatIsTaxable, string MatJcCostCode, string MatJcCategory, string MatUnitsToJc, string MatAdjustmentType, double MatOriginalPrice, double MatOriginalAmount, double MatOriginalConversion, double MatUnroundedPrice, double MatFactor, bool SubUseWaste, string SubOrderUnitName, double SubConversionFactor, string SubMultDiv, string SubRoundDirection, double SubRoundUnit, double SubPrice, double SubAmount, int SubIncluded, bool SubLump, global::System.Nullable<int> SubSubcategoryId, bool SubIsTaxable, string SubJcCostCode, string SubJcCategory, string SubUnitsToJc, string SubAdjustmentType, double SubOriginalPrice, double SubOriginalAmount, double SubOriginalConversion, double SubUnroundedPrice, double SubFactor, bool EqpUseWaste, string EqpOrderUnitName, double EqpConversionFactor, string EqpMultDiv, string EqpRoundDirection, double EqpRoundUnit, double EqpPrice, double EqpAmount, int EqpIncluded, bool EqpLump, global::System.Nullable<int> EqpSubcategoryId, bool EqpIsTaxable, string EqpJcCostCode, string EqpJcCategory, string EqpUnitsToJc, string EqpAdjustmentType, double EqpOriginalPrice, double EqpOriginalAmount, double EqpOriginalConversion, double EqpUnroundedPrice, double EqpFactor, bool OthUseWaste, string OthOrderUnitName, double OthConversionFactor, string OthMultDiv, string OthRoundDirection, double OthRoundUnit, double OthPrice, double OthAmount, int OthIncluded, bool OthLump, global::System.Nullable<int> OthSubcategoryId, bool OthIsTaxable, string OthJcCostCode, string OthJcCategory, string OthUnitsToJc, string OthAdjustmentType, double OthOriginalPrice, double OthOriginalAmount, double OthOriginalConversion, double OthUnroundedPrice, double OthFactor, double LabProductivityFactor, double EqpProductivityFactor, global::System.Nullable<int> CrewId, bool IsOneTimeCrew, global::System.Nullable<int> LabRateTableId, global::System.Nullable<int> EqpRateTableId, double LabCrewTotalPrice, double LabCrewBasePrice, double EqpCrewTotalPrice, double EqpCrewBasePrice, global::System.Nullable<int> TakeoffAuditId, string AssemblyName, int AssemblyOrdinality, global::System.Nullable<int> BidGroupId, global::System.Nullable<int> ModelId, string ModelName, int CombinedAssemblyId, bool UpdateDatabase, string LabCurrencyAbbrev, double LabForeignCurrencyPrice, double LabForeignCurrencyAmount, bool LabForeignCurrencyControlPrice, double LabManHours, double LabCount, string MatCurrencyAbbrev, double MatForeignCurrencyPrice, double MatForeignCurrencyAmount, bool MatForeignCurrencyControlPrice, string SubCurrencyAbbrev, double SubForeignCurrencyPrice, double SubForeignCurrencyAmount, bool SubForeignCurrencyControlPrice, string EqpCurrencyAbbrev, double EqpForeignCurrencyPrice, double EqpForeignCurrencyAmount, bool EqpForeignCurrencyControlPrice, double EqpManHours, double EqpCount, string OthCurrencyAbbrev, double OthForeignCurrencyPrice, double OthForeignCurrencyAmount, bool OthForeignCurrencyControlPrice, double TakeoffQuantity, string QuantityAdjustmentType, double OriginalQuantity, int QuantityIncluded, string Location, System.DateTime AuditDate, global::System.Nullable<int> AssemblyId, global::System.Nullable<int> AssemblyDetailId, string LabConversionFactorAdjustmentType, double LabOriginalConversionFactor, string TotalAdjustmentType, double TotalOriginalPrice, double TotalOriginalAmt, global::System.Nullable<System.Guid> SubcontractorCompanyId, string SubcontractorCompanySortAs, global::System.Nullable<System.Guid> VendorCompanyId, string VendorCompanySortAs, global::System.Nullable<int> ParentDataSourceId, int SequenceNumber, string LinkedUri, int EstimateId, System.Guid GlobalRowIdentifier, global::System.Nullable<int> AlternateId, double LabCurrencyConversionFactor, double MatCurrencyConversionFactor, double SubCurrencyConversionFactor, double EqpCurrencyConversionFactor, double OthCurrencyConversionFactor, string EqpConversionFactorAdjustmentType, double LabOriginalFactor, double MatOriginalFactor, double SubOriginalFactor, double EqpOriginalFactor, double OthOriginalFactor, double EqpOriginalConversionFactor, double LabOriginalProductivityFactor, double EqpOriginalProductivityFactor) {
            // PhaseCode is bound first, so a null here throws before any parameter of this call
            // has been written. The reference-type arguments fall into two kinds. Required strings
            // such as this one throw ArgumentNullException naming the argument, and optional
            // strings are turned into DBNull.Value. An empty string is not null and passes this
            // test.
            if ((PhaseCode == null)) {
                throw new global::System.ArgumentNullException("PhaseCode");
            }
            else {
                // The cast to string changes nothing at run time; the value is stored as an object
                // in the parameter's Value. That Value stays on the shared command after the
                // method returns, until a later call overwrites it.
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
                throw new global::System.ArgumentNullException("Formula");
            }
            else {
                this.Adapter.InsertCommand.Parameters[4].Value = ((string)(Formula));
            }
            // Value-type arguments cannot be null, so they are bound without a branch. No range
            // check is made here: a WastePercent of -5 or 250 is handed to the command exactly as
            // passed.
            this.Adapter.InsertCommand.Parameters[5].Value = ((int)(WastePercent));
            if ((CategoryCodes == null)) {
                throw new global::System.ArgumentNullException("CategoryCodes");
            }
            else {
                this.Adapter.InsertCommand.Parameters[6].Value = ((string)(CategoryCodes));
            }
            // BomClass is the first optional string. When it is null, DBNull.Value is bound, which
            // is how ADO.NET carries SQL NULL in a parameter value. When it is not null, the
            // string is bound unchanged.
            if ((BomClass == null)) {
                this.Adapter.InsertCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[7].Value = ((string)(BomClass));
            }
            // BomPosition is a plain int, so the database receives 0 when the caller passes the
            // default value. This method never writes NULL for it.
            this.Adapter.InsertCommand.Parameters[8].Value = ((int)(BomPosition));
            // BomDescription is required even though BomClass just above is optional. The method
            // does not check whether the two agree, so a null class paired with a non-null
            // description is accepted.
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
            // The forty Wbs arguments take indices 11 to 50, so the index is always the Wbs number
            // plus 10. For example, Wbs01 goes to 11, Wbs25 to 35 and Wbs40 to 50. Every one of
            // the forty is required, and each null throws with its own name.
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
            // Binding and checking happen in the same pass. A null Wbs13 therefore throws after
            // indices 0 to 22 already hold this call's values. The command is never executed in
            // that case, and the next successful call overwrites those stale values, because every
            // path assigns all 241 indices before running the command.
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
            // This is the same required pattern as the Wbs entries above. A null Wbs21 stops the
            // insert before the connection is opened, so a rejected argument costs no database
            // round trip.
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
            // GroupPhase is optional, so a null sends NULL at index 51. The CombinedJcCostCode and
            // Note that follow are required.
            if ((GroupPhase == null)) {
                this.Adapter.InsertCommand.Parameters[51].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[51].Value = ((string)(GroupPhase));
            }
            // CombinedJcCostCode is required. It is bound independently of the per-prefix
            // JcCostCode values later on, and Insert does not derive one from the others.
            if ((CombinedJcCostCode == null)) {
                throw new global::System.ArgumentNullException("CombinedJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[52].Value = ((string)(CombinedJcCostCode));
            }
            // Note must be non-null, although any text, including an empty one, is accepted and
            // stored as given.
            if ((Note == null)) {
                throw new global::System.ArgumentNullException("Note");
            }
            else {
                this.Adapter.InsertCommand.Parameters[53].Value = ((string)(Note));
            }
            // Only three price links are bound here, at 54, 55 and 56, in the order Lab, Mat, Eqp.
            // The Sub and Oth groups have no PriceLink argument, so their blocks below start
            // straight with UseWaste.
            this.Adapter.InsertCommand.Parameters[54].Value = ((int)(LabPriceLink));
            this.Adapter.InsertCommand.Parameters[55].Value = ((int)(MatPriceLink));
            this.Adapter.InsertCommand.Parameters[56].Value = ((int)(EqpPriceLink));
            // The five prefix groups Lab, Mat, Sub, Eqp and Oth each take a block of 21 parameters
            // with the same inner layout. Block k starts at 57 + 21k, so Lab starts at 57, Mat at
            // 78, Sub at 99, Eqp at 120 and Oth at 141, ending at 161. Offsets inside a block are
            // fixed. For example, Price sits at offset 6, so EqpPrice goes to 120 + 6 = 126.
            this.Adapter.InsertCommand.Parameters[57].Value = ((bool)(LabUseWaste));
            // OrderUnitName is the one optional string at offset 1 of each block, and a null
            // becomes NULL.
            if ((LabOrderUnitName == null)) {
                this.Adapter.InsertCommand.Parameters[58].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[58].Value = ((string)(LabOrderUnitName));
            }
            // The conversion factor is bound as passed. Zero or a negative value is not rejected
            // here, so any rule about its range must be enforced by the caller or the database.
            this.Adapter.InsertCommand.Parameters[59].Value = ((double)(LabConversionFactor));
            // MultDiv and RoundDirection, at offsets 3 and 4, are required strings. Only null is
            // rejected; their text is not checked against any list of allowed values.
            if ((LabMultDiv == null)) {
                throw new global::System.ArgumentNullException("LabMultDiv");
            }
            else {
                this.Adapter.InsertCommand.Parameters[60].Value = ((string)(LabMultDiv));
            }
            if ((LabRoundDirection == null)) {
                throw new global::System.ArgumentNullException("LabRoundDirection");
            }
            else {
                this.Adapter.InsertCommand.Parameters[61].Value = ((string)(LabRoundDirection));
            }
            this.Adapter.InsertCommand.Parameters[62].Value = ((double)(LabRoundUnit));
            this.Adapter.InsertCommand.Parameters[63].Value = ((double)(LabPrice));
            this.Adapter.InsertCommand.Parameters[64].Value = ((double)(LabAmount));
            // Included is an int, not a bool. It is bound as an int at offset 8, while Lump next
            // to it at offset 9 is a bool.
            this.Adapter.InsertCommand.Parameters[65].Value = ((int)(LabIncluded));
            this.Adapter.InsertCommand.Parameters[66].Value = ((bool)(LabLump));
            // For Nullable arguments the test is HasValue rather than a null check. An empty
            // LabSubcategoryId becomes DBNull.Value, and a present one is unwrapped to its int, so
            // the parameter receives a plain int.
            if ((LabSubcategoryId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[67].Value = ((int)(LabSubcategoryId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[67].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[68].Value = ((bool)(LabIsTaxable));
            // Offsets 12 to 15 of each block hold four required strings: JcCostCode, JcCategory,
            // UnitsToJc and AdjustmentType. A null in any of them aborts the whole insert.
            if ((LabJcCostCode == null)) {
                throw new global::System.ArgumentNullException("LabJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[69].Value = ((string)(LabJcCostCode));
            }
            if ((LabJcCategory == null)) {
                throw new global::System.ArgumentNullException("LabJcCategory");
            }
            else {
                this.Adapter.InsertCommand.Parameters[70].Value = ((string)(LabJcCategory));
            }
            if ((LabUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("LabUnitsToJc");
            }
            else {
                this.Adapter.InsertCommand.Parameters[71].Value = ((string)(LabUnitsToJc));
            }
            if ((LabAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("LabAdjustmentType");
            }
            else {
                this.Adapter.InsertCommand.Parameters[72].Value = ((string)(LabAdjustmentType));
            }
            // Offsets 16 to 20 are five doubles bound unconditionally. Insert stores them side by
            // side with the current Price and Amount and computes none of them from the others.
            this.Adapter.InsertCommand.Parameters[73].Value = ((double)(LabOriginalPrice));
            this.Adapter.InsertCommand.Parameters[74].Value = ((double)(LabOriginalAmount));
            this.Adapter.InsertCommand.Parameters[75].Value = ((double)(LabOriginalConversion));
            this.Adapter.InsertCommand.Parameters[76].Value = ((double)(LabUnroundedPrice));
            this.Adapter.InsertCommand.Parameters[77].Value = ((double)(LabFactor));
            // The Mat block starts here at 78, which is 57 + 21. MatPrice lands at 84 and
            // MatAmount at 85, following the same offsets as the Lab block.
            this.Adapter.InsertCommand.Parameters[78].Value = ((bool)(MatUseWaste));
            if ((MatOrderUnitName == null)) {
                this.Adapter.InsertCommand.Parameters[79].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[79].Value = ((string)(MatOrderUnitName));
            }
            this.Adapter.InsertCommand.Parameters[80].Value = ((double)(MatConversionFactor));
            if ((MatMultDiv == null)) {
                throw new global::System.ArgumentNullException("MatMultDiv");
            }
            else {
                this.Adapter.InsertCommand.Parameters[81].Value = ((string)(MatMultDiv));
            }
            if ((MatRoundDirection == null)) {
                throw new global::System.ArgumentNullException("MatRoundDirection");
            }
            else {
                this.Adapter.InsertCommand.Parameters[82].Value = ((string)(MatRoundDirection));
            }
            this.Adapter.InsertCommand.Parameters[83].Value = ((double)(MatRoundUnit));
            this.Adapter.InsertCommand.Parameters[84].Value = ((double)(MatPrice));
            this.Adapter.InsertCommand.Parameters[85].Value = ((double)(MatAmount));
            this.Adapter.InsertCommand.Parameters[86].Value = ((int)(MatIncluded));
            this.Adapter.InsertCommand.Parameters[87].Value = ((bool)(MatLump));
            // This is the same Nullable rule as LabSubcategoryId. A present value goes to 88, and
            // an empty one sends NULL there.
            if ((MatSubcategoryId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[88].Value = ((int)(MatSubcategoryId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[88].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[89].Value = ((bool)(MatIsTaxable));
            if ((MatJcCostCode == null)) {
                throw new global::System.ArgumentNullException("MatJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[90].Value = ((string)(MatJcCostCode));
            }
            if ((MatJcCategory == null)) {
                throw new global::System.ArgumentNullException("MatJcCategory");
            }
            else {
                this.Adapter.InsertCommand.Parameters[91].Value = ((string)(MatJcCategory));
            }
            if ((MatUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("MatUnitsToJc");
            }
            else {
                this.Adapter.InsertCommand.Parameters[92].Value = ((string)(MatUnitsToJc));
            }
            if ((MatAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("MatAdjustmentType");
            }
            else {
                this.Adapter.InsertCommand.Parameters[93].Value = ((string)(MatAdjustmentType));
            }
            this.Adapter.InsertCommand.Parameters[94].Value = ((double)(MatOriginalPrice));
            this.Adapter.InsertCommand.Parameters[95].Value = ((double)(MatOriginalAmount));
            this.Adapter.InsertCommand.Parameters[96].Value = ((double)(MatOriginalConversion));
            this.Adapter.InsertCommand.Parameters[97].Value = ((double)(MatUnroundedPrice));
            this.Adapter.InsertCommand.Parameters[98].Value = ((double)(MatFactor));
            // The Sub block starts at 99, which is 57 + 42. Its prefix makes one argument read
            // SubSubcategoryId, which is simply this block's SubcategoryId at offset 10, index
            // 109.
            this.Adapter.InsertCommand.Parameters[99].Value = ((bool)(SubUseWaste));
            if ((SubOrderUnitName == null)) {
                this.Adapter.InsertCommand.Parameters[100].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[100].Value = ((string)(SubOrderUnitName));
            }
            this.Adapter.InsertCommand.Parameters[101].Value = ((double)(SubConversionFactor));
            if ((SubMultDiv == null)) {
                throw new global::System.ArgumentNullException("SubMultDiv");
            }
            else {
                this.Adapter.InsertCommand.Parameters[102].Value = ((string)(SubMultDiv));
            }
            if ((SubRoundDirection == null)) {
                throw new global::System.ArgumentNullException("SubRoundDirection");
            }
            else {
                this.Adapter.InsertCommand.Parameters[103].Value = ((string)(SubRoundDirection));
            }
            this.Adapter.InsertCommand.Parameters[104].Value = ((double)(SubRoundUnit));
            this.Adapter.InsertCommand.Parameters[105].Value = ((double)(SubPrice));
            this.Adapter.InsertCommand.Parameters[106].Value = ((double)(SubAmount));
            this.Adapter.InsertCommand.Parameters[107].Value = ((int)(SubIncluded));
            this.Adapter.InsertCommand.Parameters[108].Value = ((bool)(SubLump));
            // An empty SubSubcategoryId sends NULL to index 109. Its IsTaxable neighbour at 110 is
            // a bool and is always bound.
            if ((SubSubcategoryId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[109].Value = ((int)(SubSubcategoryId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[109].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[110].Value = ((bool)(SubIsTaxable));
            if ((SubJcCostCode == null)) {
                throw new global::System.ArgumentNullException("SubJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[111].Value = ((string)(SubJcCostCode));
            }
            if ((SubJcCategory == null)) {
                throw new global::System.ArgumentNullException("SubJcCategory");
            }
            else {
                this.Adapter.InsertCommand.Parameters[112].Value = ((string)(SubJcCategory));
            }
            if ((SubUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("SubUnitsToJc");
            }
            else {
                this.Adapter.InsertCommand.Parameters[113].Value = ((string)(SubUnitsToJc));
            }
            if ((SubAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("SubAdjustmentType");
            }
            else {
                this.Adapter.InsertCommand.Parameters[114].Value = ((string)(SubAdjustmentType));
            }
            this.Adapter.InsertCommand.Parameters[115].Value = ((double)(SubOriginalPrice));
            this.Adapter.InsertCommand.Parameters[116].Value = ((double)(SubOriginalAmount));
            this.Adapter.InsertCommand.Parameters[117].Value = ((double)(SubOriginalConversion));
            this.Adapter.InsertCommand.Parameters[118].Value = ((double)(SubUnroundedPrice));
            this.Adapter.InsertCommand.Parameters[119].Value = ((double)(SubFactor));
            // The Eqp block starts at 120, which is 57 + 63. EqpPrice is at 126, and EqpFactor
            // closes the block at 140.
            this.Adapter.InsertCommand.Parameters[120].Value = ((bool)(EqpUseWaste));
            if ((EqpOrderUnitName == null)) {
                this.Adapter.InsertCommand.Parameters[121].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[121].Value = ((string)(EqpOrderUnitName));
            }
            this.Adapter.InsertCommand.Parameters[122].Value = ((double)(EqpConversionFactor));
            if ((EqpMultDiv == null)) {
                throw new global::System.ArgumentNullException("EqpMultDiv");
            }
            else {
                this.Adapter.InsertCommand.Parameters[123].Value = ((string)(EqpMultDiv));
            }
            if ((EqpRoundDirection == null)) {
                throw new global::System.ArgumentNullException("EqpRoundDirection");
            }
            else {
                this.Adapter.InsertCommand.Parameters[124].Value = ((string)(EqpRoundDirection));
            }
            this.Adapter.InsertCommand.Parameters[125].Value = ((double)(EqpRoundUnit));
            this.Adapter.InsertCommand.Parameters[126].Value = ((double)(EqpPrice));
            this.Adapter.InsertCommand.Parameters[127].Value = ((double)(EqpAmount));
            this.Adapter.InsertCommand.Parameters[128].Value = ((int)(EqpIncluded));
            this.Adapter.InsertCommand.Parameters[129].Value = ((bool)(EqpLump));
            if ((EqpSubcategoryId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[130].Value = ((int)(EqpSubcategoryId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[130].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[131].Value = ((bool)(EqpIsTaxable));
            if ((EqpJcCostCode == null)) {
                throw new global::System.ArgumentNullException("EqpJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[132].Value = ((string)(EqpJcCostCode));
            }
            if ((EqpJcCategory == null)) {
                throw new global::System.ArgumentNullException("EqpJcCategory");
            }
            else {
                this.Adapter.InsertCommand.Parameters[133].Value = ((string)(EqpJcCategory));
            }
            if ((EqpUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("EqpUnitsToJc");
            }
            else {
                this.Adapter.InsertCommand.Parameters[134].Value = ((string)(EqpUnitsToJc));
            }
            if ((EqpAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("EqpAdjustmentType");
            }
            else {
                this.Adapter.InsertCommand.Parameters[135].Value = ((string)(EqpAdjustmentType));
            }
            this.Adapter.InsertCommand.Parameters[136].Value = ((double)(EqpOriginalPrice));
            this.Adapter.InsertCommand.Parameters[137].Value = ((double)(EqpOriginalAmount));
            this.Adapter.InsertCommand.Parameters[138].Value = ((double)(EqpOriginalConversion));
            this.Adapter.InsertCommand.Parameters[139].Value = ((double)(EqpUnroundedPrice));
            this.Adapter.InsertCommand.Parameters[140].Value = ((double)(EqpFactor));
            // The Oth block starts at 141, which is 57 + 84, and its last entry, OthFactor, takes
            // 161. That is the final index of the five repeating blocks.
            this.Adapter.InsertCommand.Parameters[141].Value = ((bool)(OthUseWaste));
            if ((OthOrderUnitName == null)) {
                this.Adapter.InsertCommand.Parameters[142].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[142].Value = ((string)(OthOrderUnitName));
            }
            this.Adapter.InsertCommand.Parameters[143].Value = ((double)(OthConversionFactor));
            if ((OthMultDiv == null)) {
                throw new global::System.ArgumentNullException("OthMultDiv");
            }
            else {
                this.Adapter.InsertCommand.Parameters[144].Value = ((string)(OthMultDiv));
            }
            if ((OthRoundDirection == null)) {
                throw new global::System.ArgumentNullException("OthRoundDirection");
            }
            else {
                this.Adapter.InsertCommand.Parameters[145].Value = ((string)(OthRoundDirection));
            }
            this.Adapter.InsertCommand.Parameters[146].Value = ((double)(OthRoundUnit));
            this.Adapter.InsertCommand.Parameters[147].Value = ((double)(OthPrice));
            this.Adapter.InsertCommand.Parameters[148].Value = ((double)(OthAmount));
            this.Adapter.InsertCommand.Parameters[149].Value = ((int)(OthIncluded));
            this.Adapter.InsertCommand.Parameters[150].Value = ((bool)(OthLump));
            if ((OthSubcategoryId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[151].Value = ((int)(OthSubcategoryId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[151].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[152].Value = ((bool)(OthIsTaxable));
            if ((OthJcCostCode == null)) {
                throw new global::System.ArgumentNullException("OthJcCostCode");
            }
            else {
                this.Adapter.InsertCommand.Parameters[153].Value = ((string)(OthJcCostCode));
            }
            if ((OthJcCategory == null)) {
                throw new global::System.ArgumentNullException("OthJcCategory");
            }
            else {
                this.Adapter.InsertCommand.Parameters[154].Value = ((string)(OthJcCategory));
            }
            if ((OthUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("OthUnitsToJc");
            }
            else {
                this.Adapter.InsertCommand.Parameters[155].Value = ((string)(OthUnitsToJc));
            }
            if ((OthAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("OthAdjustmentType");
            }
            else {
                this.Adapter.InsertCommand.Parameters[156].Value = ((string)(OthAdjustmentType));
            }
            this.Adapter.InsertCommand.Parameters[157].Value = ((double)(OthOriginalPrice));
            this.Adapter.InsertCommand.Parameters[158].Value = ((double)(OthOriginalAmount));
            this.Adapter.InsertCommand.Parameters[159].Value = ((double)(OthOriginalConversion));
            this.Adapter.InsertCommand.Parameters[160].Value = ((double)(OthUnroundedPrice));
            this.Adapter.InsertCommand.Parameters[161].Value = ((double)(OthFactor));
            // After the blocks, only Lab and Eqp get productivity factors, at 162 and 163. This
            // pairing of Lab and Eqp comes back for the crew prices and the ManHours and Count
            // values further down.
            this.Adapter.InsertCommand.Parameters[162].Value = ((double)(LabProductivityFactor));
            this.Adapter.InsertCommand.Parameters[163].Value = ((double)(EqpProductivityFactor));
            // CrewId is optional, but IsOneTimeCrew at 165 is always bound. Insert accepts any
            // combination, including a true flag with no crew id.
            if ((CrewId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[164].Value = ((int)(CrewId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[164].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[165].Value = ((bool)(IsOneTimeCrew));
            // The Lab and Eqp rate-table ids are each optional on their own. Either, both or
            // neither may be NULL.
            if ((LabRateTableId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[166].Value = ((int)(LabRateTableId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[166].Value = global::System.DBNull.Value;
            }
            if ((EqpRateTableId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[167].Value = ((int)(EqpRateTableId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[167].Value = global::System.DBNull.Value;
            }
            // The four crew prices, 168 to 171, are bound as plain doubles in the order LabTotal,
            // LabBase, EqpTotal, EqpBase. Insert does not check any relation between total and
            // base.
            this.Adapter.InsertCommand.Parameters[168].Value = ((double)(LabCrewTotalPrice));
            this.Adapter.InsertCommand.Parameters[169].Value = ((double)(LabCrewBasePrice));
            this.Adapter.InsertCommand.Parameters[170].Value = ((double)(EqpCrewTotalPrice));
            this.Adapter.InsertCommand.Parameters[171].Value = ((double)(EqpCrewBasePrice));
            // TakeoffAuditId is optional and goes to 172. A null sends NULL, as with the other
            // Nullable ids.
            if ((TakeoffAuditId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[172].Value = ((int)(TakeoffAuditId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[172].Value = global::System.DBNull.Value;
            }
            // AssemblyName is required while AssemblyId at 210 is optional. A row can therefore
            // carry a name with a NULL id, and Insert makes no cross-check between the two.
            if ((AssemblyName == null)) {
                throw new global::System.ArgumentNullException("AssemblyName");
            }
            else {
                this.Adapter.InsertCommand.Parameters[173].Value = ((string)(AssemblyName));
            }
            this.Adapter.InsertCommand.Parameters[174].Value = ((int)(AssemblyOrdinality));
            // BidGroupId and ModelId, at 175 and 176, follow the Nullable rule. ModelName at 177
            // is an optional string, so all three may be NULL together.
            if ((BidGroupId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[175].Value = ((int)(BidGroupId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[175].Value = global::System.DBNull.Value;
            }
            if ((ModelId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[176].Value = ((int)(ModelId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[176].Value = global::System.DBNull.Value;
            }
            if ((ModelName == null)) {
                this.Adapter.InsertCommand.Parameters[177].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[177].Value = ((string)(ModelName));
            }
            // CombinedAssemblyId is a non-nullable int, so 0 is stored rather than NULL when the
            // caller has nothing. UpdateDatabase at 179 is only stored: Insert executes the
            // command whether it is true or false.
            this.Adapter.InsertCommand.Parameters[178].Value = ((int)(CombinedAssemblyId));
            this.Adapter.InsertCommand.Parameters[179].Value = ((bool)(UpdateDatabase));
            // The currency groups are not the same size. Lab takes 180 to 185 and Eqp takes 194 to
            // 199, because each adds ManHours and Count. Mat takes 186 to 189, Sub 190 to 193 and
            // Oth 200 to 203, four each. In every group the CurrencyAbbrev string comes first and
            // is optional.
            if ((LabCurrencyAbbrev == null)) {
                this.Adapter.InsertCommand.Parameters[180].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[180].Value = ((string)(LabCurrencyAbbrev));
            }
            this.Adapter.InsertCommand.Parameters[181].Value = ((double)(LabForeignCurrencyPrice));
            this.Adapter.InsertCommand.Parameters[182].Value = ((double)(LabForeignCurrencyAmount));
            // The ForeignCurrencyControlPrice flag is bound next to the foreign price and amount.
            // Insert does not use it to choose which of them to store; all three are written.
            this.Adapter.InsertCommand.Parameters[183].Value = ((bool)(LabForeignCurrencyControlPrice));
            this.Adapter.InsertCommand.Parameters[184].Value = ((double)(LabManHours));
            this.Adapter.InsertCommand.Parameters[185].Value = ((double)(LabCount));
            if ((MatCurrencyAbbrev == null)) {
                this.Adapter.InsertCommand.Parameters[186].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[186].Value = ((string)(MatCurrencyAbbrev));
            }
            this.Adapter.InsertCommand.Parameters[187].Value = ((double)(MatForeignCurrencyPrice));
            this.Adapter.InsertCommand.Parameters[188].Value = ((double)(MatForeignCurrencyAmount));
            this.Adapter.InsertCommand.Parameters[189].Value = ((bool)(MatForeignCurrencyControlPrice));
            if ((SubCurrencyAbbrev == null)) {
                this.Adapter.InsertCommand.Parameters[190].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[190].Value = ((string)(SubCurrencyAbbrev));
            }
            this.Adapter.InsertCommand.Parameters[191].Value = ((double)(SubForeignCurrencyPrice));
            this.Adapter.InsertCommand.Parameters[192].Value = ((double)(SubForeignCurrencyAmount));
            this.Adapter.InsertCommand.Parameters[193].Value = ((bool)(SubForeignCurrencyControlPrice));
            if ((EqpCurrencyAbbrev == null)) {
                this.Adapter.InsertCommand.Parameters[194].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[194].Value = ((string)(EqpCurrencyAbbrev));
            }
            this.Adapter.InsertCommand.Parameters[195].Value = ((double)(EqpForeignCurrencyPrice));
            this.Adapter.InsertCommand.Parameters[196].Value = ((double)(EqpForeignCurrencyAmount));
            this.Adapter.InsertCommand.Parameters[197].Value = ((bool)(EqpForeignCurrencyControlPrice));
            this.Adapter.InsertCommand.Parameters[198].Value = ((double)(EqpManHours));
            this.Adapter.InsertCommand.Parameters[199].Value = ((double)(EqpCount));
            if ((OthCurrencyAbbrev == null)) {
                this.Adapter.InsertCommand.Parameters[200].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[200].Value = ((string)(OthCurrencyAbbrev));
            }
            this.Adapter.InsertCommand.Parameters[201].Value = ((double)(OthForeignCurrencyPrice));
            this.Adapter.InsertCommand.Parameters[202].Value = ((double)(OthForeignCurrencyAmount));
            this.Adapter.InsertCommand.Parameters[203].Value = ((bool)(OthForeignCurrencyControlPrice));
            // TakeoffQuantity, QuantityAdjustmentType, OriginalQuantity and QuantityIncluded take
            // 204 to 207. Only the adjustment type can be rejected, for being null.
            this.Adapter.InsertCommand.Parameters[204].Value = ((double)(TakeoffQuantity));
            if ((QuantityAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("QuantityAdjustmentType");
            }
            else {
                this.Adapter.InsertCommand.Parameters[205].Value = ((string)(QuantityAdjustmentType));
            }
            this.Adapter.InsertCommand.Parameters[206].Value = ((double)(OriginalQuantity));
            this.Adapter.InsertCommand.Parameters[207].Value = ((int)(QuantityIncluded));
            // Location is optional and goes to 208. AuditDate at 209 is a non-nullable DateTime
            // bound as passed, so Insert never stamps the current time itself.
            if ((Location == null)) {
                this.Adapter.InsertCommand.Parameters[208].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[208].Value = ((string)(Location));
            }
            this.Adapter.InsertCommand.Parameters[209].Value = ((System.DateTime)(AuditDate));
            // AssemblyId and AssemblyDetailId are independent Nullable ids at 210 and 211. A
            // detail id without an assembly id is accepted.
            if ((AssemblyId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[210].Value = ((int)(AssemblyId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[210].Value = global::System.DBNull.Value;
            }
            if ((AssemblyDetailId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[211].Value = ((int)(AssemblyDetailId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[211].Value = global::System.DBNull.Value;
            }
            // LabConversionFactorAdjustmentType is required here at 212. Its Eqp counterpart is
            // bound much later, at 232, which shows that the index order follows the command's
            // parameter list and not the grouping by prefix.
            if ((LabConversionFactorAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("LabConversionFactorAdjustmentType");
            }
            else {
                this.Adapter.InsertCommand.Parameters[212].Value = ((string)(LabConversionFactorAdjustmentType));
            }
            this.Adapter.InsertCommand.Parameters[213].Value = ((double)(LabOriginalConversionFactor));
            if ((TotalAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("TotalAdjustmentType");
            }
            else {
                this.Adapter.InsertCommand.Parameters[214].Value = ((string)(TotalAdjustmentType));
            }
            this.Adapter.InsertCommand.Parameters[215].Value = ((double)(TotalOriginalPrice));
            this.Adapter.InsertCommand.Parameters[216].Value = ((double)(TotalOriginalAmt));
            // Each company id, at 217 and 219, is an optional Guid, while its SortAs string, at
            // 218 and 220, is required. A caller with no company must still pass a non-null SortAs
            // value.
            if ((SubcontractorCompanyId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[217].Value = ((System.Guid)(SubcontractorCompanyId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[217].Value = global::System.DBNull.Value;
            }
            if ((SubcontractorCompanySortAs == null)) {
                throw new global::System.ArgumentNullException("SubcontractorCompanySortAs");
            }
            else {
                this.Adapter.InsertCommand.Parameters[218].Value = ((string)(SubcontractorCompanySortAs));
            }
            if ((VendorCompanyId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[219].Value = ((System.Guid)(VendorCompanyId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[219].Value = global::System.DBNull.Value;
            }
            if ((VendorCompanySortAs == null)) {
                throw new global::System.ArgumentNullException("VendorCompanySortAs");
            }
            else {
                this.Adapter.InsertCommand.Parameters[220].Value = ((string)(VendorCompanySortAs));
            }
            // ParentDataSourceId is optional. SequenceNumber at 222 is a plain int, and Insert
            // does not check it for uniqueness or order against other rows.
            if ((ParentDataSourceId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[221].Value = ((int)(ParentDataSourceId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[221].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[222].Value = ((int)(SequenceNumber));
            // LinkedUri is required and bound as text. Insert does not parse or validate it as a
            // URI.
            if ((LinkedUri == null)) {
                throw new global::System.ArgumentNullException("LinkedUri");
            }
            else {
                this.Adapter.InsertCommand.Parameters[223].Value = ((string)(LinkedUri));
            }
            // EstimateId and GlobalRowIdentifier come from the caller and are bound as given. This
            // method creates no key and no Guid of its own.
            this.Adapter.InsertCommand.Parameters[224].Value = ((int)(EstimateId));
            this.Adapter.InsertCommand.Parameters[225].Value = ((System.Guid)(GlobalRowIdentifier));
            // AlternateId is optional and takes 226. This is the last Nullable id in the list.
            if ((AlternateId.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[226].Value = ((int)(AlternateId.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[226].Value = global::System.DBNull.Value;
            }
            // The five currency conversion factors, 227 to 231, run in the block order Lab, Mat,
            // Sub, Eqp, Oth, so Sub's factor is at 229.
            this.Adapter.InsertCommand.Parameters[227].Value = ((double)(LabCurrencyConversionFactor));
            this.Adapter.InsertCommand.Parameters[228].Value = ((double)(MatCurrencyConversionFactor));
            this.Adapter.InsertCommand.Parameters[229].Value = ((double)(SubCurrencyConversionFactor));
            this.Adapter.InsertCommand.Parameters[230].Value = ((double)(EqpCurrencyConversionFactor));
            this.Adapter.InsertCommand.Parameters[231].Value = ((double)(OthCurrencyConversionFactor));
            if ((EqpConversionFactorAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("EqpConversionFactorAdjustmentType");
            }
            else {
                this.Adapter.InsertCommand.Parameters[232].Value = ((string)(EqpConversionFactorAdjustmentType));
            }
            // The five OriginalFactor values, 233 to 237, also run Lab, Mat, Sub, Eqp, Oth. The
            // three trailing doubles fill 238 to 240. Index 240 is the highest written, so the
            // command's collection must hold at least 241 parameters, or the indexer throws before
            // any execution.
            this.Adapter.InsertCommand.Parameters[233].Value = ((double)(LabOriginalFactor));
            this.Adapter.InsertCommand.Parameters[234].Value = ((double)(MatOriginalFactor));
            this.Adapter.InsertCommand.Parameters[235].Value = ((double)(SubOriginalFactor));
            this.Adapter.InsertCommand.Parameters[236].Value = ((double)(EqpOriginalFactor));
            this.Adapter.InsertCommand.Parameters[237].Value = ((double)(OthOriginalFactor));
            this.Adapter.InsertCommand.Parameters[238].Value = ((double)(EqpOriginalConversionFactor));
            this.Adapter.InsertCommand.Parameters[239].Value = ((double)(LabOriginalProductivityFactor));
            this.Adapter.InsertCommand.Parameters[240].Value = ((double)(EqpOriginalProductivityFactor));
            // The state is captured before any opening. The finally block then knows whether the
            // connection was already open when the caller arrived, or whether this method opened
            // it.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            // ConnectionState is a flags enum, so the test masks out the Open bit rather than
            // comparing for equality. With Closed, 0 AND Open is 0, so the connection is opened.
            // With Open plus Executing, 5 AND 1 is 1, so the call is skipped.
            if (((this.Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                // Open is called outside the try block. If it throws, the finally is never
                // entered, which is correct because there is no open connection to close.
                this.Adapter.InsertCommand.Connection.Open();
            }
            int returnValue;
            try {
                // ExecuteNonQuery returns the number of rows affected. For a single-row insert
                // that is normally 1. The value is returned unchanged, and exceptions such as
                // constraint violations propagate to the caller after the finally block runs.
                returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
            }
            finally {
                // Only a connection that was exactly Closed on entry is closed again. A caller
                // that opened the connection to run several commands finds it still open
                // afterwards, while a one-off call leaves it closed as it found it.
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
            // On success the caller gets the affected-row count. Every parameter keeps this call's
            // values until the next Insert replaces all 241 of them.
            return returnValue;
        }
    }
}

#pragma warning restore 1591
