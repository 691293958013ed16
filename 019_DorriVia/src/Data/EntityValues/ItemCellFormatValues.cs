/*
 * Maps one row of the ItemCellFormat table to plain fields and back, for the stored procedures and
 * table-valued parameters named in the constants. A row read from the database becomes an instance
 * through EstimateDBRead, and the instance turns into either single-row command parameters or one
 * row of a table-valued parameter. ShallowCopy and ValuesEqual let a caller keep a snapshot and
 * later check whether anything changed.
 */
namespace DorriVia.Data.EntityValues
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class ItemCellFormatValues
    {
        internal const global::System.String TableName = "ItemCellFormat";
        internal const global::System.String BulkUpdateStoredProcedureName = "[dbo].[est_ItemCellFormat_BulkUpdate]";
        internal const global::System.String BulkInsertStoredProcedureName = "[dbo].[est_ItemCellFormat_BulkInsert]";
        internal const global::System.String BulkUpsertTableParameterName = "InputTable";
        internal const global::System.String EstimateIdColumnName = "EstimateId";
        internal const global::System.String ItemCellFormatIdColumnName = "ItemCellFormatId";
        internal const global::System.String ItemIdColumnName = "ItemId";
        internal const global::System.String ColumnIdColumnName = "ColumnId";
        internal const global::System.String BackgroundColorColumnName = "BackgroundColor";
        internal const global::System.String TagColumnName = "Tag";

        /// <summary>
        /// Holds the ItemCellFormatId key; it is left out of insert parameters and sent for
        /// updates.
        /// </summary>
        internal int Id;
        internal int ItemId;
        internal int ColumnId;
        internal int BackgroundColor;
        internal string Tag = string.Empty;

        internal static ItemCellFormatValues EstimateDBRead(global::System.Data.IDataRecord reader)
        {
            // Reads by column position, so the query must return Id, ItemId, ColumnId,
            // BackgroundColor and Tag in that order; trailing whitespace is cut from Tag, so "red
            // " becomes "red".
            return new ItemCellFormatValues
                {
                      Id = reader.GetInt32(0)
                    , ItemId = reader.GetInt32(1)
                    , ColumnId = reader.GetInt32(2)
                    , BackgroundColor = reader.GetInt32(3)
                    , Tag = reader.GetString(4).TrimEnd()
                };
        }

        internal global::System.Collections.Generic.List<global::System.Data.Common.DbParameter> EstimateDBCreateInsertUpdateParameters(global::System.Boolean isInsert)
        {
            global::System.Collections.Generic.List<global::System.Data.Common.DbParameter> parameters = new global::System.Collections.Generic.List<global::System.Data.Common.DbParameter>(7);
            // Insert builds four parameters without the key; update puts ItemCellFormatId first
            // and builds five.
            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter("ItemCellFormatId", Id));
            }
            parameters.Add(ParameterHelper.CreateParameter("ItemId", ItemId));
            parameters.Add(ParameterHelper.CreateParameter("ColumnId", ColumnId));
            parameters.Add(ParameterHelper.CreateParameter("BackgroundColor", BackgroundColor));
            parameters.Add(ParameterHelper.CreateParameter("Tag", Tag, -1));
            return parameters;
        }

        internal ItemCellFormatValues ShallowCopy()
        {
            // Every field is an int or an immutable string, so the copy shares nothing that can be
            // changed through the original.
            return (ItemCellFormatValues)MemberwiseClone();
        }

        internal static global::System.Data.DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            // These columns must keep the same order as the values array in
            // EstimateDBAddTableValuedParameterRow, because rows are added by position.
            return new global::System.Data.DataColumn[]
            {
                  new global::System.Data.DataColumn("RowId", typeof(global::System.Int32)) { AllowDBNull = false, MaxLength = -1 }
                , new global::System.Data.DataColumn("ItemCellFormatId", typeof(global::System.Int32)) { AllowDBNull = false, MaxLength = -1 }
                , new global::System.Data.DataColumn("ItemId", typeof(global::System.Int32)) { AllowDBNull = false, MaxLength = -1 }
                , new global::System.Data.DataColumn("ColumnId", typeof(global::System.Int32)) { AllowDBNull = false, MaxLength = -1 }
                , new global::System.Data.DataColumn("BackgroundColor", typeof(global::System.Int32)) { AllowDBNull = false, MaxLength = -1 }
                , new global::System.Data.DataColumn("Tag", typeof(global::System.String)) { AllowDBNull = false, MaxLength = -1 }
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(global::System.Int32 rowId, global::System.Data.DataRowCollection rows)
        {
            // The caller supplies rowId, which takes the first RowId column ahead of the entity's
            // own fields.
            rows.Add(new object[]{ rowId, Id, ItemId, ColumnId, BackgroundColor, Tag });
        }

        internal bool ValuesEqual(ItemCellFormatValues other)
        {
            // Returns true at once for the same instance and false for null; Tag is compared with
            // ==, which is ordinal and case-sensitive, so "Red" and "red" count as different.
            return object.ReferenceEquals(this, other) ||
            (
                other != null &&
                this.Id == other.Id &&
                this.ItemId == other.ItemId &&
                this.ColumnId == other.ColumnId &&
                this.BackgroundColor == other.BackgroundColor &&
                this.Tag == other.Tag
            );
        }
    }
}
