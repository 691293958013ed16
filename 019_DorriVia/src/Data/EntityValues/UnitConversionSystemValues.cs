using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class UnitConversionSystemValues
    {
        #region Public Constants

        internal const String TableName = "UnitConversionSystem";
        internal const String BulkUpdateStoredProcedureName = "[dbo].[est_UnitConversionSystem_BulkUpdate]";
        internal const String BulkInsertStoredProcedureName = "[dbo].[est_UnitConversionSystem_BulkInsert]";
        internal const String BulkUpsertTableParameterName = "InputTable";
        internal const Int32 MaximumNameLength = 50;
        internal const String IdColumnName = "Id";
        internal const String NameColumnName = "Name";

        #endregion

        internal Int32 Id;
        internal String Name = String.Empty;

        internal static UnitConversionSystemValues EstimateDBRead(IDataRecord reader)
        {
            return new UnitConversionSystemValues
            {
                Id = reader.GetInt32(0),
                Name = reader.GetString(1).TrimEnd(),
            };
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(
            Boolean isInsert)
        {
            List<DbParameter> result = new List<DbParameter>(4);

            if (!isInsert)
            {
                result.Add(ParameterHelper.CreateParameter(IdColumnName, this.Id));
            }

            result.Add(ParameterHelper.CreateParameter(NameColumnName, this.Name, MaximumNameLength));

            return result;
        }

        internal UnitConversionSystemValues ShallowCopy()
        {
            return (UnitConversionSystemValues)this.MemberwiseClone();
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
                new DataColumn(NameColumnName, typeof(String))
                {
                    AllowDBNull = false,
                    MaxLength = MaximumNameLength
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
                this.Name
            });
        }

        internal Boolean ValuesEqual(UnitConversionSystemValues other)
        {
            return ReferenceEquals(this, other) ||
                (other != null &&
                    this.Id == other.Id &&
                    this.Name == other.Name);
        }
    }
}
