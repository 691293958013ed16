/*
 * Stores a JobCost user name, password and logged-on flag, either in memory or in a SQL Server
 * database, depending on whether a connection string was given. With a connection string, every
 * property get reads the stored row through a stored procedure. If that row differs from the
 * cached copy or no held connection is open, the get writes the row back and keeps a transaction
 * open on a dedicated connection. Every set reads the row and writes only when the value changed.
 * Passwords are wrapped in two random GUIDs, AES-encrypted and Base64-encoded before storage.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Data;


namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Provides a storage for JobCost job, user credentials and 
    /// connection states between session, workflow or activities.
    /// This data type is storable in a host specific database associated by the <see cref="JobCostSession.DatabaseConnectionString"/>.
    /// This class cannot be inherited.
    /// </summary>
    public sealed class JobCostSession
    {
        /// <summary>
        /// A null or empty value selects in-memory mode through ShouldReadFromDB; the user-name
        /// constructor leaves it null.
        /// </summary>
        private readonly string databaseConnectionString;
        /// <summary>
        /// Cached credentials; in database mode it mirrors the last row written and is compared
        /// with each fresh read.
        /// </summary>
        private readonly LogOnInfo logOnInfo;

        /// <summary>
        /// Transaction from the last write, whose connection stays open between calls until
        /// DisposeKeepAlive releases it; an open connection here tells ReadAndHoldLogOnInfo that
        /// nothing needs rewriting.
        /// </summary>
        private SqlTransaction keepAliveTransaction = null;

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="databaseConnectionString">
        /// An optional host database connection string in which JobCost credentials can be stored.
        /// </param>
        public JobCostSession(string databaseConnectionString)
        {
            // Starts with an empty LogOnInfo, and no keep-alive transaction exists yet, so the
            // first property get in database mode always ends in WriteAndHoldLogOnInfo.
            this.databaseConnectionString = databaseConnectionString;
            logOnInfo = new LogOnInfo();
        }
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public JobCostSession() : this(String.Empty, String.Empty, false)
        {

        }
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="userName">The JobCost user account name stored in the session.</param>
        /// <param name="password">The JobCost user account password stored in the session.</param>
        /// <param name="loggedOn">Indicates whether to remain logged into JobCost interface server.</param>
        public JobCostSession(string userName, string password, bool loggedOn)
        {
            // Sets no connection string, so this instance, and the parameterless one that chains
            // to it, keeps credentials in memory only.
            logOnInfo = new LogOnInfo { UserName = userName, Password = password, LoggedOn = loggedOn };
        }
        /// <summary>
        /// Gets or sets the JobCost user account name.
        /// </summary>
        public string UserName
        {
            // In database mode each read queries the database and may rewrite the row, so repeated
            // reads are not cheap; the value returned is the one just read, copied into the cache.
            get { if (ShouldReadFromDB) { ReadAndHoldLogOnInfo(); return logOnInfo.UserName; } else { return logOnInfo.UserName; } }
            set 
            {
                if (ShouldReadFromDB)
                {
                    // Compares against the stored row, not the cache, so a value changed directly
                    // in the database is seen; when equal, nothing is written and the keep-alive
                    // state is left alone.
                    LogOnInfo info = ReadLogOnInfo();
                    if (info.UserName != value)
                    {
                        info.UserName = value;
                        // Writes the whole row, so the password and logged-on flag just read are
                        // written back unchanged alongside the new name.
                        this.WriteAndHoldLogOnInfo(info);
                    }
                }
                else { logOnInfo.UserName = value; }  
            }
        }
        /// <summary>
        /// Gets or sets the JobCost user account password.
        /// </summary>
        public string Password
        {
            get { if (ShouldReadFromDB) { ReadAndHoldLogOnInfo(); return logOnInfo.Password; } else { return logOnInfo.Password; } }
            set 
            {
                if (ShouldReadFromDB)
                {
                    LogOnInfo info = ReadLogOnInfo();
                    if (info.Password != value)
                    {
                        info.Password = value;
                        this.WriteAndHoldLogOnInfo(info);
                    }
                }
                else { logOnInfo.Password = value; }
            }
        }
        /// <summary>
        /// Gets or sets a value representing whether this instance is logged on the JobCost server.
        /// </summary>
        public bool LoggedOn
        {
            get { if (ShouldReadFromDB) { ReadAndHoldLogOnInfo(); return logOnInfo.LoggedOn; } else { return logOnInfo.LoggedOn; } }
            set 
            {
                if (ShouldReadFromDB)
                {
                    LogOnInfo info = ReadLogOnInfo();
                    if (info.LoggedOn != value)
                    {
                        info.LoggedOn = value;
                        this.WriteAndHoldLogOnInfo(info);
                    }
                }
                else { logOnInfo.LoggedOn = value; }
            }
        }

        private bool ShouldReadFromDB
        {
            // Database mode depends only on a non-empty connection string; reachability is not
            // checked here.
            get { return !string.IsNullOrEmpty(databaseConnectionString); }
        }

        /// <summary>
        /// Copy settings from a specifiec JobCost session instance to this instance.
        /// </summary>
        /// <param name="session"></param>
        public void Copy(JobCostSession session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            // Each read of the source session and each assignment here may touch a database, so
            // copying can cause up to three writes, each replacing the keep-alive transaction.
            this.UserName = session.UserName;
            this.Password = session.Password;
            this.LoggedOn = session.LoggedOn;
        }
        #region Private Members
        /// <summary>
        /// Null or empty input returns an empty string without encrypting, and DecrpytString maps
        /// empty back to empty.
        /// </summary>
        private static string EncryptString(string clearText)
        {
            if (String.IsNullOrEmpty(clearText))
            {
                return String.Empty;
            }
            // A fresh GUID on each side makes two encryptions of the same password differ, even
            // though key and IV never change; each GUID string is 36 characters, which
            // DecrpytString relies on to strip them.
            clearText = Guid.NewGuid().ToString() + clearText + Guid.NewGuid().ToString();
            string result = UseCryptoTransform(CryptoStreamMode.Write, transform =>
            {
                using (MemoryStream memStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memStream, transform, CryptoStreamMode.Write))
                    {
                        using (StreamWriter writer = new StreamWriter(cryptoStream))
                        {
                            writer.Write(clearText);
                        }
                    }
                    // Read only after the writer and crypto stream are disposed, so the final
                    // padded block has been flushed; MemoryStream.ToArray still works on a closed
                    // stream.
                    byte[] bytes = memStream.ToArray();
                    return Convert.ToBase64String(bytes);
                }
            });
            return result;
        }
        private static string DecrpytString(string cipherText)
        {
            if (String.IsNullOrEmpty(cipherText))
            {
                return String.Empty;
            }
            // Throws FormatException if the stored text is not valid Base64.
            byte[] bytes = Convert.FromBase64String(cipherText);
            string result = UseCryptoTransform(CryptoStreamMode.Read, transform =>
            {
                using (MemoryStream memStream = new MemoryStream(bytes))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memStream, transform, CryptoStreamMode.Read))
                    {
                        StreamReader reader = new StreamReader(cryptoStream);
                        string decrypedString = reader.ReadToEnd();
                        // Length of a GUID's default string form, 36, as added on each side by
                        // EncryptString. Example: "abc" became 75 characters, and Substring(36, 75
                        // - 72) returns "abc".
                        int trim = Guid.NewGuid().ToString().Length;
                        return decrypedString.Substring(trim, decrypedString.Length - (2 * trim));
                    }
                }
            });
            return result;
        }
        /// <summary>
        /// Builds a new AES encryptor or decryptor per call and disposes the transform, cipher and
        /// key derivation after func returns. Key and IV come from PBKDF2 over constant inputs, so
        /// every call gets the same pair, which lets decryption reverse encryption.
        /// </summary>
        private static TResult UseCryptoTransform<TResult>(CryptoStreamMode streamMode, Func<ICryptoTransform, TResult> func)
        {
            byte[] keyEncoded = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes("PASSPHRASE_PLACEHOLDER", keyEncoded))
            {
                using (AesManaged aes = new AesManaged())
                {
                    aes.Key = pbkdf2.GetBytes(aes.KeySize / 8);
                    // Successive GetBytes calls continue one derived stream, so the IV is the 16
                    // bytes following the 32-byte key, given AesManaged's default 256-bit key and
                    // 128-bit block.
                    aes.IV = pbkdf2.GetBytes(aes.BlockSize / 8);
                    using (ICryptoTransform transformer = (streamMode == CryptoStreamMode.Write)
                        ? aes.CreateEncryptor(aes.Key, aes.IV) : aes.CreateDecryptor(aes.Key, aes.IV))
                    {
                        return func.Invoke(transformer);
                    }
                }
            }
        }
        /// <summary>
        /// Updates the cache first, then releases any held transaction and runs the insert
        /// procedure inside a new, uncommitted one, which stays open in keepAliveTransaction. On
        /// failure the new transaction is released and the exception rethrown, but the cache keeps
        /// the new values.
        /// </summary>
        private void WriteAndHoldLogOnInfo(LogOnInfo info)
        {
            this.logOnInfo.UserName = info.UserName;
            this.logOnInfo.Password = info.Password;
            this.logOnInfo.LoggedOn = info.LoggedOn;
            DisposeKeepAlive();
            try
            {
                SqlConnection connection = CreateOpenConnection();
                keepAliveTransaction = connection.BeginTransaction();
                using (SqlCommand cmd = keepAliveTransaction.Connection.CreateCommand())
                {
                    string encryptedPassword = EncryptString(info.Password);
                    cmd.Transaction = keepAliveTransaction;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "[Security].[IntegrationCredentials_INSERT]";
                    // A null user name is sent as empty text; the password is never null because
                    // EncryptString returns empty for null.
                    cmd.Parameters.AddWithValue("@IntegrationSystemUserName", info.UserName ?? String.Empty);
                    cmd.Parameters.AddWithValue("@IntegrationSystemPassword", encryptedPassword);
                    cmd.Parameters.AddWithValue("@IntegrationSystemLoggedOn", info.LoggedOn);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                DisposeKeepAlive();
                throw;
            }
        }
        private void ReadAndHoldLogOnInfo()
        {
            LogOnInfo info = ReadLogOnInfo();
            // On a match with the held connection still open, the database already holds what the
            // cache holds, so the method returns early.
            bool infoEquals = (this.logOnInfo.UserName == info.UserName
                && this.logOnInfo.Password == info.Password
                && this.logOnInfo.LoggedOn == info.LoggedOn);
            if (infoEquals)
            {
                SqlConnection connection = (keepAliveTransaction != null) ? keepAliveTransaction.Connection : null;
                if (connection != null && ((connection.State & ConnectionState.Open) == ConnectionState.Open))
                {
                    return;
                }
            }
            // Reached on any difference or when no held connection is open, so the values just
            // read are written back and a new transaction is held.
            WriteAndHoldLogOnInfo(info);
        }
        private LogOnInfo ReadLogOnInfo()
        {
            // Uses its own short-lived connection, separate from the keep-alive one, and disposes
            // it before returning.
            using (SqlConnection connection = CreateOpenConnection())
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = "[Security].[IntegrationCredentials_SELECT]";
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (!reader.Read())
                        {
                            // With no row, returns a null name, a null password and false instead
                            // of failing.
                            return new LogOnInfo();
                        }
                        // Columns are read by position; GetString and GetBoolean throw on a
                        // database NULL.
                        return new LogOnInfo()
                        {
                            UserName = reader.GetString(0),
                            Password = DecrpytString(reader.GetString(1)),
                            LoggedOn = reader.GetBoolean(2)
                        };
                    }
                }
            }
        }
        private void DisposeKeepAlive()
        {
            // Clears the field before disposing, so even if disposal fails the session no longer
            // refers to the old transaction.
            SqlTransaction tranToDispose = keepAliveTransaction; keepAliveTransaction = null;
            // The connection is taken from the transaction before it is disposed so both can be
            // released; errors from either disposal are swallowed.
            SqlConnection connToDispose = (tranToDispose != null) ? tranToDispose.Connection : null;
            try { if (tranToDispose != null) { tranToDispose.Dispose(); } }
            catch (Exception) { }
            try { if (connToDispose != null) { connToDispose.Dispose(); } }
            catch (Exception) { }
        }

        /// <summary>
        /// The caller owns the returned open connection; if Open fails, the connection is disposed
        /// here and the exception is rethrown.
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
                if (connection != null) { connection.Dispose(); }
                throw;
            }
        }

        private sealed class LogOnInfo
        {
            internal string UserName { get; set; }
            internal string Password { get; set; }
            internal bool LoggedOn { get; set; }

            public LogOnInfo()
            {

            }
        }
        #endregion
    }
}
