/*
 * Converts a set of optional connection settings to and from a keyword=value string using
 * DbConnectionStringBuilder. Writing skips each null field and formats the rest with the invariant
 * culture. Reading returns null for each absent keyword, so a round trip keeps "not set" apart
 * from a default value. Encrypt and TrustServerCertificate are handled differently: they are
 * always written, and when absent on read they become true. The database kind is stored as its
 * integer value and the session lock id as Guid text.
 */
using System;
using System.Data.Common;
using System.Globalization;

namespace DorriVia
{
    /// <summary>
    /// The fields of a serializable connection string. A field left null is not written, and a
    /// field missing from the text reads back as null, so the reader can apply its own defaults.
    /// </summary>
    internal sealed class ConnectionStringInfo
    {
        private const string InstanceNameToken = "Data Source";
        private const string DatabaseNameToken = "Initial Catalog";
        private const string EstimateSessionLockIdToken = "EstimateSessionLockId";
        private const string EstimateIdentityToken = "EstimateId";
        private const string EstimateNameToken = "EstimateName";
        private const string IntegratedSecurityToken = "Integrated Security";
        private const string UserIdToken = "User ID";
        private const string EncryptedPasswordToken = "EncryptedPassword";
        private const string DBKindToken = "DatabaseType";
        private const string ConnectionTimeoutToken = "ConnectionTimeout";
        private const string CommandTimeoutToken = "CommandTimeout";
        private const string PoolingToken = "Pooling";
        private const string EncryptToken = "Encrypt";
        private const string TrustServerCertificateToken = "TrustServerCertificate";

        public bool Encrypt { get; set; } = true;

        public bool TrustServerCertificate { get; set; } = true;

        public string InstanceName { get; set; }

        public string DatabaseName { get; set; }

        public Guid? EstimateSessionLockId { get; set; }

        public int? EstimateIdentity { get; set; }

        public string EstimateName { get; set; }

        public bool? IntegratedSecurity { get; set; }

        public string UserId { get; set; }

        public string EncryptedPassword { get; set; }

        public EstimatingDBKind? DBKind { get; set; }

        public int? ConnectionTimeoutInSeconds { get; set; }

        public int? CommandTimeoutInSeconds { get; set; }

        public bool? Pooling { get; set; }

        public static string ConvertToSerializableConnectionString(ConnectionStringInfo info)
        {
            // Null input is rejected here, while the reverse conversion treats a null string as
            // empty and returns an object whose nullable fields are all null.
            if (info == null) throw new ArgumentNullException(nameof(info));
            var builder = new DbConnectionStringBuilder();
            Add(builder, InstanceNameToken, info.InstanceName);
            Add(builder, DatabaseNameToken, info.DatabaseName);
            Add(builder, EstimateSessionLockIdToken, info.EstimateSessionLockId?.ToString());
            Add(builder, EstimateIdentityToken, info.EstimateIdentity);
            Add(builder, EstimateNameToken, info.EstimateName);
            Add(builder, IntegratedSecurityToken, info.IntegratedSecurity);
            Add(builder, UserIdToken, info.UserId);
            Add(builder, EncryptedPasswordToken, info.EncryptedPassword);
            // The kind is stored as its underlying integer and read back through the same cast, so
            // renumbering EstimatingDBKind would change how existing strings read back.
            Add(builder, DBKindToken, info.DBKind.HasValue ? (int?)info.DBKind.Value : null);
            Add(builder, ConnectionTimeoutToken, info.ConnectionTimeoutInSeconds);
            Add(builder, CommandTimeoutToken, info.CommandTimeoutInSeconds);
            Add(builder, PoolingToken, info.Pooling);
            // These two bypass Add because they are non-nullable and always written; the builder
            // renders the bool as "True" or "False", which bool.Parse reads back.
            builder.Add(EncryptToken, info.Encrypt);
            builder.Add(TrustServerCertificateToken, info.TrustServerCertificate);
            return builder.ConnectionString;
        }

        public static ConnectionStringInfo ConvertFromSerializableConnectionString(string serializableConnectionString)
        {
            // Assigning ConnectionString parses the text, so malformed text makes the builder
            // throw an ArgumentException at this point.
            var builder = new DbConnectionStringBuilder { ConnectionString = serializableConnectionString ?? string.Empty };
            // The lock id is read first so it can be checked for null before new Guid parses it;
            // text that is not a Guid makes that constructor throw FormatException.
            string estimateSessionLockId = Get(builder, EstimateSessionLockIdToken);
            // The kind is kept as int? and cast to the enum afterwards; an integer with no
            // matching enum member still casts without error.
            int? dbKind = GetInt32(builder, DBKindToken);
            return new ConnectionStringInfo
            {
                InstanceName = Get(builder, InstanceNameToken),
                DatabaseName = Get(builder, DatabaseNameToken),
                EstimateSessionLockId = estimateSessionLockId == null ? (Guid?)null : new Guid(estimateSessionLockId),
                EstimateIdentity = GetInt32(builder, EstimateIdentityToken),
                EstimateName = Get(builder, EstimateNameToken),
                IntegratedSecurity = GetBoolean(builder, IntegratedSecurityToken),
                UserId = Get(builder, UserIdToken),
                EncryptedPassword = Get(builder, EncryptedPasswordToken),
                DBKind = dbKind.HasValue ? (EstimatingDBKind?)dbKind.Value : null,
                ConnectionTimeoutInSeconds = GetInt32(builder, ConnectionTimeoutToken),
                CommandTimeoutInSeconds = GetInt32(builder, CommandTimeoutToken),
                Pooling = GetBoolean(builder, PoolingToken),
                Encrypt = GetBoolean(builder, EncryptToken) ?? true,
                TrustServerCertificate = GetBoolean(builder, TrustServerCertificateToken) ?? true
            };
        }

        private static void Add(DbConnectionStringBuilder builder, string keyword, object value)
        {
            // Null means "not set", so no keyword is written; other values go through
            // Convert.ToString with the invariant culture, so numbers never pick up local
            // separators.
            if (value != null)
                builder.Add(keyword, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        private static string Get(DbConnectionStringBuilder builder, string keyword)
        {
            // Keyword lookup in DbConnectionStringBuilder ignores case; a missing keyword gives
            // null, which the typed readers pass through as null.
            return builder.TryGetValue(keyword, out object value) ? value.ToString() : null;
        }

        private static int? GetInt32(DbConnectionStringBuilder builder, string keyword)
        {
            string value = Get(builder, keyword);
            // Present but non-numeric text makes int.Parse throw FormatException, and a number
            // beyond the Int32 range throws OverflowException.
            return value == null ? (int?)null : int.Parse(value, CultureInfo.InvariantCulture);
        }

        private static bool? GetBoolean(DbConnectionStringBuilder builder, string keyword)
        {
            string value = Get(builder, keyword);
            // bool.Parse accepts only "true" or "false", in any case and with surrounding
            // whitespace; text such as "1" or "yes" throws FormatException.
            return value == null ? (bool?)null : bool.Parse(value);
        }
    }
}
