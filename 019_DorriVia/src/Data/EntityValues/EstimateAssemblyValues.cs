/*
 * Maps one estimate assembly row between the Assembly table and an in-memory values object, adding
 * estimate-specific columns to those declared in AssemblyValues. The SQL constants select the 19
 * mapped columns for an estimate, or for one assembly in it, and count an estimate's rows.
 * EstimateDBRead turns each selected record into an instance by ordinal. In the other direction,
 * EstimateDBCreateInsertUpdateParameters builds parameters for a single insert or update, and the
 * table-valued schema and per-instance row feed the bulk procedures. ShallowCopy and ValuesEqual
 * support keeping a snapshot and checking it for changes.
 */
namespace DorriVia.Data.EntityValues
{
    #region << Using >>

    #endregion << Using >>

    /// <remarks>
    /// Estimate Assembly values
    /// </remarks>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class EstimateAssemblyValues : AssemblyValues
    {
        #region << Stored Procedures >>

        /// <summary>
        /// The bulk procedures take the table built by EstimateDBCreateTableValuedParameterColumns
        /// and filled by EstimateDBAddTableValuedParameterRow. It is passed under the same
        /// parameter name for both insert and update.
        /// </summary>
        internal const string BulkUpdateStoredProcedureName = @"[dbo].[est_Assembly_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = @"[dbo].[est_Assembly_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";
        internal const string EstimateDBSelectEstimateIdStatement = @"
SELECT
    [AssemblyId],
    [Name],
    [Description],
    [IsGroup],
    [UnitName],
    [Note],
    [Calculation],
    [ProdRate],
    [ProdRateUnitName],
    [AttachNotesToItems],
    [HelpTypeCode],
    [HelpAttachment],
    [AuditDate],
    [IsTakenOff],
    [IsFromDatabase],
    [AssemblyQuantity],
    [TakeoffAuditId],
    [CombinedAssemblyId],
    [ParentDataSourceId]
FROM
    [dbo].[Assembly]
WHERE
    [EstimateId] = @EstimateId ";
        internal const string EstimateDBSelectEstimateIdAssemblyIdStatement = @"
SELECT
    [AssemblyId],
    [Name],
    [Description],
    [IsGroup],
    [UnitName],
    [Note],
    [Calculation],
    [ProdRate],
    [ProdRateUnitName],
    [AttachNotesToItems],
    [HelpTypeCode],
    [HelpAttachment],
    [AuditDate],
    [IsTakenOff],
    [IsFromDatabase],
    [AssemblyQuantity],
    [TakeoffAuditId],
    [CombinedAssemblyId],
    [ParentDataSourceId]
FROM
    [dbo].[Assembly]
WHERE
    [EstimateId] = @EstimateId
    AND [AssemblyId] = @AssemblyId ";
        internal const string EstimateDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[Assembly] WHERE [EstimateId] = @EstimateId";

        #endregion

        #region << Members and Properties >>

        /// <remarks>
        /// BIT
        /// </remarks>
        internal bool IsTakenOff; //IsTakenOff
        /// <summary>
        /// Each field declared here has a matching column-name constant. Parameters and table
        /// columns are keyed on those constants, not on the field names.
        /// </summary>
        internal const string IsTakenOffColumnName = @"IsTakenOff";

        /// <remarks>
        /// BIT
        /// </remarks>
        internal bool IsFromDatabase; //IsFromDatabase
        internal const string IsFromDatabaseColumnName = @"IsFromDatabase";

        /// <remarks>
        /// FLOAT
        /// </remarks>
        internal double AssemblyQuantity; //AssemblyQuantity
        internal const string AssemblyQuantityColumnName = @"AssemblyQuantity";

        /// <remarks>
        /// INT
        /// </remarks>
        internal int TakeoffAuditId; //TakeoffAuditId
        internal const string TakeoffAuditIdColumnName = @"TakeoffAuditId";

        /// <remarks>
        /// INT
        /// </remarks>
        internal int CombinedAssemblyId; //CombinedAssemblyId
        internal const string CombinedAssemblyIdColumnName = @"CombinedAssemblyId";

        /// <remarks>
        /// INT
        /// </remarks>
        internal int ParentDataSourceId; //ParentDataSourceId
        internal const string ParentDataSourceIdColumnName = @"ParentDataSourceId";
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
        /// <returns>Valid EstimateAssemblyValues instance</returns>
        internal static EstimateAssemblyValues EstimateDBRead(System.Data.IDataRecord reader)
        {
            // Every column is read by ordinal, so the reader must come from one of the SELECT
            // statements above or from another query returning the same 19 columns in the same
            // order.
            var values = new EstimateAssemblyValues();
            values.Id = reader.GetInt32(0);
            values.Name = reader.GetString(1).TrimEnd();
            values.Description = reader.GetString(2).TrimEnd();
            values.IsGroup = reader.GetBoolean(3);
            // Only ordinals 4, 8, 16 and 18 are checked for DBNull; on NULL the field keeps the
            // value a new instance starts with. All other columns are read directly and must hold
            // a value.
            if (!reader.IsDBNull(4))
            {
                values.UnitName = reader.GetString(4).TrimEnd();
            }
            values.Note = reader.GetString(5).TrimEnd();
            values.Calculation = reader.GetString(6).TrimEnd();
            values.ProdRate = reader.GetDouble(7);
            if (!reader.IsDBNull(8))
            {
                values.ProdRateUnitName = reader.GetString(8).TrimEnd();
            }
            values.AttachNotesToItems = reader.GetBoolean(9);
            values.HelpTypeCode = reader.GetInt32(10);
            values.HelpAttachment = reader.GetString(11).TrimEnd();
            values.AuditDate = reader.GetDateTime(12);
            values.IsTakenOff = reader.GetBoolean(13);
            values.IsFromDatabase = reader.GetBoolean(14);
            values.AssemblyQuantity = reader.GetDouble(15);
            if (!reader.IsDBNull(16))
            {
                values.TakeoffAuditId = reader.GetInt32(16);
            }
            // CombinedAssemblyId is read without a DBNull check, unlike TakeoffAuditId and
            // ParentDataSourceId on either side of it. Its table-valued column likewise disallows
            // DBNull.
            values.CombinedAssemblyId = reader.GetInt32(17);
            if (!reader.IsDBNull(18))
            {
                values.ParentDataSourceId = reader.GetInt32(18);
            }
            return values;
        } //EstimateDBRead

        /// <summary>
        /// Create a list of parameter instances with values populated from the current class instance.
        /// </summary>
        /// <param name="isInsert">True if the parameters are for an Insert. False if they are for an Update.</param>
        /// <returns>A valid list of EntityParameter instances.</returns>
        internal System.Collections.Generic.List<System.Data.Common.DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            // An AuditDate that was never set (DateTime.MinValue) is replaced with DateTime.Now,
            // the local time at the call, and written back to this instance. Calling this method
            // therefore changes the object, and a snapshot taken earlier will then fail
            // ValuesEqual on AuditDate. A value already set is kept.
            this.AuditDate = this.AuditDate == System.DateTime.MinValue ? System.DateTime.Now : this.AuditDate;
            // The capacity of 21 only presizes the list. An insert yields 18 parameters and an
            // update yields 19.
            var parameters = new System.Collections.Generic.List<System.Data.Common.DbParameter>(21);
            if (!isInsert)
            {
                // The key is sent only for an update, and it goes first. An insert leaves it out.
                parameters.Add(ParameterHelper.CreateParameter(AssemblyIdColumnName, this.Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, this.Name, 20));
            // Description is sized by MaximumDescriptionLength, the same constant its table-valued
            // column uses. The other string sizes also match that schema: 20, 8 and 200, plus -1
            // for the unbounded Note and HelpAttachment.
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, this.Description, EstimateAssemblyValues.MaximumDescriptionLength));
            parameters.Add(ParameterHelper.CreateParameter(IsGroupColumnName, this.IsGroup));
            // The four nullable columns (UnitName, ProdRateUnitName, TakeoffAuditId and
            // ParentDataSourceId) go through CreateNullableParameter. They are the same fields
            // EstimateDBRead guards with IsDBNull and the table row passes through
            // GetNullableRowParameter.
            parameters.Add(ParameterHelper.CreateNullableParameter(UnitNameColumnName, this.UnitName, 8));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, this.Note, -1));
            parameters.Add(ParameterHelper.CreateParameter(CalculationColumnName, this.Calculation, 200));
            parameters.Add(ParameterHelper.CreateParameter(ProdRateColumnName, this.ProdRate));
            parameters.Add(ParameterHelper.CreateNullableParameter(ProdRateUnitNameColumnName, this.ProdRateUnitName, 8));
            parameters.Add(ParameterHelper.CreateParameter(AttachNotesToItemsColumnName, this.AttachNotesToItems));
            parameters.Add(ParameterHelper.CreateParameter(HelpTypeCodeColumnName, this.HelpTypeCode));
            parameters.Add(ParameterHelper.CreateParameter(HelpAttachmentColumnName, this.HelpAttachment, -1));
            parameters.Add(ParameterHelper.CreateParameter(AuditDateColumnName, this.AuditDate));
            parameters.Add(ParameterHelper.CreateParameter(IsTakenOffColumnName, this.IsTakenOff));
            parameters.Add(ParameterHelper.CreateParameter(IsFromDatabaseColumnName, this.IsFromDatabase));
            parameters.Add(ParameterHelper.CreateParameter(AssemblyQuantityColumnName, this.AssemblyQuantity));
            parameters.Add(ParameterHelper.CreateNullableParameter(TakeoffAuditIdColumnName, this.TakeoffAuditId));
            parameters.Add(ParameterHelper.CreateParameter(CombinedAssemblyIdColumnName, this.CombinedAssemblyId));
            parameters.Add(ParameterHelper.CreateNullableParameter(ParentDataSourceIdColumnName, this.ParentDataSourceId));
            return parameters;
        } //EstimateDBCreateInsertUpdateParameters

        /// <summary>
        /// Return a shallow copy of this instance
        /// </summary>
        /// <returns>A shallow copy instance of this instance's values.</returns>
        internal EstimateAssemblyValues ShallowCopy()
        {
            // MemberwiseClone copies every field. The fields this file reads and writes are
            // strings, bools, numbers and a DateTime, so the copy and the original can be changed
            // independently. ValuesEqual on a fresh copy returns true.
            return (EstimateAssemblyValues)this.MemberwiseClone();
        } //ShallowCopy

        #endregion << Estimate Database Methods >>

        internal static System.Data.DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            // Columns are filled by position from the row array in
            // EstimateDBAddTableValuedParameterRow: RowId first, then the 19 mapped columns in
            // SELECT order. Only UnitName, ProdRateUnitName, TakeoffAuditId and ParentDataSourceId
            // allow DBNull.
            var columns = new System.Data.DataColumn[]
            {
                new System.Data.DataColumn("RowId", typeof(System.Int32)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(AssemblyIdColumnName, typeof(System.Int32)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(NameColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = 20 },
                new System.Data.DataColumn(DescriptionColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength },
                new System.Data.DataColumn(IsGroupColumnName, typeof(System.Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(UnitNameColumnName, typeof(System.String)) { AllowDBNull = true, MaxLength = 8 },
                new System.Data.DataColumn(NoteColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(CalculationColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = 200 },
                new System.Data.DataColumn(ProdRateColumnName, typeof(System.Double)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(ProdRateUnitNameColumnName, typeof(System.String)) { AllowDBNull = true, MaxLength = 8 },
                new System.Data.DataColumn(AttachNotesToItemsColumnName, typeof(System.Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(HelpTypeCodeColumnName, typeof(System.Int32)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(HelpAttachmentColumnName, typeof(System.String)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(AuditDateColumnName, typeof(System.DateTime)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(IsTakenOffColumnName, typeof(System.Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(IsFromDatabaseColumnName, typeof(System.Boolean)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(AssemblyQuantityColumnName, typeof(System.Double)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(TakeoffAuditIdColumnName, typeof(System.Int32)) { AllowDBNull = true, MaxLength = -1 },
                new System.Data.DataColumn(CombinedAssemblyIdColumnName, typeof(System.Int32)) { AllowDBNull = false, MaxLength = -1 },
                new System.Data.DataColumn(ParentDataSourceIdColumnName, typeof(System.Int32)) { AllowDBNull = true, MaxLength = -1 },
            };
            // A new array is built on each call because a DataColumn can belong to only one
            // DataTable.
            return columns;
        } //EstimateDBCreateTableValuedParameterColumns

        internal void EstimateDBAddTableValuedParameterRow(int rowId, System.Data.DataRowCollection rows)
        {
            // Values must stay in the column order above. Adding throws if a non-nullable column
            // gets null or a string exceeds its MaxLength, such as a 9-character UnitName against
            // 8. AuditDate goes in as stored, with no MinValue replacement, unless
            // EstimateDBCreateInsertUpdateParameters has already run on this instance.
            rows.Add(new object[]
            {
                rowId,
                this.Id,
                this.Name,
                this.Description,
                this.IsGroup,
                ParameterHelper.GetNullableRowParameter(this.UnitName),
                this.Note,
                this.Calculation,
                this.ProdRate,
                ParameterHelper.GetNullableRowParameter(this.ProdRateUnitName),
                this.AttachNotesToItems,
                this.HelpTypeCode,
                this.HelpAttachment, //HelpAttachment
                this.AuditDate,
                this.IsTakenOff,
                this.IsFromDatabase,
                this.AssemblyQuantity,
                ParameterHelper.GetNullableRowParameter(this.TakeoffAuditId),
                this.CombinedAssemblyId,
                ParameterHelper.GetNullableRowParameter(this.ParentDataSourceId)
            });
        } //EstimateDBAddTableValuedParameterRow
        internal bool ValuesEqual(EstimateAssemblyValues other)
        {
            // Identical references return true at once. A null other fails the next test and
            // returns false.
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // Doubles use Equals, so NaN equals NaN, and strings compare ordinally and
            // case-sensitively. AuditDate uses DateTime ==, which compares ticks and ignores Kind,
            // so a local and a UTC value with the same ticks count as equal.
            return other != null &&
                this.Id == other.Id &&
                this.Name == other.Name &&
                this.Description == other.Description &&
                this.IsGroup == other.IsGroup &&
                this.UnitName == other.UnitName &&
                this.Note == other.Note &&
                this.Calculation == other.Calculation &&
                this.ProdRate.Equals(other.ProdRate) &&
                this.ProdRateUnitName == other.ProdRateUnitName &&
                this.AttachNotesToItems == other.AttachNotesToItems &&
                this.HelpTypeCode == other.HelpTypeCode &&
                this.HelpAttachment == other.HelpAttachment && //HelpAttachment
                this.AuditDate == other.AuditDate &&
                this.IsTakenOff == other.IsTakenOff &&
                this.IsFromDatabase == other.IsFromDatabase &&
                this.AssemblyQuantity.Equals(other.AssemblyQuantity) &&
                this.TakeoffAuditId == other.TakeoffAuditId &&
                this.CombinedAssemblyId == other.CombinedAssemblyId &&
                this.ParentDataSourceId == other.ParentDataSourceId;
        } //EstimateValuesEqual
    } //class EstimateAssemblyValues
}
