/*
 * Maps BidGroup rows, which hold only an id and a name, for the Estimate database. It covers a
 * positional read, insert/update parameters, a table-valued schema with its matching row method, a
 * value comparison and a shallow copy.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

#pragma warning disable CS0252, CS0253

namespace DorriVia.Data.EntityValues
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class BidGroupValues
    {
        #region Constants

        internal const string TableName = "BidGroup";

        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_BidGroup_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_BidGroup_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";

        /// <summary>
        /// Applied both to the Name parameter and to the table-valued Name column, where a
        /// 31-character name makes the row add throw.
        /// </summary>
        internal const int MaximumNameLength = 30;

        internal const string BidGroupIdColumnName = "BidGroupId";
        internal const string NameColumnName = "Name";

        internal const string EstimateIdColumnName = "EstimateId";

        #endregion

        #region DB Methods

        /// <summary>
        /// Column 0 must be the id and column 1 the name, neither null; trailing whitespace is
        /// removed from the name.
        /// </summary>
        internal static BidGroupValues EstimateDBRead(IDataRecord reader)
        {
            return new BidGroupValues
            {
                Id = reader.GetInt32(0),
                Name = reader.GetString(1).TrimEnd(),
            };
        }

        /// <summary>
        /// One parameter on insert, two on update with the id first.
        /// </summary>
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(4);
            if(!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(BidGroupIdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            return parameters;
        }

        /// <summary>
        /// The fields are an int and an immutable string, so the copy is independent.
        /// </summary>
        internal BidGroupValues ShallowCopy()
        {
            return (BidGroupValues)this.MemberwiseClone();
        }
        #endregion

        #region Table-Valued Parameter Methods

        /// <summary>
        /// Three columns; the row method supplies rowId, Id and Name in this order, and none may be
        /// null.
        /// </summary>
        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(BidGroupIdColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(NameColumnName, typeof(String)){AllowDBNull = false, MaxLength = MaximumNameLength},
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(rowId, Id, Name);
        }

        /// <summary>
        /// Equal for the same instance, or when id and name both match, with the name compared by
        /// value and case-sensitively.
        /// </summary>
        internal bool ValuesEqual(BidGroupValues other)
        {
            return ReferenceEquals(this, other)
                || (other != null
                    && Id == other.Id
                    && Name == other.Name
                );
        }
        #endregion

        #region Fields/Properties

        internal int Id;

        internal string Name = string.Empty;

        #endregion
    }
}
#pragma warning restore CS0252, CS0253
