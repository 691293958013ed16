/*
 * Maps one AlternateStatus row between a database reader, command parameters and a table-valued
 * parameter row, with Estimate and Standard variants that are identical here. The read methods
 * build an instance from columns 0 to 4 by position, and the parameter methods turn its fields
 * back into a list for insert or update. The table-valued methods work in two steps: a schema
 * method builds the columns, then a row method appends one row per instance to a table built from
 * them. ValuesEqual compares field by field, and ShallowCopy gives a fully independent copy
 * because every field is a value type or a string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

#pragma warning disable CS0252, CS0253

namespace DorriVia.Data.EntityValues
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class AlternateStatusValues
    {
        #region Constants

        internal const string TableName = "AlternateStatus";

        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_AlternateStatus_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_AlternateStatus_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";

        /// <summary>
        /// Shared by the Name insert/update parameter and the Name column of the table-valued
        /// schema, where the DataColumn enforces it: a 51-character Name makes the row add throw.
        /// </summary>
        internal const int MaximumNameLength = 50;

        internal const string AlternateStatusIdColumnName = "AlternateStatusId";
        internal const string NameColumnName = "Name";
        internal const string IncludedColumnName = "Included";
        internal const string OrderColumnName = "Order";
        internal const string NoteColumnName = "Note";

        internal const string EstimateIdColumnName = "EstimateId";

        #endregion

        #region DB Methods

        /// <summary>
        /// Reads by ordinal, so the query must return id, name, included, order and note in exactly
        /// that order, none of them null, or the Get calls throw or read the wrong field. Strings
        /// lose trailing spaces, so "Open   " is stored as "Open" and then matches an unpadded
        /// "Open" in ValuesEqual.
        /// </summary>
        internal static AlternateStatusValues EstimateDBRead(IDataRecord reader)
        {
            return new AlternateStatusValues
            {
                Id = reader.GetInt32(0),
                Name = reader.GetString(1).TrimEnd(),
                Included = reader.GetBoolean(2),
                Order = reader.GetInt32(3),
                Note = reader.GetString(4).TrimEnd(),
            };
        }

        /// <summary>
        /// Same column order, non-null rule and trimming as EstimateDBRead.
        /// </summary>
        internal static AlternateStatusValues StandardDBRead(IDataRecord reader)
        {
            return new AlternateStatusValues
            {
                Id = reader.GetInt32(0),
                Name = reader.GetString(1).TrimEnd(),
                Included = reader.GetBoolean(2),
                Order = reader.GetInt32(3),
                Note = reader.GetString(4).TrimEnd(),
            };
        }

        /// <summary>
        /// Parameters follow column order; on update the id comes first, on insert it is left out,
        /// so an insert yields four parameters and an update five. Name is capped at
        /// MaximumNameLength, while Note is passed with a size of -1, matching its table-valued
        /// column, which has no MaxLength.
        /// </summary>
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(7);
            if(!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(AlternateStatusIdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter(IncludedColumnName, Included));
            parameters.Add(ParameterHelper.CreateParameter(OrderColumnName, Order));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
            return parameters;
        }

        /// <summary>
        /// Same parameter set and order as EstimateDBCreateInsertUpdateParameters.
        /// </summary>
        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(7);
            if(!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(AlternateStatusIdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter(IncludedColumnName, Included));
            parameters.Add(ParameterHelper.CreateParameter(OrderColumnName, Order));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
            return parameters;
        }

        /// <summary>
        /// MemberwiseClone copies every field, and since they are ints, a bool and immutable
        /// strings, changing the copy never alters this instance.
        /// </summary>
        internal AlternateStatusValues ShallowCopy()
        {
            return (AlternateStatusValues)this.MemberwiseClone();
        }
        #endregion

        #region Table-Valued Parameter Methods

        /// <summary>
        /// RowId comes first, then the entity columns in the order
        /// EstimateDBAddTableValuedParameterRow supplies values. No column accepts null; MaxLength
        /// -1 means unbounded, so only Name is length-checked, at 50.
        /// </summary>
        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(AlternateStatusIdColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(NameColumnName, typeof(String)){AllowDBNull = false, MaxLength = MaximumNameLength},
                new DataColumn(IncludedColumnName, typeof(Boolean)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(OrderColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(NoteColumnName, typeof(String)){AllowDBNull = false, MaxLength = -1},
            };
        }

        /// <summary>
        /// Same schema as the Estimate variant; StandardDBAddTableValuedParameterRow fills it.
        /// </summary>
        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(AlternateStatusIdColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(NameColumnName, typeof(String)){AllowDBNull = false, MaxLength = MaximumNameLength},
                new DataColumn(IncludedColumnName, typeof(Boolean)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(OrderColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(NoteColumnName, typeof(String)){AllowDBNull = false, MaxLength = -1},
            };
        }

        /// <summary>
        /// DataRowCollection.Add matches values to columns by position, so this argument order must
        /// follow the schema; rowId fills the leading RowId column with whatever the caller passes.
        /// </summary>
        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(rowId, Id, Name, Included, Order, Note);
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(rowId, Id, Name, Included, Order, Note);
        }

        /// <summary>
        /// True at once for the same instance; otherwise false for null and true only when all five
        /// fields match. Strings compare by value and case-sensitively, so "Open" and "open"
        /// differ.
        /// </summary>
        internal bool ValuesEqual(AlternateStatusValues other)
        {
            return ReferenceEquals(this, other)
                || (other != null
                    && Id == other.Id
                    && Name == other.Name
                    && Included == other.Included
                    && Order == other.Order
                    && Note == other.Note
                );
        }
        #endregion

        #region Fields/Properties

        /// <summary>
        /// Row key, read from column 0 and sent as a parameter only on update.
        /// </summary>
        internal int Id;

        internal string Name = string.Empty;

        internal bool Included;

        internal int Order;

        internal string Note = string.Empty;

        #endregion
    }
}
#pragma warning restore CS0252, CS0253
