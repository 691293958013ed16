#pragma warning disable
namespace DorriVia.Data.EntityValues
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    
    
    /// <summary>
    /// Values class for the Crew TableAdapterView. Represents one row in the Estimating DB Crew or Standard DB Crew tables.
    /// </summary>
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class CrewValues
    {
        /// <summary>
        /// True if the values represent a group row, false if the values represent a crew row.
        /// </summary>
        internal bool IsGroup;

        /// <summary>
        /// The values' Id. In the Estimating DB, Crew.CrewId; in the Standard DB, Crew.CrewId.
        /// </summary>
        internal int Id;

        /// <summary>
        /// The values' Name. In the Estimating DB, Crew.Name; in the Standard DB, Crew.Name.
        /// </summary>
        internal string Name = string.Empty;

        /// <summary>
        /// The values' Description. In the Estimating DB, Crew.Description; in the Standard DB, Crew.Description.
        /// </summary>
        internal string Description = string.Empty;

        /// <summary>
        /// The values' Note. In the Estimating DB, Crew.Note; in the Standard DB, Crew.Note.
        /// </summary>
        internal string Note = string.Empty;

        internal const string TableName = "Crew";

        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_Crew_BulkUpdate]";

        internal const string BulkInsertStoredProcedureName = "[dbo].[est_Crew_BulkInsert]";

        internal const string BulkUpsertTableParameterName = "InputTable";

        internal const int MaximumNameLength = 20;

        internal const int MaximumDescriptionLength = 70;

        internal const string CrewIdColumnName = "CrewId";

        internal const string NameColumnName = "Name";

        internal const string DescriptionColumnName = "Description";

        internal const string IsGroupColumnName = "IsGroup";

        internal const string NoteColumnName = "Note";

        internal const string EstimateIdColumnName = "EstimateId";

        internal const string EstimateDBSelectEstimateIdStatement =
            @"
SELECT
    [CrewId],
    [Name],
    [Description],
    [IsGroup],
    [Note]
FROM
    [dbo].[Crew]
WHERE
    [EstimateId] = @EstimateId ";

        internal const string EstimateDBSelectEstimateIdCrewIdStatement =
            @"
SELECT
    [CrewId],
    [Name],
    [Description],
    [IsGroup],
    [Note]
FROM
    [dbo].[Crew]
WHERE
    [EstimateId] = @EstimateId
    AND [CrewId] = @CrewId ";

        internal const string EstimateDBSelectEstimateIdNameStatement =
            @"
SELECT
    [CrewId],
    [Name],
    [Description],
    [IsGroup],
    [Note]
FROM
    [dbo].[Crew]
WHERE
    [EstimateId] = @EstimateId
    AND [Name] = @Name ";

        internal const string EstimateDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[Crew] WHERE [EstimateId] = @EstimateId";

        internal const string StandardDBSelectStatement =
            @"
SELECT
    [CrewId],
    [Name],
    [Description],
    [IsGroup],
    [Note]
FROM
    [dbo].[Crew] ";

        internal const string StandardDBSelectCrewIdStatement =
            @"
SELECT
    [CrewId],
    [Name],
    [Description],
    [IsGroup],
    [Note]
FROM
    [dbo].[Crew]
WHERE
    [CrewId] = @CrewId ";

        internal const string StandardDBSelectNameStatement =
            @"
SELECT
    [CrewId],
    [Name],
    [Description],
    [IsGroup],
    [Note]
FROM
    [dbo].[Crew]
WHERE
    [Name] = @Name ";

        internal const string StandardDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[Crew]";

        internal static CrewValues EstimateDBRead(IDataRecord reader)
        {
            return new CrewValues
            {
                Id = reader.GetInt32(0),
                Name = reader.GetString(1).TrimEnd(),
                Description = reader.GetString(2).TrimEnd(),
                IsGroup = reader.GetBoolean(3),
                Note = reader.GetString(4).TrimEnd()
            };
        }

        internal static CrewValues StandardDBRead(IDataRecord reader)
        {
            return new CrewValues
            {
                Id = reader.GetInt32(0),
                Name = reader.GetString(1).TrimEnd(),
                Description = reader.GetString(2).TrimEnd(),
                IsGroup = reader.GetBoolean(3),
                Note = reader.GetString(4).TrimEnd()
            };
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            List<DbParameter> parameters = new List<DbParameter>(7);

            if (!isInsert)
                parameters.Add(ParameterHelper.CreateParameter(CrewIdColumnName, Id));

            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength));
            parameters.Add(ParameterHelper.CreateParameter(IsGroupColumnName, IsGroup));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));

            return parameters;
        }

        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            List<DbParameter> parameters = new List<DbParameter>(7);

            if (!isInsert)
                parameters.Add(ParameterHelper.CreateParameter(CrewIdColumnName, Id));

            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength));
            parameters.Add(ParameterHelper.CreateParameter(IsGroupColumnName, IsGroup));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));

            return parameters;
        }

        internal CrewValues ShallowCopy()
        {
            return (CrewValues)MemberwiseClone();
        }

        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(int))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(CrewIdColumnName, typeof(int))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(NameColumnName, typeof(string))
                {
                    AllowDBNull = false,
                    MaxLength = MaximumNameLength
                },
                new DataColumn(DescriptionColumnName, typeof(string))
                {
                    AllowDBNull = false,
                    MaxLength = MaximumDescriptionLength
                },
                new DataColumn(IsGroupColumnName, typeof(bool))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(NoteColumnName, typeof(string))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
            };
        }

        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(int))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(CrewIdColumnName, typeof(int))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(NameColumnName, typeof(string))
                {
                    AllowDBNull = false,
                    MaxLength = MaximumNameLength
                },
                new DataColumn(DescriptionColumnName, typeof(string))
                {
                    AllowDBNull = false,
                    MaxLength = MaximumDescriptionLength
                },
                new DataColumn(IsGroupColumnName, typeof(bool))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(NoteColumnName, typeof(string))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(rowId, Id, Name, Description, IsGroup, Note);
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(rowId, Id, Name, Description, IsGroup, Note);
        }

        internal bool ValuesEqual(CrewValues other)
        {
            return
                ReferenceEquals(this, other) || (other != null &&
                Id == other.Id &&
                Name == other.Name &&
                Description == other.Description &&
                IsGroup == other.IsGroup &&
                Note == other.Note);
        }
    }
}
