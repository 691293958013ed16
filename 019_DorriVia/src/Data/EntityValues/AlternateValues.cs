/*
 * Maps Alternate rows for the Estimate database only: a reader row becomes an instance, and an
 * instance becomes insert/update parameters or a row in a table-valued parameter. ValuesEqual
 * tells whether two instances hold the same values. UnitName and AlternateStatusId are the
 * nullable columns. The read leaves the field defaults in place when they are null, and the
 * parameter and row methods hand those two fields to ParameterHelper's nullable helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

#pragma warning disable CS0252, CS0253

namespace DorriVia.Data.EntityValues
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class AlternateValues
    {
        #region Constants

        internal const string TableName = "Alternate";

        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_Alternate_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_Alternate_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";

        internal const int MaximumNameLength = 50;
        internal const int MaximumDescriptionLength = 260;

        internal const string AlternateIdColumnName = "AlternateId";
        internal const string NameColumnName = "Name";
        internal const string DescriptionColumnName = "Description";
        internal const string UnitNameColumnName = "UnitName";
        internal const string AlternateStatusIdColumnName = "AlternateStatusId";
        internal const string NoteColumnName = "Note";

        internal const string EstimateIdColumnName = "EstimateId";

        #endregion

        #region DB Methods

        /// <summary>
        /// Reads columns 0 to 5 by position. When column 3 or 4 is null the field keeps its initial
        /// value, so a null UnitName reads as an empty string and a null AlternateStatusId as 0.
        /// The other four columns must be non-null or the Get calls throw.
        /// </summary>
        internal static AlternateValues EstimateDBRead(IDataRecord reader)
        {
            var entity = new AlternateValues();

            entity.Id = reader.GetInt32(0);
            entity.Name = reader.GetString(1).TrimEnd();
            entity.Description = reader.GetString(2).TrimEnd();
            if(!reader.IsDBNull(3))
            {
                entity.UnitName = reader.GetString(3).TrimEnd();
            }
            if(!reader.IsDBNull(4))
            {
                entity.AlternateStatusId = reader.GetInt32(4);
            }
            entity.Note = reader.GetString(5).TrimEnd();

            return entity;
        }

        /// <summary>
        /// Insert gives five parameters, and update gives six with AlternateId first. UnitName is
        /// sized 8, the same bound as its table-valued column; Description uses its 260 limit and
        /// Note a size of -1.
        /// </summary>
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(8);
            if(!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(AlternateIdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(UnitNameColumnName, UnitName, 8));
            parameters.Add(ParameterHelper.CreateNullableParameter(AlternateStatusIdColumnName, AlternateStatusId));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
            return parameters;
        }

        /// <summary>
        /// All fields are ints or immutable strings, so the memberwise copy can be changed without
        /// affecting this instance.
        /// </summary>
        internal AlternateValues ShallowCopy()
        {
            return (AlternateValues)this.MemberwiseClone();
        }
        #endregion

        #region Table-Valued Parameter Methods

        /// <summary>
        /// Column order must match the value order in EstimateDBAddTableValuedParameterRow. Only
        /// UnitName and AlternateStatusId allow null. Name, Description and UnitName are
        /// length-checked by the DataTable, so a 9-character UnitName makes the row add throw.
        /// </summary>
        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(AlternateIdColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(NameColumnName, typeof(String)){AllowDBNull = false, MaxLength = MaximumNameLength},
                new DataColumn(DescriptionColumnName, typeof(String)){AllowDBNull = false, MaxLength = MaximumDescriptionLength},
                new DataColumn(UnitNameColumnName, typeof(String)){AllowDBNull = true, MaxLength = 8},
                new DataColumn(AlternateStatusIdColumnName, typeof(Int32)){AllowDBNull = true, MaxLength = -1},
                new DataColumn(NoteColumnName, typeof(String)){AllowDBNull = false, MaxLength = -1},
            };
        }

        /// <summary>
        /// The two nullable fields pass through ParameterHelper.GetNullableRowParameter before
        /// being placed in their columns; the other values go in as they are.
        /// </summary>
        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(rowId, Id, Name, Description, ParameterHelper.GetNullableRowParameter(UnitName), ParameterHelper.GetNullableRowParameter(AlternateStatusId), Note);
        }

        /// <summary>
        /// Reference-equal instances match at once; otherwise all six fields must be equal, with
        /// strings compared by value and case-sensitively.
        /// </summary>
        internal bool ValuesEqual(AlternateValues other)
        {
            return ReferenceEquals(this, other)
                || (other != null
                    && Id == other.Id
                    && Name == other.Name
                    && Description == other.Description
                    && UnitName == other.UnitName
                    && AlternateStatusId == other.AlternateStatusId
                    && Note == other.Note
                );
        }
        #endregion

        #region Fields/Properties

        internal int Id;

        internal string Name = string.Empty;

        internal string Description = string.Empty;

        /// <summary>
        /// Starts empty and stays empty when the column was null on read.
        /// </summary>
        internal string UnitName = string.Empty;

        /// <summary>
        /// Stays 0 when the column was null on read.
        /// </summary>
        internal int AlternateStatusId;

        internal string Note = string.Empty;

        #endregion
    }
}
#pragma warning restore CS0252, CS0253
