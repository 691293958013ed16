using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class DefaultSpreadsheetLayoutValues
    {
        #region Public Constants

        internal const String TableName = "DefaultSpreadsheetLayout";
        internal const String BulkUpdateStoredProcedureName = "[dbo].[est_DefaultSpreadsheetLayout_BulkUpdate]";
        internal const String BulkInsertStoredProcedureName = "[dbo].[est_DefaultSpreadsheetLayout_BulkInsert]";
        internal const String BulkUpsertTableParameterName = "InputTable";
        internal const Int32 MaximumUserNameLength = 128;
        internal const Int32 MaximumSpreadsheetSequenceDisplayNameLength = 256;
        internal const String IdColumnName = "Id";
        internal const String UserNameColumnName = "UserName";
        internal const String SpreadsheetSequenceDisplayNameColumnName = "SpreadsheetSequenceDisplayName";
        internal const String SpreadsheetLayoutIdColumnName = "SpreadsheetLayoutId";

        #endregion

        internal Int32 Id;
        internal String UserName = String.Empty;
        internal String SpreadsheetSequenceDisplayName = String.Empty;
        internal Int32 SpreadsheetLayoutId;

        internal static DefaultSpreadsheetLayoutValues EstimateDBRead(IDataRecord reader)
        {
            return new DefaultSpreadsheetLayoutValues
            {
                Id = reader.GetInt32(0),
                UserName = reader.GetString(1).TrimEnd(),
                SpreadsheetSequenceDisplayName = reader.GetString(2).TrimEnd(),
                SpreadsheetLayoutId = reader.GetInt32(3),
            };
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(
            Boolean isInsert)
        {
            List<DbParameter> result = new List<DbParameter>(6);

            if (!isInsert)
            {
                result.Add(ParameterHelper.CreateParameter(IdColumnName, this.Id));
            }

            result.Add(ParameterHelper.CreateParameter(UserNameColumnName, this.UserName, MaximumUserNameLength));
            result.Add(ParameterHelper.CreateParameter(SpreadsheetSequenceDisplayNameColumnName, this.SpreadsheetSequenceDisplayName, MaximumSpreadsheetSequenceDisplayNameLength));
            result.Add(ParameterHelper.CreateParameter(SpreadsheetLayoutIdColumnName, this.SpreadsheetLayoutId));

            return result;
        }

        internal DefaultSpreadsheetLayoutValues ShallowCopy()
        {
            return (DefaultSpreadsheetLayoutValues)this.MemberwiseClone();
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
                new DataColumn(IdColumnName, typeof(Int32))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(UserNameColumnName, typeof(String))
                {
                    AllowDBNull = false,
                    MaxLength = MaximumUserNameLength
                },
                new DataColumn(SpreadsheetSequenceDisplayNameColumnName, typeof(String))
                {
                    AllowDBNull = false,
                    MaxLength = MaximumSpreadsheetSequenceDisplayNameLength
                },
                new DataColumn(SpreadsheetLayoutIdColumnName, typeof(Int32))
                {
                    AllowDBNull = false,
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
                this.Id,
                this.UserName,
                this.SpreadsheetSequenceDisplayName,
                this.SpreadsheetLayoutId
            });
        }

        internal Boolean ValuesEqual(DefaultSpreadsheetLayoutValues other)
        {
            return ReferenceEquals(this, other) ||
                (other != null &&
                    this.Id == other.Id &&
                    String.Compare(this.UserName, other.UserName, StringComparison.OrdinalIgnoreCase) == 0 &&
                    this.SpreadsheetSequenceDisplayName == other.SpreadsheetSequenceDisplayName &&
                    this.SpreadsheetLayoutId == other.SpreadsheetLayoutId);
        }
    }
}
