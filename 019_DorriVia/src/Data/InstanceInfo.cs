using System;
using System.Globalization;
using System.Text;
using System.Data.Common;
using DorriVia.Database;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <summary>
    /// Provides information about an Estimating instance. 
    /// </summary>
    public sealed class InstanceInfo
    {
        /// <summary>
        /// The string properties are normalized to empty so that the StartsWith and format calls
        /// never see null.
        /// </summary>
        private string collationName = string.Empty;
        private string productEdition = string.Empty;
        private string machineName = string.Empty;

        internal InstanceInfo(InstanceConnectionInfo connectionInfo)
        {
            ConnectionInfo = connectionInfo ?? throw new ArgumentNullException(nameof(connectionInfo));
        }

        public InstanceConnectionInfo ConnectionInfo { get; }

        public string CollationName
        {
            get => collationName;
            internal set => collationName = value ?? string.Empty;
        }

        /// <summary>
        /// The support checks are computed on every read, so they follow any later change to the
        /// setters.
        /// </summary>
        public bool IsCollationSupported => SqlDBEstimatingEnvironment.IsSqlServerCollationSupported(CollationName);

        public Version ProductVersion { get; internal set; }

        public bool IsProductVersionSupported => SqlDBEstimatingEnvironment.IsSqlServerVersionSupported(ProductVersion);

        public string ProductEdition
        {
            get => productEdition;
            internal set => productEdition = value ?? string.Empty;
        }

        public bool IsExpressProductEdition
        {
            get
            {
                var expressEditionName = Strings.SqlExpressEdition;
                // Matching is case-insensitive at either end, so the edition name counts both as a
                // prefix and as a suffix.
                return ProductEdition.StartsWith(expressEditionName, true, CultureInfo.CurrentCulture)
                       || ProductEdition.EndsWith(expressEditionName, true, CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the database instance requires SQL Server authentication.
        /// </summary>
        /// <remarks>
        /// We do not currently support instances that require SQL Server authentication. Mixed mode authentication
        /// is required for SQL Express environments if the environment is on a workgroup. Accounts and groups can
        /// be specified in domain mode, but the account performing the scan is not a member. SQL Server authentication
        /// (also known as mixed mode authentication) is required. Because we do not support this we must report the
        /// Estimating server and database as invalid.
        /// </remarks>
        public bool IsIntegratedSecurityOnly { get; internal set; }

        /// <summary>
        /// All three conditions must hold. A failure of any one makes the instance unsupported.
        /// </summary>
        public bool IsSupported => IsCollationSupported && IsProductVersionSupported && !IsIntegratedSecurityOnly;

        internal string MachineName
        {
            get => machineName;
            set => machineName = value ?? string.Empty;
        }

        /// <summary>
        /// Throws with one line for each failed check, or does nothing when the instance is
        /// supported.
        /// </summary>
        public void VerifySupported()
        {
            if (IsSupported) { return; }

            var sb = new StringBuilder();

            if (!IsProductVersionSupported)
            {
                var fmt = Strings.ServerValidatorSqlServerVersionCheckFailedMsg;
                var s = string.Format(CultureInfo.CurrentCulture, fmt, ProductVersion, SqlDBEstimatingEnvironment.MinimumSqlServerVersion);
                sb.AppendLine(s);
            }

            if (!IsCollationSupported)
            {
                var fmt = Strings.ServerValidatorSqlServerCollationCheckFailedMsg;
                var s = string.Format(CultureInfo.CurrentCulture, fmt, CollationName);
                sb.AppendLine(s);
            }

            if (IsIntegratedSecurityOnly)
            {
                sb.AppendLine(Strings.ServerValidatorSqlServerDoesNotSupportMixedMode);
            }

            // TrimEnd removes the final line break left by the last AppendLine.
            var message = sb.ToString().TrimEnd();
            throw new InstanceNotSupportedException(this, message);
        }
    }
}
