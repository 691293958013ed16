/*
 * Holds one estimate row from the catalog in memory. EstimateDBRead first builds the
 * EstimateConnectionInfo from the GUID in column 35 plus the identity and name columns. It then
 * fills the values from fixed column positions 0 to 39, leaving nullable columns at their
 * initializer values when they are DBNull. BranchEstimateUpdateParameters works on a
 * CatalogEstimateEntity, not on this class. It sends the integer identity from its connection info
 * together with the parent branch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using DorriVia.Data.EntityValues;
using Sage.Database.SqlClient;
using Dbc = System.Data.Common;

namespace DorriVia.Catalog.EntityValues
{
    internal sealed class CatalogEstimateValues
    {
        public CatalogEstimateValues(EstimateConnectionInfo estimateConnectionInfo)
        {
            // The null check backs the never-null promise on the readonly EstimateConnectionInfo
            // field.
            EstimateConnectionInfo = estimateConnectionInfo ?? throw new ArgumentNullException("estimateConnectionInfo");
        }
        public readonly EstimateConnectionInfo EstimateConnectionInfo;       // Never null
        #region Entity Values
        /// <summary>
        /// Overwritten from column 1 when the row is read from the database.
        /// </summary>
        public Guid GlobalRowIdentifier = SqlDataTypeHelper.NewSequentialCombGuid();
        public Guid Id;
        public string Address = string.Empty;
        /// <summary>
        /// Construction time; EstimateDBRead replaces it only when column 31 is not DBNull.
        /// </summary>
        public DateTime BuildDate = DateTime.Now;
        public string City = string.Empty;
        public string ClientPersonName = string.Empty;
        public string Country = string.Empty;
        public string Estimator = string.Empty;
        public string FullPathPvMigration = string.Empty;
        public DateTime? LastModifiedDate;
        public string LastLockedBy = string.Empty;
        public string LastLockedMachineName = string.Empty;
        public string LastUser = string.Empty;
        public string State = string.Empty;
        public string UserJobClass01 = string.Empty;
        public string UserJobClass02 = string.Empty;
        public string UserJobClass03 = string.Empty;
        public string UserJobClass04 = string.Empty;
        public string UserJobClass05 = string.Empty;
        public string UserJobClass06 = string.Empty;
        public string UserJobClass07 = string.Empty;
        public string UserJobClass08 = string.Empty;
        public string UserJobClass09 = string.Empty;
        public string UserJobClass10 = string.Empty;
        public string UserJobClass11 = string.Empty;
        public string UserJobClass12 = string.Empty;
        public string UserJobClass13 = string.Empty;
        public string UserJobClass14 = string.Empty;
        public string UserJobClass15 = string.Empty;
        public string UserJobClass16 = string.Empty;
        public string ZipCode = string.Empty;
        public bool ShowExcludedAlternates;
        public bool AutoCalculateOverlineQuantities;
        public bool UnitConversionEnabled;
        public double JobSize;
        public SqlBinary RowVersion;
        public DateTime? LastLockedAt;
        public int LockState;
        public Guid? SessionLockId;
        public Guid? ParentBranchId;
        public bool HideFromUser;
        public DateTime? LastModifiedByCurrentUser;
        #endregion

        /// <summary>
        /// Fields not assigned here, such as Address, Country, ClientPersonName and LastLockedAt,
        /// keep their initializer values, so string fields stay empty.
        /// </summary>
        internal static CatalogEstimateValues EstimateDBRead(EstimateDBConnectionInfo estimateDBConnectionInfo, IDataRecord reader)
        {
            // Column 35 is read with GetGuid and no null check, so that column must always hold a
            // value.
            var ec = new EstimateConnectionInfo(estimateDBConnectionInfo, reader.GetGuid(35))
            {
                Identity = reader.GetInt32(i: 2),
                Name = reader.GetString(i: 3)
            };

            // The connection info gets Guid.Empty for a DBNull column 34, while the entity field
            // filled further down stays null in that case. Example: a DBNull lock gives
            // ec.SessionLockId equal to Guid.Empty but entity.SessionLockId equal to null.
            ec.SessionLockId = !reader.IsDBNull(34) ? reader.GetGuid(34) : Guid.Empty;
            // Every column read in this initializer uses a plain getter that throws on DBNull, so
            // columns 0 to 8, 10 to 29, 32, 33 and 39 must be non-null; LockState is read as a
            // byte and widened to int.
            var entity = new CatalogEstimateValues(estimateConnectionInfo: ec)
            {
                Id = reader.GetGuid(i: 0),
                GlobalRowIdentifier = reader.GetGuid(i: 1),
                JobSize = reader.GetDouble(i: 4),
                Estimator = reader.GetString(i: 5),
                ShowExcludedAlternates = reader.GetBoolean(i: 6),
                AutoCalculateOverlineQuantities = reader.GetBoolean(i: 7),
                UnitConversionEnabled = reader.GetBoolean(i: 8),
                UserJobClass01 = reader.GetString(i: 10),
                UserJobClass02 = reader.GetString(i: 11),
                UserJobClass03 = reader.GetString(i: 12),
                UserJobClass04 = reader.GetString(i: 13),
                UserJobClass05 = reader.GetString(i: 14),
                UserJobClass06 = reader.GetString(i: 15),
                UserJobClass07 = reader.GetString(i: 16),
                UserJobClass08 = reader.GetString(i: 17),
                UserJobClass09 = reader.GetString(i: 18),
                UserJobClass10 = reader.GetString(i: 19),
                UserJobClass11 = reader.GetString(i: 20),
                UserJobClass12 = reader.GetString(i: 21),
                UserJobClass13 = reader.GetString(i: 22),
                UserJobClass14 = reader.GetString(i: 23),
                UserJobClass15 = reader.GetString(i: 24),
                UserJobClass16 = reader.GetString(i: 25),
                State = reader.GetString(i: 26),
                City = reader.GetString(i: 27),
                ZipCode = reader.GetString(i: 28),
                LastUser = reader.GetString(i: 29),
                LockState = reader.GetByte(i: 32),
                LastLockedBy = reader.GetString(i: 33),
                HideFromUser = reader.GetBoolean(i: 39),
            };
            // Column 30 is the last-modified timestamp; when it is DBNull the field stays null.
            if (!reader.IsDBNull(30))
            {
                entity.LastModifiedDate = reader.GetDateTime(30);
            }
            // Column 31 feeds BuildDate, which otherwise keeps the construction-time value.
            if (!reader.IsDBNull(31))
            {
                entity.BuildDate = reader.GetDateTime(31);
            }
            // Same column 34 as used for the connection info above, but kept nullable on the
            // entity.
            if (!reader.IsDBNull(34))
            {
                entity.SessionLockId = reader.GetGuid(i: 34);
            }
            // Column 37 is the parent branch; when it is DBNull the estimate is left without one.
            if (!reader.IsDBNull(i: 37))
            {
                entity.ParentBranchId = reader.GetGuid(i: 37);
            }
            if (!reader.IsDBNull(i: 38))
            {
                entity.LastModifiedByCurrentUser = reader.GetDateTime(i: 38);
            }
            return entity;
        }
        /// <summary>
        /// The integer Identity is sent as EstimateId, not the Guid Id. A null ParentBranchId
        /// reaches CreateNullableParameter as Guid.Empty through GetValueOrDefault.
        /// </summary>
        public static IEnumerable<Dbc.DbParameter> BranchEstimateUpdateParameters(CatalogEstimateEntity entity)
        {
            return new[]
            {
                ParameterHelper.CreateParameter("EstimateId", entity.EstimateConnectionInfo.Identity),
                ParameterHelper.CreateNullableParameter("ParentBranchId", entity.ParentBranchId.GetValueOrDefault()),
            };
        }
    }
}
