/*
 * Defines the column layout of a table of estimate items held inside the ReportManager DataSet.
 * InitClass creates every column with its name and .NET type, stores each one in its matching
 * field, and adds it to the table in a fixed order. It then declares EstimateId plus ItemId as a
 * composite primary key and sets per-column rules: which columns reject DBNull, how long each
 * string may be, and which columns get a default value. The columns come in repeated families:
 * five cost groups prefixed Lab, Mat, Sub, Eqp and Oth, forty Wbs columns, and per-group
 * allocated, order-quantity, base-price and base-amount columns. The order matters: all columns
 * are added before the key constraint that refers to two of them, and the rules are applied only
 * after the columns exist.
 */
namespace DorriVia.TypedDataSets {
    public partial class ReportManager : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class PreparedEstimateItemDataTable : global::System.Data.TypedTableBase<PreparedEstimateItemRow> {
            /// <summary>
            /// InitClass builds the whole schema in three passes over the fields declared for this
            /// table: create and add every column, add the key constraint, then set nullability,
            /// length limits and defaults. It expects an empty Columns collection. A second call on
            /// the same table would fail at the first Columns.Add with a DuplicateNameException,
            /// because a DataTable does not allow two columns with the same name.
            /// DebuggerNonUserCode makes the debugger treat the method as non-user code, so Just My
            /// Code steps over it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "15.0.0.0")]
            private void InitClass() {
                // EstimateId is the first column added, so it gets ordinal 0. The null third
                // argument means the column has no expression, so values are stored rather than
                // computed. MappingType.Element makes WriteXml and ReadXml carry the value as a
                // child element of each row element, not as an attribute.
                this.columnEstimateId = new global::System.Data.DataColumn("EstimateId", typeof(int), null, global::System.Data.MappingType.Element);
                // Each column is assigned to its field first and then added, so the field and the
                // table's collection hold the same DataColumn object. Add order sets the ordinals:
                // EstimateId 0, ItemId 1, SequenceNumber 2, and so on. ItemArray and the object
                // arrays passed to LoadDataRow or Rows.Add are positional, so inserting or moving
                // a column here shifts every later ordinal.
                base.Columns.Add(this.columnEstimateId);
                // ItemId is the second half of the composite key declared after all columns exist.
                // Neither key column gets a default, so each new row must have both set before it
                // is added.
                this.columnItemId = new global::System.Data.DataColumn("ItemId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnItemId);
                // SequenceNumber and SpreadsheetOrdinality are required ints with no default. No
                // constraint makes them unique, so two rows with the same values are accepted as
                // long as their EstimateId and ItemId pair differs.
                this.columnSequenceNumber = new global::System.Data.DataColumn("SequenceNumber", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSequenceNumber);
                this.columnSpreadsheetOrdinality = new global::System.Data.DataColumn("SpreadsheetOrdinality", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSpreadsheetOrdinality);
                // UpdateDatabase is a required bool with no default, so a new row holds DBNull
                // here until the caller assigns true or false. Adding the row while it is still
                // DBNull fails the non-null rule set below.
                this.columnUpdateDatabase = new global::System.Data.DataColumn("UpdateDatabase", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUpdateDatabase);
                // PhaseCode, ItemCode and Description form the item's identifying text. All three
                // are required and length-capped later at 20, 15 and 260 characters, so a
                // 16-character ItemCode is rejected on assignment.
                this.columnPhaseCode = new global::System.Data.DataColumn("PhaseCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPhaseCode);
                this.columnItemCode = new global::System.Data.DataColumn("ItemCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnItemCode);
                this.columnDescription = new global::System.Data.DataColumn("Description", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDescription);
                // TakeoffQuantity is a required double. Its unit name in the next column is a
                // required string limited to 8 characters, the same cap that each cost group's
                // OrderUnitName column gets.
                this.columnTakeoffQuantity = new global::System.Data.DataColumn("TakeoffQuantity", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTakeoffQuantity);
                this.columnTakeoffUnitName = new global::System.Data.DataColumn("TakeoffUnitName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTakeoffUnitName);
                // WastePercent is typed int, so the column holds whole numbers only. It is
                // required and has no default.
                this.columnWastePercent = new global::System.Data.DataColumn("WastePercent", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWastePercent);
                // CrewId is one of the int columns that gets no AllowDBNull setting below, so rows
                // may leave it as DBNull. The IsOneTimeCrew flag that follows is required.
                this.columnCrewId = new global::System.Data.DataColumn("CrewId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCrewId);
                this.columnIsOneTimeCrew = new global::System.Data.DataColumn("IsOneTimeCrew", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsOneTimeCrew);
                // CategoryCodes is a required string of at most 5 characters.
                this.columnCategoryCodes = new global::System.Data.DataColumn("CategoryCodes", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCategoryCodes);
                // The Lab group starts here. Its first fourteen columns, UseWaste through Factor,
                // repeat with the same types and rules under the Mat, Sub, Eqp and Oth prefixes:
                // bool UseWaste, OrderUnitName (nullable, up to 8 characters), double
                // ConversionFactor, one-character MultDiv and RoundDirection, double RoundUnit,
                // Price and Amount, nullable int SubcategoryId, bool IsTaxable, JcCostCode (20),
                // JcCategory (3), one-character UnitsToJc and double Factor.
                this.columnLabUseWaste = new global::System.Data.DataColumn("LabUseWaste", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabUseWaste);
                // LabOrderUnitName is string typed but gets only a length cap and no AllowDBNull
                // line, so it may be DBNull. When a value is present it may not exceed 8
                // characters.
                this.columnLabOrderUnitName = new global::System.Data.DataColumn("LabOrderUnitName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabOrderUnitName);
                // LabConversionFactor is a required double with no default. A new row must set it
                // explicitly, even when the intended value is zero.
                this.columnLabConversionFactor = new global::System.Data.DataColumn("LabConversionFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabConversionFactor);
                // LabMultDiv and the following LabRoundDirection are strings later limited to a
                // single character. Any longer value is rejected when it is assigned.
                this.columnLabMultDiv = new global::System.Data.DataColumn("LabMultDiv", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabMultDiv);
                this.columnLabRoundDirection = new global::System.Data.DataColumn("LabRoundDirection", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabRoundDirection);
                // LabRoundUnit, LabPrice and LabAmount are required doubles with no default,
                // unlike the LabBase and LabAllocated doubles near the end of the method, which
                // start at zero.
                this.columnLabRoundUnit = new global::System.Data.DataColumn("LabRoundUnit", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabRoundUnit);
                this.columnLabPrice = new global::System.Data.DataColumn("LabPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabPrice);
                this.columnLabAmount = new global::System.Data.DataColumn("LabAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabAmount);
                // LabSubcategoryId is a nullable int. LabIsTaxable, the next column, is a required
                // bool.
                this.columnLabSubcategoryId = new global::System.Data.DataColumn("LabSubcategoryId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabSubcategoryId);
                this.columnLabIsTaxable = new global::System.Data.DataColumn("LabIsTaxable", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabIsTaxable);
                // LabJcCostCode, LabJcCategory and LabUnitsToJc are required strings capped at 20,
                // 3 and 1 characters. Each cost group carries the same trio with the same caps.
                this.columnLabJcCostCode = new global::System.Data.DataColumn("LabJcCostCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabJcCostCode);
                this.columnLabJcCategory = new global::System.Data.DataColumn("LabJcCategory", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabJcCategory);
                this.columnLabUnitsToJc = new global::System.Data.DataColumn("LabUnitsToJc", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabUnitsToJc);
                // LabFactor closes the fourteen columns shared by all five groups. The columns
                // after it appear only in some groups.
                this.columnLabFactor = new global::System.Data.DataColumn("LabFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabFactor);
                // LabPriceLink is a required int. Mat has a matching PriceLink column, but the Sub
                // and Oth groups have none.
                this.columnLabPriceLink = new global::System.Data.DataColumn("LabPriceLink", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabPriceLink);
                // LabProductivityFactor starts six columns found only in the Lab and Eqp groups:
                // ProductivityFactor, RateTableId, CrewTotalPrice, CrewBasePrice, ManHours and
                // Count. All are required doubles except RateTableId, which is a nullable int.
                this.columnLabProductivityFactor = new global::System.Data.DataColumn("LabProductivityFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabProductivityFactor);
                this.columnLabRateTableId = new global::System.Data.DataColumn("LabRateTableId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabRateTableId);
                this.columnLabCrewTotalPrice = new global::System.Data.DataColumn("LabCrewTotalPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabCrewTotalPrice);
                this.columnLabCrewBasePrice = new global::System.Data.DataColumn("LabCrewBasePrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabCrewBasePrice);
                // LabManHours and LabCount are doubles, so fractional values are stored as given.
                this.columnLabManHours = new global::System.Data.DataColumn("LabManHours", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabManHours);
                this.columnLabCount = new global::System.Data.DataColumn("LabCount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabCount);
                // The Mat group repeats the fourteen shared columns with identical types. It then
                // adds MatPriceLink, but none of the Lab-only crew and productivity columns.
                this.columnMatUseWaste = new global::System.Data.DataColumn("MatUseWaste", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatUseWaste);
                // MatOrderUnitName follows the same pattern as Lab: nullable, but limited to 8
                // characters when set.
                this.columnMatOrderUnitName = new global::System.Data.DataColumn("MatOrderUnitName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatOrderUnitName);
                this.columnMatConversionFactor = new global::System.Data.DataColumn("MatConversionFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatConversionFactor);
                this.columnMatMultDiv = new global::System.Data.DataColumn("MatMultDiv", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatMultDiv);
                this.columnMatRoundDirection = new global::System.Data.DataColumn("MatRoundDirection", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatRoundDirection);
                this.columnMatRoundUnit = new global::System.Data.DataColumn("MatRoundUnit", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatRoundUnit);
                this.columnMatPrice = new global::System.Data.DataColumn("MatPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatPrice);
                this.columnMatAmount = new global::System.Data.DataColumn("MatAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatAmount);
                // MatSubcategoryId is nullable like the other SubcategoryId columns.
                this.columnMatSubcategoryId = new global::System.Data.DataColumn("MatSubcategoryId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatSubcategoryId);
                this.columnMatIsTaxable = new global::System.Data.DataColumn("MatIsTaxable", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatIsTaxable);
                this.columnMatJcCostCode = new global::System.Data.DataColumn("MatJcCostCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatJcCostCode);
                this.columnMatJcCategory = new global::System.Data.DataColumn("MatJcCategory", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatJcCategory);
                this.columnMatUnitsToJc = new global::System.Data.DataColumn("MatUnitsToJc", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatUnitsToJc);
                this.columnMatFactor = new global::System.Data.DataColumn("MatFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatFactor);
                // MatPriceLink is a required int and ends the Mat group. The Bom columns come
                // next: BomClass is nullable with a 50-character cap, BomPosition is a required
                // int, and BomDescription is required with a 260-character cap.
                this.columnMatPriceLink = new global::System.Data.DataColumn("MatPriceLink", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatPriceLink);
                this.columnBomClass = new global::System.Data.DataColumn("BomClass", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBomClass);
                this.columnBomPosition = new global::System.Data.DataColumn("BomPosition", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBomPosition);
                this.columnBomDescription = new global::System.Data.DataColumn("BomDescription", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBomDescription);
                // VendorCompanyId is typed Guid and never made non-null, so a row may leave it as
                // DBNull. Any value assigned must convert to a Guid.
                this.columnVendorCompanyId = new global::System.Data.DataColumn("VendorCompanyId", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVendorCompanyId);
                // The Sub group has only the fourteen shared columns, with no PriceLink and no
                // crew or productivity columns.
                this.columnSubUseWaste = new global::System.Data.DataColumn("SubUseWaste", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubUseWaste);
                // SubOrderUnitName is nullable with an 8-character cap, like the matching columns
                // in the other groups.
                this.columnSubOrderUnitName = new global::System.Data.DataColumn("SubOrderUnitName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubOrderUnitName);
                this.columnSubConversionFactor = new global::System.Data.DataColumn("SubConversionFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubConversionFactor);
                this.columnSubMultDiv = new global::System.Data.DataColumn("SubMultDiv", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubMultDiv);
                this.columnSubRoundDirection = new global::System.Data.DataColumn("SubRoundDirection", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubRoundDirection);
                this.columnSubRoundUnit = new global::System.Data.DataColumn("SubRoundUnit", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubRoundUnit);
                this.columnSubPrice = new global::System.Data.DataColumn("SubPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubPrice);
                this.columnSubAmount = new global::System.Data.DataColumn("SubAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubAmount);
                // SubSubcategoryId keeps the group prefix in front of the shared SubcategoryId
                // name, so the column name starts with Sub twice.
                this.columnSubSubcategoryId = new global::System.Data.DataColumn("SubSubcategoryId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubSubcategoryId);
                this.columnSubIsTaxable = new global::System.Data.DataColumn("SubIsTaxable", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubIsTaxable);
                this.columnSubJcCostCode = new global::System.Data.DataColumn("SubJcCostCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubJcCostCode);
                this.columnSubJcCategory = new global::System.Data.DataColumn("SubJcCategory", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubJcCategory);
                this.columnSubUnitsToJc = new global::System.Data.DataColumn("SubUnitsToJc", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubUnitsToJc);
                // SubFactor ends the Sub group's shared columns.
                this.columnSubFactor = new global::System.Data.DataColumn("SubFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubFactor);
                // SubcontractorCompanyId is a nullable Guid. BidGroupId, which follows, is a
                // nullable int.
                this.columnSubcontractorCompanyId = new global::System.Data.DataColumn("SubcontractorCompanyId", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubcontractorCompanyId);
                this.columnBidGroupId = new global::System.Data.DataColumn("BidGroupId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBidGroupId);
                // The Eqp group has the same twenty-one columns as the Lab group, in the same
                // order and with the same types. That includes PriceLink, ProductivityFactor, a
                // nullable RateTableId, both crew prices, ManHours and Count.
                this.columnEqpUseWaste = new global::System.Data.DataColumn("EqpUseWaste", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpUseWaste);
                // EqpOrderUnitName is nullable with an 8-character cap.
                this.columnEqpOrderUnitName = new global::System.Data.DataColumn("EqpOrderUnitName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpOrderUnitName);
                this.columnEqpConversionFactor = new global::System.Data.DataColumn("EqpConversionFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpConversionFactor);
                this.columnEqpMultDiv = new global::System.Data.DataColumn("EqpMultDiv", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpMultDiv);
                this.columnEqpRoundDirection = new global::System.Data.DataColumn("EqpRoundDirection", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpRoundDirection);
                this.columnEqpRoundUnit = new global::System.Data.DataColumn("EqpRoundUnit", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpRoundUnit);
                this.columnEqpPrice = new global::System.Data.DataColumn("EqpPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpPrice);
                this.columnEqpAmount = new global::System.Data.DataColumn("EqpAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpAmount);
                this.columnEqpSubcategoryId = new global::System.Data.DataColumn("EqpSubcategoryId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpSubcategoryId);
                this.columnEqpIsTaxable = new global::System.Data.DataColumn("EqpIsTaxable", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpIsTaxable);
                this.columnEqpJcCostCode = new global::System.Data.DataColumn("EqpJcCostCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpJcCostCode);
                this.columnEqpJcCategory = new global::System.Data.DataColumn("EqpJcCategory", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpJcCategory);
                this.columnEqpUnitsToJc = new global::System.Data.DataColumn("EqpUnitsToJc", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpUnitsToJc);
                this.columnEqpFactor = new global::System.Data.DataColumn("EqpFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpFactor);
                // EqpPriceLink and the Eqp crew and productivity columns after it mirror the Lab
                // columns of the same names. Each is required except EqpRateTableId.
                this.columnEqpPriceLink = new global::System.Data.DataColumn("EqpPriceLink", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpPriceLink);
                this.columnEqpProductivityFactor = new global::System.Data.DataColumn("EqpProductivityFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpProductivityFactor);
                this.columnEqpRateTableId = new global::System.Data.DataColumn("EqpRateTableId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpRateTableId);
                this.columnEqpCrewTotalPrice = new global::System.Data.DataColumn("EqpCrewTotalPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpCrewTotalPrice);
                this.columnEqpCrewBasePrice = new global::System.Data.DataColumn("EqpCrewBasePrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpCrewBasePrice);
                this.columnEqpManHours = new global::System.Data.DataColumn("EqpManHours", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpManHours);
                this.columnEqpCount = new global::System.Data.DataColumn("EqpCount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpCount);
                // The Oth group has only the fourteen shared columns, the same set as Sub.
                this.columnOthUseWaste = new global::System.Data.DataColumn("OthUseWaste", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthUseWaste);
                // OthOrderUnitName is nullable with an 8-character cap, like the other
                // OrderUnitName columns.
                this.columnOthOrderUnitName = new global::System.Data.DataColumn("OthOrderUnitName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthOrderUnitName);
                this.columnOthConversionFactor = new global::System.Data.DataColumn("OthConversionFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthConversionFactor);
                this.columnOthMultDiv = new global::System.Data.DataColumn("OthMultDiv", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthMultDiv);
                this.columnOthRoundDirection = new global::System.Data.DataColumn("OthRoundDirection", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthRoundDirection);
                this.columnOthRoundUnit = new global::System.Data.DataColumn("OthRoundUnit", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthRoundUnit);
                this.columnOthPrice = new global::System.Data.DataColumn("OthPrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthPrice);
                this.columnOthAmount = new global::System.Data.DataColumn("OthAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthAmount);
                this.columnOthSubcategoryId = new global::System.Data.DataColumn("OthSubcategoryId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthSubcategoryId);
                this.columnOthIsTaxable = new global::System.Data.DataColumn("OthIsTaxable", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthIsTaxable);
                this.columnOthJcCostCode = new global::System.Data.DataColumn("OthJcCostCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthJcCostCode);
                this.columnOthJcCategory = new global::System.Data.DataColumn("OthJcCategory", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthJcCategory);
                this.columnOthUnitsToJc = new global::System.Data.DataColumn("OthUnitsToJc", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthUnitsToJc);
                // OthFactor is the last cost-group column before the single-instance columns that
                // follow.
                this.columnOthFactor = new global::System.Data.DataColumn("OthFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthFactor);
                // AuditDate is a required DateTime with no default. DateTimeMode is not set here,
                // so the column keeps the DataColumn default for how values are serialized.
                this.columnAuditDate = new global::System.Data.DataColumn("AuditDate", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAuditDate);
                // Location is nullable but limited to 50 characters. PriceUpdateCode, which
                // follows, is required and limited to 20.
                this.columnLocation = new global::System.Data.DataColumn("Location", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocation);
                this.columnPriceUpdateCode = new global::System.Data.DataColumn("PriceUpdateCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPriceUpdateCode);
                // Wbs01 through Wbs40 are forty string columns whose names use two-digit numbers.
                // All of them are later made required with a 50-character cap.
                this.columnWbs01 = new global::System.Data.DataColumn("Wbs01", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs01);
                this.columnWbs02 = new global::System.Data.DataColumn("Wbs02", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs02);
                this.columnWbs03 = new global::System.Data.DataColumn("Wbs03", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs03);
                this.columnWbs04 = new global::System.Data.DataColumn("Wbs04", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs04);
                this.columnWbs05 = new global::System.Data.DataColumn("Wbs05", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs05);
                this.columnWbs06 = new global::System.Data.DataColumn("Wbs06", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs06);
                this.columnWbs07 = new global::System.Data.DataColumn("Wbs07", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs07);
                this.columnWbs08 = new global::System.Data.DataColumn("Wbs08", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs08);
                this.columnWbs09 = new global::System.Data.DataColumn("Wbs09", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs09);
                this.columnWbs10 = new global::System.Data.DataColumn("Wbs10", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs10);
                this.columnWbs11 = new global::System.Data.DataColumn("Wbs11", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs11);
                this.columnWbs12 = new global::System.Data.DataColumn("Wbs12", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs12);
                this.columnWbs13 = new global::System.Data.DataColumn("Wbs13", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs13);
                this.columnWbs14 = new global::System.Data.DataColumn("Wbs14", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs14);
                this.columnWbs15 = new global::System.Data.DataColumn("Wbs15", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs15);
                this.columnWbs16 = new global::System.Data.DataColumn("Wbs16", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs16);
                this.columnWbs17 = new global::System.Data.DataColumn("Wbs17", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs17);
                this.columnWbs18 = new global::System.Data.DataColumn("Wbs18", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs18);
                this.columnWbs19 = new global::System.Data.DataColumn("Wbs19", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs19);
                this.columnWbs20 = new global::System.Data.DataColumn("Wbs20", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs20);
                // Wbs21 onward continues the same pattern; every Wbs column has identical type and
                // rules.
                this.columnWbs21 = new global::System.Data.DataColumn("Wbs21", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs21);
                this.columnWbs22 = new global::System.Data.DataColumn("Wbs22", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs22);
                this.columnWbs23 = new global::System.Data.DataColumn("Wbs23", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs23);
                this.columnWbs24 = new global::System.Data.DataColumn("Wbs24", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs24);
                this.columnWbs25 = new global::System.Data.DataColumn("Wbs25", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs25);
                this.columnWbs26 = new global::System.Data.DataColumn("Wbs26", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs26);
                this.columnWbs27 = new global::System.Data.DataColumn("Wbs27", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs27);
                this.columnWbs28 = new global::System.Data.DataColumn("Wbs28", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs28);
                this.columnWbs29 = new global::System.Data.DataColumn("Wbs29", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs29);
                this.columnWbs30 = new global::System.Data.DataColumn("Wbs30", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs30);
                this.columnWbs31 = new global::System.Data.DataColumn("Wbs31", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs31);
                this.columnWbs32 = new global::System.Data.DataColumn("Wbs32", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs32);
                this.columnWbs33 = new global::System.Data.DataColumn("Wbs33", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs33);
                this.columnWbs34 = new global::System.Data.DataColumn("Wbs34", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs34);
                this.columnWbs35 = new global::System.Data.DataColumn("Wbs35", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs35);
                this.columnWbs36 = new global::System.Data.DataColumn("Wbs36", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs36);
                this.columnWbs37 = new global::System.Data.DataColumn("Wbs37", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs37);
                this.columnWbs38 = new global::System.Data.DataColumn("Wbs38", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs38);
                this.columnWbs39 = new global::System.Data.DataColumn("Wbs39", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs39);
                // Wbs40 is the last of the forty Wbs columns.
                this.columnWbs40 = new global::System.Data.DataColumn("Wbs40", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWbs40);
                // Note and LinkedUri are required strings whose MaxLength is set to
                // Int32.MaxValue. Formula is required and limited to 70 characters.
                this.columnNote = new global::System.Data.DataColumn("Note", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNote);
                this.columnFormula = new global::System.Data.DataColumn("Formula", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFormula);
                // AssemblyDetailId and ModelId are ints with no rules set, so both may be DBNull.
                this.columnAssemblyDetailId = new global::System.Data.DataColumn("AssemblyDetailId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAssemblyDetailId);
                this.columnLinkedUri = new global::System.Data.DataColumn("LinkedUri", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLinkedUri);
                this.columnModelId = new global::System.Data.DataColumn("ModelId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnModelId);
                // CombinedJcCostCode is required and limited to 20 characters, matching each
                // group's JcCostCode. CombinedAssemblyId is a required int, while the AssemblyId
                // column that follows it is nullable.
                this.columnCombinedJcCostCode = new global::System.Data.DataColumn("CombinedJcCostCode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCombinedJcCostCode);
                this.columnCombinedAssemblyId = new global::System.Data.DataColumn("CombinedAssemblyId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCombinedAssemblyId);
                this.columnAssemblyId = new global::System.Data.DataColumn("AssemblyId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAssemblyId);
                // In the Alternate columns, AlternateId and AlternateStatusId are nullable ints.
                // AlternateName, AlternateStatusName and AlternateStatusIncluded are all required,
                // but only AlternateName gets a default value.
                this.columnAlternateId = new global::System.Data.DataColumn("AlternateId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlternateId);
                this.columnAlternateName = new global::System.Data.DataColumn("AlternateName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlternateName);
                this.columnAlternateStatusId = new global::System.Data.DataColumn("AlternateStatusId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlternateStatusId);
                this.columnAlternateStatusName = new global::System.Data.DataColumn("AlternateStatusName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlternateStatusName);
                this.columnAlternateStatusIncluded = new global::System.Data.DataColumn("AlternateStatusIncluded", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlternateStatusIncluded);
                // The five AllocatedAmount doubles, one per cost group, are the first of the
                // columns that get a default of zero.
                this.columnLabAllocatedAmount = new global::System.Data.DataColumn("LabAllocatedAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabAllocatedAmount);
                this.columnMatAllocatedAmount = new global::System.Data.DataColumn("MatAllocatedAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatAllocatedAmount);
                this.columnSubAllocatedAmount = new global::System.Data.DataColumn("SubAllocatedAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubAllocatedAmount);
                this.columnEqpAllocatedAmount = new global::System.Data.DataColumn("EqpAllocatedAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpAllocatedAmount);
                this.columnOthAllocatedAmount = new global::System.Data.DataColumn("OthAllocatedAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthAllocatedAmount);
                // BaseProductivity and BaseOrderQuantity exist only for Lab and Eqp, the two
                // groups that also have crew and productivity columns.
                this.columnLabBaseProductivity = new global::System.Data.DataColumn("LabBaseProductivity", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabBaseProductivity);
                this.columnEqpBaseProductivity = new global::System.Data.DataColumn("EqpBaseProductivity", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpBaseProductivity);
                this.columnLabBaseOrderQuantity = new global::System.Data.DataColumn("LabBaseOrderQuantity", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabBaseOrderQuantity);
                this.columnEqpBaseOrderQuantity = new global::System.Data.DataColumn("EqpBaseOrderQuantity", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpBaseOrderQuantity);
                // OrderQuantity, BasePrice and BaseAmount each appear once per cost group, always
                // in the order Lab, Mat, Sub, Eqp, Oth.
                this.columnLabOrderQuantity = new global::System.Data.DataColumn("LabOrderQuantity", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabOrderQuantity);
                this.columnMatOrderQuantity = new global::System.Data.DataColumn("MatOrderQuantity", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatOrderQuantity);
                this.columnSubOrderQuantity = new global::System.Data.DataColumn("SubOrderQuantity", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubOrderQuantity);
                this.columnEqpOrderQuantity = new global::System.Data.DataColumn("EqpOrderQuantity", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpOrderQuantity);
                this.columnOthOrderQuantity = new global::System.Data.DataColumn("OthOrderQuantity", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthOrderQuantity);
                this.columnLabBasePrice = new global::System.Data.DataColumn("LabBasePrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabBasePrice);
                this.columnMatBasePrice = new global::System.Data.DataColumn("MatBasePrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatBasePrice);
                this.columnSubBasePrice = new global::System.Data.DataColumn("SubBasePrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubBasePrice);
                this.columnEqpBasePrice = new global::System.Data.DataColumn("EqpBasePrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpBasePrice);
                this.columnOthBasePrice = new global::System.Data.DataColumn("OthBasePrice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthBasePrice);
                // The BaseAmount columns are the last columns added. OthBaseAmount therefore takes
                // the highest ordinal in the table.
                this.columnLabBaseAmount = new global::System.Data.DataColumn("LabBaseAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLabBaseAmount);
                this.columnMatBaseAmount = new global::System.Data.DataColumn("MatBaseAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMatBaseAmount);
                this.columnSubBaseAmount = new global::System.Data.DataColumn("SubBaseAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSubBaseAmount);
                this.columnEqpBaseAmount = new global::System.Data.DataColumn("EqpBaseAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEqpBaseAmount);
                this.columnOthBaseAmount = new global::System.Data.DataColumn("OthBaseAmount", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOthBaseAmount);
                // This is added only after every column exists, because a constraint may only use
                // columns that belong to this table. The true argument makes the EstimateId and
                // ItemId pair the table's primary key. Adding a second row with the same pair, for
                // example estimate 7 and item 12 twice, throws a ConstraintException, although the
                // same ItemId under another EstimateId is allowed. While the owning DataSet has
                // EnforceConstraints set to false, the check is deferred until it is turned back
                // on.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                                this.columnEstimateId,
                                                this.columnItemId}, true));
                // The rule pass starts here. A column with AllowDBNull false rejects a row that
                // still holds DBNull in it when the row is added or an edit ends. NewRow fills
                // each column with its DefaultValue, which is DBNull unless one is set, so each
                // required column below without a default must be assigned before Rows.Add.
                this.columnEstimateId.AllowDBNull = false;
                this.columnItemId.AllowDBNull = false;
                // SequenceNumber, SpreadsheetOrdinality and UpdateDatabase become required here.
                // None of them gets a default anywhere in the method.
                this.columnSequenceNumber.AllowDBNull = false;
                this.columnSpreadsheetOrdinality.AllowDBNull = false;
                this.columnUpdateDatabase.AllowDBNull = false;
                this.columnPhaseCode.AllowDBNull = false;
                // MaxLength applies only to string columns. Assigning a longer string raises an
                // ArgumentException; for example, a 21-character PhaseCode is refused while 20
                // characters is accepted.
                this.columnPhaseCode.MaxLength = 20;
                this.columnItemCode.AllowDBNull = false;
                this.columnItemCode.MaxLength = 15;
                this.columnDescription.AllowDBNull = false;
                // Description allows 260 characters, the same limit given to BomDescription below.
                this.columnDescription.MaxLength = 260;
                this.columnTakeoffQuantity.AllowDBNull = false;
                this.columnTakeoffUnitName.AllowDBNull = false;
                // TakeoffUnitName is required, unlike the OrderUnitName columns that share its
                // 8-character cap.
                this.columnTakeoffUnitName.MaxLength = 8;
                this.columnWastePercent.AllowDBNull = false;
                // CrewId has no line between WastePercent and IsOneTimeCrew, which is why it stays
                // nullable.
                this.columnIsOneTimeCrew.AllowDBNull = false;
                this.columnCategoryCodes.AllowDBNull = false;
                this.columnCategoryCodes.MaxLength = 5;
                this.columnLabUseWaste.AllowDBNull = false;
                // This line sets only a length cap, so LabOrderUnitName accepts DBNull but refuses
                // any string longer than 8 characters. The same two-sided rule is used for every
                // OrderUnitName column.
                this.columnLabOrderUnitName.MaxLength = 8;
                this.columnLabConversionFactor.AllowDBNull = false;
                this.columnLabMultDiv.AllowDBNull = false;
                // MaxLength 1 limits LabMultDiv to a single character. LabRoundDirection and
                // LabUnitsToJc get the same limit, as do the matching columns in each other group.
                this.columnLabMultDiv.MaxLength = 1;
                this.columnLabRoundDirection.AllowDBNull = false;
                this.columnLabRoundDirection.MaxLength = 1;
                this.columnLabRoundUnit.AllowDBNull = false;
                this.columnLabPrice.AllowDBNull = false;
                this.columnLabAmount.AllowDBNull = false;
                this.columnLabIsTaxable.AllowDBNull = false;
                this.columnLabJcCostCode.AllowDBNull = false;
                this.columnLabJcCostCode.MaxLength = 20;
                this.columnLabJcCategory.AllowDBNull = false;
                // JcCategory columns allow 3 characters in every group, and JcCostCode columns
                // allow 20.
                this.columnLabJcCategory.MaxLength = 3;
                this.columnLabUnitsToJc.AllowDBNull = false;
                this.columnLabUnitsToJc.MaxLength = 1;
                this.columnLabFactor.AllowDBNull = false;
                // LabPriceLink becomes required here. LabRateTableId is skipped between
                // LabProductivityFactor and LabCrewTotalPrice, which leaves it nullable.
                this.columnLabPriceLink.AllowDBNull = false;
                this.columnLabProductivityFactor.AllowDBNull = false;
                this.columnLabCrewTotalPrice.AllowDBNull = false;
                this.columnLabCrewBasePrice.AllowDBNull = false;
                this.columnLabManHours.AllowDBNull = false;
                // LabCount, like the other Lab doubles in this block, gets no default. An omitted
                // value therefore causes a failure on add rather than a silent zero.
                this.columnLabCount.AllowDBNull = false;
                // The Mat rules repeat the Lab pattern. MatSubcategoryId is skipped between
                // MatAmount and MatIsTaxable, so it stays nullable.
                this.columnMatUseWaste.AllowDBNull = false;
                this.columnMatOrderUnitName.MaxLength = 8;
                this.columnMatConversionFactor.AllowDBNull = false;
                this.columnMatMultDiv.AllowDBNull = false;
                this.columnMatMultDiv.MaxLength = 1;
                this.columnMatRoundDirection.AllowDBNull = false;
                this.columnMatRoundDirection.MaxLength = 1;
                this.columnMatRoundUnit.AllowDBNull = false;
                this.columnMatPrice.AllowDBNull = false;
                this.columnMatAmount.AllowDBNull = false;
                this.columnMatIsTaxable.AllowDBNull = false;
                this.columnMatJcCostCode.AllowDBNull = false;
                this.columnMatJcCostCode.MaxLength = 20;
                this.columnMatJcCategory.AllowDBNull = false;
                this.columnMatJcCategory.MaxLength = 3;
                this.columnMatUnitsToJc.AllowDBNull = false;
                this.columnMatUnitsToJc.MaxLength = 1;
                this.columnMatFactor.AllowDBNull = false;
                // MatPriceLink is required. The Sub and Oth blocks below have no PriceLink line
                // because those groups have no such column.
                this.columnMatPriceLink.AllowDBNull = false;
                // BomClass gets only a length cap and stays nullable. BomPosition and
                // BomDescription are required.
                this.columnBomClass.MaxLength = 50;
                this.columnBomPosition.AllowDBNull = false;
                this.columnBomDescription.AllowDBNull = false;
                this.columnBomDescription.MaxLength = 260;
                // The Sub rules are the fourteen-column pattern with no extra lines.
                // VendorCompanyId, SubcontractorCompanyId and BidGroupId get no lines at all and
                // remain nullable.
                this.columnSubUseWaste.AllowDBNull = false;
                this.columnSubOrderUnitName.MaxLength = 8;
                this.columnSubConversionFactor.AllowDBNull = false;
                this.columnSubMultDiv.AllowDBNull = false;
                this.columnSubMultDiv.MaxLength = 1;
                this.columnSubRoundDirection.AllowDBNull = false;
                this.columnSubRoundDirection.MaxLength = 1;
                this.columnSubRoundUnit.AllowDBNull = false;
                this.columnSubPrice.AllowDBNull = false;
                this.columnSubAmount.AllowDBNull = false;
                this.columnSubIsTaxable.AllowDBNull = false;
                this.columnSubJcCostCode.AllowDBNull = false;
                this.columnSubJcCostCode.MaxLength = 20;
                this.columnSubJcCategory.AllowDBNull = false;
                this.columnSubJcCategory.MaxLength = 3;
                this.columnSubUnitsToJc.AllowDBNull = false;
                this.columnSubUnitsToJc.MaxLength = 1;
                this.columnSubFactor.AllowDBNull = false;
                // The Eqp rules repeat the Lab block line for line, including leaving
                // EqpRateTableId and EqpSubcategoryId nullable.
                this.columnEqpUseWaste.AllowDBNull = false;
                this.columnEqpOrderUnitName.MaxLength = 8;
                this.columnEqpConversionFactor.AllowDBNull = false;
                this.columnEqpMultDiv.AllowDBNull = false;
                this.columnEqpMultDiv.MaxLength = 1;
                this.columnEqpRoundDirection.AllowDBNull = false;
                this.columnEqpRoundDirection.MaxLength = 1;
                this.columnEqpRoundUnit.AllowDBNull = false;
                this.columnEqpPrice.AllowDBNull = false;
                this.columnEqpAmount.AllowDBNull = false;
                this.columnEqpIsTaxable.AllowDBNull = false;
                this.columnEqpJcCostCode.AllowDBNull = false;
                this.columnEqpJcCostCode.MaxLength = 20;
                this.columnEqpJcCategory.AllowDBNull = false;
                this.columnEqpJcCategory.MaxLength = 3;
                this.columnEqpUnitsToJc.AllowDBNull = false;
                this.columnEqpUnitsToJc.MaxLength = 1;
                this.columnEqpFactor.AllowDBNull = false;
                // EqpPriceLink and the Eqp crew columns become required here, matching the Lab
                // block.
                this.columnEqpPriceLink.AllowDBNull = false;
                this.columnEqpProductivityFactor.AllowDBNull = false;
                this.columnEqpCrewTotalPrice.AllowDBNull = false;
                this.columnEqpCrewBasePrice.AllowDBNull = false;
                this.columnEqpManHours.AllowDBNull = false;
                this.columnEqpCount.AllowDBNull = false;
                // The Oth rules match the Sub block exactly.
                this.columnOthUseWaste.AllowDBNull = false;
                this.columnOthOrderUnitName.MaxLength = 8;
                this.columnOthConversionFactor.AllowDBNull = false;
                this.columnOthMultDiv.AllowDBNull = false;
                this.columnOthMultDiv.MaxLength = 1;
                this.columnOthRoundDirection.AllowDBNull = false;
                this.columnOthRoundDirection.MaxLength = 1;
                this.columnOthRoundUnit.AllowDBNull = false;
                this.columnOthPrice.AllowDBNull = false;
                this.columnOthAmount.AllowDBNull = false;
                this.columnOthIsTaxable.AllowDBNull = false;
                this.columnOthJcCostCode.AllowDBNull = false;
                this.columnOthJcCostCode.MaxLength = 20;
                this.columnOthJcCategory.AllowDBNull = false;
                this.columnOthJcCategory.MaxLength = 3;
                this.columnOthUnitsToJc.AllowDBNull = false;
                this.columnOthUnitsToJc.MaxLength = 1;
                this.columnOthFactor.AllowDBNull = false;
                // AuditDate is required, so every row needs a timestamp before it is added.
                this.columnAuditDate.AllowDBNull = false;
                // Location is capped at 50 characters but may be DBNull. PriceUpdateCode, next, is
                // both required and capped at 20.
                this.columnLocation.MaxLength = 50;
                this.columnPriceUpdateCode.AllowDBNull = false;
                this.columnPriceUpdateCode.MaxLength = 20;
                // Every Wbs column gets the same pair of rules: required, and at most 50
                // characters. A row therefore needs all forty Wbs values set before it can be
                // added.
                this.columnWbs01.AllowDBNull = false;
                this.columnWbs01.MaxLength = 50;
                this.columnWbs02.AllowDBNull = false;
                this.columnWbs02.MaxLength = 50;
                this.columnWbs03.AllowDBNull = false;
                this.columnWbs03.MaxLength = 50;
                this.columnWbs04.AllowDBNull = false;
                this.columnWbs04.MaxLength = 50;
                this.columnWbs05.AllowDBNull = false;
                this.columnWbs05.MaxLength = 50;
                this.columnWbs06.AllowDBNull = false;
                this.columnWbs06.MaxLength = 50;
                this.columnWbs07.AllowDBNull = false;
                this.columnWbs07.MaxLength = 50;
                this.columnWbs08.AllowDBNull = false;
                this.columnWbs08.MaxLength = 50;
                this.columnWbs09.AllowDBNull = false;
                this.columnWbs09.MaxLength = 50;
                this.columnWbs10.AllowDBNull = false;
                this.columnWbs10.MaxLength = 50;
                this.columnWbs11.AllowDBNull = false;
                this.columnWbs11.MaxLength = 50;
                this.columnWbs12.AllowDBNull = false;
                this.columnWbs12.MaxLength = 50;
                this.columnWbs13.AllowDBNull = false;
                this.columnWbs13.MaxLength = 50;
                this.columnWbs14.AllowDBNull = false;
                this.columnWbs14.MaxLength = 50;
                this.columnWbs15.AllowDBNull = false;
                this.columnWbs15.MaxLength = 50;
                this.columnWbs16.AllowDBNull = false;
                this.columnWbs16.MaxLength = 50;
                this.columnWbs17.AllowDBNull = false;
                this.columnWbs17.MaxLength = 50;
                this.columnWbs18.AllowDBNull = false;
                this.columnWbs18.MaxLength = 50;
                this.columnWbs19.AllowDBNull = false;
                this.columnWbs19.MaxLength = 50;
                this.columnWbs20.AllowDBNull = false;
                this.columnWbs20.MaxLength = 50;
                // Wbs21 through Wbs40 continue the identical rules.
                this.columnWbs21.AllowDBNull = false;
                this.columnWbs21.MaxLength = 50;
                this.columnWbs22.AllowDBNull = false;
                this.columnWbs22.MaxLength = 50;
                this.columnWbs23.AllowDBNull = false;
                this.columnWbs23.MaxLength = 50;
                this.columnWbs24.AllowDBNull = false;
                this.columnWbs24.MaxLength = 50;
                this.columnWbs25.AllowDBNull = false;
                this.columnWbs25.MaxLength = 50;
                this.columnWbs26.AllowDBNull = false;
                this.columnWbs26.MaxLength = 50;
                this.columnWbs27.AllowDBNull = false;
                this.columnWbs27.MaxLength = 50;
                this.columnWbs28.AllowDBNull = false;
                this.columnWbs28.MaxLength = 50;
                this.columnWbs29.AllowDBNull = false;
                this.columnWbs29.MaxLength = 50;
                this.columnWbs30.AllowDBNull = false;
                this.columnWbs30.MaxLength = 50;
                this.columnWbs31.AllowDBNull = false;
                this.columnWbs31.MaxLength = 50;
                this.columnWbs32.AllowDBNull = false;
                this.columnWbs32.MaxLength = 50;
                this.columnWbs33.AllowDBNull = false;
                this.columnWbs33.MaxLength = 50;
                this.columnWbs34.AllowDBNull = false;
                this.columnWbs34.MaxLength = 50;
                this.columnWbs35.AllowDBNull = false;
                this.columnWbs35.MaxLength = 50;
                this.columnWbs36.AllowDBNull = false;
                this.columnWbs36.MaxLength = 50;
                this.columnWbs37.AllowDBNull = false;
                this.columnWbs37.MaxLength = 50;
                this.columnWbs38.AllowDBNull = false;
                this.columnWbs38.MaxLength = 50;
                this.columnWbs39.AllowDBNull = false;
                this.columnWbs39.MaxLength = 50;
                this.columnWbs40.AllowDBNull = false;
                this.columnWbs40.MaxLength = 50;
                this.columnNote.AllowDBNull = false;
                // 2147483647 is Int32.MaxValue, the largest value MaxLength can take. Note is
                // therefore required but has no effective length cap, and LinkedUri gets the same
                // treatment.
                this.columnNote.MaxLength = 2147483647;
                this.columnFormula.AllowDBNull = false;
                // Formula is required and limited to 70 characters.
                this.columnFormula.MaxLength = 70;
                this.columnLinkedUri.AllowDBNull = false;
                this.columnLinkedUri.MaxLength = 2147483647;
                // CombinedJcCostCode uses the same 20-character cap as the per-group JcCostCode
                // columns.
                this.columnCombinedJcCostCode.AllowDBNull = false;
                this.columnCombinedJcCostCode.MaxLength = 20;
                // CombinedAssemblyId is required with no default. AssemblyDetailId, ModelId,
                // AssemblyId, AlternateId and AlternateStatusId get no lines and stay nullable.
                this.columnCombinedAssemblyId.AllowDBNull = false;
                this.columnAlternateName.AllowDBNull = false;
                // This is the only string column with a DefaultValue. A new row starts with the
                // default value set here rather than DBNull, so it satisfies the required rule
                // even if the caller never assigns AlternateName.
                this.columnAlternateName.DefaultValue = ((object)(""));
                this.columnAlternateName.MaxLength = 50;
                // AlternateStatusName is required but has no default, so unlike AlternateName it
                // must be set on every new row.
                this.columnAlternateStatusName.AllowDBNull = false;
                this.columnAlternateStatusName.MaxLength = 50;
                // AlternateStatusIncluded is a required bool with no default.
                this.columnAlternateStatusIncluded.AllowDBNull = false;
                this.columnLabAllocatedAmount.AllowDBNull = false;
                // 0D is a double literal, matching the column's DataType, so the default needs no
                // conversion. From here to the end, each of these double columns is required but
                // starts at 0.0 on a new row. A row can be added without touching them, and
                // LabAllocatedAmount then reads back as 0.0.
                this.columnLabAllocatedAmount.DefaultValue = ((object)(0D));
                this.columnMatAllocatedAmount.AllowDBNull = false;
                this.columnMatAllocatedAmount.DefaultValue = ((object)(0D));
                this.columnSubAllocatedAmount.AllowDBNull = false;
                this.columnSubAllocatedAmount.DefaultValue = ((object)(0D));
                this.columnEqpAllocatedAmount.AllowDBNull = false;
                this.columnEqpAllocatedAmount.DefaultValue = ((object)(0D));
                this.columnOthAllocatedAmount.AllowDBNull = false;
                this.columnOthAllocatedAmount.DefaultValue = ((object)(0D));
                // The BaseProductivity defaults exist only for Lab and Eqp, because only those
                // groups have the column.
                this.columnLabBaseProductivity.AllowDBNull = false;
                this.columnLabBaseProductivity.DefaultValue = ((object)(0D));
                this.columnEqpBaseProductivity.AllowDBNull = false;
                this.columnEqpBaseProductivity.DefaultValue = ((object)(0D));
                // BaseOrderQuantity likewise exists only for Lab and Eqp and starts at zero.
                this.columnLabBaseOrderQuantity.AllowDBNull = false;
                this.columnLabBaseOrderQuantity.DefaultValue = ((object)(0D));
                this.columnEqpBaseOrderQuantity.AllowDBNull = false;
                this.columnEqpBaseOrderQuantity.DefaultValue = ((object)(0D));
                // The OrderQuantity columns for all five groups default to zero.
                this.columnLabOrderQuantity.AllowDBNull = false;
                this.columnLabOrderQuantity.DefaultValue = ((object)(0D));
                this.columnMatOrderQuantity.AllowDBNull = false;
                this.columnMatOrderQuantity.DefaultValue = ((object)(0D));
                this.columnSubOrderQuantity.AllowDBNull = false;
                this.columnSubOrderQuantity.DefaultValue = ((object)(0D));
                this.columnEqpOrderQuantity.AllowDBNull = false;
                this.columnEqpOrderQuantity.DefaultValue = ((object)(0D));
                this.columnOthOrderQuantity.AllowDBNull = false;
                this.columnOthOrderQuantity.DefaultValue = ((object)(0D));
                // The BasePrice columns for all five groups default to zero, unlike the per-group
                // Price columns, which have no default.
                this.columnLabBasePrice.AllowDBNull = false;
                this.columnLabBasePrice.DefaultValue = ((object)(0D));
                this.columnMatBasePrice.AllowDBNull = false;
                this.columnMatBasePrice.DefaultValue = ((object)(0D));
                this.columnSubBasePrice.AllowDBNull = false;
                this.columnSubBasePrice.DefaultValue = ((object)(0D));
                this.columnEqpBasePrice.AllowDBNull = false;
                this.columnEqpBasePrice.DefaultValue = ((object)(0D));
                this.columnOthBasePrice.AllowDBNull = false;
                this.columnOthBasePrice.DefaultValue = ((object)(0D));
                // The BaseAmount columns default to zero, while the per-group Amount columns
                // earlier in the method must be set explicitly.
                this.columnLabBaseAmount.AllowDBNull = false;
                this.columnLabBaseAmount.DefaultValue = ((object)(0D));
                this.columnMatBaseAmount.AllowDBNull = false;
                this.columnMatBaseAmount.DefaultValue = ((object)(0D));
                this.columnSubBaseAmount.AllowDBNull = false;
                this.columnSubBaseAmount.DefaultValue = ((object)(0D));
                this.columnEqpBaseAmount.AllowDBNull = false;
                this.columnEqpBaseAmount.DefaultValue = ((object)(0D));
                this.columnOthBaseAmount.AllowDBNull = false;
                // This is the last rule. Once it has run, the table has its full column list, its
                // composite key, and the nullability, length and default rules above.
                this.columnOthBaseAmount.DefaultValue = ((object)(0D));
            }
        }
    }
}
#pragma warning restore 1591
