/*
 * Holds one catalog database row in memory. EstimateDBRead builds it from a data record positioned
 * on a row, reading columns 0 to 15 by position and first resolving the connection info from the
 * path and kind columns. The two parameter methods turn the values back into SQL parameter sets:
 * one for create/update and a smaller one for branch linkage. Nullable columns that come back as
 * DBNull leave the field at its initializer value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using DorriVia.Data.EntityValues;
using Sage.Database.SqlClient;
using DBConnectionInfo = DorriVia.DBConnectionInfo;
using EstimateDBConnectionInfo = DorriVia.EstimateDBConnectionInfo;
using InstanceConnectionInfo = DorriVia.InstanceConnectionInfo;
namespace DorriVia.Catalog.EntityValues
{
    // See values in Estimate.cs
    internal sealed class CatalogDBValues
    {
        internal const int MaximumNameLength = 128;
        internal CatalogDBValues(DBConnectionInfo databaseConnectionInfo)
        {
            // Rejecting null here is what lets the readonly DBConnectionInfo field be treated as
            // never null by the rest of the class.
            DBConnectionInfo = databaseConnectionInfo ?? throw new ArgumentNullException("databaseConnectionInfo");
        }
        public readonly DBConnectionInfo DBConnectionInfo;           // Never null
        #region Entity Values
        /// <summary>
        /// EstimateDBRead overwrites this from column 1, so the freshly generated value only
        /// survives for rows built in code.
        /// </summary>
        public Guid GlobalRowIdentifier = SqlDataTypeHelper.NewSequentialCombGuid();
        public Guid Id;
        /// <summary>
        /// Local time at construction; EstimateDBRead keeps it when column 7 is DBNull.
        /// </summary>
        public DateTime BuildDate = DateTime.Now;
        public string FullPathPvMigration = string.Empty;
        public DateTime? LastModifiedDate;
        public string LastUser = string.Empty;
        public SqlBinary RowVersion;
        public DBVersion DatabaseVersion;
        public bool IsActive;
        public bool IsDefault;
        public bool IsSecured;
        public Guid? Owner;
        public Guid? ParentBranchId;
        public Guid? Branch_DatabaseId;
        #endregion

        #region Database Read
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Info Code Smell", "S1854:Unused assignments should be removed", Justification = "https://github.com/SonarSource/sonar-dotnet/issues/4403 https://github.com/SonarSource/sonar-dotnet/issues/2870")]
        internal static CatalogDBValues EstimateDBRead(InstanceConnectionInfo instanceConnectionInfo, IDataRecord reader)
        {
            // Path and kind are read before the object exists because the constructor needs the
            // connection info built from them.
            string catalogPath = reader.GetString(i: 3);
            int st = reader.GetInt32(i: 5);
            // The stored integer is cast directly to the enum without range checking.
            EstimatingDBKind kind = (EstimatingDBKind)st;
            DBConnectionInfo dbConnectionInfo = DBConnectionInfo.CreateFromKind(instanceConnectionInfo, kind, catalogPath);
            // Row version is read through SqlDataReader.GetSqlBinary, so the reader passed in must
            // be a SqlDataReader or this cast throws InvalidCastException.
            var value = new CatalogDBValues(dbConnectionInfo)
            {
                Id = reader.GetGuid(i: 0),
                GlobalRowIdentifier = reader.GetGuid(i: 1),
                RowVersion = ((SqlDataReader)reader).GetSqlBinary(i: 2),
                DatabaseVersion = new DBVersion(reader.GetString(i: 4)),
                IsActive = reader.GetBoolean(i: 6),
                IsDefault = reader.GetBoolean(i: 11),
            };
            if (!reader.IsDBNull(i: 7))
            {
                value.BuildDate = reader.GetDateTime(i: 7);
            }

            if (!reader.IsDBNull(i: 8))
            {
                value.FullPathPvMigration = reader.GetString(i: 8);
            }

            if (!reader.IsDBNull(i: 9))
            {
                value.LastModifiedDate = reader.GetDateTime(i: 9);
            }

            if (!reader.IsDBNull(i: 10))
            {
                value.LastUser = reader.GetString(i: 10);
            }

            if (!reader.IsDBNull(i: 12))
            {
                // P-1001863 - Parameter types are known, but field types may be unknown due to pivoting
                object securedValue = reader.GetValue(i: 12);
                // An int counts as secured when positive, so 1 gives true and 0 gives false; a
                // value of any other type leaves IsSecured false.
                if (securedValue is int intValue)
                {
                    value.IsSecured = intValue > 0;
                }
                else if (securedValue is bool boolValue)
                {
                    value.IsSecured = boolValue;
                }
            }

            if (!reader.IsDBNull(i: 13))
            {
                value.Owner = reader.GetGuid(i: 13);
            }

            if (!reader.IsDBNull(i: 14))
            {
                value.ParentBranchId = reader.GetGuid(i: 14);
            }

            if (!reader.IsDBNull(i: 15))
            {
                value.Branch_DatabaseId = reader.GetGuid(i: 15);
            }

            return value;
        }
        /// <summary>
        /// Name is taken from the connection info rather than a field of its own.
        /// </summary>
        internal IEnumerable<DbParameter> EstimateDBCreateUpdateParameters()
        {
            // Nullable Guids go through GetValueOrDefault, so a null Owner reaches
            // CreateNullableParameter as Guid.Empty.
            return new[]
            {
                ParameterHelper.CreateParameter("ID", Id),
                ParameterHelper.CreateParameter("GlobalRowIdentifier", GlobalRowIdentifier),
                ParameterHelper.CreateParameter("RowVersion", RowVersion),
                ParameterHelper.CreateParameter("Name", DBConnectionInfo.Name),
                ParameterHelper.CreateParameter("IsDefault", IsDefault),
                ParameterHelper.CreateParameter("IsActive", IsActive),
                ParameterHelper.CreateNullableParameter("Owner", Owner.GetValueOrDefault()),
                ParameterHelper.CreateNullableParameter("Branch_DatabaseId", Branch_DatabaseId.GetValueOrDefault()),
                ParameterHelper.CreateNullableParameter("ParentBranchId", ParentBranchId.GetValueOrDefault()),
            };

        }
        internal IEnumerable<DbParameter> BranchDatabaseUpdateParameters()
        {
            // The parameter named DatabaseID carries the same Id that the create/update set sends
            // as ID.
            return new[]
            {
                ParameterHelper.CreateParameter("DatabaseID", Id),
                ParameterHelper.CreateNullableParameter("Branch_DatabaseId", Branch_DatabaseId.GetValueOrDefault()),
                ParameterHelper.CreateNullableParameter("ParentBranchId", ParentBranchId.GetValueOrDefault())
            };

        }
        #endregion
    }
}
