/*
 * Maps one estimate addon row between the database and an in-memory values object, adding
 * estimate-specific columns to those declared in AddonValues. EstimateDBRead builds an instance
 * from a record by ordinal. EstimateDBCreateInsertUpdateParameters turns an instance into command
 * parameters for a single insert or update. For the bulk insert and update procedures named at the
 * top, a column schema plus one row per instance form the table they receive. ShallowCopy and
 * ValuesEqual let a caller keep a snapshot and later test whether any mapped field changed. The
 * reader ordinals, the table schema and the row array share one column order, so all three must
 * change together.
 */
namespace DorriVia.Data.EntityValues
{
    #region << Using >>

    #endregion << Using >>

    /// <remarks>
    /// Estimate Addon values
    /// </remarks>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class EstimateAddonValues : AddonValues
    {
        #region << Stored Procedures >>

        /// <summary>
        /// The bulk procedures take a whole table of addons in one call. That table is built from
        /// EstimateDBCreateTableValuedParameterColumns and filled with one
        /// EstimateDBAddTableValuedParameterRow call per instance.
        /// </summary>
        internal const string BulkUpdateStoredProcedureName = @"[dbo].[est_Addon_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = @"[dbo].[est_Addon_BulkInsert]";
        /// <summary>
        /// Both bulk procedures receive the table under this one name. The insert and update tables
        /// therefore have the same shape, and that shape includes the AddonId column even when
        /// inserting.
        /// </summary>
        internal const string BulkUpsertTableParameterName = "InputTable";

        #endregion

        #region << Members and Properties >>

        /// <remarks>
        /// BIT
        /// </remarks>
        internal bool IsRecalcNeeded; //IsRecalcNeeded
        /// <summary>
        /// Each field below is paired with a constant holding its column name. The parameter and
        /// table-column builders use the constants, so renaming a database column means changing
        /// the constant, not the field.
        /// </summary>
        internal const string IsRecalcNeededColumnName = @"IsRecalcNeeded";

        /// <remarks>
        /// FLOAT
        /// </remarks>
        internal double SpreadSheetBaseAmount; //SpreadSheetBaseAmount
        internal const string SpreadSheetBaseAmountColumnName = @"SpreadSheetBaseAmount";

        /// <remarks>
        /// FLOAT
        /// </remarks>
        internal double AddonAmount; //AddonAmount
        internal const string AddonAmountColumnName = @"AddonAmount";

        /// <remarks>
        /// INT
        /// </remarks>
        internal int AddonType; //AddonType
        internal const string AddonTypeColumnName = @"AddonType";

        /// <remarks>
        /// BIT
        /// </remarks>
        internal bool IsBasisOnly; //IsBasisOnly
        internal const string IsBasisOnlyColumnName = @"IsBasisOnly";

        /// <remarks>
        /// INT
        /// </remarks>
        internal int Ordinality; //Ordinality
        internal const string OrdinalityColumnName = @"Ordinality";

        /// <remarks>
        /// FLOAT
        /// </remarks>
        internal double RangeAmount; //RangeAmount
        internal const string RangeAmountColumnName = @"RangeAmount";
        /// <remarks>
        /// INT
        /// </remarks>
        internal const string EstimateIdColumnName = @"EstimateId";

        #endregion << Members and Properties >>

        #region << Private Constructors >>

        #endregion << Private Constructors >>

        #region << Estimate Database Methods >>

        /// <summary>
        /// Read the data from the data reader and insert it into the Values instance members
        /// </summary>
        /// <param name="reader">Data Reader to read</param>
        /// <returns>Valid EstimateAddonValues instance</returns>
        internal static EstimateAddonValues EstimateDBRead(System.Data.IDataRecord reader)
        {
            // Fields are read by position, not by name. The SELECT that feeds this reader must
            // return exactly these 26 columns in this order, from AddonId at 0 through
            // AllocateToCategories at 25.
            var values = new EstimateAddonValues();
            values.Id = reader.GetInt32(0);
            values.AddonNumber = reader.GetInt32(1);
            // TrimEnd drops trailing whitespace, so a stored "Freight   " comes back as "Freight".
            // The trimmed text is what ValuesEqual later compares.
            values.Description = reader.GetString(2).TrimEnd();
            values.Allocate = reader.GetBoolean(3);
            values.JcCostCode = reader.GetString(4).TrimEnd();
            values.JcCat = reader.GetString(5).TrimEnd();
            values.CriteriaBasis = reader.GetString(6).TrimEnd();
            values.CriteriaSelection = reader.GetString(7).TrimEnd();
            // SubcategoryId is the only column checked for DBNull. When it is NULL, the field
            // keeps the value a new instance starts with. Every other column is read directly and
            // must hold a value.
            if (!reader.IsDBNull(8))
            {
                values.SubcategoryId = reader.GetInt32(8);
            }
            values.IsTaxableOnly = reader.GetBoolean(9);
            values.Rate = reader.GetDouble(10);
            values.PercentOrDollar = reader.GetString(11).TrimEnd();
            values.BreakAmount = reader.GetDouble(12);
            values.RangeChoice = reader.GetString(13).TrimEnd();
            values.RangeWbsName = reader.GetString(14).TrimEnd();
            values.RangeMinValue = reader.GetString(15).TrimEnd();
            values.RangeMaxValue = reader.GetString(16).TrimEnd();
            values.IsBaseRateOnly = reader.GetBoolean(17);
            values.IsRecalcNeeded = reader.GetBoolean(18);
            values.SpreadSheetBaseAmount = reader.GetDouble(19);
            values.AddonAmount = reader.GetDouble(20);
            values.AddonType = reader.GetInt32(21);
            values.IsBasisOnly = reader.GetBoolean(22);
            values.Ordinality = reader.GetInt32(23);
            values.RangeAmount = reader.GetDouble(24);
            // Column 25 is the last one read, so the result set needs at least 26 columns.
            values.AllocateToCategories = reader.GetString(25).TrimEnd();
            return values;
        } //EstimateDBRead

        /// <summary>
        /// Create a list of parameter instances with values populated from the current class instance.
        /// </summary>
        /// <param name="isInsert">True if the parameters are for an Insert. False if they are for an Update.</param>
        /// <returns>A valid list of EntityParameter instances.</returns>
        internal System.Collections.Generic.List<System.Data.Common.DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            // The capacity of 28 only presizes the list. An insert yields 25 parameters and an
            // update yields 26.
            var parameters = new System.Collections.Generic.List<System.Data.Common.DbParameter>(28);
            if (!isInsert)
            {
                // Only an update sends the key, and it goes first. An insert leaves it out, so the
                // id is not taken from this instance.
                parameters.Add(ParameterHelper.CreateParameter(AddonIdColumnName, this.Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(AddonNumberColumnName, this.AddonNumber));
            // The length argument sizes string parameters. Description uses -1 for unbounded; the
            // others use 20, 12, 1, 5 and 50. Each matches the MaxLength of the same column in the
            // table-valued schema below.
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, this.Description, -1));
            parameters.Add(ParameterHelper.CreateParameter(AllocateColumnName, this.Allocate));
            parameters.Add(ParameterHelper.CreateParameter(JcCostCodeColumnName, this.JcCostCode, 20));
            parameters.Add(ParameterHelper.CreateParameter(JcCatColumnName, this.JcCat, 12));
            parameters.Add(ParameterHelper.CreateParameter(CriteriaBasisColumnName, this.CriteriaBasis, 1));
            parameters.Add(ParameterHelper.CreateParameter(CriteriaSelectionColumnName, this.CriteriaSelection, 5));
            // SubcategoryId goes through CreateNullableParameter. It is the same field
            // EstimateDBRead guards with IsDBNull and the table row passes through
            // GetNullableRowParameter.
            parameters.Add(ParameterHelper.CreateNullableParameter(SubcategoryIdColumnName, this.SubcategoryId));
            parameters.Add(ParameterHelper.CreateParameter(IsTaxableOnlyColumnName, this.IsTaxableOnly));
            parameters.Add(ParameterHelper.CreateParameter(RateColumnName, this.Rate));
            parameters.Add(ParameterHelper.CreateParameter(PercentOrDollarColumnName, this.PercentOrDollar, 1));
            parameters.Add(ParameterHelper.CreateParameter(BreakAmountColumnName, this.BreakAmount));
            parameters.Add(ParameterHelper.CreateParameter(RangeChoiceColumnName, this.RangeChoice, 1));
            parameters.Add(ParameterHelper.CreateParameter(RangeWbsNameColumnName, this.RangeWbsName, 20));
            parameters.Add(ParameterHelper.CreateParameter(RangeMinValueColumnName, this.RangeMinValue, 50));
            parameters.Add(ParameterHelper.CreateParameter(RangeMaxValueColumnName, this.RangeMaxValue, 50));
            parameters.Add(ParameterHelper.CreateParameter(IsBaseRateOnlyColumnName, this.IsBaseRateOnly));
            parameters.Add(ParameterHelper.CreateParameter(IsRecalcNeededColumnName, this.IsRecalcNeeded));
            parameters.Add(ParameterHelper.CreateParameter(SpreadSheetBaseAmountColumnName, this.SpreadSheetBaseAmount));
            parameters.Add(ParameterHelper.CreateParameter(AddonAmountColumnName, this.AddonAmount));
            parameters.Add(ParameterHelper.CreateParameter(AddonTypeColumnName, this.AddonType));
            parameters.Add(ParameterHelper.CreateParameter(IsBasisOnlyColumnName, this.IsBasisOnly));
            parameters.Add(ParameterHelper.CreateParameter(OrdinalityColumnName, this.Ordinality));
            parameters.Add(ParameterHelper.CreateParameter(RangeAmountColumnName, this.RangeAmount));
            parameters.Add(ParameterHelper.CreateParameter(AllocateToCategoriesColumnName, this.AllocateToCategories, 5));
            return parameters;
        } //EstimateDBCreateInsertUpdateParameters

        /// <summary>
        /// Return a shallow copy of this instance
        /// </summary>
        /// <returns>A shallow copy instance of this instance's values.</returns>
        internal EstimateAddonValues ShallowCopy()
        {
            // MemberwiseClone copies every field value. The fields this file reads and writes are
            // strings, bools and numbers, so the copy and the original can be changed
            // independently. ValuesEqual on a fresh copy returns true.
            return (EstimateAddonValues)this.MemberwiseClone();
        } //ShallowCopy

        #endregion << Estimate Database Methods >>

        internal static System.Data.DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            // Each column's position must match the value at the same position in
            // EstimateDBAddTableValuedParameterRow, because DataRowCollection.Add fills columns by
            // index. RowId comes first, then the 26 data columns in the same order EstimateDBRead
            // uses. SubcategoryId is the only data column that allows DBNull.
            var columns = new System.Data.DataColumn[]
            {
                new System.Data.DataColumn("RowId", typeof(System.Int32)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(AddonIdColumnName, typeof(System.Int32)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(AddonNumberColumnName, typeof(System.Int32)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(DescriptionColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(AllocateColumnName, typeof(System.Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(JcCostCodeColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = 20 },
                new System.Data.DataColumn(JcCatColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = 12 },
                new System.Data.DataColumn(CriteriaBasisColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = 1 },
                new System.Data.DataColumn(CriteriaSelectionColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = 5 },
                new System.Data.DataColumn(SubcategoryIdColumnName, typeof(System.Int32)) { AllowDBNull = true, MaxLength = -1 },
                new System.Data.DataColumn(IsTaxableOnlyColumnName, typeof(System.Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(RateColumnName, typeof(System.Double)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(PercentOrDollarColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = 1 },
                new System.Data.DataColumn(BreakAmountColumnName, typeof(System.Double)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(RangeChoiceColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = 1 },
                new System.Data.DataColumn(RangeWbsNameColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = 20 },
                new System.Data.DataColumn(RangeMinValueColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = 50 },
                new System.Data.DataColumn(RangeMaxValueColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = 50 },
                new System.Data.DataColumn(IsBaseRateOnlyColumnName, typeof(System.Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(IsRecalcNeededColumnName, typeof(System.Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(SpreadSheetBaseAmountColumnName, typeof(System.Double)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(AddonAmountColumnName, typeof(System.Double)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(AddonTypeColumnName, typeof(System.Int32)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(IsBasisOnlyColumnName, typeof(System.Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(OrdinalityColumnName, typeof(System.Int32)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(RangeAmountColumnName, typeof(System.Double)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(AllocateToCategoriesColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = 5 },
            };
            // A new array is built on each call because a DataColumn can belong to only one
            // DataTable.
            return columns;
        } //EstimateDBCreateTableValuedParameterColumns

        internal void EstimateDBAddTableValuedParameterRow(int rowId, System.Data.DataRowCollection rows)
        {
            // Values go in column order. Adding throws if a non-nullable column gets null or a
            // string exceeds its MaxLength, for example a 21-character JcCostCode against the
            // limit of 20. SubcategoryId passes through GetNullableRowParameter for the one column
            // that allows DBNull.
            rows.Add(new object[]
            {
                rowId,
                this.Id,
                this.AddonNumber,
                this.Description,
                this.Allocate,
                this.JcCostCode,
                this.JcCat,
                this.CriteriaBasis,
                this.CriteriaSelection,
                ParameterHelper.GetNullableRowParameter(this.SubcategoryId),
                this.IsTaxableOnly,
                this.Rate,
                this.PercentOrDollar, //PercentOrDollar
                this.BreakAmount,
                this.RangeChoice, //RangeChoice
                this.RangeWbsName,
                this.RangeMinValue,
                this.RangeMaxValue,
                this.IsBaseRateOnly,
                this.IsRecalcNeeded,
                this.SpreadSheetBaseAmount,
                this.AddonAmount,
                this.AddonType,
                this.IsBasisOnly,
                this.Ordinality,
                this.RangeAmount,
                this.AllocateToCategories //AllocateToCategories
            });
        } //EstimateDBAddTableValuedParameterRow
        internal bool ValuesEqual(EstimateAddonValues other)
        {
            // Identical references, including an instance compared with itself, return true at
            // once. A null other falls to the next test and returns false.
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // Doubles compare with Equals rather than ==, so a Rate of NaN on both sides counts as
            // equal, where NaN == NaN would be false. Strings compare by value with ==, ordinal
            // and case-sensitive, so "abc" and "ABC" differ.
            return other != null &&
                this.Id == other.Id &&
                this.AddonNumber == other.AddonNumber &&
                this.Description == other.Description &&
                this.Allocate == other.Allocate &&
                this.JcCostCode == other.JcCostCode &&
                this.JcCat == other.JcCat &&
                this.CriteriaBasis == other.CriteriaBasis &&
                this.CriteriaSelection == other.CriteriaSelection &&
                this.SubcategoryId == other.SubcategoryId &&
                this.IsTaxableOnly == other.IsTaxableOnly &&
                this.Rate.Equals(other.Rate) &&
                this.PercentOrDollar == other.PercentOrDollar && //PercentOrDollar
                this.BreakAmount.Equals(other.BreakAmount) &&
                this.RangeChoice == other.RangeChoice && //RangeChoice
                this.RangeWbsName == other.RangeWbsName &&
                this.RangeMinValue == other.RangeMinValue &&
                this.RangeMaxValue == other.RangeMaxValue &&
                this.IsBaseRateOnly == other.IsBaseRateOnly &&
                this.IsRecalcNeeded == other.IsRecalcNeeded &&
                this.SpreadSheetBaseAmount.Equals(other.SpreadSheetBaseAmount) &&
                this.AddonAmount.Equals(other.AddonAmount) &&
                this.AddonType == other.AddonType &&
                this.IsBasisOnly == other.IsBasisOnly &&
                this.Ordinality == other.Ordinality &&
                this.RangeAmount.Equals(other.RangeAmount) &&
                this.AllocateToCategories == other.AllocateToCategories //AllocateToCategories
            ;
        } //EstimateValuesEqual
    } //class EstimateAddonValues
}
