using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Data = System.Data;
using SqlClient = System.Data.SqlClient;

namespace DorriVia.JobCost
{
	/// <summary>
	/// Job cost session for maintaining log in information while exporting.
	/// </summary>
	/// <remarks>
	/// Note: LoggedOn is not really checking with Sage to see whether we are logged on. It is checking to see if we have successfully logged onto the plugin.
	/// If the database offloaded sessions, this would times out. Therefore, keep alive feature was added. This is achieved by using CONTEXT_INFO. This
	/// is a memory structure that is specific to a connection and will be removed if a connection is timed out. If it is removed, then integration credentials
	/// will also be removed. To help with this, we will store the session information in it so we can restore the session should it be lost.
	/// </remarks>
	public sealed class JobCostSession
	{
		/// <summary>
		/// Contractor database connection string
		/// </summary>
		/// <remarks>
		/// Specific for integration credentials stored in a context info. Note: The connection must be kept open for the CONTEXT_INFO
		/// memory to persist.
		/// </remarks>
		private readonly string databaseConnectionString;

		/// <summary>
		/// Logon details
		/// </summary>
		private readonly LogOnInfo logOnInfo;

		/// <summary>
		/// Holds keep alive transaction
		/// </summary>
		/// <remarks>
		/// Note, you can see this transaction in the SQL Server activity monitor ... use this after running the plugin and doing say an Intacct export.
		/// Open the CM instance in SQL Server, right click on it and select Reports and then Activity Monitor from the menu and then observe Intacct
		/// transactions.
		/// </remarks>
		SqlClient.SqlTransaction keepAliveTransaction;

		/// <summary>
		/// Initializes a new instance of the <see cref="JobCostSession"/> class.
		/// </summary>
		/// <param name="databaseConnectionString">Connection string.</param>
		public JobCostSession(string databaseConnectionString)
		{
			// Only the constructors that take a connection string let WriteAndHoldLogOnInfo and
			// ReadLogOnInfo reach the database. Without one, both return without connecting.
			this.databaseConnectionString = databaseConnectionString;
			this.logOnInfo = new LogOnInfo();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JobCostSession"/> class.
		/// </summary>
		/// <param name="databaseConnectionString">Database connection string.</param>
		/// <param name="pluginId">Plug-in Id.</param>
		/// <param name="companyName">Company name.</param>
		public JobCostSession(string databaseConnectionString, Guid pluginId, string companyName)
		{
			this.databaseConnectionString = databaseConnectionString;
			this.logOnInfo = new LogOnInfo()
			{
				PluginId = pluginId,
				CompanyName = companyName
			};
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JobCostSession"/> class.
		/// </summary>
		public JobCostSession()
		  : this(Guid.Empty, string.Empty, string.Empty, string.Empty)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JobCostSession"/> class.
		/// </summary>
		/// <param name="pluginId">Plug-in Id.</param>
		/// <param name="companyName">Company name.</param>
		/// <param name="userName">User name.</param>
		/// <param name="password">Password.</param>
		public JobCostSession(Guid pluginId, string companyName, string userName, string password)
		{
			// databaseConnectionString stays null here, so this session never touches the
			// database.
			this.logOnInfo = new LogOnInfo()
			{
				PluginId = pluginId,
				CompanyName = companyName,
				UserName = userName,
				Password = password
			};
		}

		/// <summary>
		/// Gets or sets the Plug-in Id.
		/// </summary>
		/// <value>The Plug-in Id.</value>
		public Guid PluginId
		{
			get
			{
				return logOnInfo.PluginId;
			}

			set
			{
				logOnInfo.PluginId = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the company.
		/// </summary>
		/// <value>The name of the company.</value>
		public string CompanyName
		{
			get
			{
				return logOnInfo.CompanyName;
			}

			set
			{
				logOnInfo.CompanyName = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the user.
		/// </summary>
		/// <value>The name of the user.</value>
		public string UserName
		{
			get
			{
				return logOnInfo.UserName;
			}

			set
			{
				logOnInfo.UserName = value;
			}
		}

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		public string Password
		{
			get
			{
				return logOnInfo.Password;
			}

			set
			{
				logOnInfo.Password = value;
			}
		}

		/// <summary>
		/// Gets or sets the application name (stored only, not a member of session info).
		/// </summary>
		public string ApplicationName
		{
			get
			{
				return logOnInfo.ApplicationName;
			}

			set
			{
				logOnInfo.ApplicationName = value;
			}
		}

		/// <summary>
		/// Gets or sets the lock at.
		/// </summary>
		/// <value>The lock at.</value>
		public DateTime LockedAt
		{
			get
			{
				return logOnInfo.LockedAt;
			}

			set
			{
				logOnInfo.LockedAt = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="JobCostSession"/> is logged on.
		/// </summary>
		/// <value><c>true</c> if logged on; otherwise, <c>false</c>.</value>
		public bool LoggedOn
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is a project (as opposed to a job).
		/// </summary>
		public bool IsProject
		{
			get;
			set;
		}

		/// <summary>
		/// Copies the specified session.
		/// </summary>
		/// <param name="session">Source session.</param>
		public void Copy(JobCostSession session)
		{
			if (session == null)
			{
				throw new ArgumentNullException(nameof(session));
			}

			// Only the four credential values are copied. LockedAt, ApplicationName, LoggedOn and
			// IsProject keep their current values.
			PluginId = session.PluginId;
			CompanyName = session.CompanyName;
			UserName = session.UserName;
			Password = session.Password;
		}

		/// <summary>
		/// Stores the login information in CONTEXT_INFO and leaves the database connection open so that the info is
		/// retained in memory.
		/// </summary>
		/// <param name="info">Logon info to store.</param>
		public void WriteAndHoldLogOnInfo(LogOnInfo info)
		{
			// Returns silently, holding no connection, when there is no connection string, no
			// info, an empty plugin id or an empty company name.
			if (info == null || string.IsNullOrEmpty(databaseConnectionString) || info.PluginId == Guid.Empty || string.IsNullOrEmpty(info.CompanyName))
			{
				return;
			}

			// Update member data.
			logOnInfo.PluginId = info.PluginId;
			CompanyName = info.CompanyName;
			UserName = info.UserName;
			Password = info.Password;
			LockedAt = info.LockedAt;

			// Dispose of the connection and transaction.
			DisposeKeepAlive();
			// The previous keep-alive is released above before a new one is opened, so at most one
			// connection and transaction are held per session.
			try
			{
				// Deliberately not in a using block. The open connection is reached later through
				// keepAliveTransaction.Connection, and it must stay open after return for the
				// stored state to persist. DisposeKeepAlive closes it.
				var connection = CreateOpenConnection();
				keepAliveTransaction = connection.BeginTransaction();
				using (SqlClient.SqlCommand command = keepAliveTransaction.Connection.CreateCommand())
				{
					// The password goes to the procedure only in encrypted form. The value that
					// comes back is decrypted again when a lock is reported.
					var encryptedPassword = EncryptString(Password);
					command.Transaction = keepAliveTransaction;
					command.CommandType = Data.CommandType.StoredProcedure;
					command.CommandText = "[Security].[IntegrationCredentials_INSERT]";

					// Note, we don't set PluginId and CompanyName as OUTPUT because we will know what they are (the storedproc will not change them anyway).
					command.Parameters.AddWithValue("@IntegrationSystemPluginId", PluginId);
					command.Parameters.AddWithValue("@IntegrationSystemCompanyName", CompanyName ?? string.Empty);

					// Note, we have to set UserName and Password parameters as OUTPUT because username and password may be replaced in order for application to lock.
					var userNameParameter = command.Parameters.AddWithValue("@IntegrationSystemUserName", UserName ?? string.Empty);
					userNameParameter.Direction = Data.ParameterDirection.InputOutput;
					// Size -1 means unlimited length, so the values written back by the procedure
					// are not truncated.
					userNameParameter.Size = -1;
					var passwordParameter = command.Parameters.AddWithValue("@IntegrationSystemPassword", encryptedPassword);
					passwordParameter.Direction = Data.ParameterDirection.InputOutput;
					passwordParameter.Size = -1;

					// Set up output parameters (so we can report who has locked it).
					var lockedAtParameter = command.Parameters.Add("@LockedAt", Data.SqlDbType.DateTime2);
					lockedAtParameter.Direction = Data.ParameterDirection.Output;

					// Output parameters of variable length need an explicit size. 128 characters
					// is the most returned here.
					var applicationNameParameter = command.Parameters.Add("@ApplicationName", Data.SqlDbType.NVarChar, 128);
					applicationNameParameter.Direction = Data.ParameterDirection.Output;

					var hostNameParameter = command.Parameters.Add("@HostName", Data.SqlDbType.NVarChar, 128);
					hostNameParameter.Direction = Data.ParameterDirection.Output;

					// Set up the return value so we know whether or not integration credentials were saved successfully (for good measure).
					var returnParameter = new SqlClient.SqlParameter()
					{
						Direction = Data.ParameterDirection.ReturnValue
					};
					command.Parameters.Add(returnParameter);

					// Execute the command and assume a return value ... no other errors should be thrown.
					command.ExecuteNonQuery();
					var returnValue = returnParameter.Value;
					// Only an integer return of 0 means the credentials are held elsewhere. Any
					// other value, or a non-integer, is treated as success.
					if (returnValue is int)
					{
						var id = (int)returnValue;
						if (id == 0)
						{
							// Nope integration credentials were already taken ... get more information.
							var exceptionLogonInfo = new LogOnInfo { PluginId = PluginId, CompanyName = CompanyName, UserName = UserName, Password = DecryptString(passwordParameter.Value as string), LockedAt = GetLocalDateTime((DateTime)lockedAtParameter.Value), ApplicationName = applicationNameParameter.Value as string, MachineName = hostNameParameter.Value as string };
							throw new IntegrationCredentialsLockException { LogOnInfo = exceptionLogonInfo };
						}
					}
				}
			}
			catch (Exception)
			{
				// Dispose of the connection and transaction.
				DisposeKeepAlive();
				// Any failure, including the lock exception, releases the keep-alive so no
				// half-open connection stays behind. A bare throw keeps the original stack trace.
				throw;
			}
		}

		/// <summary>
		/// Reads the login information stored in CONTEXT_INFO in the active connection and transaction.
		/// </summary>
		/// <returns>Log on information stored.</returns>
		public LogOnInfo ReadLogOnInfo()
		{
			// Both early exits return an empty LogOnInfo, whose PluginId is Guid.Empty.
			if (string.IsNullOrEmpty(databaseConnectionString))
			{
				return new LogOnInfo();
			}

			// Uses its own short-lived connection, separate from the keep-alive one, and disposes
			// it before returning.
			using (var connection = CreateOpenConnection())
			{
				using (SqlClient.SqlCommand command = connection.CreateCommand())
				{
					command.CommandType = Data.CommandType.StoredProcedure;
					command.CommandText = "[Security].[IntegrationCredentials_SELECT_ByPlugIdCompanyName]";
					command.Parameters.AddWithValue("@IntegrationSystemPluginId", PluginId);
					command.Parameters.AddWithValue("@IntegrationSystemCompanyName", CompanyName ?? string.Empty);
					using (var reader = command.ExecuteReader())
					{
						if (!reader.Read())
						{
							return new LogOnInfo();
						}

						var readLogonInfo = new LogOnInfo
						{
							PluginId = reader.GetGuid(0),
							CompanyName = reader.GetString(1),
							UserName = reader.GetString(2),
							Password = DecryptString(reader.GetString(3)),
							LockedAt = GetLocalDateTime(reader.GetDateTime(4)),
							ApplicationName = reader.GetString(5),
							MachineName = reader.GetString(6)
						};

						// Update logon info since this was called explicitly.
						logOnInfo.UserName = readLogonInfo.UserName;
						logOnInfo.Password = readLogonInfo.Password;
						logOnInfo.LockedAt = readLogonInfo.LockedAt;
						logOnInfo.ApplicationName = readLogonInfo.ApplicationName;
						logOnInfo.MachineName = readLogonInfo.MachineName;

						return readLogonInfo;
					}
				}
			}
		}

		/// <summary>
		/// Encrypts the string.
		/// </summary>
		/// <param name="clearText">The clear text.</param>
		/// <returns>The encrypted string value.</returns>
		private static string EncryptString(string clearText)
		{
			if (string.IsNullOrEmpty(clearText))
			{
				return string.Empty;
			}

			// Make each end of string different by adding a random guid so encrypted string is more different every time.
			clearText = Guid.NewGuid().ToString() + clearText + Guid.NewGuid().ToString();

			return UseCryptoTransform(CryptoStreamMode.Write, transform =>
			{
				using (MemoryStream memoryStream = new MemoryStream())
				{
					byte[] aryEncVal;
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
					{
						using (StreamWriter writer = new StreamWriter(cryptoStream))
						{
							writer.Write(clearText);
						}
					}

					// Read only after the writer and CryptoStream are disposed, because disposal
					// writes the final padded block into memoryStream.
					aryEncVal = memoryStream.ToArray();
					return Convert.ToBase64String(aryEncVal);
				}
			});
		}

		/// <summary>
		/// Decrypts the string.
		/// </summary>
		/// <param name="cipherText">The cipher text.</param>
		/// <returns>The decrypted string value.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S3776:Break this operation into smaller chunks to decrease cognitive load", Justification = "Code is refactored well enough.")]
		private static string DecryptString(string cipherText)
		{
			if (string.IsNullOrEmpty(cipherText))
			{
				return string.Empty;
			}

			// Throws FormatException if the stored text is not Base64.
			byte[] aryEncVal = Convert.FromBase64String(cipherText);

			return UseCryptoTransform(CryptoStreamMode.Read, transform =>
			{
				using (MemoryStream memoryStream = new MemoryStream(aryEncVal))
				{
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Read))
					{
						StreamReader reader = new StreamReader(cryptoStream);

						// Remove the random guid added to each string (so string value is more different every time) when the plugin is encrypting the string.
						string readToEnd = reader.ReadToEnd();
						// Strips the 36-character GUID at each end, e.g. 75 decrypted characters
						// give Substring(36, 3). Text shorter than 72 characters makes Substring
						// throw.
						int guidLength = Guid.NewGuid().ToString().Length;
						return readToEnd.Substring(guidLength, (readToEnd.Length - (2 * guidLength)));
					}
				}
			});
		}

		/// <summary>
		/// Uses the crypto transform.
		/// </summary>
		/// <typeparam name="TResult">Type of result.</typeparam>
		/// <param name="streamMode">Stream mode.</param>
		/// <param name="func">Function to execute.</param>
		/// <returns>The result of the specified function.</returns>
		private static TResult UseCryptoTransform<TResult>(CryptoStreamMode streamMode, Func<ICryptoTransform, TResult> func)
		{
			// Note: Using AES.
			const string baseKey = "PLACEHOLDER_PASSPHRASE";
			const string suffix = "PLACEHOLDER_SALT_VALUE";
			const uint iterations = 1000;

			// Key and IV come from one PBKDF2 stream with fixed inputs, so every call derives the
			// same pair. This is what lets DecryptString read EncryptString's output. The key is
			// taken before the IV, and that order must stay. With the default 256-bit key and
			// 128-bit block, that is 32 key bytes and then 16 IV bytes.
			var key = Encoding.ASCII.GetBytes(suffix);
			using (Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(baseKey, key, (int)iterations, HashAlgorithmName.SHA1))
			{
				using (Aes rijndaelSymAlg = Aes.Create())
				{
					rijndaelSymAlg.Key = rfc2898DeriveBytes.GetBytes(rijndaelSymAlg.KeySize / 8);
					rijndaelSymAlg.IV = rfc2898DeriveBytes.GetBytes(rijndaelSymAlg.BlockSize / 8);
					using (ICryptoTransform transform = streamMode == CryptoStreamMode.Write ? rijndaelSymAlg.CreateEncryptor(rijndaelSymAlg.Key, rijndaelSymAlg.IV) : rijndaelSymAlg.CreateDecryptor(rijndaelSymAlg.Key, rijndaelSymAlg.IV))
					{
						return func(transform);
					}
				}
			}
		}

		/// <summary>
		/// Gets the local date time.
		/// </summary>
		/// <param name="utcDateTime">UTC date time.</param>
		/// <returns>Local time (from UTC time).</returns>
		private static DateTime GetLocalDateTime(DateTime utcDateTime)
		{
			// The stored value is treated as UTC whatever its Kind, then converted to local time,
			// as LogOnInfo.LockedAt expects.
			return DateTime.SpecifyKind(utcDateTime, DateTimeKind.Utc).ToLocalTime();
		}

		/// <summary>
		/// Disposes transaction and/or connection.
		/// </summary>
		private void DisposeKeepAlive()
		{
			// The field is cleared first, so the session never points at a disposed transaction,
			// even if a dispose below throws.
			var transaction = keepAliveTransaction;
			keepAliveTransaction = null;

			// The connection is captured before the transaction is disposed, since a finished
			// transaction no longer refers to its connection.
			var connection = transaction?.Connection;

			// Now dispose of the transaction
			try
			{
				// Failures are swallowed so this cleanup can run inside the catch block of
				// WriteAndHoldLogOnInfo without replacing the exception being rethrown.
				transaction?.Dispose();
			}
			catch (Exception)
			{
				// Ignore exception!
			}

			// Now dispose of the connection.
			try
			{
				connection?.Dispose();
			}
			catch (Exception)
			{
				// Ignore exception!
			}
		}

		/// <summary>
		/// Creates an open connection.
		/// </summary>
		/// <returns>An opened connection.</returns>
		private SqlClient.SqlConnection CreateOpenConnection()
		{
			SqlClient.SqlConnection connection = null;
			try
			{
				connection = new SqlClient.SqlConnection(databaseConnectionString);
				connection.Open();

				return connection;
			}
			catch
			{
				// A connection that fails to open is disposed here, because the caller never
				// receives it.
				connection?.Dispose();
				throw;
			}
		}
	}
}
