/*
 * Holds the column values of one ItemAttachment row and moves them between the database and memory
 * in two parallel forms, Estimate and Standard. Each form reads a record by ordinal and builds
 * parameters for a single insert or update. Each also builds the columns and rows of the
 * table-valued parameter passed to the bulk procedures. Only the Estimate form handles
 * ParentDataSourceId, as a column that may be null; ShallowCopy and ValuesEqual provide the
 * snapshot and the comparison used to detect changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

#pragma warning disable CS0252, CS0253

namespace DorriVia.Data.EntityValues
{
    /// <summary>
    /// Value record for one item attachment. The Estimate methods carry ParentDataSourceId, but
    /// the Standard methods never read, send or upload it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class ItemAttachmentValues
    {
        #region Constants

        internal const string TableName = "ItemAttachment";

        /// <summary>
        /// The bulk procedures take their rows through the table-valued parameter named by
        /// BulkUpsertTableParameterName, with columns from the CreateTableValuedParameterColumns
        /// methods.
        /// </summary>
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_ItemAttachment_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_ItemAttachment_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";

        /// <summary>
        /// The same cap limits Name in its single-row parameter and in its table-valued column.
        /// </summary>
        internal const int MaximumNameLength = 100;

        internal const string ItemAttachmentIdColumnName = "ItemAttachmentId";
        internal const string ItemIdColumnName = "ItemId";
        internal const string NameColumnName = "Name";
        internal const string DataColumnName = "Data";
        internal const string ParentDataSourceIdColumnName = "ParentDataSourceId";

        internal const string EstimateIdColumnName = "EstimateId";

        #endregion

        #region DB Methods

        /// <summary>
        /// Ordinals are Id, ItemId, Name, Data, ParentDataSourceId. A NULL parent leaves the
        /// field at 0. Data is trimmed like Name, so any trailing whitespace in it is not kept.
        /// </summary>
        internal static ItemAttachmentValues EstimateDBRead(IDataRecord reader)
        {
            var entity = new ItemAttachmentValues();

            // Name and Data are read with GetString and no NULL check, so the record must hold
            // values in those columns.
            entity.Id = reader.GetInt32(0);
            entity.ItemId = reader.GetInt32(1);
            entity.Name = reader.GetString(2).TrimEnd();
            entity.Data = reader.GetString(3).TrimEnd();
            if(!reader.IsDBNull(4))
            {
                entity.ParentDataSourceId = reader.GetInt32(4);
            }

            return entity;
        }

        /// <summary>
        /// Reads only the first four ordinals, so ParentDataSourceId keeps its default of 0.
        /// </summary>
        internal static ItemAttachmentValues StandardDBRead(IDataRecord reader)
        {
            return new ItemAttachmentValues
            {
                Id = reader.GetInt32(0),
                ItemId = reader.GetInt32(1),
                Name = reader.GetString(2).TrimEnd(),
                Data = reader.GetString(3).TrimEnd(),
            };
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(7);
            // The id parameter goes only with updates; an insert sends the other values without
            // it.
            if(!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(ItemAttachmentIdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(ItemIdColumnName, ItemId));
            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            // Data is given -1 as its length, and its table-valued column is likewise given no
            // limit, while Name is held to MaximumNameLength.
            parameters.Add(ParameterHelper.CreateParameter(DataColumnName, Data, -1));
            // The parent is the only value sent through the nullable helper, matching the only
            // column of the table-valued form that allows null.
            parameters.Add(ParameterHelper.CreateNullableParameter(ParentDataSourceIdColumnName, ParentDataSourceId));
            return parameters;
        }

        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(6);
            if(!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(ItemAttachmentIdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(ItemIdColumnName, ItemId));
            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter(DataColumnName, Data, -1));
            return parameters;
        }

        internal ItemAttachmentValues ShallowCopy()
        {
            // Every field is a value type or an immutable string, so neither record can change
            // through the other after copying.
            return (ItemAttachmentValues)this.MemberwiseClone();
        }
        #endregion

        #region Table-Valued Parameter Methods

        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            // The column order must match the value order in EstimateDBAddTableValuedParameterRow,
            // because DataRowCollection.Add assigns values by position. RowId comes first and
            // holds the caller's row number; a MaxLength of -1 means no length limit.
            return new[]
            {
                new DataColumn("RowId", typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(ItemAttachmentIdColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(ItemIdColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(NameColumnName, typeof(String)){AllowDBNull = false, MaxLength = MaximumNameLength},
                new DataColumn(DataColumnName, typeof(String)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(ParentDataSourceIdColumnName, typeof(Int32)){AllowDBNull = true, MaxLength = -1},
            };
        }

        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(ItemAttachmentIdColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(ItemIdColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(NameColumnName, typeof(String)){AllowDBNull = false, MaxLength = MaximumNameLength},
                new DataColumn(DataColumnName, typeof(String)){AllowDBNull = false, MaxLength = -1},
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            // The Id is part of every row, inserts included, since its column does not allow null;
            // for example rowId 1, Id 0 and ItemId 12 give the row (1, 0, 12, Name, Data, parent).
            rows.Add(rowId, Id, ItemId, Name, Data, ParameterHelper.GetNullableRowParameter(ParentDataSourceId));
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(rowId, Id, ItemId, Name, Data);
        }

        internal bool ValuesEqual(ItemAttachmentValues other)
        {
            // Strings compare by value. ParentDataSourceId is compared in both forms, and a
            // Standard record always holds 0 there.
            return ReferenceEquals(this, other)
                || (other != null
                    && Id == other.Id
                    && ItemId == other.ItemId
                    && Name == other.Name
                    && Data == other.Data
                    && ParentDataSourceId == other.ParentDataSourceId
                );
        }
        #endregion

        #region Fields/Properties

        internal int Id;

        internal int ItemId;

        internal string Name = string.Empty;

        internal string Data = string.Empty;

        /// <summary>
        /// Stays 0 unless EstimateDBRead finds a value in the column.
        /// </summary>
        internal int ParentDataSourceId;

        #endregion
    }
}
#pragma warning restore CS0252, CS0253
