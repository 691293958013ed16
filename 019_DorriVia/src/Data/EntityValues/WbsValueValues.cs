namespace DorriVia.Data.EntityValues
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Represents one row from the [dbo].[WbsValue] database table.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class WbsValueValues
    {
        #region Table, Column, and SQL definitions.

        internal const string TableName = "WbsValue";
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_WbsValue_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_WbsValue_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";
        internal const int MaximumValueLength = 50;
        internal const int MaximumDescriptionLength = 260;
        internal const string WbsIdColumnName = "WbsId";
        internal const string SequenceColumnName = "Sequence";
        internal const string ValueColumnName = "Value";
        internal const string DescriptionColumnName = "Description";
        internal const string UnitNameColumnName = "UnitName";
        internal const string NoteColumnName = "Note";
        internal const string EstimateIdColumnName = "EstimateId";


        #endregion

        internal int WbsId;
        internal string Sequence = string.Empty;
        internal string Value = string.Empty;
        internal string Description = string.Empty;
        internal string UnitName = string.Empty;
        internal string Note = string.Empty;

        #region Estimate queries with EstimateId
        /// <summary>
        /// Read one row of data from the [dbo].[WBSVALUE] database table.
        /// </summary>
        internal static WbsValueValues EstimateDBRead(IDataRecord reader)
        {
            WbsValueValues entityValues = new WbsValueValues();
            entityValues.WbsId = reader.GetInt32(0);
            entityValues.Sequence = reader.GetString(1).TrimEnd();
            entityValues.Value = reader.GetString(2).TrimEnd();
            entityValues.Description = reader.GetString(3).TrimEnd();
            if (!reader.IsDBNull(4))
            {
                entityValues.UnitName = reader.GetString(4).TrimEnd();
            }
            entityValues.Note = reader.GetString(5).TrimEnd();

            return entityValues;
        }

        #endregion

        #region Standard Methods

        /// <summary>
        /// Read one row of data from the [dbo].[WBSVALUE] database table.
        /// </summary>
        internal static WbsValueValues StandardDBRead(IDataRecord reader)
        {
            WbsValueValues entityValues = new WbsValueValues();
            entityValues.WbsId = reader.GetInt32(0);
            entityValues.Sequence = reader.GetString(1).TrimEnd();
            entityValues.Value = reader.GetString(2).TrimEnd();
            entityValues.Description = reader.GetString(3).TrimEnd();
            if (!reader.IsDBNull(4))
            {
                entityValues.UnitName = reader.GetString(4).TrimEnd();
            }
            entityValues.Note = reader.GetString(5).TrimEnd();


            return entityValues;
        }

        #endregion

        #region Standard Methods with EstimateId

        /// <summary>
        /// Get the parameters for an Insert or Update command from the SHALLOW object value.
        /// </summary>
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(8);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(WbsIdColumnName, this.WbsId));
            }

            parameters.Add(ParameterHelper.CreateParameter(SequenceColumnName, this.Sequence, 1));
            parameters.Add(ParameterHelper.CreateParameter(ValueColumnName, this.Value, MaximumValueLength));
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, this.Description, MaximumDescriptionLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(UnitNameColumnName, this.UnitName, 8));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, this.Note, -1));

            return parameters;
        }

        #endregion

        #region Standard Methods

        /// <summary>
        /// Get the parameters for an Insert or Update command from the SHALLOW object value.
        /// </summary>
        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(8);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(WbsIdColumnName, this.WbsId));
            }

            parameters.Add(ParameterHelper.CreateParameter(SequenceColumnName, this.Sequence, 1));
            parameters.Add(ParameterHelper.CreateParameter(ValueColumnName, this.Value, MaximumValueLength));
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, this.Description, MaximumDescriptionLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(UnitNameColumnName, this.UnitName, 8));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, this.Note, -1));


            return parameters;
        }

        internal WbsValueValues ShallowCopy()
        {
            return (WbsValueValues)this.MemberwiseClone();
        }

        #endregion

        #region Bulk Update, Bulk Insert

        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(WbsIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(SequenceColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 1 }
                , new DataColumn(ValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumValueLength }
                , new DataColumn(DescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength }
                , new DataColumn(UnitNameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 8 }
                , new DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 } };
        }

        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(WbsIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 }
                , new DataColumn(SequenceColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 1 }
                , new DataColumn(ValueColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumValueLength }
                , new DataColumn(DescriptionColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumDescriptionLength }
                , new DataColumn(UnitNameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = 8 }
                , new DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 } };
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(new object[]
            {
                rowId
                , this.WbsId
                ,  this.Sequence
                ,  this.Value
                ,  this.Description
                ,  ParameterHelper.GetNullableRowParameter(this.UnitName)
                ,  this.Note
            });
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(new object[]
            {
                rowId
                , this.WbsId
                ,  this.Sequence
                ,  this.Value
                ,  this.Description
                ,  ParameterHelper.GetNullableRowParameter(this.UnitName)
                ,  this.Note
            });
        }

        internal bool ValuesEqual(WbsValueValues other)
        {
            return ReferenceEquals(this, other)
                || (other != null
                    && this.WbsId == other.WbsId
                    && this.Sequence == other.Sequence
                    && this.Value == other.Value
                    && this.Description == other.Description
                    && this.UnitName == other.UnitName
                    && this.Note == other.Note);
        }

        #endregion
    }
}
