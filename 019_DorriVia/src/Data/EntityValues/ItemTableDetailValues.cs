/*
 * Holds one ItemTableDetail row, a cell placed by ItemTableId, RowNumber and ColumnNumber, and
 * moves it between a Standard database and memory. StandardDBRead fills it by ordinal, and
 * StandardDBCreateInsertUpdateParameters builds the parameters for a single insert or update. The
 * table-valued column and row methods share one column order to fill a table-valued parameter.
 * ShallowCopy takes a snapshot of a record and ValuesEqual compares two records field by field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    /// <summary>
    /// Value record for one cell of an item table (the ItemTableDetail table). PhaseCode and
    /// ItemCode name the item of the cell and may be NULL.
    /// </summary>
    internal sealed class ItemTableDetailValues
    {
        /// <summary>
        /// These caps apply both to the single-row parameters and to the table-valued string
        /// columns; DetailType holds a single character.
        /// </summary>
        internal const int MaximumDetailTypeLength = 1;
        internal const int MaximumPhaseCodeLength = 20;
        internal const int MaximumItemCodeLength = 15;
        internal const int MaximumCalculationTextLength = 200;

        internal const string ItemTableDetailIdColumnName = "ItemTableDetailId";
        internal const string ItemTableIdColumnName = "ItemTableId";
        internal const string RowNumberColumnName = "RowNumber";
        internal const string ColumnNumberColumnName = "ColumnNumber";
        internal const string DetailTypeColumnName = "DetailType";
        internal const string PhaseCodeColumnName = "PhaseCode";
        internal const string ItemCodeColumnName = "ItemCode";
        internal const string CalculationTextColumnName = "CalculationText";
        internal const string LimitColumnName = "Limit";

        /// <summary>
        /// Ordinals are ItemTableDetailId, ItemTableId, RowNumber, ColumnNumber, DetailType,
        /// PhaseCode, ItemCode, CalculationText, Limit; NULL codes read as empty.
        /// </summary>
        internal static ItemTableDetailValues StandardDBRead(IDataRecord reader)
        {
            // Trailing whitespace is trimmed from every string, so an ItemCode read as "AB  " is
            // kept as "AB". DetailType, CalculationText and Limit are read with no NULL check.
            return new ItemTableDetailValues
            {
                Id = reader.GetInt32(0),
                ItemTableId = reader.GetInt32(1),
                RowNumber = reader.GetInt32(2),
                ColumnNumber = reader.GetInt32(3),
                DetailType = reader.GetString(4).TrimEnd(),
                PhaseCode = reader.IsDBNull(5) ? string.Empty : reader.GetString(5).TrimEnd(),
                ItemCode = reader.IsDBNull(6) ? string.Empty : reader.GetString(6).TrimEnd(),
                CalculationText = reader.GetString(7).TrimEnd(),
                Limit = reader.GetDouble(8),
            };
        }

        /// <summary>
        /// ItemTableDetailId is sent only for updates; empty codes are sent as NULL.
        /// </summary>
        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            // Nine is the parameter count for an update; an insert sends eight, without the id.
            var parameters = new List<DbParameter>(9);
            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(ItemTableDetailIdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(ItemTableIdColumnName, ItemTableId));
            parameters.Add(ParameterHelper.CreateParameter(RowNumberColumnName, RowNumber));
            parameters.Add(ParameterHelper.CreateParameter(ColumnNumberColumnName, ColumnNumber));
            parameters.Add(ParameterHelper.CreateParameter(DetailTypeColumnName, DetailType, MaximumDetailTypeLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(PhaseCodeColumnName, PhaseCode, MaximumPhaseCodeLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(ItemCodeColumnName, ItemCode, MaximumItemCodeLength));
            parameters.Add(ParameterHelper.CreateParameter(CalculationTextColumnName, CalculationText, MaximumCalculationTextLength));
            parameters.Add(ParameterHelper.CreateParameter(LimitColumnName, Limit));
            return parameters;
        }

        internal ItemTableDetailValues ShallowCopy()
        {
            // Every field is a value type or an immutable string, so neither record can change
            // through the other after copying.
            return (ItemTableDetailValues)MemberwiseClone();
        }

        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            // The column order must match the value order in StandardDBAddTableValuedParameterRow,
            // because DataRowCollection.Add assigns values by position. Only the two code columns
            // allow null, and a MaxLength of -1 means no length limit.
            return new[]
            {
                new DataColumn("RowId", typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(ItemTableDetailIdColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(ItemTableIdColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(RowNumberColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(ColumnNumberColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(DetailTypeColumnName, typeof(String)){AllowDBNull = false, MaxLength = MaximumDetailTypeLength},
                new DataColumn(PhaseCodeColumnName, typeof(String)){AllowDBNull = true, MaxLength = MaximumPhaseCodeLength},
                new DataColumn(ItemCodeColumnName, typeof(String)){AllowDBNull = true, MaxLength = MaximumItemCodeLength},
                new DataColumn(CalculationTextColumnName, typeof(String)){AllowDBNull = false, MaxLength = MaximumCalculationTextLength},
                new DataColumn(LimitColumnName, typeof(Double)){AllowDBNull = false, MaxLength = -1},
            };
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            // The Id is part of every row, inserts included, since its column does not allow null;
            // for example rowId 3 places the cell values after the number 3 in the row.
            rows.Add(rowId, Id, ItemTableId, RowNumber, ColumnNumber, DetailType,
                ParameterHelper.GetNullableRowParameter(PhaseCode), ParameterHelper.GetNullableRowParameter(ItemCode),
                CalculationText, Limit);
        }

        internal bool ValuesEqual(ItemTableDetailValues other)
        {
            // NULL codes read as empty strings, so a record read with a NULL PhaseCode equals one
            // whose PhaseCode is empty. Limit is compared exactly with ==.
            return ReferenceEquals(this, other)
                || (other != null
                    && Id == other.Id
                    && ItemTableId == other.ItemTableId
                    && RowNumber == other.RowNumber
                    && ColumnNumber == other.ColumnNumber
                    && DetailType == other.DetailType
                    && PhaseCode == other.PhaseCode
                    && ItemCode == other.ItemCode
                    && CalculationText == other.CalculationText
                    && Limit == other.Limit);
        }

        internal int Id;

        internal int ItemTableId;

        internal int RowNumber;

        internal int ColumnNumber;

        internal string DetailType = string.Empty;

        internal string PhaseCode = string.Empty;

        internal string ItemCode = string.Empty;

        internal string CalculationText = string.Empty;

        /// <summary>
        /// Read with GetDouble and sent as a plain parameter, so this value is never NULL.
        /// </summary>
        internal double Limit;
    }
}
