using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class SpreadsheetItemOrderValues
    {
        #region Public Constants

        internal const String TableName = "SpreadsheetItemOrder";
        internal const String BulkUpdateStoredProcedureName = "[dbo].[est_SpreadsheetItemOrder_BulkUpdate]";
        internal const String BulkInsertStoredProcedureName = "[dbo].[est_SpreadsheetItemOrder_BulkInsert]";
        internal const String BulkUpsertTableParameterName = "InputTable";
        internal const Int32 MaximumUserNameLength = 128;
        internal const String EstimateIdColumnName = "EstimateId";
        internal const String IdColumnName = "Id";
        internal const String SpreadsheetSequenceIdColumnName = "SpreadsheetSequenceId";
        internal const String UserNameColumnName = "UserName";
        internal const String ColumnIdColumnName = "ColumnId";
        internal const String DisplayOrderColumnName = "DisplayOrder";
        internal const String IsDescendingColumnName = "IsDescending";

        #endregion

        internal Int32 Id;
        internal Int32 SpreadsheetSequenceId;
        internal String UserName = String.Empty;
        internal Int32 ColumnId;
        internal Int32 DisplayOrder;
        internal Boolean IsDescending;

        internal static SpreadsheetItemOrderValues EstimateDBRead(IDataRecord reader)
        {
            return new SpreadsheetItemOrderValues
            {
                Id = reader.GetInt32(0),
                SpreadsheetSequenceId = reader.GetInt32(1),
                UserName = reader.GetString(2).TrimEnd(),
                ColumnId = reader.GetInt32(3),
                DisplayOrder = reader.GetInt32(4),
                IsDescending = reader.GetBoolean(5),
            };
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(
            Boolean isInsert)
        {
            List<DbParameter> result = new List<DbParameter>(8);

            if (!isInsert)
            {
                result.Add(ParameterHelper.CreateParameter(IdColumnName, this.Id));
            }

            result.Add(ParameterHelper.CreateParameter(SpreadsheetSequenceIdColumnName, this.SpreadsheetSequenceId));
            result.Add(ParameterHelper.CreateParameter(UserNameColumnName, this.UserName, MaximumUserNameLength));
            result.Add(ParameterHelper.CreateParameter(ColumnIdColumnName, this.ColumnId));
            result.Add(ParameterHelper.CreateParameter(DisplayOrderColumnName, this.DisplayOrder));
            result.Add(ParameterHelper.CreateParameter(IsDescendingColumnName, this.IsDescending));

            return result;
        }

        internal SpreadsheetItemOrderValues ShallowCopy()
        {
            return (SpreadsheetItemOrderValues)this.MemberwiseClone();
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
                new DataColumn(SpreadsheetSequenceIdColumnName, typeof(Int32))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(UserNameColumnName, typeof(String))
                {
                    AllowDBNull = false,
                    MaxLength = MaximumUserNameLength
                },
                new DataColumn(ColumnIdColumnName, typeof(Int32))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(DisplayOrderColumnName, typeof(Int32))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(IsDescendingColumnName, typeof(bool))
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
                this.SpreadsheetSequenceId,
                this.UserName,
                this.ColumnId,
                this.DisplayOrder,
                this.IsDescending
            });
        }

        internal Boolean ValuesEqual(SpreadsheetItemOrderValues other)
        {
            return ReferenceEquals(this, other) ||
                (other != null &&
                    this.Id == other.Id &&
                    this.SpreadsheetSequenceId == other.SpreadsheetSequenceId &&
                    this.UserName == other.UserName &&
                    this.ColumnId == other.ColumnId &&
                    this.DisplayOrder == other.DisplayOrder &&
                    this.IsDescending == other.IsDescending);
        }
    }
}
