using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class NamedNoteValues
    {
        #region Public Constants

        internal const String TableName = "NamedNote";
        internal const String BulkUpdateStoredProcedureName = "[dbo].[est_NamedNote_BulkUpdate]";
        internal const String BulkInsertStoredProcedureName = "[dbo].[est_NamedNote_BulkInsert]";
        internal const String BulkUpsertTableParameterName = "InputTable";
        internal const Int32 MaximumNameLength = 50;
        internal const String EstimateIdColumnName = "EstimateId";
        internal const String NamedNoteIdColumnName = "NamedNoteId";
        internal const String NameColumnName = "Name";
        internal const String NoteColumnName = "Note";
        internal const String ExcludeFromReportsColumnName = "ExcludeFromReports";

        #endregion

        internal Int32 Id;
        internal String Name = String.Empty;
        internal String Note = String.Empty;
        internal Boolean ExcludeFromReports;

        internal static NamedNoteValues EstimateDBRead(IDataRecord reader)
        {
            return new NamedNoteValues
            {
                Id = reader.GetInt32(0),
                Name = reader.GetString(1).TrimEnd(),
                Note = reader.GetString(2).TrimEnd(),
                ExcludeFromReports = reader.GetBoolean(3),
            };
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(
            Boolean isInsert)
        {
            List<DbParameter> result = new List<DbParameter>(6);

            if (!isInsert)
            {
                result.Add(ParameterHelper.CreateParameter(NamedNoteIdColumnName, this.Id));
            }

            result.Add(ParameterHelper.CreateParameter(NameColumnName, this.Name, MaximumNameLength));
            result.Add(ParameterHelper.CreateParameter(NoteColumnName, this.Note, -1));
            result.Add(ParameterHelper.CreateParameter(ExcludeFromReportsColumnName, this.ExcludeFromReports));

            return result;
        }

        internal NamedNoteValues ShallowCopy()
        {
            return (NamedNoteValues)this.MemberwiseClone();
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
                new DataColumn(NamedNoteIdColumnName, typeof(Int32))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(NameColumnName, typeof(String))
                {
                    AllowDBNull = false,
                    MaxLength = MaximumNameLength
                },
                new DataColumn(NoteColumnName, typeof(String))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(ExcludeFromReportsColumnName, typeof(bool))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                }
            };
        }

        internal static System.Data.DataColumn[] MultiEstimateCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(Int32))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(EstimateIdColumnName, typeof(Int32))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(NamedNoteIdColumnName, typeof(Int32))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(NameColumnName, typeof(String))
                {
                    AllowDBNull = false,
                    MaxLength = MaximumNameLength
                },
                new DataColumn(NoteColumnName, typeof(String))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(ExcludeFromReportsColumnName, typeof(bool))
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
                this.Name,
                this.Note,
                this.ExcludeFromReports
            });
        }

        internal void MultiEstimateAddTableValuedParameterRow(
            Int32 rowId,
            Int32 estimateId,
            System.Data.DataRowCollection rows)
        {
            rows.Add(new Object[]
            {
                rowId,
                estimateId,
                this.Id,
                this.Name,
                this.Note,
                this.ExcludeFromReports
            });
        }

        internal Boolean ValuesEqual(NamedNoteValues other)
        {
            return ReferenceEquals(this, other) ||
                (other != null &&
                    this.Id == other.Id &&
                    this.Name == other.Name &&
                    this.Note == other.Note &&
                    this.ExcludeFromReports == other.ExcludeFromReports);
        }
    }
}
