/*
 * Loads, holds and saves three layers of JSON settings, plus a few values kept in a current-user
 * registry key. The layers are a machine-wide file under the program-data folder, a common file
 * under the app-data folder, and a per-user file in a subfolder named after the current user id.
 * Load must run before the other members are used, because it builds every file path and fills the
 * layers in order: program data, then app-data common (which also settles the current user id),
 * then the user file whose path depends on that id. A file that fails to parse is truncated and
 * replaced in memory by a fresh object, and new user settings are seeded with the connection
 * string and client data folder from the common layer. Save raises SettingsChanged and writes all
 * three files back, while the lookup helpers fall back from user to common level, or from program
 * data to app data.
 */
using System;
using System.ComponentModel.Composition;
using System.Configuration;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;
using CommonServiceLocator;

namespace renlaVio.Bridge.Infrastructure.Settings
{
	/// <summary>
	/// MEF exports one shared instance under IBridgeSettings, so importers from the same container
	/// see the same loaded layers and the same SettingsChanged subscribers.
	/// </summary>
	[PartCreationPolicy(CreationPolicy.Shared)]
	[Export(typeof (IBridgeSettings))]
	public class BridgeSettings : IBridgeSettings
	{
		private const string CommonSettingsFileName = "commonsettings.cfg";
		private const string ProgramDataSettingsFileName = "settings.cfg";
		/// <summary>
		/// Cached value of the ArrFilenames app setting, filled lazily by the property below.
		/// </summary>
		private string _arrFilenames;

		private BridgeUserSettings _appDataUserSettings;
		private BridgeApplicationSettings _appDataCommonSettings;
		private BridgeProgramDataSettings _programDataCommonSettings;
		private CommonApplicationDataFolderHelper _appDataFolderHelper;
		private string _programDataSettingsFilePath;
		private string _appDataCommonSettingsFilePath;
		private string _appDataUserSettingsFilePath;
		/// <summary>
		/// Set only by Load, to the Settings subfolder named after the sanitized CurrentUserId.
		/// </summary>
		private string _currentUserSettingsFolderPath;

		private RegistryHelper _registryHelper;
		private string _currentUserId;

		public event EventHandler SettingsChanged;

		public BridgeSettings()
		{
			// This current-user registry key holds CurrentUserId and UserProfileMigrationRequired,
			// which live outside the JSON files.
			_registryHelper = new RegistryHelper(Microsoft.Win32.Registry.CurrentUser, @"SOFTWARE\\renlaVio\\raldaVo\Settings");
		}

		public BridgeUserSettings User
		{
			get { return _appDataUserSettings; }
			set { _appDataUserSettings = value; }
		}

		public BridgeApplicationSettings Application
		{
			get { return _appDataCommonSettings; }
			set { _appDataCommonSettings = value; }
		}

		public BridgeProgramDataSettings ProgramData
		{
			get { return _programDataCommonSettings; }
			set { _programDataCommonSettings = value; }
		}

		public string CurrentUserId
		{
			get { return _currentUserId; }
			// Writes through to the registry at once, but the user settings file path and folder
			// keep the old id until Load runs again.
			set
			{
				_currentUserId = value;
				_registryHelper.Write("CurrentUserId", value);
			}
		}

		public bool UserProfileMigrationRequired
		{
			get
			{
				// A missing value counts as required: null gives true, "1" gives true, and "0" or
				// any other text gives false.
				var str = _registryHelper.ReadKey("UserProfileMigrationRequired");
				if (str == null) return true;
				if (string.Equals(str, "1")) return true;
				return false;
			}
			set { _registryHelper.Write("UserProfileMigrationRequired", value ? "1" : "0"); }
		}

		public string ArrFilenames
		{
			get
			{
				// Only a non-blank value stays cached; a missing or blank key is read from the
				// config again on every call.
				if (string.IsNullOrWhiteSpace(this._arrFilenames))
				{
					this._arrFilenames = ConfigurationManager.AppSettings["ArrFilenames"];
				}
				return this._arrFilenames;
			}
		}

		public string CurrentUserSettingsFolderPath
		{
			get { return _currentUserSettingsFolderPath; }
		}

		public string AppDataFolderPath
		{
			// Valid only after Load or one of the folder methods has created the helper; before
			// that, accessing it throws a NullReferenceException.
			get { return _appDataFolderHelper.AppDataFolderPath; }
		}

		public string ProgramDataFolderPath
		{
			get { return _appDataFolderHelper.ProgramDataFolderPath; }
		}

	    /// <summary>
	    /// Re-reads the user file from disk, independent of the in-memory User object. Returns null
	    /// when the file is absent. On a parse failure it truncates the file and returns defaults
	    /// seeded from Application, without writing them.
	    /// </summary>
	    private BridgeUserSettings GetCurrentUserSettings()
		{
			BridgeUserSettings userSettings = null;
			if (File.Exists(_appDataUserSettingsFilePath))
			{
				var jsonSerializer = new DataContractJsonSerializer(typeof(BridgeUserSettings));
				using (var fileStream = File.Open(_appDataUserSettingsFilePath, FileMode.Open))
				{
					try
					{
						userSettings = jsonSerializer.ReadObject(fileStream) as BridgeUserSettings;
					}
					catch
					{
						//Ignoring any exception and saving new object.
						fileStream.SetLength(0);
						userSettings = new BridgeUserSettings()
						{
							BridgeDatabaseConnectionString = Application.BridgeDatabaseConnectionString,
							ClientDataFolder = Application.ClientDataFolder
						};
					}
					finally
					{
						fileStream.Close();
					}
				}
			}
			return userSettings;
		}

		/// <summary>
		/// When the file is absent it is created empty, and the Everyone (world) SID is granted
		/// write access so other accounts on the machine can later save it. The in-memory layer
		/// then starts as a new default object.
		/// </summary>
		private void LoadProgramDataSettings()
		{
			if (!File.Exists(_programDataSettingsFilePath))
			{
				using (var fileStream = File.Open(_programDataSettingsFilePath, FileMode.OpenOrCreate))
				{
					try
					{
						//Granting write access to the file to all users.
						var writeAllow = new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
							FileSystemRights.Write, AccessControlType.Allow);

						var fs = File.GetAccessControl(_programDataSettingsFilePath);
						fs.AddAccessRule(writeAllow);
						File.SetAccessControl(_programDataSettingsFilePath, fs);

						_programDataCommonSettings = new BridgeProgramDataSettings();
					}
					catch (Exception)
					{
						// Reached if reading or changing the ACL fails; the new file is left empty
						// and defaults are used.
						fileStream.SetLength(0);
						_programDataCommonSettings = new BridgeProgramDataSettings();
					}
					finally
					{
						fileStream.Close();
					}
				}
			}
			else
			{
				// An existing file is parsed as JSON; a parse failure wipes it so the next save
				// writes a clean file.
				var jsonSerializer = new DataContractJsonSerializer(typeof(BridgeProgramDataSettings));
				using (var fileStream = File.Open(_programDataSettingsFilePath, FileMode.Open))
				{
					try
					{
						_programDataCommonSettings = jsonSerializer.ReadObject(fileStream) as BridgeProgramDataSettings;
					}
					catch (Exception)
					{
						fileStream.SetLength(0);
						_programDataCommonSettings = new BridgeProgramDataSettings();
					}
					finally
					{
						fileStream.Close();
					}
				}
			}


		}

		/// <summary>
		/// Same create-or-parse pattern as the program-data file, but write access goes only to the
		/// current Windows account, and afterward the current user id is resolved.
		/// </summary>
		private void LoadAppDataCommonSettings()
		{
			if (!File.Exists(_appDataCommonSettingsFilePath))
			{
				using (var fileStream = File.Open(_appDataCommonSettingsFilePath, FileMode.OpenOrCreate))
				{
					try
					{
						//Granting write access to the file to the current account.
						var writeAllow = new FileSystemAccessRule(WindowsIdentity.GetCurrent().User,
							FileSystemRights.Write, AccessControlType.Allow);

						var fs = File.GetAccessControl(_appDataCommonSettingsFilePath);
						fs.AddAccessRule(writeAllow);
						File.SetAccessControl(_appDataCommonSettingsFilePath, fs);

						_appDataCommonSettings = new BridgeApplicationSettings();
					}
					catch (Exception)
					{
						fileStream.SetLength(0);
						_appDataCommonSettings = new BridgeApplicationSettings();
					}
					finally
					{
						fileStream.Close();
					}
				}
			}
			else
			{
				var jsonSerializer = new DataContractJsonSerializer(typeof(BridgeApplicationSettings));
				using (var fileStream = File.Open(_appDataCommonSettingsFilePath, FileMode.Open))
				{
					try
					{
						_appDataCommonSettings = jsonSerializer.ReadObject(fileStream) as BridgeApplicationSettings;
					}
					catch (Exception)
					{
						//Ignoring any exception and saving new object.
						fileStream.SetLength(0);
						_appDataCommonSettings = new BridgeApplicationSettings();
					}
					finally
					{
						fileStream.Close();
					}
				}
			}

			//These settings are kept in the registry.
			_currentUserId = _registryHelper.ReadKey("CurrentUserId");
			// The id comes from the registry first, then from the CurrentUserId in the common
			// file, then from the Windows user name. The chosen value is written back, so on later
			// loads the registry wins.
			if (string.IsNullOrEmpty(_currentUserId))
			{
				if (!string.IsNullOrEmpty(_appDataCommonSettings.CurrentUserId)) _currentUserId = _appDataCommonSettings.CurrentUserId;
				else _currentUserId = Environment.UserName;

				_registryHelper.Write("CurrentUserId", _currentUserId);
			}
		}

		/// <summary>
		/// Must run after LoadAppDataCommonSettings, because new or unreadable user settings copy
		/// the connection string and client data folder from Application.
		/// </summary>
		private void LoadAppDataUserSettings()
		{
			if (!File.Exists(_appDataUserSettingsFilePath))
			{
				var jsonSerializer = new DataContractJsonSerializer(typeof(BridgeUserSettings));
				using (var fileStream = File.Open(_appDataUserSettingsFilePath, FileMode.OpenOrCreate))
				{
					try
					{
						//Granting write access to the file to the current account.
						var writeAllow = new FileSystemAccessRule(WindowsIdentity.GetCurrent().User,
							FileSystemRights.Write, AccessControlType.Allow);

						var fs = File.GetAccessControl(_appDataUserSettingsFilePath);
						fs.AddAccessRule(writeAllow);
						File.SetAccessControl(_appDataUserSettingsFilePath, fs);

						_appDataUserSettings = new BridgeUserSettings()
						{
							BridgeDatabaseConnectionString = Application.BridgeDatabaseConnectionString,
							ClientDataFolder = Application.ClientDataFolder
						};
					}
					catch
					{
						fileStream.SetLength(0);
						_appDataUserSettings = new BridgeUserSettings()
						{
							BridgeDatabaseConnectionString = Application.BridgeDatabaseConnectionString,
							ClientDataFolder = Application.ClientDataFolder
						};
					}
					finally
					{
						fileStream.Close();
					}
				}
			}
			else
			{
			    var jsonSerializer = new DataContractJsonSerializer(typeof(BridgeUserSettings));
				using (var fileStream = File.Open(_appDataUserSettingsFilePath, FileMode.Open))
				{
					try
					{
						_appDataUserSettings = jsonSerializer.ReadObject(fileStream) as BridgeUserSettings;
					}
					catch
					{
						//Ignoring any exception and saving new object.
						fileStream.SetLength(0);
						_appDataUserSettings = new BridgeUserSettings()
						{
							BridgeDatabaseConnectionString = Application.BridgeDatabaseConnectionString,
							ClientDataFolder = Application.ClientDataFolder
						};
					}
					finally
					{
						fileStream.Close();
					}
				}
			}
		}

		/// <summary>
		/// FileMode.Create truncates an existing file, so the whole layer is rewritten each time.
		/// </summary>
		private void SaveProgramDataSettings()
		{
			var jsonSerializer = new DataContractJsonSerializer(typeof(BridgeProgramDataSettings));
			using (var fileStream = File.Open(_programDataSettingsFilePath, FileMode.Create))
			{
				jsonSerializer.WriteObject(fileStream, _programDataCommonSettings);
				fileStream.Flush();
				fileStream.Close();
			}
		}

		private void SaveAppDataCommonSettings()
		{
			var jsonSerializer = new DataContractJsonSerializer(typeof(BridgeApplicationSettings));
			using (var fileStream = File.Open(_appDataCommonSettingsFilePath, FileMode.Create))
			{
				jsonSerializer.WriteObject(fileStream, _appDataCommonSettings);
				fileStream.Flush();
				fileStream.Close();
			}
		}

		/// <summary>
		/// Before writing, the connection string and client folder are taken from the file on disk.
		/// Values written directly by SaveDbConnectionInfo therefore survive and are not
		/// overwritten by older in-memory copies, while all other user fields come from memory.
		/// </summary>
		private void SaveAppDataUserSettings()
		{
			var userSettings = GetCurrentUserSettings();
			_appDataUserSettings.BridgeDatabaseConnectionString = userSettings.BridgeDatabaseConnectionString;
			_appDataUserSettings.ClientDataFolder = userSettings.ClientDataFolder;

			var jsonSerializer = new DataContractJsonSerializer(typeof(BridgeUserSettings));
			using (var fileStream = File.Open(_appDataUserSettingsFilePath, FileMode.Create))
			{
				jsonSerializer.WriteObject(fileStream, _appDataUserSettings);
				fileStream.Flush();
				fileStream.Close();
			}
		}

		/// <summary>
		/// At user level an empty in-memory folder is filled from the common layer. For example,
		/// user "" and common "D:\\Data" returns "D:\\Data", and later calls see it set. This
		/// method only changes memory and writes nothing.
		/// </summary>
		public string GetClientDataFolder(bool userLevel = true)
		{
			if (userLevel)
			{
				if (String.IsNullOrEmpty(_appDataUserSettings.ClientDataFolder))
				{
					_appDataUserSettings.ClientDataFolder = Application.ClientDataFolder;
				}

				return _appDataUserSettings.ClientDataFolder;
			}
			return Application.ClientDataFolder;
		}

		/// <summary>
		/// Resolves the connection string by level. At user level, for example, user "" and common
		/// "Server=a" copies "Server=a" and the common client folder into User, then returns
		/// settings for "Server=a". When both are empty, default settings are returned.
		/// </summary>
		public BridgeDatabaseConnectionSettings GetDbConnectionInfo(bool userLevel = true)
		{
			if (!userLevel)
			{
				if (!string.IsNullOrEmpty(Application.BridgeDatabaseConnectionString))
				{
					return new BridgeDatabaseConnectionSettings(Application.BridgeDatabaseConnectionString);
				}

				return new BridgeDatabaseConnectionSettings();
			}

			if (!string.IsNullOrEmpty(User.BridgeDatabaseConnectionString))
			{
				return new BridgeDatabaseConnectionSettings(User.BridgeDatabaseConnectionString);
			}

			if (!string.IsNullOrEmpty(Application.BridgeDatabaseConnectionString))
			{
				User.BridgeDatabaseConnectionString = Application.BridgeDatabaseConnectionString;
				User.ClientDataFolder = Application.ClientDataFolder;

				return new BridgeDatabaseConnectionSettings(User.BridgeDatabaseConnectionString);
			}

			return new BridgeDatabaseConnectionSettings();
		}

		/// <summary>
		/// The order matters: the program-data layer first, then the common layer, which fixes
		/// CurrentUserId, then the user folder and file built from that id.
		/// </summary>
		public void Load()
		{

			_appDataFolderHelper = new CommonApplicationDataFolderHelper("renlaVio", "raldaVo");

			//Load Application Data Common Settings. (Program Data Settings)
			var programDataFolder = Path.Combine(_appDataFolderHelper.ProgramDataFolderPath, "Settings");
			if (!Directory.Exists(programDataFolder))
			{
				Directory.CreateDirectory(programDataFolder);
			}
			_programDataSettingsFilePath = Path.Combine(programDataFolder, ProgramDataSettingsFileName);
			LoadProgramDataSettings();

			//Load Application Data Common Settings.
			var commonConfigFolder = Path.Combine(_appDataFolderHelper.AppDataFolderPath, "Settings");
			if (!Directory.Exists(commonConfigFolder))
			{
				Directory.CreateDirectory(commonConfigFolder);
			}
			_appDataCommonSettingsFilePath = Path.Combine(commonConfigFolder, CommonSettingsFileName);
			LoadAppDataCommonSettings();

			//Creating Current User folder if it doesn't exists.
			_currentUserSettingsFolderPath = Path.Combine(commonConfigFolder, $"{Regex.Replace(CurrentUserId, "[^0-9a-zA-Z]+", "_")}");
			if (!Directory.Exists(_currentUserSettingsFolderPath))
			{
				Directory.CreateDirectory(_currentUserSettingsFolderPath);
			}

			//Load Application Data User Settings.
			_appDataUserSettingsFilePath = Path.Combine(_currentUserSettingsFolderPath,
				$"{Regex.Replace(CurrentUserId, "[^0-9a-zA-Z]+", "_")}.cfg");
			LoadAppDataUserSettings();
		}

		/// <summary>
		/// Handlers run before anything is written, so changes they make to the in-memory layers
		/// are saved. The files are then written in the order user, common, program data.
		/// </summary>
		public void Save()
		{
			if (SettingsChanged != null)
				SettingsChanged(this, EventArgs.Empty);

			SaveAppDataUserSettings();
			SaveAppDataCommonSettings();
			SaveProgramDataSettings();
		}

		/// <summary>
		/// Copies the in-memory user settings into the file of another id, building its path the
		/// same way Load does. It does not change CurrentUserId or the current paths, and it
		/// returns without writing if the file exists and overwriteExisting is false.
		/// </summary>
		public void SaveAs(string newUserId, bool overwriteExisting = false)
		{
			_appDataFolderHelper = new CommonApplicationDataFolderHelper("renlaVio", "raldaVo");

			//Create any folders if not existing.
			var commonConfigFolder = Path.Combine(_appDataFolderHelper.AppDataFolderPath, "Settings");
			var settingsFolder = Path.Combine(commonConfigFolder, $"{Regex.Replace(newUserId, "[^0-9a-zA-Z]+", "_")}");
			if (!Directory.Exists(settingsFolder))
			{
				Directory.CreateDirectory(settingsFolder);
			}
			var appDataUserSettingsFilePath = Path.Combine(settingsFolder, $"{Regex.Replace(newUserId, "[^0-9a-zA-Z]+", "_")}.cfg");

			//check if the file already exists or not.
			if (File.Exists(appDataUserSettingsFilePath) && !overwriteExisting)
			{
				return;
			}

			//Save the file.
			var jsonSerializer = new DataContractJsonSerializer(typeof(BridgeUserSettings));
			using (var fileStream = File.Open(appDataUserSettingsFilePath, FileMode.Create))
			{
				jsonSerializer.WriteObject(fileStream, _appDataUserSettings);
				fileStream.Close();
			}

		}

		/// <summary>
		/// At common level the in-memory Application layer is updated and its file saved. At user
		/// level the user file is read from disk, its two fields are replaced and it is written
		/// back, while the in-memory User object stays unchanged until the next save copies these
		/// values from disk.
		/// </summary>
		public void SaveDbConnectionInfo(BridgeDatabaseConnectionSettings databaseConnectionSettings,
			string clientDataFolder, bool userLevel = true)
		{
			if (!userLevel)
			{
				Application.BridgeDatabaseConnectionString = databaseConnectionSettings.GetConnectionString();
				Application.ClientDataFolder = clientDataFolder;
				SaveAppDataCommonSettings();
				return;
			}

			var userSettings = GetCurrentUserSettings();
			userSettings.BridgeDatabaseConnectionString = databaseConnectionSettings.GetConnectionString();
			userSettings.ClientDataFolder = clientDataFolder;

			var jsonSerializer = new DataContractJsonSerializer(typeof(BridgeUserSettings));
			using (var fileStream = File.Open(_appDataUserSettingsFilePath, FileMode.Create))
			{
				jsonSerializer.WriteObject(fileStream, userSettings);
				fileStream.Flush();
				fileStream.Close();
			}
		}


		/// <summary>
		/// Stores the id only in the common file. The registry value takes precedence on the next
		/// load while it is non-empty, so this does not change the id that
		/// LoadAppDataCommonSettings picks.
		/// </summary>
		public void UpdateCurrentUser(string userId)
		{
			_appDataCommonSettings.CurrentUserId = userId;

			var jsonSerializer = new DataContractJsonSerializer(typeof(BridgeApplicationSettings));
			using (var fileStream = File.Open(_appDataCommonSettingsFilePath, FileMode.Create))
			{
				jsonSerializer.WriteObject(fileStream, _appDataCommonSettings);
				fileStream.Flush();
				fileStream.Close();
			}
		}

		/// <summary>
		/// Ensures the MockData folder exists and returns a file path in it; the file itself is not
		/// created here.
		/// </summary>
		public string GetMockDataFolder()
		{
			_appDataFolderHelper = new CommonApplicationDataFolderHelper("renlaVio", "raldaVo");

			//Create any folders if not existing.
			var commonConfigFolder = Path.Combine(_appDataFolderHelper.AppDataFolderPath, "MockData");
			if (!Directory.Exists(commonConfigFolder))
			{
				Directory.CreateDirectory(commonConfigFolder);
			}


			return Path.Combine(commonConfigFolder, "AssignmentDetails.mds");
		}

		public string GetMockDataSetUpFilePath()
		{
			_appDataFolderHelper = new CommonApplicationDataFolderHelper("renlaVio", "raldaVo");

			//Create any folders if not existing.
			var commonConfigFolder = Path.Combine(_appDataFolderHelper.AppDataFolderPath, "MockData");
			if (!Directory.Exists(commonConfigFolder))
			{
				Directory.CreateDirectory(commonConfigFolder);
			}

			return Path.Combine(commonConfigFolder, "MockEstimateData.xml");
		}

		/// <summary>
		/// Returns the Temp folder under app data, creating it first if needed.
		/// </summary>
		public string GetTempDirectoryFolderPath()
		{
			_appDataFolderHelper = new CommonApplicationDataFolderHelper("renlaVio", "raldaVo");



			//Create any folders if not existing.
			var commonConfigFolder = Path.Combine(_appDataFolderHelper.AppDataFolderPath, "Temp");
			if (!Directory.Exists(commonConfigFolder))
			{
				Directory.CreateDirectory(commonConfigFolder);
			}

			return commonConfigFolder;
		}

		/// <summary>
		/// A null or empty program-data value falls through to the app-data layer. For example, an
		/// empty ProgramData value and "x" in Application returns "x".
		/// </summary>
		public string GetProgramDataSetting(string key)
		{
			var val = ProgramData.Get(key);

			if (String.IsNullOrEmpty(val))
			{
				//Try looking for it in AppData level.
				return Application.Get(key);
			}

			return val;
		}

		/// <summary>
		/// The value goes to both layers, so GetProgramDataSetting finds it at either level.
		/// </summary>
		public void SaveProgramDataSetting(string key, string value)
		{
			//Save in the appdata and ProgramData
			Application.Save(key, value);
			ProgramData.Save(key, value);
		}
	}
}
