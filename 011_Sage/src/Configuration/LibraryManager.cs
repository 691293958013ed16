namespace Sage.Configuration
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Configuration.Assemblies;
	using Microsoft.Win32;

	/// <summary>
	/// Gives information relating to product installation, libraries & files.
	/// </summary>
	public static class LibraryManager
	{
		/// <summary>
		/// This single lock guards every lazily cached field, the resolve-directory list and the
		/// handler registration. Monitor is reentrant, so the nested property reads below don't
		/// deadlock.
		/// </summary>
		private static readonly object SyncRoot = new object();
		/// <summary>
		/// Entries are stored upper-cased, so directories differing only in case are kept once.
		/// </summary>
		private static readonly List<string> SupplementaryResolveDirectories = new List<string>();

		private static Version libraryVersion;
		private static bool resolveEventInitialized;
		private static string sageApplicationDataDirectory;
		private static string advertisedProductInstallationDirectory;
		private static string advertisedProductBinariesDirectory;
		private static string productBinariesDirectory;
		private static string publicSageApplicationDataDirectory;

		/// <summary>
		/// Gets library version (Major.Minor).
		/// </summary>
		public static Version LibraryVersion
		{
			get { return (LibraryManager.libraryVersion = LibraryManager.libraryVersion ?? new Version(BuildEnvironmentInfo.StampedBuildVersion.Major, BuildEnvironmentInfo.StampedBuildVersion.Minor)); }
		}

		/// <summary>
		/// Gets the company name, used for Registry entries.
		/// </summary>
		public static string ProductRegistryCompanyName
		{
			// Returns the same resource string as SageFolderName.
			get { return Strings.SageFolderName; }
		}
		/// <summary>
		/// The subfolder containing product files.
		/// </summary>
		public static string SageFolderName
		{
			get { return Strings.SageFolderName; }
		}
		/// <summary>
		/// The subfolder containing product files.
		/// </summary>
		public static string EstimatingFolderName
		{
			get { return Strings.EstimatingFolderName; }
		}

		#region Application Data directories

		/// <summary>
		/// Gets the directory where the product application data is installed
		/// </summary>
		public static string SageApplicationDataDirectory
		{
			get
			{
				lock (LibraryManager.SyncRoot)
				{
					// Cached after the first call as <CommonApplicationData>\<SageFolderName>.
					return (LibraryManager.sageApplicationDataDirectory = LibraryManager.sageApplicationDataDirectory ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), LibraryManager.SageFolderName));
				}
			}
		}
		/// <summary>
		/// Not cached; it is rebuilt from the cached parent on each call.
		/// </summary>
		public static string DorriViaApplicationDataDirectory
		{
			get
			{
				var dorriViaPath = Path.Combine(SageApplicationDataDirectory, EstimatingFolderName);
				return dorriViaPath;
			}
		}
		#endregion

		#region Installation/Binaries directories

		/// <summary>
		/// Gets the advertised product installation directory.
		/// </summary>
		public static string AdvertisedProductInstallationDirectory
		{
			get
			{
				lock (LibraryManager.SyncRoot)
				{
					// The value is cached only when non-empty, so a missing key or value is read
					// again on the next call.
					if (string.IsNullOrEmpty(LibraryManager.advertisedProductInstallationDirectory))
					{
						// The 64-bit registry view is read even from a 32-bit process.
						using (var localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
						{
							using (var productRoot = localMachineKey.OpenSubKey(LibraryManager.ProductRegistryKey))
							{
								if (productRoot != null)
								{
									// A missing value gives an empty string, and a non-string
									// value gives null.
									LibraryManager.advertisedProductInstallationDirectory = productRoot.GetValue(LibraryManager.ProductRegistryInstallationPathValueName, string.Empty) as string;
								}

								// Returns null or empty when the key or value is absent.
								return LibraryManager.advertisedProductInstallationDirectory;
							}
						}
					}

					return LibraryManager.advertisedProductInstallationDirectory;
				}
			}
		}

		/// <summary>
		/// Gets the product profile name, used for Registry entries.
		/// </summary>
		public static string ProductRegistryProfileName
		{
			get
			{
				// Version 12.3 gives "<EstimatingFolderName>\12.3". Invariant culture keeps the
				// digits and separator fixed.
				var productProfileName = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}.{2}", EstimatingFolderName, LibraryVersion.Major, LibraryVersion.Minor);
				return productProfileName;
			}
		}

		/// <summary>
		/// Gets the directory where the binaries for this process are located.
		/// </summary>
		public static string ProductBinariesDirectory
		{
			get
			{
				lock (LibraryManager.SyncRoot)
				{
					// Caches the folder holding this assembly's file.
					if (string.IsNullOrEmpty(LibraryManager.productBinariesDirectory))
					{
						LibraryManager.productBinariesDirectory = Path.GetDirectoryName(Assembly.GetAssembly(typeof(LibraryManager)).Location);
					}

					return LibraryManager.productBinariesDirectory;
				}
			}
		}

		/// <summary>
		/// Gets the advertised product binaries directory.
		/// </summary>
		public static string AdvertisedProductBinariesDirectory
		{
			get
			{
				lock (LibraryManager.SyncRoot)
				{
					// Cached in its own field, separately from ProductBinariesDirectory.
					if (LibraryManager.advertisedProductBinariesDirectory == null)
					{
						var tempDir = LibraryManager.AdvertisedProductInstallationDirectory;

						// A configured directory that doesn't exist, or any exception while
						// checking, falls back to this assembly's folder.
						try
						{
							if (!string.IsNullOrEmpty(tempDir) && !Directory.Exists(tempDir))
							{
								tempDir = string.Empty;
							}
						}
						catch
						{
							tempDir = string.Empty;
						}

						if (string.IsNullOrEmpty(tempDir))
						{
							tempDir = Path.GetDirectoryName(Assembly.GetAssembly(typeof(LibraryManager)).Location);
						}

						LibraryManager.advertisedProductBinariesDirectory = tempDir;
					}

					return LibraryManager.advertisedProductBinariesDirectory;
				}
			}
		}

		/// <summary>
		/// Gets the sandbox directory which is used during the build and deployment processes
		/// that target a user's installation.
		/// </summary>
		/// <remarks>For internal use only.</remarks>
		public static string SandboxDirectory
		{
			get
			{
				var binDir = Path.GetDirectoryName(Assembly.GetAssembly(typeof(LibraryManager)).Location);
				// Three levels above the binaries folder. For example, C:\a\b\c\d becomes C:\a\
				// once GetFullPath resolves the "..".
				var userFile = Path.Combine(binDir, string.Format(CultureInfo.InvariantCulture, @"..\..\..\"));

				return Path.GetFullPath(userFile);
			}
		}

		#endregion

		#region Roaming directories

		/// <summary>
		/// Gets the directory where the product Common AllUser Application settings are installed
		/// </summary>
		public static string PublicSageApplicationDataDirectory
		{
			get
			{
				lock (LibraryManager.SyncRoot)
				{
					if (LibraryManager.publicSageApplicationDataDirectory == null)
					{
						// When PUBLIC is unset, the common application data directory is used
						// instead, which gives
						// <CommonApplicationData>\<SageFolderName>\<SageFolderName>.
						string publicPathEnvironmentVariable = Environment.GetEnvironmentVariable("PUBLIC");
						if (string.IsNullOrEmpty(publicPathEnvironmentVariable))
						{
							publicPathEnvironmentVariable = LibraryManager.SageApplicationDataDirectory;
						}

						LibraryManager.publicSageApplicationDataDirectory = Path.Combine(publicPathEnvironmentVariable, LibraryManager.SageFolderName);
					}

					return LibraryManager.publicSageApplicationDataDirectory;
				}
			}
		}
		/// <summary>
		/// Gets the directory where the product Common AllUser Application settings are installed
		/// </summary>
		public static string PublicDorriViaApplicationDataDirectory
		{
			get
			{
				var publicDorriViaPath = Path.Combine(PublicSageApplicationDataDirectory, EstimatingFolderName);
				return publicDorriViaPath;
			}
		}

		/// <summary>
		/// Gets the directory where the product roaming user settings are installed
		/// </summary>
		public static string UserPreferencesRoamingDirectory
		{
			get
			{
				// Uses the stamped build's major and minor, matching LibraryVersion, but not
				// through its cache.
				var userPreferencesRoamingDir = LibraryManager.UserPreferencesRoamingDirectoryByVersion(
					BuildEnvironmentInfo.StampedBuildVersion.Major, BuildEnvironmentInfo.StampedBuildVersion.Minor);
				return userPreferencesRoamingDir;
			}
		}

		#endregion

		#region Registry Paths

		/// <summary>
		/// Gets the product registry path without the version.
		/// </summary>
		public static string ProductRegistryKeyWithoutVersion
		{
			get { return string.Format(CultureInfo.InvariantCulture, @"Software\{0}\{1}", ProductRegistryCompanyName, EstimatingFolderName); }
		}

		/// <summary>
		/// Gets the versioned product registry path.
		/// </summary>
		public static string ProductRegistryKey
		{
			// The profile name already contains the version, for example
			// Software\<company>\<EstimatingFolderName>\12.3.
			get { return string.Format(CultureInfo.InvariantCulture, @"Software\{0}\{1}", ProductRegistryCompanyName, LibraryManager.ProductRegistryProfileName); }
		}

		/// <summary>
		/// Gets the name of the InstallationPath value within the product (this advertised) registry key.
		/// </summary>
		public static string ProductRegistryInstallationPathValueName
		{
			// Read under ProductRegistryKey in the local machine 64-bit view.
			get { return "InstallationPath"; }
		}

		#endregion

		/// <summary>
		/// Gets the full path for the specified item, based on the ProductBinariesDirectory property.
		/// </summary>
		/// <param name="item">Name of the file or subdirectory to combine with the ProductBinariesDirectory path.</param>
		/// <returns>The combined path.</returns>
		public static string ProductBinariesDirectoryItem(string item)
		{
			return Path.Combine(LibraryManager.ProductBinariesDirectory, item);
		}

		/// <summary>
		/// Gets the full path for the specified item, based on the AdvertisedProductBinariesDirectory property.
		/// </summary>
		/// <param name="item">Name of the file or subdirectory to combine with the AdvertisedProductBinariesDirectory path.</param>
		/// <returns>The combined path.</returns>
		public static string AdvertisedProductBinariesDirectoryItem(string item)
		{
			return Path.Combine(LibraryManager.AdvertisedProductBinariesDirectory, item);
		}

		/// <summary>
		/// Retrieves the library name executable's file name.
		/// </summary>
		/// <param name="name">The <see cref="Sage.Configuration.LibraryName"/> for which to generate the name.</param>
		/// <returns>The file name.</returns>
		public static string LibraryName(LibraryName name)
		{
			// The file name is the enum member's name exactly as declared.
			return name.ToString();
		}

		/// <summary>
		/// Generates the fully-qualified assembly name using the version number in "Major.Minor."; 
		/// Revision and Release are assumed to be "0.0"
		/// </summary>
		/// <param name="assemblyDisplayName">Used for the assembly friendly name.</param>
		/// <returns>The fully-qualified assembly name.</returns>
		public static string LibraryAssemblyFullName(string assemblyDisplayName)
		{
			return string.Format(CultureInfo.InvariantCulture
				, "{0}, Version={1}.0.0, Culture=neutral, PublicKeyToken=3e78b2cabf12f868"
				, assemblyDisplayName
				, LibraryVersion.ToString(2));
		}

		/// <summary>
		/// Returns the directory of the given library within the advertised product binaries directory.
		/// </summary>
		/// <param name="name">The <see cref="Sage.Configuration.LibraryName"/> for which to generate the application data path.</param>
		/// <returns>Path to the directory.</returns>
		public static string LibraryAppDataDirectory(LibraryName name)
		{
			// The result sits under the advertised binaries directory, for example
			// <binaries>\<LibraryName>.
			var binaryRoot = LibraryManager.AdvertisedProductBinariesDirectory;
			var libraryName = LibraryManager.LibraryName(name);

			return Path.Combine(binaryRoot, libraryName);
		}

		/// <summary>
		/// Retrieves the full path to the subitem (file or directory) in this library's AppData 
		/// directory.
		/// </summary>
		/// <param name="name">The <see cref="Sage.Configuration.LibraryName"/> for which to generate the application data folder item.</param>
		/// <param name="item">The file or subdirectory to attach on the end of the AppData directory.</param>
		/// <returns>The full path to the file or directory.</returns>
		public static string LibraryAppDataFolderItem(Sage.Configuration.LibraryName name, string item)
		{
			return Path.Combine(LibraryAppDataDirectory(name), item);
		}

		/// <summary>
		/// Gets the full path for the specified item, based on the SandboxDirectory property.
		/// </summary>
		/// <param name="item">The file or subdirectory.</param>
		/// <returns>The combined path.</returns>
		/// <remarks>For internal use only.</remarks>
		public static string SandboxDirectoryItem(string item)
		{
			return Path.Combine(LibraryManager.SandboxDirectory, item);
		}

		/// <summary>
		/// Gets the sandbox path for the specified library from the SandboxDirectory property, if applicable.
		/// </summary>
		/// <param name="libraryName">The library.</param>
		/// <returns>The combined path.</returns>
		/// <remarks>For internal use only.</remarks>
		public static string LibrarySandboxDirectory(LibraryName libraryName)
		{
			var libraryFolder = LibraryManager.LibraryName(libraryName);
			// Gives <Sandbox>\Libraries\<LibraryName>\, and the trailing separator survives
			// GetFullPath.
			var path = Path.Combine(SandboxDirectory, string.Format(CultureInfo.InvariantCulture, @"Libraries\{0}\", libraryFolder));
			return Path.GetFullPath(path);
		}

		/// <summary>
		/// Gets the versioned product folder name for the specified version.
		/// </summary>
		/// <param name="major">The major version.</param>
		/// <param name="minor">The minor version.</param>
		/// <returns>The folder name.</returns>
		public static string EstimatingVersionedFolderNameByVersion(int major, int minor)
		{
			var version = new Version(major, minor);
			// The resource format receives the version as "Major.Minor", for example "12.3".
			string folder = string.Format(CultureInfo.CurrentCulture, Strings.EstimatingVersionedFolderName, version.ToString(2));
			return folder;
		}

		/// <summary>
		/// Gets the roaming user preferences directory for the specified version.
		/// </summary>
		/// <param name="major">The major version.</param>
		/// <param name="minor">The minor version.</param>
		/// <returns>The directory.</returns>
		public static string UserPreferencesRoamingDirectoryByVersion(int major, int minor)
		{
			var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			var folderName = LibraryManager.EstimatingVersionedFolderNameByVersion(major, minor);
			// Gives <ApplicationData>\<SageFolderName>\<versioned folder>.
			var combo = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", LibraryManager.SageFolderName, folderName);
			var item = Path.Combine(appData, combo);

			return item;
		}

		/// <summary>
		/// Gets the full path for the specified item, based on the ProductRegistryKey.
		/// </summary>
		/// <param name="item">Name of the file or subdirectory to append to the end of the ProductRegistryKey.</param>
		/// <returns>The combined path.</returns>
		public static string ProductRegistryKeyItem(string item)
		{
			// The item is appended after a backslash without checking. A null item leaves a
			// trailing backslash.
			var path = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", ProductRegistryKey, item);

			return path;
		}

		/// <summary>
		/// <para>
		/// Specifies a directory to look in for any assemblies requested, in addition to the probing path. But be aware that 
		/// the supplementary directory will only be used if the assembly specified cannot be found in the application base 
		/// path or any probing sub-directories.
		/// </para>
		/// <para>
		/// This should be used only in cases where the supplementary directory is outside of the installation directory, such
		/// as LibraryManager.AdvertisedProductBinariesDirectory. Of all the binaries to be loaded from that directory, only
		/// the ones in Sandbox Deployment should be added (i.e. Dependencies, Supplementary, Commands).
		/// </para>
		/// </summary>
		/// <param name="directory">Specifies the supplementary location of assemblies not already in the runtime path.</param>
		/// <exception cref="ArgumentNullException">Thrown if the parameter is null or empty.</exception>
		/// <exception cref="DirectoryNotFoundException">Thrown if the directory can not be found.</exception>
		public static void AddSupplementaryResolveDirectory(string directory)
		{
			// An empty string is also reported as ArgumentNullException.
			if (string.IsNullOrEmpty(directory))
			{
				throw new ArgumentNullException(Strings.DirectoryParameter, Strings.AddSupplementaryResolveDirectoryNullOrEmptyArgument);
			}

			// Existence is checked only here. A directory removed later simply produces no
			// matches.
			if (!Directory.Exists(directory))
			{
				throw new DirectoryNotFoundException(string.Format(CultureInfo.CurrentCulture, Strings.DirectoryLocationNotFoundErrorFormat, directory));
			}

			lock (LibraryManager.SyncRoot)
			{
				// The handler is attached at most once per AppDomain, however many directories are
				// added.
				if (!LibraryManager.resolveEventInitialized)
				{
					AppDomain.CurrentDomain.AssemblyResolve += ResolveLibraryAssembly;
					LibraryManager.resolveEventInitialized = true;
				}

				// "c:\Libs" and "C:\LIBS" are stored once, as "C:\LIBS".
				if (!LibraryManager.SupplementaryResolveDirectories.Contains(directory.ToUpperInvariant()))
				{
					LibraryManager.SupplementaryResolveDirectories.Add(directory.ToUpperInvariant());
				}
			}
		}

		private static Assembly ResolveLibraryAssembly(object sender, ResolveEventArgs args)
		{
			if (args == null)
			{
				throw new ArgumentNullException("args");
			}

			var fileName = new AssemblyName(args.Name).Name + ".dll";

			// An already loaded assembly with the exact same full name is returned, so no second
			// copy is loaded.
			var result = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => assembly.FullName == args.Name);

			if (result == null)
			{
				// Directories are tried in registration order, and the first existing file wins.
				var fileNameMatches = from directory in LibraryManager.SupplementaryResolveDirectories
									  let resolveAttempt = Path.Combine(directory, fileName)
									  where File.Exists(resolveAttempt)
									  select resolveAttempt;

				foreach (var file in fileNameMatches)
				{
					result = Assembly.LoadFrom(file);
					break;
				}
			}

			// Null lets the runtime carry on with its usual load failure.
			return result;
		}
	}
}
