/*
 * Maps UnitConversion rows for the Estimate database; each row pairs a native and an alternate
 * unit name with a conversion factor under a UnitConversionSystemId. Unlike the other entity
 * types, the key spans two columns. UnitConversionSystemId is in every parameter list and table
 * row, while Id is added to parameters only on update. The read, parameter and table-valued
 * layouts all keep the same order: system id, id, native unit, alternate unit, factor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

#pragma warning disable CS0252, CS0253

namespace DorriVia.Data.EntityValues
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class UnitConversionValues
    {
        #region Names
        internal const string TableName = "UnitConversion";

        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_UnitConversion_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_UnitConversion_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";

        internal const string UnitConversionSystemIdColumnName = "UnitConversionSystemId";
        internal const string IdColumnName = "Id";
        internal const string NativeUnitNameColumnName = "NativeUnitName";
        internal const string AlternateUnitNameColumnName = "AlternateUnitName";
        internal const string ConversionFactorColumnName = "ConversionFactor";
        #endregion

        #region DB Methods
        /// <summary>
        /// Reads by position, and none of the five columns may be null or the Get calls throw. Unit
        /// names lose trailing whitespace, so "m   " reads as "m".
        /// </summary>
        internal static UnitConversionValues EstimateDBRead(IDataRecord reader)
        {
            return new UnitConversionValues
            {
                UnitConversionSystemId = reader.GetInt32(0),
                Id = reader.GetInt32(1),
                NativeUnitName = reader.GetString(2).TrimEnd(),
                AlternateUnitName = reader.GetString(3).TrimEnd(),
                ConversionFactor = reader.GetDouble(4),
            };
        }

        /// <summary>
        /// UnitConversionSystemId comes first in both cases, and Id follows it only on update,
        /// giving four parameters on insert and five on update. Both unit names are sized 8, the
        /// same bound as their table-valued columns.
        /// </summary>
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(7);
            parameters.Add(ParameterHelper.CreateParameter(UnitConversionSystemIdColumnName, UnitConversionSystemId));
            if(!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(NativeUnitNameColumnName, NativeUnitName, 8));
            parameters.Add(ParameterHelper.CreateParameter(AlternateUnitNameColumnName, AlternateUnitName, 8));
            parameters.Add(ParameterHelper.CreateParameter(ConversionFactorColumnName, ConversionFactor));
            return parameters;
        }

        /// <summary>
        /// Fields are ints, a double and immutable strings, so the copy can be changed without
        /// affecting this instance.
        /// </summary>
        internal UnitConversionValues ShallowCopy()
        {
            return (UnitConversionValues)this.MemberwiseClone();
        }
        #endregion

        #region Table-Valued Parameter Methods

        /// <summary>
        /// No column allows null, and both unit name columns reject values longer than 8 characters
        /// when a row is added.
        /// </summary>
        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(UnitConversionSystemIdColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(IdColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(NativeUnitNameColumnName, typeof(String)){AllowDBNull = false, MaxLength = 8},
                new DataColumn(AlternateUnitNameColumnName, typeof(String)){AllowDBNull = false, MaxLength = 8},
                new DataColumn(ConversionFactorColumnName, typeof(Double)){AllowDBNull = false, MaxLength = -1},
            };
        }

        /// <summary>
        /// Values go in schema order after rowId, matched to columns by position.
        /// </summary>
        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(rowId, UnitConversionSystemId, Id, NativeUnitName, AlternateUnitName, ConversionFactor);
        }

        /// <summary>
        /// ConversionFactor uses Equals rather than ==, so two NaN factors count as equal (NaN ==
        /// NaN is false), while 0.0 and -0.0 still compare equal. Unit names compare by value and
        /// case-sensitively.
        /// </summary>
        internal bool ValuesEqual(UnitConversionValues other)
        {
            return ReferenceEquals(this, other)
                || (other != null
                    && UnitConversionSystemId == other.UnitConversionSystemId
                    && Id == other.Id
                    && NativeUnitName == other.NativeUnitName
                    && AlternateUnitName == other.AlternateUnitName
                    && ConversionFactor.Equals(other.ConversionFactor)
                );
        }
        #endregion

        #region Fields/Properties

        internal int UnitConversionSystemId;

        internal int Id;

        internal string NativeUnitName = string.Empty;

        internal string AlternateUnitName = string.Empty;

        internal double ConversionFactor;

        #endregion
    }
}
#pragma warning restore CS0252, CS0253
