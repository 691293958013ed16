/*
 * Writes one edited item row back to the database by loading values into the adapter's
 * UpdateCommand by position and running it. The new column values go first, then the values the
 * row held when it was read, then the item id. Required strings throw ArgumentNullException when
 * null. Optional strings and nullable ids become DBNull.Value, and each nullable original is split
 * into a 0/1 null flag plus a value slot. All 513 slots, 0 to 512, are filled before the
 * connection is touched. The connection is closed again only if it started closed, and the
 * affected-row count is returned.
 */
namespace DorriVia.TypedDataSets.EstimateDbTableAdapters
{
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    [global::System.ComponentModel.DesignerAttribute("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner" +
        ", Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
    public partial class ItemTableAdapter : global::System.ComponentModel.Component
    {
        
        /// <summary>
        /// Binds current values into slots 0–240, original values and their null flags into
        /// 241–511, and ItemId into 512, then runs the command once. It returns ExecuteNonQuery's
        /// count, which is 0 when no row met the command's conditions. Every value is written into
        /// the single UpdateCommand held by this instance, so two calls on the same adapter must
        /// not overlap. Otherwise one call's values can be overwritten by the other's before
        /// execution. DataObjectMethodAttribute with Update and true marks this overload as the
        /// default update method that data-source design tools select.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(string PhaseCode, string ItemCode, string Description, string TakeoffUnitName, string Formula, int WastePercent, string CategoryCodes, string BomClass, int BomPosition, string BomDescription, string PriceUpdateCode, string Wbs01, string Wbs02, string Wbs03, string Wbs04, string Wbs05, string Wbs06, string Wbs07, string Wbs08, string Wbs09, string Wbs10, string Wbs11, string Wbs12, string Wbs13, string Wbs14, string Wbs15, string Wbs16, string Wbs17, string Wbs18, string Wbs19, string Wbs20, string Wbs21, string Wbs22, string Wbs23, string Wbs24, string Wbs25, string Wbs26, string Wbs27, string Wbs28, string Wbs29, string Wbs30, string Wbs31, string Wbs32, string Wbs33, string Wbs34, string Wbs35, string Wbs36, string Wbs37, string Wbs38, string Wbs39, string Wbs40, string GroupPhase, string CombinedJcCostCode, string Note, int LabPriceLink, int MatPriceLink, int EqpPriceLink, bool LabUseWaste, string LabOrderUnitName, double LabConversionFactor, string LabMultDiv, string LabRoundDirection, double LabRoundUnit, double LabPrice, double LabAmount, int LabIncluded, bool LabLump, global::System.Nullable<int> LabSubcategoryId, bool LabIsTaxable, string LabJcCostCode, string LabJcCategory, string LabUnitsToJc, string LabAdjustmentType, double LabOriginalPrice, double LabOriginalAmount, double LabOriginalConversion, double LabUnroundedPrice, double LabFactor, bool MatUseWaste, string MatOrderUnitName, double MatConversionFactor, string MatMultDiv, string MatRoundDirection, double MatRoundUnit, double MatPrice, double MatAmount, int MatIncluded, bool MatLump, global::System.Nullable<int> MatSubcategoryId, bool MatIsTaxable, string MatJcCostCode, string MatJcCategory, string MatUnitsToJc, string MatAdjustmentType, double MatOriginalPrice, double MatOriginalAmount, double MatOriginalConversion, double MatUnroundedPrice, double MatFactor, 
                    bool SubUseWaste, string SubOrderUnitName, double SubConversionFactor, string SubMultDiv, string SubRoundDirection, double SubRoundUnit, double SubPrice, double SubAmount, int SubIncluded, bool SubLump, global::System.Nullable<int> SubSubcategoryId, bool SubIsTaxable, string SubJcCostCode, string SubJcCategory, string SubUnitsToJc, string SubAdjustmentType, double SubOriginalPrice, double SubOriginalAmount, double SubOriginalConversion, double SubUnroundedPrice, double SubFactor, bool EqpUseWaste, string EqpOrderUnitName, double EqpConversionFactor, string EqpMultDiv, string EqpRoundDirection, double EqpRoundUnit, double EqpPrice, double EqpAmount, int EqpIncluded, bool EqpLump, global::System.Nullable<int> EqpSubcategoryId, bool EqpIsTaxable, string EqpJcCostCode, string EqpJcCategory, string EqpUnitsToJc, string EqpAdjustmentType, double EqpOriginalPrice, double EqpOriginalAmount, double EqpOriginalConversion, double EqpUnroundedPrice, double EqpFactor, bool OthUseWaste, string OthOrderUnitName, double OthConversionFactor, string OthMultDiv, string OthRoundDirection, double OthRoundUnit, double OthPrice, double OthAmount, int OthIncluded, bool OthLump, global::System.Nullable<int> OthSubcategoryId, bool OthIsTaxable, string OthJcCostCode, string OthJcCategory, string OthUnitsToJc, string OthAdjustmentType, double OthOriginalPrice, double OthOriginalAmount, double OthOriginalConversion, double OthUnroundedPrice, double OthFactor, double LabProductivityFactor, double EqpProductivityFactor, global::System.Nullable<int> CrewId, bool IsOneTimeCrew, 
                    global::System.Nullable<int> LabRateTableId, global::System.Nullable<int> EqpRateTableId, double LabCrewTotalPrice, double LabCrewBasePrice, double EqpCrewTotalPrice, double EqpCrewBasePrice, global::System.Nullable<int> TakeoffAuditId, string AssemblyName, int AssemblyOrdinality, global::System.Nullable<int> BidGroupId, global::System.Nullable<int> ModelId, string ModelName, int CombinedAssemblyId, bool UpdateDatabase, string LabCurrencyAbbrev, double LabForeignCurrencyPrice, double LabForeignCurrencyAmount, bool LabForeignCurrencyControlPrice, double LabManHours, double LabCount, string MatCurrencyAbbrev, double MatForeignCurrencyPrice, double MatForeignCurrencyAmount, bool MatForeignCurrencyControlPrice, string SubCurrencyAbbrev, double SubForeignCurrencyPrice, double SubForeignCurrencyAmount, bool SubForeignCurrencyControlPrice, string EqpCurrencyAbbrev, double EqpForeignCurrencyPrice, double EqpForeignCurrencyAmount, bool EqpForeignCurrencyControlPrice, double EqpManHours, double EqpCount, string OthCurrencyAbbrev, double OthForeignCurrencyPrice, double OthForeignCurrencyAmount, bool OthForeignCurrencyControlPrice, double TakeoffQuantity, string QuantityAdjustmentType, double OriginalQuantity, int QuantityIncluded, string Location, System.DateTime AuditDate, global::System.Nullable<int> AssemblyId, 
                    global::System.Nullable<int> AssemblyDetailId, string LabConversionFactorAdjustmentType, double LabOriginalConversionFactor, string TotalAdjustmentType, double TotalOriginalPrice, double TotalOriginalAmt, global::System.Nullable<System.Guid> SubcontractorCompanyId, string SubcontractorCompanySortAs, global::System.Nullable<System.Guid> VendorCompanyId, string VendorCompanySortAs, global::System.Nullable<int> ParentDataSourceId, int SequenceNumber, string LinkedUri, int EstimateId, global::System.Guid GlobalRowIdentifier, global::System.Nullable<int> AlternateId, double LabCurrencyConversionFactor, double MatCurrencyConversionFactor, double SubCurrencyConversionFactor, double EqpCurrencyConversionFactor, double OthCurrencyConversionFactor, string EqpConversionFactorAdjustmentType, double LabOriginalFactor, double MatOriginalFactor, double SubOriginalFactor, double EqpOriginalFactor, double OthOriginalFactor, double EqpOriginalConversionFactor, double LabOriginalProductivityFactor, double EqpOriginalProductivityFactor, 
                    int Original_ItemId, string Original_PhaseCode, string Original_ItemCode, string Original_Description, string Original_TakeoffUnitName, string Original_Formula, int Original_WastePercent, string Original_CategoryCodes, string Original_BomClass, int Original_BomPosition, string Original_BomDescription, string Original_PriceUpdateCode, string Original_Wbs01, string Original_Wbs02, string Original_Wbs03, string Original_Wbs04, string Original_Wbs05, string Original_Wbs06, string Original_Wbs07, string Original_Wbs08, string Original_Wbs09, string Original_Wbs10, string Original_Wbs11, string Original_Wbs12, string Original_Wbs13, string Original_Wbs14, string Original_Wbs15, string Original_Wbs16, string Original_Wbs17, string Original_Wbs18, string Original_Wbs19, string Original_Wbs20, string Original_Wbs21, string Original_Wbs22, string Original_Wbs23, string Original_Wbs24, string Original_Wbs25, string Original_Wbs26, string Original_Wbs27, string Original_Wbs28, string Original_Wbs29, string Original_Wbs30, string Original_Wbs31, string Original_Wbs32, string Original_Wbs33, string Original_Wbs34, string Original_Wbs35, string Original_Wbs36, string Original_Wbs37, string Original_Wbs38, string Original_Wbs39, string Original_Wbs40, string Original_GroupPhase, string Original_CombinedJcCostCode, int Original_LabPriceLink, int Original_MatPriceLink, int Original_EqpPriceLink, bool Original_LabUseWaste, string Original_LabOrderUnitName, double Original_LabConversionFactor, string Original_LabMultDiv, string Original_LabRoundDirection, double Original_LabRoundUnit, double Original_LabPrice, double Original_LabAmount, int Original_LabIncluded, bool Original_LabLump, global::System.Nullable<int> Original_LabSubcategoryId, bool Original_LabIsTaxable, string Original_LabJcCostCode, string Original_LabJcCategory, string Original_LabUnitsToJc, string Original_LabAdjustmentType, double Original_LabOriginalPrice, double Original_LabOriginalAmount, double Original_LabOriginalConversion, double Original_LabUnroundedPrice, double Original_LabFactor, bool Original_MatUseWaste, string Original_MatOrderUnitName, double Original_MatConversionFactor, string Original_MatMultDiv, string Original_MatRoundDirection, double Original_MatRoundUnit, double Original_MatPrice, double Original_MatAmount, int Original_MatIncluded, bool Original_MatLump, global::System.Nullable<int> Original_MatSubcategoryId, bool Original_MatIsTaxable, string Original_MatJcCostCode, string Original_MatJcCategory, string Original_MatUnitsToJc, string Original_MatAdjustmentType, double Original_MatOriginalPrice, double Original_MatOriginalAmount, double Original_MatOriginalConversion, double Original_MatUnroundedPrice, double Original_MatFactor, 
                    bool Original_SubUseWaste, string Original_SubOrderUnitName, double Original_SubConversionFactor, string Original_SubMultDiv, string Original_SubRoundDirection, double Original_SubRoundUnit, double Original_SubPrice, double Original_SubAmount, int Original_SubIncluded, bool Original_SubLump, global::System.Nullable<int> Original_SubSubcategoryId, bool Original_SubIsTaxable, string Original_SubJcCostCode, string Original_SubJcCategory, string Original_SubUnitsToJc, string Original_SubAdjustmentType, double Original_SubOriginalPrice, double Original_SubOriginalAmount, double Original_SubOriginalConversion, double Original_SubUnroundedPrice, double Original_SubFactor, bool Original_EqpUseWaste, string Original_EqpOrderUnitName, double Original_EqpConversionFactor, string Original_EqpMultDiv, string Original_EqpRoundDirection, double Original_EqpRoundUnit, double Original_EqpPrice, double Original_EqpAmount, int Original_EqpIncluded, bool Original_EqpLump, global::System.Nullable<int> Original_EqpSubcategoryId, bool Original_EqpIsTaxable, string Original_EqpJcCostCode, string Original_EqpJcCategory, string Original_EqpUnitsToJc, string Original_EqpAdjustmentType, double Original_EqpOriginalPrice, double Original_EqpOriginalAmount, double Original_EqpOriginalConversion, double Original_EqpUnroundedPrice, double Original_EqpFactor, bool Original_OthUseWaste, string Original_OthOrderUnitName, double Original_OthConversionFactor, string Original_OthMultDiv, string Original_OthRoundDirection, double Original_OthRoundUnit, double Original_OthPrice, double Original_OthAmount, int Original_OthIncluded, bool Original_OthLump, global::System.Nullable<int> Original_OthSubcategoryId, bool Original_OthIsTaxable, string Original_OthJcCostCode, string Original_OthJcCategory, string Original_OthUnitsToJc, string Original_OthAdjustmentType, double Original_OthOriginalPrice, double Original_OthOriginalAmount, double Original_OthOriginalConversion, double Original_OthUnroundedPrice, double Original_OthFactor, double Original_LabProductivityFactor, double Original_EqpProductivityFactor, global::System.Nullable<int> Original_CrewId, bool Original_IsOneTimeCrew, global::System.Nullable<int> Original_LabRateTableId, global::System.Nullable<int> Original_EqpRateTableId, double Original_LabCrewTotalPrice, double Original_LabCrewBasePrice, double Original_EqpCrewTotalPrice, double Original_EqpCrewBasePrice, 
                    global::System.Nullable<int> Original_TakeoffAuditId, string Original_AssemblyName, int Original_AssemblyOrdinality, global::System.Nullable<int> Original_BidGroupId, global::System.Nullable<int> Original_ModelId, string Original_ModelName, int Original_CombinedAssemblyId, bool Original_UpdateDatabase, string Original_LabCurrencyAbbrev, double Original_LabForeignCurrencyPrice, double Original_LabForeignCurrencyAmount, bool Original_LabForeignCurrencyControlPrice, double Original_LabManHours, double Original_LabCount, string Original_MatCurrencyAbbrev, double Original_MatForeignCurrencyPrice, double Original_MatForeignCurrencyAmount, bool Original_MatForeignCurrencyControlPrice, string Original_SubCurrencyAbbrev, double Original_SubForeignCurrencyPrice, double Original_SubForeignCurrencyAmount, bool Original_SubForeignCurrencyControlPrice, string Original_EqpCurrencyAbbrev, double Original_EqpForeignCurrencyPrice, double Original_EqpForeignCurrencyAmount, bool Original_EqpForeignCurrencyControlPrice, double Original_EqpManHours, double Original_EqpCount, string Original_OthCurrencyAbbrev, double Original_OthForeignCurrencyPrice, double Original_OthForeignCurrencyAmount, bool Original_OthForeignCurrencyControlPrice, double Original_TakeoffQuantity, string Original_QuantityAdjustmentType, double Original_OriginalQuantity, int Original_QuantityIncluded, string Original_Location, System.DateTime Original_AuditDate, global::System.Nullable<int> Original_AssemblyId, 
                    global::System.Nullable<int> Original_AssemblyDetailId, string Original_LabConversionFactorAdjustmentType, double Original_LabOriginalConversionFactor, string Original_TotalAdjustmentType, double Original_TotalOriginalPrice, double Original_TotalOriginalAmt, global::System.Nullable<System.Guid> Original_SubcontractorCompanyId, string Original_SubcontractorCompanySortAs, global::System.Nullable<System.Guid> Original_VendorCompanyId, string Original_VendorCompanySortAs, global::System.Nullable<int> Original_ParentDataSourceId, int Original_SequenceNumber, int Original_EstimateId, global::System.Guid Original_GlobalRowIdentifier, global::System.Nullable<int> Original_AlternateId, double Original_LabCurrencyConversionFactor, double Original_MatCurrencyConversionFactor, double Original_SubCurrencyConversionFactor, double Original_EqpCurrencyConversionFactor, double Original_OthCurrencyConversionFactor, string Original_EqpConversionFactorAdjustmentType, double Original_LabOriginalFactor, double Original_MatOriginalFactor, double Original_SubOriginalFactor, double Original_EqpOriginalFactor, double Original_OthOriginalFactor, double Original_EqpOriginalConversionFactor, double Original_LabOriginalProductivityFactor, double Original_EqpOriginalProductivityFactor, int ItemId) {
            // Required strings all follow this shape. A null throws ArgumentNullException carrying
            // the argument's name, while an empty string passes and is bound unchanged. The throw
            // happens before the connection is opened, so nothing reaches the database. Slots
            // already filled earlier in this same call keep their new values until the next call
            // overwrites them.
            if ((PhaseCode == null)) {
                throw new global::System.ArgumentNullException("PhaseCode");
            }
            else {
                // Slots are addressed only by position, never by name, so slot 0 must be the
                // command's first parameter. Inserting, removing or reordering a parameter in the
                // command shifts every index after it. The values would then bind to the wrong
                // columns, and the code here has no way to notice.
                this.Adapter.UpdateCommand.Parameters[0].Value = ((string)(PhaseCode));
            }
            // ItemCode takes slot 1. On the current-value side the indexes follow the argument
            // order one slot per argument, up to LabOriginalProductivityFactor at 240, with no
            // extra flag slots anywhere in that range.
            if ((ItemCode == null)) {
                throw new global::System.ArgumentNullException("ItemCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[1].Value = ((string)(ItemCode));
            }
            // Description at slot 2 has only a null check, so an empty or very long description
            // reaches the command unchanged. Any length limit is left to the command and the
            // database.
            if ((Description == null)) {
                throw new global::System.ArgumentNullException("Description");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[2].Value = ((string)(Description));
            }
            // TakeoffUnitName at slot 3 is required; the method does not check that the name
            // refers to a known unit.
            if ((TakeoffUnitName == null)) {
                throw new global::System.ArgumentNullException("TakeoffUnitName");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[3].Value = ((string)(TakeoffUnitName));
            }
            // Formula at slot 4 is checked only for null. Its text is not parsed or evaluated
            // here, so whatever expression the caller passes is stored exactly as given.
            if ((Formula == null)) {
                throw new global::System.ArgumentNullException("Formula");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[4].Value = ((string)(Formula));
            }
            // Value-type arguments such as WastePercent cannot be null and get no check at all.
            // The int is boxed into slot 5 as is, so 0, negative numbers or numbers above 100 all
            // pass through without a range check.
            this.Adapter.UpdateCommand.Parameters[5].Value = ((int)(WastePercent));
            // CategoryCodes at slot 6 is required, so a caller with no codes must pass an empty
            // string.
            if ((CategoryCodes == null)) {
                throw new global::System.ArgumentNullException("CategoryCodes");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[6].Value = ((string)(CategoryCodes));
            }
            // BomClass is the first optional string. A null becomes DBNull.Value, which ADO.NET
            // uses to send SQL NULL, instead of raising an exception. Only the strings handled
            // this way may be null. Passing null for a neighbouring required string such as
            // CategoryCodes or BomDescription throws.
            if ((BomClass == null)) {
                this.Adapter.UpdateCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[7].Value = ((string)(BomClass));
            }
            // BomPosition sits at slot 8 and, like every plain int here, has no null option. A
            // caller that wants no position has to choose a number itself, and that number is
            // stored as given.
            this.Adapter.UpdateCommand.Parameters[8].Value = ((int)(BomPosition));
            // BomDescription, bound to slot 9, is required even when BomClass is null. The two are
            // checked independently, so an empty description with a null class is a valid
            // combination here.
            if ((BomDescription == null)) {
                throw new global::System.ArgumentNullException("BomDescription");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[9].Value = ((string)(BomDescription));
            }
            // PriceUpdateCode at slot 10 is the last single field before the Wbs run; it is
            // required like most strings on this side.
            if ((PriceUpdateCode == null)) {
                throw new global::System.ArgumentNullException("PriceUpdateCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[10].Value = ((string)(PriceUpdateCode));
            }
            // The forty Wbs arguments occupy slots 11 to 50 in numeric order, so WbsNN lands at
            // slot 10 + NN. For example Wbs01 → 11, Wbs20 → 30 and Wbs40 → 50. Each one is
            // required, so a caller with unused levels must supply empty strings for them, not
            // null.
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
            // A failing null check part way through aborts the whole call. With Wbs07 null, slots
            // 0 to 16 already hold this call's values and slot 17 onward still hold whatever an
            // earlier call left. The command is never executed, and ExecuteNonQuery is never
            // reached.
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
            // Wbs40 fills slot 50, the end of the run; adding a Wbs level would move every later
            // index by one.
            if ((Wbs40 == null)) {
                throw new global::System.ArgumentNullException("Wbs40");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[50].Value = ((string)(Wbs40));
            }
            // GroupPhase at slot 51 is optional and becomes DBNull.Value when null, unlike the
            // forty Wbs values just before it, which throw on null.
            if ((GroupPhase == null)) {
                this.Adapter.UpdateCommand.Parameters[51].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[51].Value = ((string)(GroupPhase));
            }
            // CombinedJcCostCode at slot 52 is required; an empty string is the only way to leave
            // it blank through this method.
            if ((CombinedJcCostCode == null)) {
                throw new global::System.ArgumentNullException("CombinedJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[52].Value = ((string)(CombinedJcCostCode));
            }
            // Note at slot 53 must not be null. It is one of two current values, with LinkedUri at
            // 223, that have no Original_ partner in the second half of the argument list. Because
            // of this, the index shift on the original side drops by one after this point.
            if ((Note == null)) {
                throw new global::System.ArgumentNullException("Note");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[53].Value = ((string)(Note));
            }
            // Only three price links are taken, Lab, Mat and Eqp, in slots 54 to 56. No Sub or Oth
            // price-link argument exists, so the Sub and Oth blocks below have nothing bound for
            // this.
            this.Adapter.UpdateCommand.Parameters[54].Value = ((int)(LabPriceLink));
            this.Adapter.UpdateCommand.Parameters[55].Value = ((int)(MatPriceLink));
            this.Adapter.UpdateCommand.Parameters[56].Value = ((int)(EqpPriceLink));
            // LabUseWaste opens the Lab block of 21 slots, 57 to 77. The Mat, Sub, Eqp and Oth
            // blocks repeat the same layout starting at 78, 99, 120 and 141. Adding 21 to a
            // field's index in one block gives its index in the next. For example LabPrice 63 →
            // MatPrice 84 → SubPrice 105 → EqpPrice 126 → OthPrice 147.
            this.Adapter.UpdateCommand.Parameters[57].Value = ((bool)(LabUseWaste));
            // The order unit name is optional in every block and becomes DBNull.Value when null.
            // The MultDiv and RoundDirection strings that follow it are required and throw on
            // null.
            if ((LabOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[58].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[58].Value = ((string)(LabOrderUnitName));
            }
            // LabConversionFactor goes to slot 59 unchecked. A 0, negative, NaN or infinite double
            // is passed through, since this method performs no arithmetic with it.
            this.Adapter.UpdateCommand.Parameters[59].Value = ((double)(LabConversionFactor));
            // LabMultDiv at slot 60 is required. Its contents are not compared against any allowed
            // set here, so any non-null string is accepted.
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
            // The round unit, price and amount doubles in slots 62 to 64 are bound without
            // rounding or recomputation. Whatever totals the caller worked out are stored exactly
            // as passed, even if they disagree with each other.
            this.Adapter.UpdateCommand.Parameters[62].Value = ((double)(LabRoundUnit));
            this.Adapter.UpdateCommand.Parameters[63].Value = ((double)(LabPrice));
            this.Adapter.UpdateCommand.Parameters[64].Value = ((double)(LabAmount));
            // LabIncluded is an int while LabLump next to it is a bool. Each is bound as its own
            // type, so any int, not just 0 or 1, is accepted for the Included slot.
            this.Adapter.UpdateCommand.Parameters[65].Value = ((int)(LabIncluded));
            this.Adapter.UpdateCommand.Parameters[66].Value = ((bool)(LabLump));
            // Nullable ids follow this shape: with HasValue the int is bound, otherwise
            // DBNull.Value. For example, a LabSubcategoryId of null sends SQL NULL to slot 67,
            // while 0 is a real value and is sent as 0.
            if ((LabSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[67].Value = ((int)(LabSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[67].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[68].Value = ((bool)(LabIsTaxable));
            // The Jc cost code, Jc category, units-to-Jc string and adjustment type, slots 69 to
            // 72, are all required. Each later block repeats these same four checks.
            if ((LabJcCostCode == null)) {
                throw new global::System.ArgumentNullException("LabJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[69].Value = ((string)(LabJcCostCode));
            }
            if ((LabJcCategory == null)) {
                throw new global::System.ArgumentNullException("LabJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[70].Value = ((string)(LabJcCategory));
            }
            if ((LabUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("LabUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[71].Value = ((string)(LabUnitsToJc));
            }
            if ((LabAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("LabAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[72].Value = ((string)(LabAdjustmentType));
            }
            // The five doubles in slots 73 to 77 close the Lab block. The Mat block starts
            // directly after, so adding a field to any block would shift every later index,
            // including all 272 on the original side.
            this.Adapter.UpdateCommand.Parameters[73].Value = ((double)(LabOriginalPrice));
            this.Adapter.UpdateCommand.Parameters[74].Value = ((double)(LabOriginalAmount));
            this.Adapter.UpdateCommand.Parameters[75].Value = ((double)(LabOriginalConversion));
            this.Adapter.UpdateCommand.Parameters[76].Value = ((double)(LabUnroundedPrice));
            this.Adapter.UpdateCommand.Parameters[77].Value = ((double)(LabFactor));
            // MatUseWaste at 78 starts the Mat block, exactly 21 after LabUseWaste at 57.
            this.Adapter.UpdateCommand.Parameters[78].Value = ((bool)(MatUseWaste));
            if ((MatOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[79].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[79].Value = ((string)(MatOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[80].Value = ((double)(MatConversionFactor));
            // MatMultDiv at 81 is 60 + 21, the Lab block's MultDiv slot moved by one block width.
            if ((MatMultDiv == null)) {
                throw new global::System.ArgumentNullException("MatMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[81].Value = ((string)(MatMultDiv));
            }
            if ((MatRoundDirection == null)) {
                throw new global::System.ArgumentNullException("MatRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[82].Value = ((string)(MatRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[83].Value = ((double)(MatRoundUnit));
            this.Adapter.UpdateCommand.Parameters[84].Value = ((double)(MatPrice));
            this.Adapter.UpdateCommand.Parameters[85].Value = ((double)(MatAmount));
            this.Adapter.UpdateCommand.Parameters[86].Value = ((int)(MatIncluded));
            this.Adapter.UpdateCommand.Parameters[87].Value = ((bool)(MatLump));
            // MatSubcategoryId lands at 88, which is LabSubcategoryId's 67 plus 21. The same
            // HasValue-or-DBNull rule applies.
            if ((MatSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[88].Value = ((int)(MatSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[88].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[89].Value = ((bool)(MatIsTaxable));
            // The Mat Jc strings, slots 90 to 93, are required just like the Lab ones at 69 to 72.
            if ((MatJcCostCode == null)) {
                throw new global::System.ArgumentNullException("MatJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[90].Value = ((string)(MatJcCostCode));
            }
            if ((MatJcCategory == null)) {
                throw new global::System.ArgumentNullException("MatJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[91].Value = ((string)(MatJcCategory));
            }
            if ((MatUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("MatUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[92].Value = ((string)(MatUnitsToJc));
            }
            if ((MatAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("MatAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[93].Value = ((string)(MatAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[94].Value = ((double)(MatOriginalPrice));
            this.Adapter.UpdateCommand.Parameters[95].Value = ((double)(MatOriginalAmount));
            this.Adapter.UpdateCommand.Parameters[96].Value = ((double)(MatOriginalConversion));
            this.Adapter.UpdateCommand.Parameters[97].Value = ((double)(MatUnroundedPrice));
            this.Adapter.UpdateCommand.Parameters[98].Value = ((double)(MatFactor));
            // SubUseWaste at 99 starts the Sub block, two block widths after the Lab block: 57 + 2
            // × 21 = 99.
            this.Adapter.UpdateCommand.Parameters[99].Value = ((bool)(SubUseWaste));
            if ((SubOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[100].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[100].Value = ((string)(SubOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[101].Value = ((double)(SubConversionFactor));
            if ((SubMultDiv == null)) {
                throw new global::System.ArgumentNullException("SubMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[102].Value = ((string)(SubMultDiv));
            }
            if ((SubRoundDirection == null)) {
                throw new global::System.ArgumentNullException("SubRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[103].Value = ((string)(SubRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[104].Value = ((double)(SubRoundUnit));
            this.Adapter.UpdateCommand.Parameters[105].Value = ((double)(SubPrice));
            this.Adapter.UpdateCommand.Parameters[106].Value = ((double)(SubAmount));
            this.Adapter.UpdateCommand.Parameters[107].Value = ((int)(SubIncluded));
            this.Adapter.UpdateCommand.Parameters[108].Value = ((bool)(SubLump));
            // SubSubcategoryId at 109 keeps the layout: 67 + 2 × 21 = 109.
            if ((SubSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[109].Value = ((int)(SubSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[109].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[110].Value = ((bool)(SubIsTaxable));
            // The Sub Jc cost code sits at 111 and the following three required strings at 112 to
            // 114, matching Lab's 69 to 72 plus 42.
            if ((SubJcCostCode == null)) {
                throw new global::System.ArgumentNullException("SubJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[111].Value = ((string)(SubJcCostCode));
            }
            if ((SubJcCategory == null)) {
                throw new global::System.ArgumentNullException("SubJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[112].Value = ((string)(SubJcCategory));
            }
            if ((SubUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("SubUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[113].Value = ((string)(SubUnitsToJc));
            }
            if ((SubAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("SubAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[114].Value = ((string)(SubAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[115].Value = ((double)(SubOriginalPrice));
            this.Adapter.UpdateCommand.Parameters[116].Value = ((double)(SubOriginalAmount));
            this.Adapter.UpdateCommand.Parameters[117].Value = ((double)(SubOriginalConversion));
            this.Adapter.UpdateCommand.Parameters[118].Value = ((double)(SubUnroundedPrice));
            this.Adapter.UpdateCommand.Parameters[119].Value = ((double)(SubFactor));
            // EqpUseWaste at 120 starts the Eqp block; its subcategory id will sit at 67 + 3 × 21
            // = 130.
            this.Adapter.UpdateCommand.Parameters[120].Value = ((bool)(EqpUseWaste));
            if ((EqpOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[121].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[121].Value = ((string)(EqpOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[122].Value = ((double)(EqpConversionFactor));
            if ((EqpMultDiv == null)) {
                throw new global::System.ArgumentNullException("EqpMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[123].Value = ((string)(EqpMultDiv));
            }
            if ((EqpRoundDirection == null)) {
                throw new global::System.ArgumentNullException("EqpRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[124].Value = ((string)(EqpRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[125].Value = ((double)(EqpRoundUnit));
            this.Adapter.UpdateCommand.Parameters[126].Value = ((double)(EqpPrice));
            this.Adapter.UpdateCommand.Parameters[127].Value = ((double)(EqpAmount));
            this.Adapter.UpdateCommand.Parameters[128].Value = ((int)(EqpIncluded));
            this.Adapter.UpdateCommand.Parameters[129].Value = ((bool)(EqpLump));
            if ((EqpSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[130].Value = ((int)(EqpSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[130].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[131].Value = ((bool)(EqpIsTaxable));
            // The Eqp Jc cost code at 132 is required; a null here throws after 0 to 131 have
            // already been filled.
            if ((EqpJcCostCode == null)) {
                throw new global::System.ArgumentNullException("EqpJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[132].Value = ((string)(EqpJcCostCode));
            }
            if ((EqpJcCategory == null)) {
                throw new global::System.ArgumentNullException("EqpJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[133].Value = ((string)(EqpJcCategory));
            }
            if ((EqpUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("EqpUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[134].Value = ((string)(EqpUnitsToJc));
            }
            if ((EqpAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("EqpAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[135].Value = ((string)(EqpAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[136].Value = ((double)(EqpOriginalPrice));
            this.Adapter.UpdateCommand.Parameters[137].Value = ((double)(EqpOriginalAmount));
            this.Adapter.UpdateCommand.Parameters[138].Value = ((double)(EqpOriginalConversion));
            this.Adapter.UpdateCommand.Parameters[139].Value = ((double)(EqpUnroundedPrice));
            this.Adapter.UpdateCommand.Parameters[140].Value = ((double)(EqpFactor));
            // OthUseWaste at 141 starts the last 21-slot block, which ends with OthFactor at 161.
            this.Adapter.UpdateCommand.Parameters[141].Value = ((bool)(OthUseWaste));
            if ((OthOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[142].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[142].Value = ((string)(OthOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[143].Value = ((double)(OthConversionFactor));
            if ((OthMultDiv == null)) {
                throw new global::System.ArgumentNullException("OthMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[144].Value = ((string)(OthMultDiv));
            }
            if ((OthRoundDirection == null)) {
                throw new global::System.ArgumentNullException("OthRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[145].Value = ((string)(OthRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[146].Value = ((double)(OthRoundUnit));
            this.Adapter.UpdateCommand.Parameters[147].Value = ((double)(OthPrice));
            this.Adapter.UpdateCommand.Parameters[148].Value = ((double)(OthAmount));
            this.Adapter.UpdateCommand.Parameters[149].Value = ((int)(OthIncluded));
            this.Adapter.UpdateCommand.Parameters[150].Value = ((bool)(OthLump));
            if ((OthSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[151].Value = ((int)(OthSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[151].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[152].Value = ((bool)(OthIsTaxable));
            // The Oth Jc strings, 153 to 156, complete the repeated checks; all five blocks reject
            // null in the same four places.
            if ((OthJcCostCode == null)) {
                throw new global::System.ArgumentNullException("OthJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[153].Value = ((string)(OthJcCostCode));
            }
            if ((OthJcCategory == null)) {
                throw new global::System.ArgumentNullException("OthJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[154].Value = ((string)(OthJcCategory));
            }
            if ((OthUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("OthUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[155].Value = ((string)(OthUnitsToJc));
            }
            if ((OthAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("OthAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[156].Value = ((string)(OthAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[157].Value = ((double)(OthOriginalPrice));
            this.Adapter.UpdateCommand.Parameters[158].Value = ((double)(OthOriginalAmount));
            this.Adapter.UpdateCommand.Parameters[159].Value = ((double)(OthOriginalConversion));
            this.Adapter.UpdateCommand.Parameters[160].Value = ((double)(OthUnroundedPrice));
            this.Adapter.UpdateCommand.Parameters[161].Value = ((double)(OthFactor));
            // Productivity factors exist only for Lab and Eqp, in slots 162 and 163, after all
            // five blocks rather than inside them.
            this.Adapter.UpdateCommand.Parameters[162].Value = ((double)(LabProductivityFactor));
            this.Adapter.UpdateCommand.Parameters[163].Value = ((double)(EqpProductivityFactor));
            // CrewId at 164 is nullable and sent as SQL NULL when absent. IsOneTimeCrew at 165 is
            // a plain bool and is sent on every call, even when CrewId is null.
            if ((CrewId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[164].Value = ((int)(CrewId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[164].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[165].Value = ((bool)(IsOneTimeCrew));
            // The Lab and Eqp rate table ids in 166 and 167 are independent: either, both or
            // neither may be null.
            if ((LabRateTableId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[166].Value = ((int)(LabRateTableId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[166].Value = global::System.DBNull.Value;
            }
            if ((EqpRateTableId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[167].Value = ((int)(EqpRateTableId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[167].Value = global::System.DBNull.Value;
            }
            // The four crew prices, 168 to 171, are bound unchanged. No relation between a total
            // price and its base price is checked here.
            this.Adapter.UpdateCommand.Parameters[168].Value = ((double)(LabCrewTotalPrice));
            this.Adapter.UpdateCommand.Parameters[169].Value = ((double)(LabCrewBasePrice));
            this.Adapter.UpdateCommand.Parameters[170].Value = ((double)(EqpCrewTotalPrice));
            this.Adapter.UpdateCommand.Parameters[171].Value = ((double)(EqpCrewBasePrice));
            // TakeoffAuditId at 172 uses the nullable-id shape; a null sends SQL NULL.
            if ((TakeoffAuditId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[172].Value = ((int)(TakeoffAuditId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[172].Value = global::System.DBNull.Value;
            }
            // AssemblyName at 173 is required even when AssemblyId at 210 is null. The two are
            // checked independently, so a caller without an assembly passes an empty name.
            if ((AssemblyName == null)) {
                throw new global::System.ArgumentNullException("AssemblyName");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[173].Value = ((string)(AssemblyName));
            }
            // AssemblyOrdinality at 174 is a plain int with no range check, so 0 and negative
            // values are sent as given.
            this.Adapter.UpdateCommand.Parameters[174].Value = ((int)(AssemblyOrdinality));
            // BidGroupId at 175 and ModelId at 176 both use the nullable-id shape.
            if ((BidGroupId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[175].Value = ((int)(BidGroupId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[175].Value = global::System.DBNull.Value;
            }
            if ((ModelId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[176].Value = ((int)(ModelId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[176].Value = global::System.DBNull.Value;
            }
            // ModelName at 177 is an optional string. A null model id together with a null model
            // name binds two SQL NULLs, and no consistency between the id and the name is
            // enforced.
            if ((ModelName == null)) {
                this.Adapter.UpdateCommand.Parameters[177].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[177].Value = ((string)(ModelName));
            }
            // CombinedAssemblyId at 178 is a non-nullable int. Unlike AssemblyId, it cannot be
            // sent as NULL through this method.
            this.Adapter.UpdateCommand.Parameters[178].Value = ((int)(CombinedAssemblyId));
            // UpdateDatabase at 179 is bound as an ordinary column value. The method itself never
            // reads it, so it does not decide whether the update runs.
            this.Adapter.UpdateCommand.Parameters[179].Value = ((bool)(UpdateDatabase));
            // The currency groups are not evenly sized. Lab takes 180 to 185, including ManHours
            // and Count, Mat 186–189, Sub 190–193, Eqp 194–199 with ManHours and Count again, and
            // Oth 200–203. Each group opens with an optional currency abbreviation that becomes
            // DBNull.Value when null.
            if ((LabCurrencyAbbrev == null)) {
                this.Adapter.UpdateCommand.Parameters[180].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[180].Value = ((string)(LabCurrencyAbbrev));
            }
            // Foreign-currency price and amount are bound as passed. No conversion with
            // LabCurrencyConversionFactor at 227 happens in this method.
            this.Adapter.UpdateCommand.Parameters[181].Value = ((double)(LabForeignCurrencyPrice));
            this.Adapter.UpdateCommand.Parameters[182].Value = ((double)(LabForeignCurrencyAmount));
            this.Adapter.UpdateCommand.Parameters[183].Value = ((bool)(LabForeignCurrencyControlPrice));
            this.Adapter.UpdateCommand.Parameters[184].Value = ((double)(LabManHours));
            this.Adapter.UpdateCommand.Parameters[185].Value = ((double)(LabCount));
            // MatCurrencyAbbrev at 186 starts a four-slot group because Mat has no ManHours or
            // Count.
            if ((MatCurrencyAbbrev == null)) {
                this.Adapter.UpdateCommand.Parameters[186].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[186].Value = ((string)(MatCurrencyAbbrev));
            }
            this.Adapter.UpdateCommand.Parameters[187].Value = ((double)(MatForeignCurrencyPrice));
            this.Adapter.UpdateCommand.Parameters[188].Value = ((double)(MatForeignCurrencyAmount));
            this.Adapter.UpdateCommand.Parameters[189].Value = ((bool)(MatForeignCurrencyControlPrice));
            if ((SubCurrencyAbbrev == null)) {
                this.Adapter.UpdateCommand.Parameters[190].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[190].Value = ((string)(SubCurrencyAbbrev));
            }
            this.Adapter.UpdateCommand.Parameters[191].Value = ((double)(SubForeignCurrencyPrice));
            this.Adapter.UpdateCommand.Parameters[192].Value = ((double)(SubForeignCurrencyAmount));
            this.Adapter.UpdateCommand.Parameters[193].Value = ((bool)(SubForeignCurrencyControlPrice));
            // EqpCurrencyAbbrev at 194 starts the second six-slot group, ending with EqpCount at
            // 199.
            if ((EqpCurrencyAbbrev == null)) {
                this.Adapter.UpdateCommand.Parameters[194].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[194].Value = ((string)(EqpCurrencyAbbrev));
            }
            this.Adapter.UpdateCommand.Parameters[195].Value = ((double)(EqpForeignCurrencyPrice));
            this.Adapter.UpdateCommand.Parameters[196].Value = ((double)(EqpForeignCurrencyAmount));
            this.Adapter.UpdateCommand.Parameters[197].Value = ((bool)(EqpForeignCurrencyControlPrice));
            this.Adapter.UpdateCommand.Parameters[198].Value = ((double)(EqpManHours));
            this.Adapter.UpdateCommand.Parameters[199].Value = ((double)(EqpCount));
            if ((OthCurrencyAbbrev == null)) {
                this.Adapter.UpdateCommand.Parameters[200].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[200].Value = ((string)(OthCurrencyAbbrev));
            }
            this.Adapter.UpdateCommand.Parameters[201].Value = ((double)(OthForeignCurrencyPrice));
            this.Adapter.UpdateCommand.Parameters[202].Value = ((double)(OthForeignCurrencyAmount));
            this.Adapter.UpdateCommand.Parameters[203].Value = ((bool)(OthForeignCurrencyControlPrice));
            // TakeoffQuantity at 204 follows the Oth currency group directly and is sent without
            // rounding.
            this.Adapter.UpdateCommand.Parameters[204].Value = ((double)(TakeoffQuantity));
            // QuantityAdjustmentType at 205 is required, while OriginalQuantity and
            // QuantityIncluded after it are unchecked value types.
            if ((QuantityAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("QuantityAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[205].Value = ((string)(QuantityAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[206].Value = ((double)(OriginalQuantity));
            this.Adapter.UpdateCommand.Parameters[207].Value = ((int)(QuantityIncluded));
            // Location at 208 is optional and becomes DBNull.Value when null.
            if ((Location == null)) {
                this.Adapter.UpdateCommand.Parameters[208].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[208].Value = ((string)(Location));
            }
            // AuditDate is a non-nullable DateTime, so NULL cannot be stored through this method.
            // default(DateTime) would be bound like any other date.
            this.Adapter.UpdateCommand.Parameters[209].Value = ((System.DateTime)(AuditDate));
            // AssemblyId at 210 and AssemblyDetailId at 211 are independent nullable ids; a detail
            // id may be sent while the assembly id is NULL.
            if ((AssemblyId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[210].Value = ((int)(AssemblyId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[210].Value = global::System.DBNull.Value;
            }
            if ((AssemblyDetailId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[211].Value = ((int)(AssemblyDetailId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[211].Value = global::System.DBNull.Value;
            }
            // LabConversionFactorAdjustmentType at 212 is required; the Eqp counterpart follows
            // much later at 232.
            if ((LabConversionFactorAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("LabConversionFactorAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[212].Value = ((string)(LabConversionFactorAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[213].Value = ((double)(LabOriginalConversionFactor));
            // TotalAdjustmentType at 214 is required, and the two total doubles after it, 215 and
            // 216, are bound unchanged.
            if ((TotalAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("TotalAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[214].Value = ((string)(TotalAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[215].Value = ((double)(TotalOriginalPrice));
            this.Adapter.UpdateCommand.Parameters[216].Value = ((double)(TotalOriginalAmt));
            // Company ids are nullable Guids bound with the same HasValue shape as the int ids.
            // Guid.Empty counts as a value and is sent as such, not as NULL.
            if ((SubcontractorCompanyId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[217].Value = ((System.Guid)(SubcontractorCompanyId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[217].Value = global::System.DBNull.Value;
            }
            // SubcontractorCompanySortAs at 218 must be non-null even when SubcontractorCompanyId
            // is null; pass an empty string in that case.
            if ((SubcontractorCompanySortAs == null)) {
                throw new global::System.ArgumentNullException("SubcontractorCompanySortAs");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[218].Value = ((string)(SubcontractorCompanySortAs));
            }
            // VendorCompanyId at 219 follows the same Guid rule as the subcontractor id.
            if ((VendorCompanyId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[219].Value = ((System.Guid)(VendorCompanyId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[219].Value = global::System.DBNull.Value;
            }
            // VendorCompanySortAs at 220 has the same rule: required, regardless of whether
            // VendorCompanyId has a value.
            if ((VendorCompanySortAs == null)) {
                throw new global::System.ArgumentNullException("VendorCompanySortAs");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[220].Value = ((string)(VendorCompanySortAs));
            }
            // ParentDataSourceId at 221 is nullable; SequenceNumber after it at 222 is a plain
            // int.
            if ((ParentDataSourceId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[221].Value = ((int)(ParentDataSourceId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[221].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[222].Value = ((int)(SequenceNumber));
            // LinkedUri at 223 is required but not checked to be a well-formed URI. It is the
            // second current value with no Original_ partner.
            if ((LinkedUri == null)) {
                throw new global::System.ArgumentNullException("LinkedUri");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[223].Value = ((string)(LinkedUri));
            }
            // EstimateId at 224 is a plain int with no null option and no check against any
            // existing estimate.
            this.Adapter.UpdateCommand.Parameters[224].Value = ((int)(EstimateId));
            // GlobalRowIdentifier at 225 is a non-nullable Guid, so Guid.Empty is sent as an
            // ordinary value.
            this.Adapter.UpdateCommand.Parameters[225].Value = ((System.Guid)(GlobalRowIdentifier));
            // AlternateId at 226 is the last nullable id on the current side.
            if ((AlternateId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[226].Value = ((int)(AlternateId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[226].Value = global::System.DBNull.Value;
            }
            // The five currency conversion factors, 227 to 231, come one per block in Lab, Mat,
            // Sub, Eqp, Oth order.
            this.Adapter.UpdateCommand.Parameters[227].Value = ((double)(LabCurrencyConversionFactor));
            this.Adapter.UpdateCommand.Parameters[228].Value = ((double)(MatCurrencyConversionFactor));
            this.Adapter.UpdateCommand.Parameters[229].Value = ((double)(SubCurrencyConversionFactor));
            this.Adapter.UpdateCommand.Parameters[230].Value = ((double)(EqpCurrencyConversionFactor));
            this.Adapter.UpdateCommand.Parameters[231].Value = ((double)(OthCurrencyConversionFactor));
            // EqpConversionFactorAdjustmentType at 232 is required and is the last string check on
            // the current side.
            if ((EqpConversionFactorAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("EqpConversionFactorAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[232].Value = ((string)(EqpConversionFactorAdjustmentType));
            }
            // The original factors, 233 to 237, repeat the Lab, Mat, Sub, Eqp, Oth order. The Eqp
            // original conversion factor follows at 238.
            this.Adapter.UpdateCommand.Parameters[233].Value = ((double)(LabOriginalFactor));
            this.Adapter.UpdateCommand.Parameters[234].Value = ((double)(MatOriginalFactor));
            this.Adapter.UpdateCommand.Parameters[235].Value = ((double)(SubOriginalFactor));
            this.Adapter.UpdateCommand.Parameters[236].Value = ((double)(EqpOriginalFactor));
            this.Adapter.UpdateCommand.Parameters[237].Value = ((double)(OthOriginalFactor));
            this.Adapter.UpdateCommand.Parameters[238].Value = ((double)(EqpOriginalConversionFactor));
            this.Adapter.UpdateCommand.Parameters[239].Value = ((double)(LabOriginalProductivityFactor));
            // EqpOriginalProductivityFactor in slot 240 is the last current value; the original
            // half begins at the next index.
            this.Adapter.UpdateCommand.Parameters[240].Value = ((double)(EqpOriginalProductivityFactor));
            // Original_ItemId opens the original half at 241. It is a separate slot from ItemId at
            // 512, so both must be passed; they are bound independently and the method never
            // compares them.
            this.Adapter.UpdateCommand.Parameters[241].Value = ((int)(Original_ItemId));
            // Original values start one slot after Original_ItemId, so before any flag slot the
            // shift from a current index is 242. For example PhaseCode 0 → Original_PhaseCode 242
            // and Formula 4 → 246. Required originals throw exactly like their current
            // counterparts.
            if ((Original_PhaseCode == null)) {
                throw new global::System.ArgumentNullException("Original_PhaseCode");
            }
            else {
                // Original_ItemCode at 243 confirms the shift of 242 (1 + 242).
                this.Adapter.UpdateCommand.Parameters[242].Value = ((string)(Original_PhaseCode));
            }
            if ((Original_ItemCode == null)) {
                throw new global::System.ArgumentNullException("Original_ItemCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[243].Value = ((string)(Original_ItemCode));
            }
            if ((Original_Description == null)) {
                throw new global::System.ArgumentNullException("Original_Description");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[244].Value = ((string)(Original_Description));
            }
            if ((Original_TakeoffUnitName == null)) {
                throw new global::System.ArgumentNullException("Original_TakeoffUnitName");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[245].Value = ((string)(Original_TakeoffUnitName));
            }
            if ((Original_Formula == null)) {
                throw new global::System.ArgumentNullException("Original_Formula");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[246].Value = ((string)(Original_Formula));
            }
            // Original_WastePercent at 247 is 5 + 242, still before the first flag slot.
            this.Adapter.UpdateCommand.Parameters[247].Value = ((int)(Original_WastePercent));
            if ((Original_CategoryCodes == null)) {
                throw new global::System.ArgumentNullException("Original_CategoryCodes");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[248].Value = ((string)(Original_CategoryCodes));
            }
            // Each nullable original takes two slots, a flag and a value. A null Original_BomClass
            // writes 1 into 249 and DBNull.Value into 250, while a non-null one writes 0 and the
            // string. The flag lets the command test for a stored NULL, which an SQL equality
            // against the value slot cannot detect.
            if ((Original_BomClass == null)) {
                this.Adapter.UpdateCommand.Parameters[249].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[250].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[249].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[250].Value = ((string)(Original_BomClass));
            }
            // Because the BomClass pair used an extra slot, the shift grows to 243 here:
            // BomPosition 8 → Original_BomPosition 251.
            this.Adapter.UpdateCommand.Parameters[251].Value = ((int)(Original_BomPosition));
            if ((Original_BomDescription == null)) {
                throw new global::System.ArgumentNullException("Original_BomDescription");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[252].Value = ((string)(Original_BomDescription));
            }
            // Original_PriceUpdateCode at 253 is 10 + 243, the last single field before the
            // original Wbs run.
            if ((Original_PriceUpdateCode == null)) {
                throw new global::System.ArgumentNullException("Original_PriceUpdateCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[253].Value = ((string)(Original_PriceUpdateCode));
            }
            // Original_WbsNN lands at 253 + NN: Original_Wbs01 → 254 and Original_Wbs40 → 293.
            // Each is required, just as on the current side.
            if ((Original_Wbs01 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs01");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[254].Value = ((string)(Original_Wbs01));
            }
            if ((Original_Wbs02 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs02");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[255].Value = ((string)(Original_Wbs02));
            }
            if ((Original_Wbs03 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs03");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[256].Value = ((string)(Original_Wbs03));
            }
            if ((Original_Wbs04 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs04");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[257].Value = ((string)(Original_Wbs04));
            }
            if ((Original_Wbs05 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs05");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[258].Value = ((string)(Original_Wbs05));
            }
            if ((Original_Wbs06 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs06");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[259].Value = ((string)(Original_Wbs06));
            }
            if ((Original_Wbs07 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs07");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[260].Value = ((string)(Original_Wbs07));
            }
            if ((Original_Wbs08 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs08");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[261].Value = ((string)(Original_Wbs08));
            }
            if ((Original_Wbs09 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs09");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[262].Value = ((string)(Original_Wbs09));
            }
            if ((Original_Wbs10 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs10");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[263].Value = ((string)(Original_Wbs10));
            }
            if ((Original_Wbs11 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs11");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[264].Value = ((string)(Original_Wbs11));
            }
            if ((Original_Wbs12 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs12");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[265].Value = ((string)(Original_Wbs12));
            }
            if ((Original_Wbs13 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs13");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[266].Value = ((string)(Original_Wbs13));
            }
            if ((Original_Wbs14 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs14");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[267].Value = ((string)(Original_Wbs14));
            }
            if ((Original_Wbs15 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs15");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[268].Value = ((string)(Original_Wbs15));
            }
            if ((Original_Wbs16 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs16");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[269].Value = ((string)(Original_Wbs16));
            }
            if ((Original_Wbs17 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs17");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[270].Value = ((string)(Original_Wbs17));
            }
            if ((Original_Wbs18 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs18");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[271].Value = ((string)(Original_Wbs18));
            }
            if ((Original_Wbs19 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs19");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[272].Value = ((string)(Original_Wbs19));
            }
            if ((Original_Wbs20 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs20");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[273].Value = ((string)(Original_Wbs20));
            }
            if ((Original_Wbs21 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs21");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[274].Value = ((string)(Original_Wbs21));
            }
            if ((Original_Wbs22 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs22");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[275].Value = ((string)(Original_Wbs22));
            }
            if ((Original_Wbs23 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs23");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[276].Value = ((string)(Original_Wbs23));
            }
            if ((Original_Wbs24 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs24");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[277].Value = ((string)(Original_Wbs24));
            }
            if ((Original_Wbs25 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs25");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[278].Value = ((string)(Original_Wbs25));
            }
            if ((Original_Wbs26 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs26");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[279].Value = ((string)(Original_Wbs26));
            }
            if ((Original_Wbs27 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs27");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[280].Value = ((string)(Original_Wbs27));
            }
            if ((Original_Wbs28 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs28");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[281].Value = ((string)(Original_Wbs28));
            }
            if ((Original_Wbs29 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs29");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[282].Value = ((string)(Original_Wbs29));
            }
            if ((Original_Wbs30 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs30");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[283].Value = ((string)(Original_Wbs30));
            }
            if ((Original_Wbs31 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs31");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[284].Value = ((string)(Original_Wbs31));
            }
            if ((Original_Wbs32 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs32");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[285].Value = ((string)(Original_Wbs32));
            }
            if ((Original_Wbs33 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs33");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[286].Value = ((string)(Original_Wbs33));
            }
            if ((Original_Wbs34 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs34");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[287].Value = ((string)(Original_Wbs34));
            }
            if ((Original_Wbs35 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs35");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[288].Value = ((string)(Original_Wbs35));
            }
            if ((Original_Wbs36 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs36");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[289].Value = ((string)(Original_Wbs36));
            }
            if ((Original_Wbs37 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs37");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[290].Value = ((string)(Original_Wbs37));
            }
            if ((Original_Wbs38 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs38");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[291].Value = ((string)(Original_Wbs38));
            }
            if ((Original_Wbs39 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs39");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[292].Value = ((string)(Original_Wbs39));
            }
            if ((Original_Wbs40 == null)) {
                throw new global::System.ArgumentNullException("Original_Wbs40");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[293].Value = ((string)(Original_Wbs40));
            }
            // The Original_GroupPhase pair takes 294 and 295, raising the shift to 244. So
            // CombinedJcCostCode 52 → Original_CombinedJcCostCode 296.
            if ((Original_GroupPhase == null)) {
                this.Adapter.UpdateCommand.Parameters[294].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[295].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[294].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[295].Value = ((string)(Original_GroupPhase));
            }
            if ((Original_CombinedJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_CombinedJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[296].Value = ((string)(Original_CombinedJcCostCode));
            }
            // With no Original_Note, the shift drops back to 243 here. LabPriceLink 54 →
            // Original_LabPriceLink 297 and EqpPriceLink 56 → 299.
            this.Adapter.UpdateCommand.Parameters[297].Value = ((int)(Original_LabPriceLink));
            this.Adapter.UpdateCommand.Parameters[298].Value = ((int)(Original_MatPriceLink));
            this.Adapter.UpdateCommand.Parameters[299].Value = ((int)(Original_EqpPriceLink));
            this.Adapter.UpdateCommand.Parameters[300].Value = ((bool)(Original_LabUseWaste));
            // The Original_LabOrderUnitName pair is 301/302. Flag 1 with DBNull.Value means the
            // name was null when read, and flag 0 with the string means it was not.
            if ((Original_LabOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[301].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[302].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[301].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[302].Value = ((string)(Original_LabOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[303].Value = ((double)(Original_LabConversionFactor));
            // Original_LabMultDiv at 304 and Original_LabRoundDirection at 305 have no flag,
            // because null is not allowed for them and they throw instead.
            if ((Original_LabMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_LabMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[304].Value = ((string)(Original_LabMultDiv));
            }
            if ((Original_LabRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_LabRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[305].Value = ((string)(Original_LabRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[306].Value = ((double)(Original_LabRoundUnit));
            this.Adapter.UpdateCommand.Parameters[307].Value = ((double)(Original_LabPrice));
            this.Adapter.UpdateCommand.Parameters[308].Value = ((double)(Original_LabAmount));
            this.Adapter.UpdateCommand.Parameters[309].Value = ((int)(Original_LabIncluded));
            this.Adapter.UpdateCommand.Parameters[310].Value = ((bool)(Original_LabLump));
            // Nullable-id originals use the same convention but check HasValue first. HasValue
            // gives flag 0 and the int, otherwise flag 1 and DBNull.Value. So in every pair 1
            // means null and 0 means a value follows.
            if ((Original_LabSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[311].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[312].Value = ((int)(Original_LabSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[311].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[312].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[313].Value = ((bool)(Original_LabIsTaxable));
            // The original Lab Jc strings, 314 to 317, are required; a null one throws before the
            // connection is opened.
            if ((Original_LabJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_LabJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[314].Value = ((string)(Original_LabJcCostCode));
            }
            if ((Original_LabJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_LabJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[315].Value = ((string)(Original_LabJcCategory));
            }
            if ((Original_LabUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_LabUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[316].Value = ((string)(Original_LabUnitsToJc));
            }
            if ((Original_LabAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_LabAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[317].Value = ((string)(Original_LabAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[318].Value = ((double)(Original_LabOriginalPrice));
            this.Adapter.UpdateCommand.Parameters[319].Value = ((double)(Original_LabOriginalAmount));
            this.Adapter.UpdateCommand.Parameters[320].Value = ((double)(Original_LabOriginalConversion));
            this.Adapter.UpdateCommand.Parameters[321].Value = ((double)(Original_LabUnroundedPrice));
            this.Adapter.UpdateCommand.Parameters[322].Value = ((double)(Original_LabFactor));
            // The Original_ blocks are 23 slots long, two more than the current 21, because each
            // holds two flag slots. They start at 300, 323, 346, 369 and 392. So Original_LabPrice
            // 307 steps to Original_MatPrice 330, then 353, 376 and 399.
            this.Adapter.UpdateCommand.Parameters[323].Value = ((bool)(Original_MatUseWaste));
            if ((Original_MatOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[324].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[325].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[324].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[325].Value = ((string)(Original_MatOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[326].Value = ((double)(Original_MatConversionFactor));
            if ((Original_MatMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_MatMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[327].Value = ((string)(Original_MatMultDiv));
            }
            if ((Original_MatRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_MatRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[328].Value = ((string)(Original_MatRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[329].Value = ((double)(Original_MatRoundUnit));
            this.Adapter.UpdateCommand.Parameters[330].Value = ((double)(Original_MatPrice));
            this.Adapter.UpdateCommand.Parameters[331].Value = ((double)(Original_MatAmount));
            this.Adapter.UpdateCommand.Parameters[332].Value = ((int)(Original_MatIncluded));
            this.Adapter.UpdateCommand.Parameters[333].Value = ((bool)(Original_MatLump));
            // The Original_MatSubcategoryId pair is 334/335, 23 after the Lab pair at 311/312.
            if ((Original_MatSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[334].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[335].Value = ((int)(Original_MatSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[334].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[335].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[336].Value = ((bool)(Original_MatIsTaxable));
            if ((Original_MatJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_MatJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[337].Value = ((string)(Original_MatJcCostCode));
            }
            if ((Original_MatJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_MatJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[338].Value = ((string)(Original_MatJcCategory));
            }
            if ((Original_MatUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_MatUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[339].Value = ((string)(Original_MatUnitsToJc));
            }
            if ((Original_MatAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_MatAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[340].Value = ((string)(Original_MatAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[341].Value = ((double)(Original_MatOriginalPrice));
            this.Adapter.UpdateCommand.Parameters[342].Value = ((double)(Original_MatOriginalAmount));
            this.Adapter.UpdateCommand.Parameters[343].Value = ((double)(Original_MatOriginalConversion));
            this.Adapter.UpdateCommand.Parameters[344].Value = ((double)(Original_MatUnroundedPrice));
            this.Adapter.UpdateCommand.Parameters[345].Value = ((double)(Original_MatFactor));
            // Original_SubUseWaste at 346 starts the Sub original block, 2 × 23 after 300.
            this.Adapter.UpdateCommand.Parameters[346].Value = ((bool)(Original_SubUseWaste));
            if ((Original_SubOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[347].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[348].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[347].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[348].Value = ((string)(Original_SubOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[349].Value = ((double)(Original_SubConversionFactor));
            if ((Original_SubMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_SubMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[350].Value = ((string)(Original_SubMultDiv));
            }
            if ((Original_SubRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_SubRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[351].Value = ((string)(Original_SubRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[352].Value = ((double)(Original_SubRoundUnit));
            this.Adapter.UpdateCommand.Parameters[353].Value = ((double)(Original_SubPrice));
            this.Adapter.UpdateCommand.Parameters[354].Value = ((double)(Original_SubAmount));
            this.Adapter.UpdateCommand.Parameters[355].Value = ((int)(Original_SubIncluded));
            this.Adapter.UpdateCommand.Parameters[356].Value = ((bool)(Original_SubLump));
            // The Original_SubSubcategoryId pair is 357/358: 311 + 2 × 23.
            if ((Original_SubSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[357].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[358].Value = ((int)(Original_SubSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[357].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[358].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[359].Value = ((bool)(Original_SubIsTaxable));
            if ((Original_SubJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_SubJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[360].Value = ((string)(Original_SubJcCostCode));
            }
            if ((Original_SubJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_SubJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[361].Value = ((string)(Original_SubJcCategory));
            }
            if ((Original_SubUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_SubUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[362].Value = ((string)(Original_SubUnitsToJc));
            }
            if ((Original_SubAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_SubAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[363].Value = ((string)(Original_SubAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[364].Value = ((double)(Original_SubOriginalPrice));
            this.Adapter.UpdateCommand.Parameters[365].Value = ((double)(Original_SubOriginalAmount));
            this.Adapter.UpdateCommand.Parameters[366].Value = ((double)(Original_SubOriginalConversion));
            this.Adapter.UpdateCommand.Parameters[367].Value = ((double)(Original_SubUnroundedPrice));
            this.Adapter.UpdateCommand.Parameters[368].Value = ((double)(Original_SubFactor));
            // Original_EqpUseWaste at 369 starts the Eqp original block.
            this.Adapter.UpdateCommand.Parameters[369].Value = ((bool)(Original_EqpUseWaste));
            if ((Original_EqpOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[370].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[371].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[370].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[371].Value = ((string)(Original_EqpOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[372].Value = ((double)(Original_EqpConversionFactor));
            if ((Original_EqpMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_EqpMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[373].Value = ((string)(Original_EqpMultDiv));
            }
            if ((Original_EqpRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_EqpRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[374].Value = ((string)(Original_EqpRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[375].Value = ((double)(Original_EqpRoundUnit));
            this.Adapter.UpdateCommand.Parameters[376].Value = ((double)(Original_EqpPrice));
            this.Adapter.UpdateCommand.Parameters[377].Value = ((double)(Original_EqpAmount));
            this.Adapter.UpdateCommand.Parameters[378].Value = ((int)(Original_EqpIncluded));
            this.Adapter.UpdateCommand.Parameters[379].Value = ((bool)(Original_EqpLump));
            if ((Original_EqpSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[380].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[381].Value = ((int)(Original_EqpSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[380].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[381].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[382].Value = ((bool)(Original_EqpIsTaxable));
            if ((Original_EqpJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_EqpJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[383].Value = ((string)(Original_EqpJcCostCode));
            }
            if ((Original_EqpJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_EqpJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[384].Value = ((string)(Original_EqpJcCategory));
            }
            if ((Original_EqpUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_EqpUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[385].Value = ((string)(Original_EqpUnitsToJc));
            }
            if ((Original_EqpAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_EqpAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[386].Value = ((string)(Original_EqpAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[387].Value = ((double)(Original_EqpOriginalPrice));
            this.Adapter.UpdateCommand.Parameters[388].Value = ((double)(Original_EqpOriginalAmount));
            this.Adapter.UpdateCommand.Parameters[389].Value = ((double)(Original_EqpOriginalConversion));
            this.Adapter.UpdateCommand.Parameters[390].Value = ((double)(Original_EqpUnroundedPrice));
            this.Adapter.UpdateCommand.Parameters[391].Value = ((double)(Original_EqpFactor));
            // Original_OthUseWaste at 392 starts the last original block, which ends with
            // Original_OthFactor at 414.
            this.Adapter.UpdateCommand.Parameters[392].Value = ((bool)(Original_OthUseWaste));
            if ((Original_OthOrderUnitName == null)) {
                this.Adapter.UpdateCommand.Parameters[393].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[394].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[393].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[394].Value = ((string)(Original_OthOrderUnitName));
            }
            this.Adapter.UpdateCommand.Parameters[395].Value = ((double)(Original_OthConversionFactor));
            if ((Original_OthMultDiv == null)) {
                throw new global::System.ArgumentNullException("Original_OthMultDiv");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[396].Value = ((string)(Original_OthMultDiv));
            }
            if ((Original_OthRoundDirection == null)) {
                throw new global::System.ArgumentNullException("Original_OthRoundDirection");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[397].Value = ((string)(Original_OthRoundDirection));
            }
            this.Adapter.UpdateCommand.Parameters[398].Value = ((double)(Original_OthRoundUnit));
            this.Adapter.UpdateCommand.Parameters[399].Value = ((double)(Original_OthPrice));
            this.Adapter.UpdateCommand.Parameters[400].Value = ((double)(Original_OthAmount));
            this.Adapter.UpdateCommand.Parameters[401].Value = ((int)(Original_OthIncluded));
            this.Adapter.UpdateCommand.Parameters[402].Value = ((bool)(Original_OthLump));
            if ((Original_OthSubcategoryId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[403].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[404].Value = ((int)(Original_OthSubcategoryId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[403].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[404].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[405].Value = ((bool)(Original_OthIsTaxable));
            if ((Original_OthJcCostCode == null)) {
                throw new global::System.ArgumentNullException("Original_OthJcCostCode");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[406].Value = ((string)(Original_OthJcCostCode));
            }
            if ((Original_OthJcCategory == null)) {
                throw new global::System.ArgumentNullException("Original_OthJcCategory");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[407].Value = ((string)(Original_OthJcCategory));
            }
            if ((Original_OthUnitsToJc == null)) {
                throw new global::System.ArgumentNullException("Original_OthUnitsToJc");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[408].Value = ((string)(Original_OthUnitsToJc));
            }
            if ((Original_OthAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_OthAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[409].Value = ((string)(Original_OthAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[410].Value = ((double)(Original_OthOriginalPrice));
            this.Adapter.UpdateCommand.Parameters[411].Value = ((double)(Original_OthOriginalAmount));
            this.Adapter.UpdateCommand.Parameters[412].Value = ((double)(Original_OthOriginalConversion));
            this.Adapter.UpdateCommand.Parameters[413].Value = ((double)(Original_OthUnroundedPrice));
            this.Adapter.UpdateCommand.Parameters[414].Value = ((double)(Original_OthFactor));
            // The original productivity factors sit at 415 and 416, straight after the blocks with
            // no flags between.
            this.Adapter.UpdateCommand.Parameters[415].Value = ((double)(Original_LabProductivityFactor));
            this.Adapter.UpdateCommand.Parameters[416].Value = ((double)(Original_EqpProductivityFactor));
            // From here each original nullable id costs two slots. That covers CrewId 417/418, the
            // rate tables 420–423 and TakeoffAuditId 428/429.
            if ((Original_CrewId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[417].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[418].Value = ((int)(Original_CrewId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[417].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[418].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[419].Value = ((bool)(Original_IsOneTimeCrew));
            // The Lab rate table pair is 420/421 and the Eqp one 422/423; each has its own flag,
            // so one can be null while the other is not.
            if ((Original_LabRateTableId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[420].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[421].Value = ((int)(Original_LabRateTableId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[420].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[421].Value = global::System.DBNull.Value;
            }
            if ((Original_EqpRateTableId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[422].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[423].Value = ((int)(Original_EqpRateTableId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[422].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[423].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[424].Value = ((double)(Original_LabCrewTotalPrice));
            this.Adapter.UpdateCommand.Parameters[425].Value = ((double)(Original_LabCrewBasePrice));
            this.Adapter.UpdateCommand.Parameters[426].Value = ((double)(Original_EqpCrewTotalPrice));
            this.Adapter.UpdateCommand.Parameters[427].Value = ((double)(Original_EqpCrewBasePrice));
            if ((Original_TakeoffAuditId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[428].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[429].Value = ((int)(Original_TakeoffAuditId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[428].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[429].Value = global::System.DBNull.Value;
            }
            // Original_AssemblyName at 430 is a single required slot with no flag, since null
            // never reaches it.
            if ((Original_AssemblyName == null)) {
                throw new global::System.ArgumentNullException("Original_AssemblyName");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[430].Value = ((string)(Original_AssemblyName));
            }
            this.Adapter.UpdateCommand.Parameters[431].Value = ((int)(Original_AssemblyOrdinality));
            // The Original_BidGroupId pair is 432/433 and the Original_ModelId pair 434/435.
            if ((Original_BidGroupId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[432].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[433].Value = ((int)(Original_BidGroupId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[432].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[433].Value = global::System.DBNull.Value;
            }
            if ((Original_ModelId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[434].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[435].Value = ((int)(Original_ModelId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[434].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[435].Value = global::System.DBNull.Value;
            }
            // The Original_ModelName pair, 436/437, is the string form of the flag convention,
            // tested with == null instead of HasValue.
            if ((Original_ModelName == null)) {
                this.Adapter.UpdateCommand.Parameters[436].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[437].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[436].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[437].Value = ((string)(Original_ModelName));
            }
            this.Adapter.UpdateCommand.Parameters[438].Value = ((int)(Original_CombinedAssemblyId));
            // Original_UpdateDatabase at 439 is bound like any other original bool.
            this.Adapter.UpdateCommand.Parameters[439].Value = ((bool)(Original_UpdateDatabase));
            // Each original currency group gains one flag slot at its start. That gives Lab
            // 440–446, Mat 447–451, Sub 452–456, Eqp 457–463 and Oth 464–468.
            if ((Original_LabCurrencyAbbrev == null)) {
                this.Adapter.UpdateCommand.Parameters[440].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[441].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[440].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[441].Value = ((string)(Original_LabCurrencyAbbrev));
            }
            this.Adapter.UpdateCommand.Parameters[442].Value = ((double)(Original_LabForeignCurrencyPrice));
            this.Adapter.UpdateCommand.Parameters[443].Value = ((double)(Original_LabForeignCurrencyAmount));
            this.Adapter.UpdateCommand.Parameters[444].Value = ((bool)(Original_LabForeignCurrencyControlPrice));
            this.Adapter.UpdateCommand.Parameters[445].Value = ((double)(Original_LabManHours));
            this.Adapter.UpdateCommand.Parameters[446].Value = ((double)(Original_LabCount));
            // The Original_MatCurrencyAbbrev pair is 447/448, five slots long with its prices and
            // control flag.
            if ((Original_MatCurrencyAbbrev == null)) {
                this.Adapter.UpdateCommand.Parameters[447].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[448].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[447].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[448].Value = ((string)(Original_MatCurrencyAbbrev));
            }
            this.Adapter.UpdateCommand.Parameters[449].Value = ((double)(Original_MatForeignCurrencyPrice));
            this.Adapter.UpdateCommand.Parameters[450].Value = ((double)(Original_MatForeignCurrencyAmount));
            this.Adapter.UpdateCommand.Parameters[451].Value = ((bool)(Original_MatForeignCurrencyControlPrice));
            if ((Original_SubCurrencyAbbrev == null)) {
                this.Adapter.UpdateCommand.Parameters[452].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[453].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[452].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[453].Value = ((string)(Original_SubCurrencyAbbrev));
            }
            this.Adapter.UpdateCommand.Parameters[454].Value = ((double)(Original_SubForeignCurrencyPrice));
            this.Adapter.UpdateCommand.Parameters[455].Value = ((double)(Original_SubForeignCurrencyAmount));
            this.Adapter.UpdateCommand.Parameters[456].Value = ((bool)(Original_SubForeignCurrencyControlPrice));
            if ((Original_EqpCurrencyAbbrev == null)) {
                this.Adapter.UpdateCommand.Parameters[457].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[458].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[457].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[458].Value = ((string)(Original_EqpCurrencyAbbrev));
            }
            this.Adapter.UpdateCommand.Parameters[459].Value = ((double)(Original_EqpForeignCurrencyPrice));
            this.Adapter.UpdateCommand.Parameters[460].Value = ((double)(Original_EqpForeignCurrencyAmount));
            this.Adapter.UpdateCommand.Parameters[461].Value = ((bool)(Original_EqpForeignCurrencyControlPrice));
            this.Adapter.UpdateCommand.Parameters[462].Value = ((double)(Original_EqpManHours));
            this.Adapter.UpdateCommand.Parameters[463].Value = ((double)(Original_EqpCount));
            if ((Original_OthCurrencyAbbrev == null)) {
                this.Adapter.UpdateCommand.Parameters[464].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[465].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[464].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[465].Value = ((string)(Original_OthCurrencyAbbrev));
            }
            this.Adapter.UpdateCommand.Parameters[466].Value = ((double)(Original_OthForeignCurrencyPrice));
            this.Adapter.UpdateCommand.Parameters[467].Value = ((double)(Original_OthForeignCurrencyAmount));
            this.Adapter.UpdateCommand.Parameters[468].Value = ((bool)(Original_OthForeignCurrencyControlPrice));
            // The original doubles, such as Original_TakeoffQuantity at 469, are bound without
            // rounding, so the command receives exactly the numbers the caller passes.
            this.Adapter.UpdateCommand.Parameters[469].Value = ((double)(Original_TakeoffQuantity));
            // Original_QuantityAdjustmentType at 470 is required and throws on null like its
            // current counterpart at 205.
            if ((Original_QuantityAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_QuantityAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[470].Value = ((string)(Original_QuantityAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[471].Value = ((double)(Original_OriginalQuantity));
            this.Adapter.UpdateCommand.Parameters[472].Value = ((int)(Original_QuantityIncluded));
            // The Original_Location pair is 473/474.
            if ((Original_Location == null)) {
                this.Adapter.UpdateCommand.Parameters[473].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[474].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[473].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[474].Value = ((string)(Original_Location));
            }
            // Original_AuditDate at 475 has no flag because the argument is a non-nullable
            // DateTime.
            this.Adapter.UpdateCommand.Parameters[475].Value = ((System.DateTime)(Original_AuditDate));
            // The Original_AssemblyId pair is 476/477 and the Original_AssemblyDetailId pair
            // 478/479.
            if ((Original_AssemblyId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[476].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[477].Value = ((int)(Original_AssemblyId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[476].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[477].Value = global::System.DBNull.Value;
            }
            if ((Original_AssemblyDetailId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[478].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[479].Value = ((int)(Original_AssemblyDetailId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[478].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[479].Value = global::System.DBNull.Value;
            }
            // Original_LabConversionFactorAdjustmentType at 480 is required.
            if ((Original_LabConversionFactorAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_LabConversionFactorAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[480].Value = ((string)(Original_LabConversionFactorAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[481].Value = ((double)(Original_LabOriginalConversionFactor));
            if ((Original_TotalAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_TotalAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[482].Value = ((string)(Original_TotalAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[483].Value = ((double)(Original_TotalOriginalPrice));
            this.Adapter.UpdateCommand.Parameters[484].Value = ((double)(Original_TotalOriginalAmt));
            // Guid originals use the same flag shape. The Original_SubcontractorCompanyId pair is
            // 485/486 and the vendor pair 488/489, and Guid.Empty counts as a value with flag 0.
            if ((Original_SubcontractorCompanyId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[485].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[486].Value = ((System.Guid)(Original_SubcontractorCompanyId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[485].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[486].Value = global::System.DBNull.Value;
            }
            // Original_SubcontractorCompanySortAs at 487 is required even when its id's flag is 1.
            if ((Original_SubcontractorCompanySortAs == null)) {
                throw new global::System.ArgumentNullException("Original_SubcontractorCompanySortAs");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[487].Value = ((string)(Original_SubcontractorCompanySortAs));
            }
            if ((Original_VendorCompanyId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[488].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[489].Value = ((System.Guid)(Original_VendorCompanyId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[488].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[489].Value = global::System.DBNull.Value;
            }
            if ((Original_VendorCompanySortAs == null)) {
                throw new global::System.ArgumentNullException("Original_VendorCompanySortAs");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[490].Value = ((string)(Original_VendorCompanySortAs));
            }
            // The Original_ParentDataSourceId pair is 491/492.
            if ((Original_ParentDataSourceId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[491].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[492].Value = ((int)(Original_ParentDataSourceId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[491].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[492].Value = global::System.DBNull.Value;
            }
            // Original_SequenceNumber at 493 is followed directly by Original_EstimateId at 494,
            // because LinkedUri has no original. On the current side, SequenceNumber 222 and
            // EstimateId 224 are two apart.
            this.Adapter.UpdateCommand.Parameters[493].Value = ((int)(Original_SequenceNumber));
            this.Adapter.UpdateCommand.Parameters[494].Value = ((int)(Original_EstimateId));
            // Original_GlobalRowIdentifier at 495 is a single non-nullable Guid slot.
            this.Adapter.UpdateCommand.Parameters[495].Value = ((System.Guid)(Original_GlobalRowIdentifier));
            // The Original_AlternateId pair, 496/497, is the last flag pair; the remaining
            // originals are plain values.
            if ((Original_AlternateId.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[496].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[497].Value = ((int)(Original_AlternateId.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[496].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[497].Value = global::System.DBNull.Value;
            }
            // The original currency conversion factors, 498 to 502, keep the Lab, Mat, Sub, Eqp,
            // Oth order.
            this.Adapter.UpdateCommand.Parameters[498].Value = ((double)(Original_LabCurrencyConversionFactor));
            this.Adapter.UpdateCommand.Parameters[499].Value = ((double)(Original_MatCurrencyConversionFactor));
            this.Adapter.UpdateCommand.Parameters[500].Value = ((double)(Original_SubCurrencyConversionFactor));
            this.Adapter.UpdateCommand.Parameters[501].Value = ((double)(Original_EqpCurrencyConversionFactor));
            this.Adapter.UpdateCommand.Parameters[502].Value = ((double)(Original_OthCurrencyConversionFactor));
            // Original_EqpConversionFactorAdjustmentType at 503 is the last required-string check.
            // After it nothing can throw before the connection step.
            if ((Original_EqpConversionFactorAdjustmentType == null)) {
                throw new global::System.ArgumentNullException("Original_EqpConversionFactorAdjustmentType");
            }
            else {
                this.Adapter.UpdateCommand.Parameters[503].Value = ((string)(Original_EqpConversionFactorAdjustmentType));
            }
            this.Adapter.UpdateCommand.Parameters[504].Value = ((double)(Original_LabOriginalFactor));
            this.Adapter.UpdateCommand.Parameters[505].Value = ((double)(Original_MatOriginalFactor));
            this.Adapter.UpdateCommand.Parameters[506].Value = ((double)(Original_SubOriginalFactor));
            this.Adapter.UpdateCommand.Parameters[507].Value = ((double)(Original_EqpOriginalFactor));
            this.Adapter.UpdateCommand.Parameters[508].Value = ((double)(Original_OthOriginalFactor));
            this.Adapter.UpdateCommand.Parameters[509].Value = ((double)(Original_EqpOriginalConversionFactor));
            this.Adapter.UpdateCommand.Parameters[510].Value = ((double)(Original_LabOriginalProductivityFactor));
            // Original_EqpOriginalProductivityFactor fills 511, the end of the original half.
            this.Adapter.UpdateCommand.Parameters[511].Value = ((double)(Original_EqpOriginalProductivityFactor));
            // ItemId is bound last, to slot 512, after every original value. It is a separate slot
            // from Original_ItemId at 241.
            this.Adapter.UpdateCommand.Parameters[512].Value = ((int)(ItemId));
            // The connection state is captured before anything changes so the finally block can
            // restore it. A caller who opened the connection beforehand finds it still open
            // afterwards.
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.UpdateCommand.Connection.State;
            // State is a flags enum, so Open is tested with a bitwise AND. A connection that is
            // already open, even with other flags set, is not opened again, which a DbConnection
            // would reject.
            if (((this.Adapter.UpdateCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                // Open runs only after every argument has passed its null check, so a rejected
                // argument never opens a connection.
                this.Adapter.UpdateCommand.Connection.Open();
            }
            int returnValue;
            // ExecuteNonQuery returns the number of rows the UPDATE affected. Any database
            // exception propagates to the caller, but only after the finally block has restored
            // the connection state.
            try {
                returnValue = ((int)(this.Adapter.UpdateCommand.ExecuteNonQuery()));
            }
            finally {
                // Only a connection that was Closed on entry is closed here. One that was already
                // open is left as found, whether the command succeeded or threw.
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.UpdateCommand.Connection.Close();
                }
            }
            // The row count is the only result, for example 1 when one row was updated or 0 when
            // no row met the command's conditions. The method raises no exception for 0; the
            // caller decides what that means.
            return returnValue;
        }
    }
}
#pragma warning restore 1591
