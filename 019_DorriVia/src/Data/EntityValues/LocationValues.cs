using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    /// <summary>
    /// Value record for a location of an estimate: an Id and a Name capped at 50 characters
    /// (the Location table's LocationId and Name).
    /// </summary>
    internal sealed class LocationValues
    {
        internal const int MaximumNameLength = 50;

        internal const string LocationIdColumnName = "LocationId";
        internal const string NameColumnName = "Name";

        /// <summary>
        /// Reads LocationId, then Name, by ordinal; trailing whitespace is trimmed from Name.
        /// </summary>
        internal static LocationValues EstimateDBRead(IDataRecord reader)
        {
            return new LocationValues
            {
                Id = reader.GetInt32(0),
                Name = reader.GetString(1).TrimEnd(),
            };
        }

        /// <summary>
        /// On insert the list holds only Name; for updates LocationId comes first.
        /// </summary>
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(2);
            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(LocationIdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            return parameters;
        }

        internal LocationValues ShallowCopy()
        {
            return (LocationValues)MemberwiseClone();
        }

        /// <summary>
        /// RowId, LocationId and Name, in the order EstimateDBAddTableValuedParameterRow supplies them.
        /// </summary>
        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(LocationIdColumnName, typeof(Int32)){AllowDBNull = false, MaxLength = -1},
                new DataColumn(NameColumnName, typeof(String)){AllowDBNull = false, MaxLength = MaximumNameLength},
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(rowId, Id, Name);
        }

        internal bool ValuesEqual(LocationValues other)
        {
            return ReferenceEquals(this, other)
                || (other != null && Id == other.Id && Name == other.Name);
        }

        internal int Id;

        internal string Name = string.Empty;
    }
}
