using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;

namespace DorriVia.Data.EntityValues
{
    ///<summary>
    /// Provides a strong-typed row value holder for the <c>dbo.XmlStorage</c> table.
    ///</summary>
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class XmlStorageValues
    {
        ///<summary>
        /// Left as an internal field for the sake of ease of access.
        ///</summary>
        internal int Id;

        ///<summary>
        /// Left as an internal field for the sake of ease of access.
        ///</summary>
        internal string Name = string.Empty;

        ///<summary>
        /// Left as an internal field for the sake of ease of access.
        ///</summary>
        internal string Data = string.Empty;

        ///<summary>
        /// Creates a simple holder for the row values.
        ///</summary>
        ///<param name="reader">The DataReader to pull the values from.</param>
        ///<returns>Strong-typed XmlStorageValues.</returns>
        internal static XmlStorageValues EstimateDBRead(IDataRecord reader) => new XmlStorageValues {Id = reader.GetInt32(0), Name = reader.GetString(1).TrimEnd(), Data = reader.GetString(2).TrimEnd()};

        ///<summary>
        /// Creates a simple holder for the row values.
        ///</summary>
        ///<param name="reader">The DataReader to pull the values from.</param>
        ///<returns>Strong-typed XmlStorageValues.</returns>
        internal static XmlStorageValues StandardDBRead(IDataRecord reader) => new XmlStorageValues {Id = reader.GetInt32(0), Name = reader.GetString(1).TrimEnd(), Data = reader.GetString(2).TrimEnd()};

        ///<summary>
        /// Identifies the table these values are for.
        ///</summary>
        internal const string TableName = "XmlStorage";

        ///<summary>
        /// Identifies the stored procedure to use when bulk updating an existing database.
        ///</summary>
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_XmlStorage_BulkUpdate]";

        ///<summary>
        /// Identifies the stored procedure to use when bulk inserting an existing database.
        ///</summary>
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_XmlStorage_BulkInsert]";

        ///<summary>
        /// Identifies the table-valued parameter name to use when bulk updating or bulk inserting.
        ///</summary>
        internal const string BulkUpsertTableParameterName = "InputTable";

        ///<summary>
        /// Defines the field size of <see cref="Name"/>
        ///</summary>
        internal const int MaximumNameLength = 150;

        ///<summary>
        /// Defines the name of the XmlStorageId column in the table.
        ///</summary>
        internal const string XmlStorageIdColumnName = "XmlStorageId";

        ///<summary>
        /// Defines the name of the Name column in the table.
        ///</summary>
        internal const string NameColumnName = "Name";

        ///<summary>
        /// Defines the name of the Data column in the table.
        ///</summary>
        internal const string DataColumnName = "Data";

        ///<summary>
        /// Defines the name of the EstimateId column in the table.
        ///</summary>
        internal const string EstimateIdColumnName = "EstimateId";

        ///<summary>
        /// Creates the list of <see cref="DbParameter"/> objects for certain <see cref="QueryCommandConfiguration"/> operations.
        ///</summary>
        ///<param name="isInsert">True if this is for an insert; false otherwise.</param>
        ///<returns>List of DbParameter objects to complete the configuration object.</returns>
        [SuppressMessage("ReSharper", "FormatStringProblem")]
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(5);
            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(XmlStorageIdColumnName, Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter(DataColumnName, Data, -1));
            return parameters;
        }

        ///<summary>
        /// Creates the list of <see cref="DbParameter"/> objects for certain <see cref="QueryCommandConfiguration"/> operations.
        ///</summary>
        ///<param name="isInsert">True if this is for an insert; false otherwise.</param>
        ///<returns>List of DbParameter objects to complete the configuration object.</returns>
        [SuppressMessage("ReSharper", "FormatStringProblem")]
        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(5);
            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(XmlStorageIdColumnName, Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateParameter(DataColumnName, Data, -1));
            return parameters;
        }

        ///<summary>
        /// Performs a shallow copy of specified XmlStorageValues instance and returns a new instance with its own semi-copied values.
        ///</summary>
        ///<returns>The specified XmlStorageValues to copy from.</returns>
        internal XmlStorageValues ShallowCopy() => (XmlStorageValues) MemberwiseClone();

        ///<summary>
        /// Creates the table-valued parameter column definitions to be used in a bulk upsert.
        ///</summary>
        ///<returns>An array of DataColumns.</returns>
        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns() => new[]
            {
				new DataColumn("RowId", typeof(int)) {
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(XmlStorageIdColumnName, typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(NameColumnName, typeof(string))
				{
					AllowDBNull = false,
					MaxLength = MaximumNameLength
				},
				new DataColumn(DataColumnName, typeof(string))
				{
					AllowDBNull = false,
					MaxLength = -1
				}
            };

        ///<summary>
        /// Creates the table-valued parameter column definitions to be used in a bulk upsert.
        ///</summary>
        ///<returns>An array of DataColumns.</returns>
        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns() => new[]
            {
				new DataColumn("RowId", typeof(int)) {
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(XmlStorageIdColumnName, typeof(int))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(NameColumnName, typeof(string))
				{
					AllowDBNull = false,
					MaxLength = MaximumNameLength
				},
				new DataColumn(DataColumnName, typeof(string))
				{
					AllowDBNull = false,
					MaxLength = -1
				}
            };

        ///<summary>
        /// Adds a row to <see cref="DataRowCollection"/> for use in a table-valued parameter when bulk inserting or bulk updating.
        ///</summary>
        ///<param name="rowId">The internal row id to use.</param>
        ///<param name="rows">The rows to add to.</param>
        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows) => rows.Add(rowId, Id, Name, Data);

        ///<summary>
        /// Adds a row to <see cref="DataRowCollection"/> for use in a table-valued parameter when bulk inserting or bulk updating.
        ///</summary>
        ///<param name="rowId">The internal row id to use.</param>
        ///<param name="rows">The rows to add to.</param>
        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows) => rows.Add(rowId, Id, Name, Data);

        ///<summary>
        /// Determines whether the specified XmlStorageValues are equal.
        ///</summary>
        ///<param name="other">The XmlStorageValues to compare against.</param>
        ///<returns>True if the values are equal.</returns>
        internal bool ValuesEqual(XmlStorageValues other) => ReferenceEquals(this, other) || other != null
               && Id == other.Id
               && Name == other.Name
               && Data == other.Data;
    }
}
