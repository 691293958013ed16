using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;

namespace DorriVia.Data.EntityValues
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class SpreadsheetLayoutDetailValues
    {
        #region Public Constants

        internal const String TableName = "SpreadsheetLayoutDetail";
        internal const String BulkUpdateStoredProcedureName = "[dbo].[est_SpreadsheetLayoutDetail_BulkUpdate]";
        internal const String BulkInsertStoredProcedureName = "[dbo].[est_SpreadsheetLayoutDetail_BulkInsert]";
        internal const String BulkUpsertTableParameterName = "InputTable";
        internal const String SpreadsheetLayoutIdColumnName = "SpreadsheetLayoutId";
        internal const String IdColumnName = "Id";
        internal const String ContentsColumnName = "Contents";

        #endregion

        internal Int32 SpreadsheetLayoutId;
        internal Int32 Id;
        internal Byte[] Contents;

        internal static SpreadsheetLayoutDetailValues EstimateDBRead(IDataRecord reader)
        {
            var result = new SpreadsheetLayoutDetailValues();

            result.SpreadsheetLayoutId = reader.GetInt32(0);
            result.Id = reader.GetInt32(1);
            if (!reader.IsDBNull(2))
            {
                System.Data.SqlTypes.SqlBinary tempValue = ((SqlDataReader)reader).GetSqlBinary(2);
                result.Contents = tempValue.IsNull ? null : tempValue.Value;
            }

            return result;
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(
            Boolean isInsert)
        {
            List<DbParameter> result = new List<DbParameter>(5);

            result.Add(ParameterHelper.CreateParameter(SpreadsheetLayoutIdColumnName, this.SpreadsheetLayoutId));
            if (!isInsert)
            {
                result.Add(ParameterHelper.CreateParameter(IdColumnName, this.Id));
            }
            result.Add(ParameterHelper.CreateNullableParameter(ContentsColumnName, this.Contents));

            return result;
        }

        internal SpreadsheetLayoutDetailValues ShallowCopy()
        {
            return (SpreadsheetLayoutDetailValues)this.MemberwiseClone();
        }

        internal static System.Data.DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(Int32))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(SpreadsheetLayoutIdColumnName, typeof(Int32))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(IdColumnName, typeof(Int32))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(ContentsColumnName, typeof(System.Byte[]))
                {
                    AllowDBNull = true,
                    MaxLength = -1
                }
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(
            Int32 rowId,
            System.Data.DataRowCollection rows)
        {
            rows.Add(new Object[]
            {
                rowId,
                this.SpreadsheetLayoutId,
                this.Id,
                ParameterHelper.GetNullableRowParameter(this.Contents)
            });
        }

        internal Boolean ValuesEqual(SpreadsheetLayoutDetailValues other)
        {
            return ReferenceEquals(this, other) ||
                (other != null &&
                    this.SpreadsheetLayoutId == other.SpreadsheetLayoutId &&
                    this.Id == other.Id &&
                    (this.Contents ?? Array.Empty<Byte>()).SequenceEqual(other.Contents ?? Array.Empty<Byte>()));
        }
    }
}
