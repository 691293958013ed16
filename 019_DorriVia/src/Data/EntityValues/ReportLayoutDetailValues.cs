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
    internal sealed class ReportLayoutDetailValues
    {
        #region Public Constants

        internal const String TableName = "ReportLayoutDetail";
        internal const String BulkUpdateStoredProcedureName = "[dbo].[est_ReportLayoutDetail_BulkUpdate]";
        internal const String BulkInsertStoredProcedureName = "[dbo].[est_ReportLayoutDetail_BulkInsert]";
        internal const String BulkUpsertTableParameterName = "InputTable";
        internal const String ReportLayoutIdColumnName = "ReportLayoutId";
        internal const String IdColumnName = "Id";
        internal const String ContentsColumnName = "Contents";

        #endregion

        internal Int32 ReportLayoutId;
        internal Int32 Id;
        internal Byte[] Contents;

        internal static ReportLayoutDetailValues EstimateDBRead(IDataRecord reader)
        {
            var result = new ReportLayoutDetailValues();

            result.ReportLayoutId = reader.GetInt32(0);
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

            result.Add(ParameterHelper.CreateParameter(ReportLayoutIdColumnName, this.ReportLayoutId));
            if (!isInsert)
            {
                result.Add(ParameterHelper.CreateParameter(IdColumnName, this.Id));
            }
            result.Add(ParameterHelper.CreateNullableParameter(ContentsColumnName, this.Contents));

            return result;
        }

        internal ReportLayoutDetailValues ShallowCopy()
        {
            return (ReportLayoutDetailValues)this.MemberwiseClone();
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
                new DataColumn(ReportLayoutIdColumnName, typeof(Int32))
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
                this.ReportLayoutId,
                this.Id,
                ParameterHelper.GetNullableRowParameter(this.Contents)
            });
        }

        internal Boolean ValuesEqual(ReportLayoutDetailValues other)
        {
            return ReferenceEquals(this, other) ||
                (other != null &&
                    this.ReportLayoutId == other.ReportLayoutId &&
                    this.Id == other.Id &&
                    (this.Contents ?? Array.Empty<Byte>()).SequenceEqual(other.Contents ?? Array.Empty<Byte>()));
        }
    }
}
