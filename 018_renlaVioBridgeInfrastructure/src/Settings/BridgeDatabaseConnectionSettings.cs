using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

using renlaVio.Bridge.Common.Properties;

namespace renlaVio.Bridge.Infrastructure.Settings
{
	/// <summary>
	/// Defines the settings that can be used to create and maintain a Bridge database connection.
	/// </summary>
	public class BridgeDatabaseConnectionSettings : INotifyPropertyChanged, IDataErrorInfo
	{
		/// <summary>
		/// Load and GetConnectionString must use the same key, or strings written earlier cannot be
		/// read back.
		/// </summary>
		private const string DatabaseConnectionSettingsEncodeKey = "ENCODE-KEY-PLACEHOLDER";

		private bool _serverUsed;
		private string _serverDataFolder;
		private string _serverIpAddress;
		private string _serverUser;
		private string _serverPassword;

		/// <summary>
		/// Occurs when a change is made to a property value.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Initializes a new instance of the <see cref="BridgeDatabaseConnectionSettings"/> class.
		/// </summary>
		public BridgeDatabaseConnectionSettings()
		{
			// The strings start empty rather than null because GetConnectionString calls Replace
			// on them.
			this.ServerUsed = false;
			this.ServerDataFolder = string.Empty;
			this.ServerUser = string.Empty;
			this.ServerIpAddress = string.Empty;
			this.ServerPassword = string.Empty;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BridgeDatabaseConnectionSettings"/> class.
		/// </summary>
		/// <param name="connectionString">The connection string.</param>
		/// <exception cref="System.ArgumentNullException">Occurs when null connectionString is encountered.</exception>
		public BridgeDatabaseConnectionSettings(string connectionString)
			: this()
		{
			if (connectionString == null)
			{
				throw new ArgumentNullException("connectionString");
			}

			this.Load(connectionString);
		}

		/// <summary>
		/// Gets or sets whether intends to connect to Database Server.
		/// </summary>
		/// <value>
		/// <c>True</c> if to connect to Database Server; otherwise, <c>False</c> and intends to connect to local database file.
		/// </value>
		public bool ServerUsed
		{
			get
			{
				return this._serverUsed;
			}

			set
			{
				this._serverUsed = value;
				this.RaisePropertyChanged("ServerUsed");
			}
		}

		/// <summary>
		/// Gets or sets Database Server data folder.
		/// </summary>
		public string ServerDataFolder
		{
			get
			{
				return this._serverDataFolder;
			}

			set
			{
				this._serverDataFolder = value;
				this.RaisePropertyChanged("ServerDataFolder");
			}
		}

		/// <summary>
		/// Gets or sets Database Server IP address.
		/// </summary>
		public string ServerIpAddress
		{
			get
			{
				return this._serverIpAddress;
			}

			set
			{
				this._serverIpAddress = value;
				this.RaisePropertyChanged("ServerIpAddress");
			}
		}

		/// <summary>
		/// Gets or sets Database Server account user.
		/// </summary>
		public string ServerUser
		{
			get
			{
				return this._serverUser;
			}

			set
			{
				this._serverUser = value;
				this.RaisePropertyChanged("ServerUser");
			}
		}

		/// <summary>
		/// Gets or sets Database Server account password.
		/// </summary>
		public string ServerPassword
		{
			get
			{
				return this._serverPassword;
			}

			set
			{
				this._serverPassword = value;
				this.RaisePropertyChanged("ServerPassword");
			}
		}

		/// <summary>
		/// Gets whether database connection settings is valid.
		/// </summary>
		public bool IsValid
		{
			get
			{
				// Local mode is always valid. Server mode needs user, password and data folder. An
				// empty IP address is allowed and maps to the default server name.
				return !this.ServerUsed || 
					(!string.IsNullOrEmpty(this.ServerUser) && !string.IsNullOrEmpty(this.ServerPassword) && !string.IsNullOrEmpty(this.ServerDataFolder));
			}
		}

		#region IDataErrorInfo Members

		/// <summary>
		/// This indexer returns validation error information based on the columnName parameter.
		/// </summary>
		/// <param name="propertyName">Name of the column.</param>
		/// <returns>Error information should a validation error occurs.</returns>
		string IDataErrorInfo.this[string propertyName]
		{
			get
			{
				var validationMessage = string.Empty;
				
				// In local mode no property reports an error.
				if (this.ServerUsed)
				{
					if (propertyName == "ServerUser" && string.IsNullOrEmpty(this.ServerUser))
					{
						// Each call matches at most one property name, so only one of these checks
						// can produce the message.
						validationMessage = Messages.W060;
					}

					if (propertyName == "ServerPassword" && string.IsNullOrEmpty(this.ServerPassword))
					{
						return Messages.W061;
					}

					if (propertyName == "ServerDataFolder" && string.IsNullOrEmpty(this.ServerDataFolder))
					{
						return Messages.W063;
					}
				}

				return validationMessage;
			}
		}

		/// <summary>
		/// Always returns no validation error information.
		/// </summary>
		string IDataErrorInfo.Error
		{
			get
			{
				return string.Empty;
			}
		}

		#endregion

		/// <summary>
		/// Parses the specified connection string into individual settings and stores the values in
		/// the object's corresponding properties.
		/// </summary>
		/// <param name="connectionString">The connection string.</param>
		/// <exception cref="System.Exception">Occurs when failure to retrieve database connection settings
		/// from the specified string.</exception>
		private void Load(string connectionString)
		{
			try
			{
				var decryptedConnectionString = Rc4Encoder.Decrypt(connectionString, DatabaseConnectionSettingsEncodeKey);

				var valueList = new List<string>();
				bool isNextCharEscaped = false;
				var currentValue = new StringBuilder();
				// A backslash makes the next character literal and ';' ends a field. Empty fields
				// are dropped, so list positions count only non-empty values.
				foreach (var currentChar in decryptedConnectionString)
				{
					if (isNextCharEscaped)
					{
						currentValue.Append(currentChar);
						isNextCharEscaped = false;
					}
					else if (currentChar == ';')
					{
						if (currentValue.Length > 0)
						{
							valueList.Add(currentValue.ToString());
							currentValue.Remove(0, currentValue.Length);
						}
					}
					else if (currentChar == '\\')
					{
						// A trailing backslash only sets the flag and adds nothing.
						isNextCharEscaped = true;
					}
					else
					{
						currentValue.Append(currentChar);
					}
				}

				// Keeps the last field when the string does not end with ';'.
				if (currentValue.Length > 0)
				{
					valueList.Add(currentValue.ToString());
				}

				// An empty list throws here. Convert.ToBoolean accepts the "True"/"False" text
				// that GetConnectionString writes.
				this.ServerUsed = Convert.ToBoolean(valueList[0]);
				if (valueList.Count > 1)
				{
					// GetConnectionString writes "ETKOSRVR" for a blank IP, so it is turned back
					// into an empty address here.
					this.ServerIpAddress = valueList[1] == "ETKOSRVR" ? string.Empty : valueList[1];
				}
				if (valueList.Count > 2)
				{
					this.ServerDataFolder = valueList[2];
				}
				if (valueList.Count > 3)
				{
					this.ServerUser = valueList[3];
				}
				if (valueList.Count > 4)
				{
					this.ServerPassword = valueList[4];
				}
			}
			catch (Exception)
			{
				// Any failure, whether in decryption, a missing first field or a bad boolean, is
				// reported as this one generic exception without the inner exception.
				throw new Exception(@"Error occurred when reading the database connection settings.");
			}
		}

		/// <summary>
		/// Gets the current database connection settings as a connection string.
		/// </summary>
		/// <returns>The database connection string representing the current database connection settings.</returns>
		public string GetConnectionString()
		{
			// Connection string is encoded to lessen the possibility of the user changing the connection settings manually,
			// and also to prevent the sensitive login info such as username and password from being visible to the user.
			return Rc4Encoder.Encrypt(
				string.Format(
					@"{0};{1};{2};{3};{4};",	// ConnectAsServer;ServerIP;ServerDataFolder;UserName;UserPassword;
					this.ServerUsed, 
					(string.IsNullOrWhiteSpace(this.ServerIpAddress) ? "ETKOSRVR" : this.ServerIpAddress), 
					this.ServerDataFolder.Replace(@"\", @"\\").Replace(";", @"\;"),
					this.ServerUser.Replace(@"\", @"\\").Replace(";", @"\;"),
					this.ServerPassword.Replace(@"\", @"\\").Replace(";", @"\;")),
				DatabaseConnectionSettingsEncodeKey);
		}

		/// <summary>
		/// Gets the name of the server used by the current database connection settings.
		/// </summary>
		/// <returns>The renlaVio Database Server name.</returns>
		public string GetServerName()
		{
			try
			{
				// An empty address gives the bare server name. Otherwise it gives the
				// "ETKOSRVR@address" form.
				if (string.IsNullOrEmpty(this.ServerIpAddress))
				{
					return "ETKOSRVR";
				}
				else
				{
					return string.Format("ETKOSRVR@{0}", this.ServerIpAddress);
				}
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Raises pertinent event for the specified property.
		/// </summary>
		/// <param name="propertyName">Name of the property whose value has been changed.</param>
		public void RaisePropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
