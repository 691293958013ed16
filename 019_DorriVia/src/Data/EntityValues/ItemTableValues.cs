/*
 * Holds the values of one ItemTable row and moves them between the database and memory.
 * StandardDBRead builds an instance from a data record by ordinal.
 * StandardDBCreateInsertUpdateParameters turns an instance into command parameters for a single
 * insert or update. For batches, StandardDBCreateTableValuedParameterColumns defines the column
 * schema and StandardDBAddTableValuedParameterRow appends one positional row per instance, so the
 * column order must match the row's value order. ShallowCopy and ValuesEqual let callers keep an
 * original copy and check it for changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    /// <summary>
    /// Value record for an item table of a Standard DB: its Id, Name, row and column selectors
    /// and a note (the ItemTable table).
    /// </summary>
    internal sealed class ItemTableValues
    {
        /// <summary>
        /// Each limit is used twice: as the parameter size and as the MaxLength of the matching
        /// table-valued column.
        /// </summary>
        internal const int MaximumNameLength = 70;
        internal const int MaximumSelectorLength = 71;

        internal const string ItemTableIdColumnName = "ItemTableId";
        internal const string NameColumnName = "Name";
        internal const string RowSelectorColumnName = "RowSelector";
        internal const string ColSelectorColumnName = "ColSelector";
        internal const string NoteColumnName = "Note";

        /// <summary>
        /// Ordinals are ItemTableId, Name, RowSelector, ColSelector, Note.
        /// </summary>
        internal static ItemTableValues StandardDBRead(IDataRecord reader)
        {
            // TrimEnd drops padding that comes back from the store, so a stored "Shelf   " reads
            // as "Shelf" and compares equal in ValuesEqual.
            return new ItemTableValues
            {
                Id = reader.GetInt32(0),
                Name = reader.GetString(1).TrimEnd(),
                RowSelector = reader.GetString(2).TrimEnd(),
                ColSelector = reader.GetString(3).TrimEnd(),
                Note = reader.GetString(4).TrimEnd(),
            };
        }

        /// <summary>
        /// ItemTableId is sent only for updates.
        /// </summary>
        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            // The capacity of 5 fits the update case; an insert adds only four parameters.
            var parameters = new List<DbParameter>(5);
            if (!isInsert)
            {
                // On update the order is ItemTableId, Name, RowSelector, ColSelector, Note.
                parameters.Add(ParameterHelper.CreateParameter(ItemTableIdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter(RowSelectorColumnName, RowSelector, MaximumSelectorLength));
            parameters.Add(ParameterHelper.CreateParameter(ColSelectorColumnName, ColSelector, MaximumSelectorLength));
            // Note passes -1 as its size, matching the MaxLength of -1 on its table-valued column.
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
            return parameters;
        }

        internal ItemTableValues ShallowCopy()
        {
            // All fields are ints or immutable strings, so the copy can be changed without
            // affecting this instance.
            return (ItemTableValues)MemberwiseClone();
        }

        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            // RowId is the caller's row number and comes first. No column allows DBNull, and a new
            // instance starts with empty strings rather than nulls. A DataColumn with MaxLength -1
            // has no length check.
            return new[]
            {
                new DataColumn("RowId", typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(ItemTableIdColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(NameColumnName, typeof(String)){AllowDBNull = false, MaxLength = MaximumNameLength},
                new DataColumn(RowSelectorColumnName, typeof(String)){AllowDBNull = false, MaxLength = MaximumSelectorLength},
                new DataColumn(ColSelectorColumnName, typeof(String)){AllowDBNull = false, MaxLength = MaximumSelectorLength},
                new DataColumn(NoteColumnName, typeof(String)){AllowDBNull = false, MaxLength = -1},
            };
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            // DataRowCollection.Add assigns values by position, so the values must follow the
            // order of StandardDBCreateTableValuedParameterColumns. A string longer than its
            // column's MaxLength, such as a 71-character Name, is rejected by the DataColumn.
            rows.Add(rowId, Id, Name, RowSelector, ColSelector, Note);
        }

        internal bool ValuesEqual(ItemTableValues other)
        {
            // Strings are compared with ==, which is ordinal and case-sensitive, so "Row" and
            // "row" differ. A null other gives false.
            return ReferenceEquals(this, other)
                || (other != null
                    && Id == other.Id
                    && Name == other.Name
                    && RowSelector == other.RowSelector
                    && ColSelector == other.ColSelector
                    && Note == other.Note);
        }

        /// <summary>
        /// A new instance has Id 0 and empty strings, so the parameters and rows built from it
        /// carry no nulls until a field is set.
        /// </summary>
        internal int Id;

        internal string Name = string.Empty;

        internal string RowSelector = string.Empty;

        internal string ColSelector = string.Empty;

        internal string Note = string.Empty;
    }
}
