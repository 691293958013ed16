#pragma warning disable
namespace DorriVia.Data.EntityValues
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    
    
    /// <summary>
    /// Values class for the CrewResource TableAdapterView. Represents one row in the Estimating DB CrewResource or Standard DB CrewResource tables.
    /// </summary>
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class CrewResourceValues
    {
        /// <summary>
        /// The values' Id. In the Estimating DB, CrewResource.CrewResourceId; in the Standard DB, CrewResource.CrewResourceId.
        /// </summary>
        internal int Id;

        /// <summary>
        /// The values' Category. In the Estimating DB, CrewResource.Category; in the Standard DB, CrewResource.Category.
        /// </summary>
        internal int Category;

        /// <summary>
        /// The values' Name. In the Estimating DB, CrewResource.Name; in the Standard DB, CrewResource.Name.
        /// </summary>
        internal string Name = string.Empty;

        /// <summary>
        /// The values' Description. In the Estimating DB, CrewResource.Description; in the Standard DB, CrewResource.Description.
        /// </summary>
        internal string Description = string.Empty;

        /// <summary>
        /// The values' AlternateName. In the Estimating DB, CrewResource.AlternateName; in the Standard DB, CrewResource.AlternateName.
        /// </summary>
        internal string AlternateName = string.Empty;

        /// <summary>
        /// The values' Note. In the Estimating DB, CrewResource.Note; in the Standard DB, CrewResource.Note.
        /// </summary>
        internal string Note = string.Empty;

        internal const string TableName = "CrewResource";

        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_CrewResource_BulkUpdate]";

        internal const string BulkInsertStoredProcedureName = "[dbo].[est_CrewResource_BulkInsert]";

        internal const string BulkUpsertTableParameterName = "InputTable";

        internal const int MaximumNameLength = 20;

        internal const int MaximumDescriptionLength = 70;

        internal const int MaximumAlternateNameLength = 20;

        internal const string CrewResourceIdColumnName = "CrewResourceId";

        internal const string CategoryColumnName = "Category";

        internal const string NameColumnName = "Name";

        internal const string DescriptionColumnName = "Description";

        internal const string AlternateNameColumnName = "AlternateName";

        internal const string NoteColumnName = "Note";

        internal const string EstimateIdColumnName = "EstimateId";

        internal const string EstimateDBSelectEstimateIdStatement =
            @"
SELECT
    [CrewResourceId],
    [Category],
    [Name],
    [Description],
    [AlternateName],
    [Note]
FROM
    [dbo].[CrewResource]
WHERE
    [EstimateId] = @EstimateId ";

        internal const string EstimateDBSelectEstimateIdCrewResourceIdStatement =
            @"
SELECT
    [CrewResourceId],
    [Category],
    [Name],
    [Description],
    [AlternateName],
    [Note]
FROM
    [dbo].[CrewResource]
WHERE
    [EstimateId] = @EstimateId
    AND [CrewResourceId] = @CrewResourceId ";

        internal const string EstimateDBSelectEstimateIdNameStatement =
            @"
SELECT
    [CrewResourceId],
    [Category],
    [Name],
    [Description],
    [AlternateName],
    [Note]
FROM
    [dbo].[CrewResource]
WHERE
    [EstimateId] = @EstimateId
    AND [Name] = @Name ";

        internal const string EstimateDBSelectEstimateIdCategoryStatement =
            @"
SELECT
    [CrewResourceId],
    [Category],
    [Name],
    [Description],
    [AlternateName],
    [Note]
FROM
    [dbo].[CrewResource]
WHERE
    [EstimateId] = @EstimateId
    AND [Category] = @Category ";

        internal const string EstimateDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[CrewResource] WHERE [EstimateId] = @EstimateId";

        internal const string StandardDBSelectStatement =
            @"
SELECT
    [CrewResourceId],
    [Category],
    [Name],
    [Description],
    [AlternateName],
    [Note]
FROM
    [dbo].[CrewResource] ";

        internal const string StandardDBSelectCrewResourceIdStatement =
            @"
SELECT
    [CrewResourceId],
    [Category],
    [Name],
    [Description],
    [AlternateName],
    [Note]
FROM
    [dbo].[CrewResource]
WHERE
    [CrewResourceId] = @CrewResourceId ";

        internal const string StandardDBSelectNameStatement =
            @"
SELECT
    [CrewResourceId],
    [Category],
    [Name],
    [Description],
    [AlternateName],
    [Note]
FROM
    [dbo].[CrewResource]
WHERE
    [Name] = @Name ";

        internal const string StandardDBSelectCategoryStatement =
            @"
SELECT
    [CrewResourceId],
    [Category],
    [Name],
    [Description],
    [AlternateName],
    [Note]
FROM
    [dbo].[CrewResource]
WHERE
    [Category] = @Category ";

        internal const string StandardDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[CrewResource]";

        internal static CrewResourceValues EstimateDBRead(IDataRecord reader)
        {
            return new CrewResourceValues
            {
                Id = reader.GetInt32(0),
                Category = reader.GetInt32(1),
                Name = reader.GetString(2).TrimEnd(),
                Description = reader.GetString(3).TrimEnd(),
                AlternateName = reader.GetString(4).TrimEnd(),
                Note = reader.GetString(5).TrimEnd()
            };
        }

        internal static CrewResourceValues StandardDBRead(IDataRecord reader)
        {
            return new CrewResourceValues
            {
                Id = reader.GetInt32(0),
                Category = reader.GetInt32(1),
                Name = reader.GetString(2).TrimEnd(),
                Description = reader.GetString(3).TrimEnd(),
                AlternateName = reader.GetString(4).TrimEnd(),
                Note = reader.GetString(5).TrimEnd()
            };
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            List<DbParameter> parameters = new List<DbParameter>(8);

            if (!isInsert)
                parameters.Add(ParameterHelper.CreateParameter(CrewResourceIdColumnName, Id));

            parameters.Add(ParameterHelper.CreateParameter(CategoryColumnName, Category));
            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength));
            parameters.Add(ParameterHelper.CreateParameter(AlternateNameColumnName, AlternateName, MaximumAlternateNameLength));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));

            return parameters;
        }

        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            List<DbParameter> parameters = new List<DbParameter>(8);

            if (!isInsert)
                parameters.Add(ParameterHelper.CreateParameter(CrewResourceIdColumnName, Id));

            parameters.Add(ParameterHelper.CreateParameter(CategoryColumnName, Category));
            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, Description, MaximumDescriptionLength));
            parameters.Add(ParameterHelper.CreateParameter(AlternateNameColumnName, AlternateName, MaximumAlternateNameLength));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));

            return parameters;
        }

        internal CrewResourceValues ShallowCopy()
        {
            return (CrewResourceValues)MemberwiseClone();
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
                new DataColumn(CrewResourceIdColumnName, typeof(int))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(CategoryColumnName, typeof(int))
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
                new DataColumn(AlternateNameColumnName, typeof(string))
                {
                    AllowDBNull = false,
                    MaxLength = MaximumAlternateNameLength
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
                new DataColumn(CrewResourceIdColumnName, typeof(int))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(CategoryColumnName, typeof(int))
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
                new DataColumn(AlternateNameColumnName, typeof(string))
                {
                    AllowDBNull = false,
                    MaxLength = MaximumAlternateNameLength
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
            rows.Add(rowId, Id, Category, Name, Description, AlternateName, Note);
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(rowId, Id, Category, Name, Description, AlternateName, Note);
        }

        internal bool ValuesEqual(CrewResourceValues other)
        {
            return
                ReferenceEquals(this, other) || (other != null &&
                Id == other.Id &&
                Category == other.Category &&
                Name == other.Name &&
                Description == other.Description &&
                AlternateName == other.AlternateName &&
                Note == other.Note);
        }
    }
}
