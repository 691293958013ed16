using System;

namespace Sage.Database.SqlClient
{
    /// <summary>
    /// Encapsulates db and log files' location for an SQL Database.
    /// </summary>
    public struct SqlFileLocationInfo : IEquatable<SqlFileLocationInfo>
    {
        #region Properties

        /// <summary>
        /// Gets or sets location for data file
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// Gets or sets location for log file
        /// </summary>
        public string Log { get; set; }

        #endregion Properties

        #region Operator Overload

        /// <summary>
        /// Indicates if two instances are allowed to be compared.
        /// </summary>
        /// <param name="info1">Instance to compare</param>
        /// <param name="info2">Instance to compare</param>
        /// <returns>True, if both instances are equal</returns>
        public static bool operator ==(SqlFileLocationInfo info1, SqlFileLocationInfo info2)
        {
            // Equality is value-based on both paths. Two default instances, where both paths are
            // null, compare equal.
            return info1.Equals(info2);
        }

        /// <summary>
        /// Indicates if two instances are not allowed to be compared.
        /// </summary>
        /// <param name="info1">Instance to compare</param>
        /// <param name="info2">Instance to compare</param>
        /// <returns>True, if two instances are not equal</returns>
        public static bool operator !=(SqlFileLocationInfo info1, SqlFileLocationInfo info2)
        {
            // This is defined as the exact negation of ==, so the two operators can never
            // disagree.
            return !info1.Equals(info2);
        }

        #endregion Operator Overload

        #region IEquatable<SqlFileLocationInfo> Implementation

        /// <summary>
        /// Indicates if two instances are the "same".
        /// </summary>
        /// <param name="other">The instance to compare with.</param>
        /// <returns>True, if instances are the "same"</returns>
        public bool Equals(SqlFileLocationInfo other)
        {
            // Check to see that each of "groups" are the same.
            return this.Data == other.Data && this.Log == other.Log;
        }

        #endregion IEquatable<SqlFileLocationInfo> Implementation

        #region Base Overrides

        /// <summary>
        /// Indicates if two instances are the "same".
        /// </summary>
        /// <param name="obj">The instance to compare with.</param>
        /// <returns>True, if instances are the "same"</returns>
        public override bool Equals(object obj)
        {
            // Only a boxed SqlFileLocationInfo can be equal. Null or any other type returns false.
            if (obj is SqlFileLocationInfo info)
            {
                return this.Equals(info);
            }

            return false;
        }

        /// <summary>
        /// Indicates internal hashcode.
        /// </summary>
        /// <returns>Returns internal hashcode.</returns>
        public override int GetHashCode()
        {
            // A null path contributes 0. Because of the XOR, swapping Data and Log gives the same
            // hash, and when Data equals Log the hash is 0. This is consistent with Equals, which
            // compares each path ordinally.
            return (this.Data?.GetHashCode() ?? 0) ^ (this.Log?.GetHashCode() ?? 0);
        }

        #endregion Base Overrides
    }
}
