/*
 * Holds a plug-in's log-on details for a company and records them as a credentials row in a SQL
 * Server database through stored procedures. WriteAndHoldLogOnInfo inserts the credentials inside
 * a transaction that it leaves open on success. When the procedure returns 0 it throws
 * IntegrationCredentialsLockException with the existing row's details, and on any failure it
 * disposes the transaction and connection. ReadLogOnInfo reads the row for the current plug-in id
 * and company and copies it into the session. Passwords are AES-encrypted with a key derived from
 * a fixed passphrase and salt, and stored times are treated as UTC and converted to local time.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using DorriVia.JobCost;

namespace Sage.JobCostIntegration
{
    public sealed class JobCostSession
    {
        /// <summary>
        /// When null or empty, database work is disabled: WriteAndHoldLogOnInfo returns at once and
        /// ReadLogOnInfo returns an empty LogOnInfo.
        /// </summary>
        private readonly string databaseConnectionString;
        /// <summary>
        /// Every public credential property reads and writes this object, so it holds the session's
        /// log-on state.
        /// </summary>
        private readonly LogOnInfo logOnInfo;
        /// <summary>
        /// Set by WriteAndHoldLogOnInfo and left open after a successful call, which keeps its
        /// connection open too. DisposeKeepAlive clears it.
        /// </summary>
        private SqlTransaction keepAliveTransaction;         

        public JobCostSession(string databaseConnectionString)
        {
            this.databaseConnectionString = databaseConnectionString;
            this.logOnInfo = new LogOnInfo();
        }

        public JobCostSession(string databaseConnectionString, Guid pluginId, string companyName)
        {
            this.databaseConnectionString = databaseConnectionString;
            this.logOnInfo = new LogOnInfo() { PluginId = pluginId, CompanyName = companyName };
        }

        /// <summary>
        /// Chains to the four-argument constructor with empty values.
        /// </summary>
        public JobCostSession()
            : this(Guid.Empty, string.Empty, string.Empty, string.Empty)
        { }

        /// <summary>
        /// Leaves databaseConnectionString null, so both database methods skip the database for
        /// this session.
        /// </summary>
        public JobCostSession(Guid pluginId, string companyName, string userName, string password)
        {
            logOnInfo = new LogOnInfo() { PluginId = pluginId, CompanyName = companyName, UserName = userName, Password = password };
        }

        public Guid PluginId
        {
            get => logOnInfo.PluginId;
            set => logOnInfo.PluginId = value;
        }

        public string CompanyName
        {
            get => logOnInfo.CompanyName;
            set => logOnInfo.CompanyName = value;
        }

        public string UserName
        {
            get => logOnInfo.UserName;
            set => logOnInfo.UserName = value;
        }

        public string Password
        {
            get => logOnInfo.Password;
            set => logOnInfo.Password = value;
        }

        public string ApplicationName
        {
            get => logOnInfo.ApplicationName;
            set => logOnInfo.ApplicationName = value;
        }

        public DateTime LockedAt
        {
            get => logOnInfo.LockedAt;
            set => logOnInfo.LockedAt = value;
        }

        public bool LoggedOn { get; set; }

        /// <summary>
        /// Copies only the plug-in id, company, user name and password, so ApplicationName and
        /// LockedAt keep their current values. A null session throws ArgumentNullException.
        /// </summary>
        public void Copy(JobCostSession session)
        {
            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }

            this.PluginId = session.PluginId;
            this.CompanyName = session.CompanyName;
            this.UserName = session.UserName;
            this.Password = session.Password;
        }
        /// <summary>
        /// Returns without doing anything when info is null, no connection string is set, the
        /// plug-in id is empty or the company name is empty. Otherwise it calls the insert
        /// procedure in a new transaction on a fresh connection.
        /// </summary>
        public void WriteAndHoldLogOnInfo(LogOnInfo info)
        {
            if ((info == null) ||
                String.IsNullOrEmpty(databaseConnectionString) ||
                (info.PluginId == Guid.Empty) ||
                String.IsNullOrEmpty(info.CompanyName))
            {
                return;
            }
            // Values are copied before the database call, so the session keeps them even if the
            // call fails or reports an existing row.
            logOnInfo.PluginId = info.PluginId;
            this.CompanyName = info.CompanyName;
            this.UserName = info.UserName;
            this.Password = info.Password;
            this.LockedAt = info.LockedAt;
            try
            {
                SqlConnection connection = CreateOpenConnection();
                // Stored in the field rather than disposed by a using block, so after success the
                // transaction and its connection stay open when this method returns.
                keepAliveTransaction = connection.BeginTransaction();

                using (SqlCommand command = keepAliveTransaction.Connection.CreateCommand())
                {
                    // Null or empty passwords are sent as an empty string. Others are wrapped in
                    // random GUIDs before encryption, so the same password gives a different value
                    // on each call.
                    var encryptedPassword = EncryptString(Password);
                    command.Transaction = keepAliveTransaction;
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = @"[Security].[IntegrationCredentials_INSERT]";

                    command.Parameters.AddWithValue(@"@IntegrationSystemPluginId", PluginId);
                    command.Parameters.AddWithValue(@"@IntegrationSystemCompanyName", CompanyName ?? string.Empty);
                    SqlParameter userNameParameter = command.Parameters.AddWithValue(@"@IntegrationSystemUserName", UserName ?? string.Empty);
                    // InputOutput with Size -1 places no length limit on the value the procedure
                    // can send back in this parameter.
                    userNameParameter.Direction = ParameterDirection.InputOutput;
                    userNameParameter.Size = -1;
                    // The procedure can write back an encrypted password, which the existing-row
                    // branch decrypts.
                    SqlParameter paramPassword = command.Parameters.AddWithValue(@"@IntegrationSystemPassword", encryptedPassword);
                    paramPassword.Direction = ParameterDirection.InputOutput;
                    paramPassword.Size = -1;
                    // Output-only parameters filled by the procedure. They are read only when it
                    // reports an existing row.
                    SqlParameter paramLockedAt = command.Parameters.Add(@"@LockedAt", SqlDbType.DateTime2);
                    paramLockedAt.Direction = ParameterDirection.Output;
                    SqlParameter paramApplicationName = command.Parameters.Add(@"@ApplicationName", SqlDbType.NVarChar, 128);
                    paramApplicationName.Direction = ParameterDirection.Output;
                    SqlParameter paramMachineName = command.Parameters.Add(@"@HostName", SqlDbType.NVarChar, 128);
                    paramMachineName.Direction = ParameterDirection.Output;

                    // Captures the procedure's RETURN value.
                    SqlParameter paramReturnValue = new SqlParameter() { Direction = ParameterDirection.ReturnValue };
                    command.Parameters.Add(paramReturnValue);
                    command.ExecuteNonQuery();

                    object value = paramReturnValue.Value;
                    // A non-int value or any int other than 0 falls through as success and leaves
                    // the transaction open.
                    if (value is int returnValue)
                    {
                        // if row exists
                        if (returnValue == 0)
                        {
                            // try to throw exception with return data out
                            LogOnInfo logOnInfo = new LogOnInfo()
                            {
                                PluginId = this.PluginId,
                                CompanyName = this.CompanyName,
                                UserName = this.UserName,
                                Password = DecryptString((paramPassword.Value as string)),
                                LockedAt = GetLocalDateTime((DateTime)paramLockedAt.Value),
                                ApplicationName = paramApplicationName.Value as string,
                                MachineName = paramMachineName.Value as string
                            };
                            // Thrown inside the try, so the catch below disposes the transaction
                            // and connection before the exception reaches the caller.
                            throw new IntegrationCredentialsLockException()
                            {
                                LogOnInfo = logOnInfo
                            };
                        }
                    }
                }

            }
            catch (System.Exception)
            {
                // Releases the transaction and connection on any failure, including the lock
                // exception, then rethrows with the original stack.
                DisposeKeepAlive();
                throw;
            }
        }
        /// <summary>
        /// Queries the row for the current PluginId and CompanyName on a connection disposed at the
        /// end. If a row is found, its user name, password, lock time, application and machine name
        /// are copied into this session and the row is returned. With no row or no connection
        /// string, an empty LogOnInfo comes back and the session is unchanged.
        /// </summary>
        public LogOnInfo ReadLogOnInfo()
        {
            if (String.IsNullOrEmpty(databaseConnectionString))
            {
                return new LogOnInfo();
            }
            using (SqlConnection connection = CreateOpenConnection())
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = @"[Security].[IntegrationCredentials_SELECT_ByPlugIdCompanyName]";

                    command.Parameters.AddWithValue(@"@IntegrationSystemPluginId", PluginId);
                    command.Parameters.AddWithValue(@"@IntegrationSystemCompanyName", CompanyName ?? string.Empty);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            // Columns are read by position 0 to 6, so the procedure's result must
                            // keep that order. A NULL in any of them makes the typed Get call
                            // throw.
                            LogOnInfo info = new LogOnInfo()
                            {
                                PluginId = reader.GetGuid(0),
                                CompanyName = reader.GetString(1),
                                UserName = reader.GetString(2),
                                Password = DecryptString(reader.GetString(3)),
                                LockedAt = GetLocalDateTime(reader.GetDateTime(4)),
                                ApplicationName = reader.GetString(5),
                                MachineName = reader.GetString(6),
                            };
                            // PluginId and CompanyName are not copied because they are the lookup
                            // keys just used.
                            logOnInfo.UserName = info.UserName;
                            logOnInfo.Password = info.Password;
                            logOnInfo.LockedAt = info.LockedAt;
                            logOnInfo.ApplicationName = info.ApplicationName;
                            logOnInfo.MachineName = info.MachineName;
                            return info;
                        }
                    }
                }
            }
            return new LogOnInfo();
        }
        /// <summary>
        /// Wraps the text between two random GUIDs, encrypts it and returns Base64. For example, a
        /// 5-character password becomes 36 + 5 + 36 = 77 plaintext characters. Null or empty input
        /// returns an empty string.
        /// </summary>
        private static string EncryptString(string clearText)
        {
            if (string.IsNullOrEmpty(clearText))
            {
                return string.Empty;
            }
            clearText = Guid.NewGuid() + clearText + Guid.NewGuid();

            return UseCryptoTransform(
                CryptoStreamMode.Write,
                transform =>
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
                        {
                            // The writer and crypto stream are disposed before ToArray, which
                            // flushes the final padded block into the memory stream. ToArray still
                            // works on the closed MemoryStream.
                            using (StreamWriter writer = new StreamWriter(cryptoStream))
                            {
                                writer.Write(clearText);
                            }
                        }

                        byte[] buffer = memoryStream.ToArray();
                        return Convert.ToBase64String(buffer);
                    }
                });
        }
        /// <summary>
        /// Reverses EncryptString: it Base64-decodes, decrypts, then strips one GUID length from
        /// each end. For example, 77 decrypted characters minus 2 × 36 leaves the original 5. Null
        /// or empty input returns empty, and invalid Base64 throws FormatException.
        /// </summary>
        private static string DecryptString(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return string.Empty;
            }

            byte[] buffer = Convert.FromBase64String(cipherText);
            return UseCryptoTransform(
                CryptoStreamMode.Read,
                transform =>
                {
                    using (MemoryStream memoryStream = new MemoryStream(buffer))
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Read))
                        {
                            StreamReader reader = new StreamReader(cryptoStream);
                            var result = reader.ReadToEnd();
                            // A new GUID is created only to get the 36-character string length
                            // that EncryptString added at each end.
                            int nGuidLength = Guid.NewGuid().ToString().Length;
                            return result.Substring(nGuidLength, result.Length - (2 * nGuidLength));
                        }
                    }
                });
        }

        /// <summary>
        /// Builds an AES encryptor or decryptor from Rfc2898DeriveBytes output and passes it to
        /// func, which must finish using it before it is disposed. The passphrase and salt are
        /// fixed, so every call derives the same key and IV, which lets DecryptString read what
        /// EncryptString wrote.
        /// </summary>
        private static TResult UseCryptoTransform<TResult>(
            CryptoStreamMode streamMode,
            Func<ICryptoTransform, TResult> func)
        {
            byte[] byteArraySalt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");
            using (Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes("PASSPHRASE_PLACEHOLDER", byteArraySalt))
            {
                using (Aes symmetricAlgorithm = Aes.Create())
                {
                    // Key bytes are taken first and IV bytes next from the same derived stream, so
                    // swapping these lines would change both values. With the default AES sizes
                    // this is 256 / 8 = 32 key bytes, then 128 / 8 = 16 IV bytes.
                    symmetricAlgorithm.Key = rfc2898DeriveBytes.GetBytes(symmetricAlgorithm.KeySize / 8);
                    symmetricAlgorithm.IV = rfc2898DeriveBytes.GetBytes(symmetricAlgorithm.BlockSize / 8);

                    using (ICryptoTransform transform = streamMode == CryptoStreamMode.Write ?
                        symmetricAlgorithm.CreateEncryptor(symmetricAlgorithm.Key, symmetricAlgorithm.IV) :
                        symmetricAlgorithm.CreateDecryptor(symmetricAlgorithm.Key, symmetricAlgorithm.IV))
                    {
                        return func(transform);
                    }
                }
            }
        }

        /// <summary>
        /// Marks the database value as UTC without shifting it, then converts. A stored 12:00 is
        /// read as 12:00 UTC and shown in local time.
        /// </summary>
        private static DateTime GetLocalDateTime(DateTime utcDateTime)
        {
            return DateTime.SpecifyKind(utcDateTime, DateTimeKind.Utc).ToLocalTime();
        }

        /// <summary>
        /// Clears the field first, so a second call finds nothing to dispose. The connection is
        /// read before the transaction is disposed, since a finished transaction no longer reports
        /// its connection. Dispose errors are swallowed so the caller's original exception is the
        /// one rethrown.
        /// </summary>
        private void DisposeKeepAlive()
        {
            SqlTransaction transaction = keepAliveTransaction;
            keepAliveTransaction = null;
            SqlConnection connection = transaction?.Connection;

            try
            {
                transaction?.Dispose();
            }
            catch (System.Exception) { }

            try
            {
                connection?.Dispose();
            }
            catch (System.Exception) { }
        }
        /// <summary>
        /// Returns an open connection that the caller owns. If Open fails, the connection is
        /// disposed and the exception rethrown.
        /// </summary>
        private SqlConnection CreateOpenConnection()
        {
            SqlConnection connection = null;
            try
            {
                connection = new SqlConnection(databaseConnectionString);
                connection.Open();
                return connection;
            }
            catch
            {
                connection?.Dispose();
                throw;
            }
        }
    }
}
