using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    /// <summary>
    /// Values for the ReportLayout entity.
    /// </summary>
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class ReportLayoutValues
    {
        #region Constants

        /// <summary>
        /// The table name.
        /// </summary>
        internal const string TableName = "ReportLayout";

        /// <summary>
        /// The bulk update stored procedure name.
        /// </summary>
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_ReportLayout_BulkUpdate]";

        /// <summary>
        /// The bulk insert stored procedure name.
        /// </summary>
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_ReportLayout_BulkInsert]";

        /// <summary>
        /// The bulk upsert data table parameter name.
        /// </summary>
        internal const string BulkUpsertTableParameterName = "InputTable";

        /// <summary>
        /// The maximum name length.
        /// </summary>
        internal const int MaximumNameLength = 50;

        /// <summary>
        /// The maximum report type length.
        /// </summary>
        internal const int MaximumReportTypeLength = 50;

        /// <summary>
        /// The maximum user name length.
        /// </summary>
        internal const int MaximumUserNameLength = 128;

        /// <summary>
        /// The id column name.
        /// </summary>
        internal const string IdColumnName = "Id";

        /// <summary>
        /// The name column name.
        /// </summary>
        internal const string NameColumnName = "Name";

        /// <summary>
        /// The comment column name.
        /// </summary>
        internal const string CommentColumnName = "Comment";

        /// <summary>
        /// The report type column name.
        /// </summary>
        internal const string ReportTypeColumnName = "ReportType";

        /// <summary>
        /// The user name column name.
        /// </summary>
        internal const string UserNameColumnName = "UserName";

        #endregion Constants

        #region Values

        /// <summary>
        /// The id.
        /// </summary>
        internal int Id;

        /// <summary>
        /// The name.
        /// </summary>
        internal string Name = String.Empty;

        /// <summary>
        /// The comment.
        /// </summary>
        internal string Comment = String.Empty;

        /// <summary>
        /// The report type.
        /// </summary>
        internal string ReportType = String.Empty;

        /// <summary>
        /// The user name.
        /// </summary>
        internal string UserName = String.Empty;

        #endregion Values

        #region DatabaseAccess

        /// <summary>
        /// Create an instance with data from the reader.
        /// </summary>
        /// <param name="reader">The data record.</param>
        /// <returns>The created instance.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "ordinal", Justification = "ordinal may be unused")]
        internal static ReportLayoutValues EstimateDBRead(IDataRecord reader)
        {
            var information = new ReportLayoutValues()
            {
                Id = reader.GetInt32(0),
                Name = reader.GetString(1).TrimEnd(),
                Comment = reader.GetString(2).TrimEnd(),
                ReportType = reader.GetString(3).TrimEnd(),
                UserName = reader.GetString(4).TrimEnd(),
            };

            return information;
        }

        /// <summary>
        /// Creates the parameters for insert or update.
        /// </summary>
        /// <param name="isInsert">Whether it is an insert.</param>
        /// <returns>The created parameters.</returns>
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(7);
            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(ReportLayoutValues.IdColumnName, this.Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(ReportLayoutValues.NameColumnName, this.Name, 50));
            parameters.Add(ParameterHelper.CreateParameter(ReportLayoutValues.CommentColumnName, this.Comment, -1));
            parameters.Add(ParameterHelper.CreateParameter(ReportLayoutValues.ReportTypeColumnName, this.ReportType, 50));
            parameters.Add(ParameterHelper.CreateParameter(ReportLayoutValues.UserNameColumnName, this.UserName, ReportLayoutValues.MaximumUserNameLength));

            return parameters;
        }

        #endregion DatabaseAccess

        #region EntityValues

        /// <summary>
        /// Creates a shallow copy.
        /// </summary>
        /// <returns>The created copy.</returns>
        internal ReportLayoutValues ShallowCopy()
        {
            return (ReportLayoutValues)this.MemberwiseClone();
        }

        #endregion EntityValues

        #region BulkUpsertProcedures

        /// <summary>
        /// Creates a data table in the form of the bulk upsert table valued parameter schema.
        /// </summary>
        /// <returns>The created columns.</returns>
        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ReportLayoutValues.IdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ReportLayoutValues.NameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn(ReportLayoutValues.CommentColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ReportLayoutValues.ReportTypeColumnName, typeof(string)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn(ReportLayoutValues.UserNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = ReportLayoutValues.MaximumUserNameLength },
            };
        }

        /// <summary>
        /// Add table valued parameter row.
        /// </summary>
        /// <param name="rowId">The row id.</param>
        /// <param name="rows">The rows to add to.</param>
        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(new object[]
            {
                rowId,
                this.Id,
                this.Name,
                this.Comment,
                this.ReportType,
                this.UserName,
            });
        }

        #endregion BulkUpsertProcedures

        /// <summary>
        /// Gets whether the values are equal.
        /// </summary>
        /// <param name="other">The other values to compare.</param>
        /// <returns>Whether the values are equal.</returns>
        internal bool ValuesEqual(ReportLayoutValues other)
        {
            return object.ReferenceEquals(this, other) || (other != null
                && this.Id == other.Id
                && this.Name == other.Name
                && this.Comment == other.Comment
                && this.ReportType == other.ReportType
                && this.UserName == other.UserName
                );
        }
    }
}
