/*
 * Works out the folders, registry key and assembly names the product uses, building them from
 * resource strings, the stamped build version, system special folders, the registry and the
 * location of this assembly. Several locations are computed once and cached in static fields under
 * one shared lock. Composite properties build on one another: ProductRegistryKey feeds
 * AdvertisedProductInstallationDirectory, which feeds AdvertisedProductBinariesDirectory and,
 * through it, LibraryAppDataDirectory. The Item methods append a relative item to the matching
 * base. Separately, AddSupplementaryResolveDirectory hooks an AssemblyResolve handler once and
 * collects directories that ResolveLibraryAssembly probes, so a directory must be added before the
 * failed load it should satisfy.
 */
#pragma warning disable

namespace Sage.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Microsoft.Win32;

    public static class LibraryManager
    {
        /// <summary>
        /// Cached major.minor form of the stamped build version; it is filled without taking
        /// SyncRoot, so two first readers may each build an equal Version.
        /// </summary>
        private static Version libraryVersion;
        /// <summary>
        /// Set under SyncRoot so the AssemblyResolve handler is attached at most once however many
        /// directories are added.
        /// </summary>
        private static bool resolveEventInitialized;
        private static string sageApplicationDataDirectory;
        private static string advertisedProductInstallationDirectory;
        private static string productBinariesDirectory;
        private static string advertisedProductBinariesDirectory;
        private static string publicSageApplicationDataDirectory;
        /// <summary>
        /// Guards every lazily cached directory field and the supplementary directory list; C# lock
        /// is reentrant, so a cached getter may call another cached getter while already holding
        /// it.
        /// </summary>
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Holds upper-cased directory paths in insertion order; ResolveLibraryAssembly probes them
        /// in that order.
        /// </summary>
        private static readonly List<string> SupplementaryResolveDirectories = new List<string>();

        public static Version LibraryVersion
        {
            get
            {
                // Keeps only major and minor, so stamped version 19.12.1911.141 becomes 19.12;
                // ProductRegistryProfileName and LibraryAssemblyFullName use this value.
                return libraryVersion
                    ?? (libraryVersion = new Version(BuildEnvironmentInfo.StampedBuildVersion.Major, BuildEnvironmentInfo.StampedBuildVersion.Minor));
            }
        }

        public static string ProductRegistryCompanyName
        {
            get
            {
                // Reads the same resource string as SageFolderName, so the registry company
                // segment and the data folder name always match.
                return Strings.SageFolderName;
            }
        }

        public static string SageFolderName
        {
            get
            {
                // The SageFolderName property sets the folder for all Sage files.
                return Strings.SageFolderName;
            }
        }

        public static string EstimatingFolderName
        {
            get
            {
                // The EstimatingFolderName property sets the folder for Estimating product.
                return Strings.EstimatingFolderName;
            }
        }

        public static string SageApplicationDataDirectory
        {
            get
            {
                // Often used as the root directory for Sage applications and can provide a common location
                // for shared application files.
                lock (SyncRoot)
                {
                    if (sageApplicationDataDirectory == null)
                    {
                        // Result is the machine-wide common application data folder with
                        // SageFolderName appended; it is cached after the first read.
                        sageApplicationDataDirectory = Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                            SageFolderName);
                    }

                    return sageApplicationDataDirectory;
                }
            }
        }

        public static string DorriViaApplicationDataDirectory
        {
            get
            {
                // This returns the common application data folder specifically for Estimating.
                var dataPath = Path.Combine(SageApplicationDataDirectory, EstimatingFolderName);
                return dataPath;
            }
        }

        public static string AdvertisedProductInstallationDirectory
        {
            get
            {
                // This directory is the installation directory as advertised in the registry.
                lock (SyncRoot)
                {
                    // Empty counts as not yet found, so when the key or value is missing the
                    // registry is queried again on every call instead of caching the miss.
                    if (string.IsNullOrEmpty(advertisedProductInstallationDirectory))
                    {
                        // The registry view follows the process bitness, so a 32-bit process reads
                        // the 32-bit view and a 64-bit process the 64-bit view.
                        using (RegistryKey localMachineRegistry = RegistryKey.OpenBaseKey(
                            RegistryHive.LocalMachine,
                            Environment.Is64BitProcess ? RegistryView.Registry64 : RegistryView.Registry32))
                        {
                            using (var subKey = localMachineRegistry.OpenSubKey(ProductRegistryKey))
                            {
                                // OpenSubKey returns null when the key is absent, leaving the
                                // field unset and the property returning null.
                                if (subKey != null)
                                {
                                    // A missing value yields the empty default; a value of a
                                    // non-string kind yields null through the as cast.
                                    advertisedProductInstallationDirectory = subKey.GetValue(
                                        ProductRegistryInstallationPathValueName,
                                        string.Empty) as string;
                                }
                            }
                        }
                    }

                    return advertisedProductInstallationDirectory;
                }
            }
        }

        public static string ProductRegistryProfileName
        {
            get
            {
                // With EstimatingFolderName E and LibraryVersion 19.12 this gives E\19.12, the
                // last part of ProductRegistryKey.
                var profileName = string.Format(
                    CultureInfo.InvariantCulture,
                    "{0}\\{1}.{2}",
                    EstimatingFolderName,
                    LibraryVersion.Major,
                    LibraryVersion.Minor);

                return profileName;
            }
        }

        public static string ProductBinariesDirectory
        {
            get
            {
                // This directory is the location of the product binaries.
                lock (SyncRoot)
                {
                    if (string.IsNullOrEmpty(productBinariesDirectory))
                    {
                        // Taken from the loaded assembly's file, not from the registry, so it
                        // reflects where this library actually runs.
                        productBinariesDirectory = Path.GetDirectoryName(Assembly.GetAssembly(typeof(LibraryManager)).Location);
                    }

                    return productBinariesDirectory;
                }
            }
        }

        public static string AdvertisedProductBinariesDirectory
        {
            get
            {
                /* This directory is the location of the product binaries as advertised in the registry,
                   falling back to the directory from which the current library is running. */
                lock (SyncRoot)
                {
                    // Null is the only not-yet-computed marker here; once set, the result is never
                    // recomputed, even if the registry changes later.
                    if (advertisedProductBinariesDirectory == null)
                    {
                        // Reading this property takes SyncRoot again on the same thread, which the
                        // reentrant lock allows.
                        string advertisedProductBinaryDirectory = AdvertisedProductInstallationDirectory;

                        try
                        {
                            // An advertised path that no longer exists on disk is discarded so the
                            // fallback below is used.
                            if (!string.IsNullOrEmpty(advertisedProductBinaryDirectory) &&
                                !Directory.Exists(advertisedProductBinaryDirectory))
                            {
                                advertisedProductBinaryDirectory = string.Empty;
                            }
                        }
                        catch
                        {
                            // Any exception while checking the path is treated the same as no
                            // advertised directory.
                            advertisedProductBinaryDirectory = string.Empty;
                        }

                        if (string.IsNullOrEmpty(advertisedProductBinaryDirectory))
                        {
                            // Fallback matches ProductBinariesDirectory, so with no usable
                            // registry entry both properties name the same folder.
                            advertisedProductBinaryDirectory = Path.GetDirectoryName(Assembly.GetAssembly(typeof(LibraryManager)).Location);
                        }

                        advertisedProductBinariesDirectory = advertisedProductBinaryDirectory;
                    }

                    return advertisedProductBinariesDirectory;
                }
            }
        }

        public static string SandboxDirectory
        {
            get
            {
                var assemblyLocation = Path.GetDirectoryName(Assembly.GetAssembly(typeof(LibraryManager)).Location);
                // Climbs three levels from the assembly folder; for C:\a\b\c\d the full path
                // becomes C:\a\. The format call has no arguments and returns the literal
                // unchanged.
                var sandboxRoot = Path.Combine(assemblyLocation, string.Format(CultureInfo.InvariantCulture, @"..\..\..\"));

                return Path.GetFullPath(sandboxRoot);
            }
        }

        public static string PublicSageApplicationDataDirectory
        {
            get
            {
                lock (SyncRoot)
                {
                    if (publicSageApplicationDataDirectory == null)
                    {
                        // The PUBLIC environment variable supplies the public root when it is set.
                        string publicSageRootDirectory = Environment.GetEnvironmentVariable(
                            "PUBLIC");

                        if (string.IsNullOrEmpty(publicSageRootDirectory))
                        {
                            // With PUBLIC unset or empty the root falls back to
                            // SageApplicationDataDirectory; SageFolderName is then appended to
                            // whichever root was chosen.
                            publicSageRootDirectory = SageApplicationDataDirectory;
                        }

                        publicSageApplicationDataDirectory = Path.Combine(
                            publicSageRootDirectory,
                            SageFolderName);
                    }

                    return publicSageApplicationDataDirectory;
                }
            }
        }

        public static string PublicDorriViaApplicationDataDirectory
        {
            get
            {
                // This returns the public application data folder specifically for Estimating.
                var dataPath = Path.Combine(PublicSageApplicationDataDirectory, EstimatingFolderName);
                return dataPath;
            }
        }

        public static string UserPreferencesRoamingDirectory
        {
            get
            {
                // This directory is in the %USERPROFILE% directory and can roam with the user's directories on a network.
                return UserPreferencesRoamingDirectoryByVersion(
                    BuildEnvironmentInfo.StampedBuildVersion.Major,
                    BuildEnvironmentInfo.StampedBuildVersion.Minor);
            }
        }

        public static string ProductRegistryKey
        {
            get
            {
                // With LibraryVersion 19.12 this yields Software\S\E\19.12, where S and E are the
                // SageFolderName and EstimatingFolderName resource strings; it is opened under
                // HKEY_LOCAL_MACHINE.
                return string.Format(
                        CultureInfo.InvariantCulture,
                        "Software\\{0}\\{1}",
                        ProductRegistryCompanyName,
                        ProductRegistryProfileName);
            }
        }

        public static string ProductRegistryInstallationPathValueName
        {
            get
            {
                return "InstallationPath";
            }
        }

        public static string SageApplicationDataDirectoryItem(string item)
        {
            return Path.Combine(SageApplicationDataDirectory, item);
        }

        public static string DorriViaApplicationDataDirectoryItem(string item)
        {
            // This returns the path to an item in the common Estimating application data folder.
            return Path.Combine(DorriViaApplicationDataDirectory, item);
        }

        public static string ProductBinariesDirectoryItem(string item)
        {
            return Path.Combine(ProductBinariesDirectory, item);
        }

        public static string AdvertisedProductBinariesDirectoryItem(string item)
        {
            return Path.Combine(AdvertisedProductBinariesDirectory, item);
        }

        public static string LibrarySetName(LibrarySetName name)
        {
            // Stays empty for any enum value other than the two handled cases, so callers receive
            // an empty segment rather than an exception.
            string librarySetName = string.Empty;

            // The name of the LibrarySet
            switch (name)
            {
                case Sage.Configuration.LibrarySetName.Platform:
                    librarySetName = "ESTLS1";
                    break;
                case Sage.Configuration.LibrarySetName.Estimating:
                    librarySetName = "ESTCRE";
                    break;
            }

            return librarySetName;
        }

        /// <summary>
        /// The enum member name is the folder name, so LibraryName.Core gives Core; an undefined
        /// numeric value gives its digits.
        /// </summary>
        public static string LibraryName(LibraryName name)
        {
            // Name of the Library.
            return name.ToString();
        }

        public static string LibraryAssemblyFullName(string assemblyDisplayName)
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "{0}, Version={1}.0.0, Culture=neutral, PublicKeyToken=3e78b2cabf12f868",
                assemblyDisplayName,
                LibraryVersion.ToString(2));
        }

        public static string LibraryAppDataDirectory(LibraryName name)
        {
            // This directory is the application data directory for the Library specified.
            string appDataDirectory = AdvertisedProductBinariesDirectory;
            string libraryName = LibraryName(name);
            return Path.Combine(appDataDirectory, libraryName);
        }

        public static string LibraryAppDataFolderItem(LibraryName name, string item)
        {
            return Path.Combine(LibraryAppDataDirectory(name), item);
        }

        public static string SandboxDirectoryItem(string item)
        {
            // This is the DEBUG bin directory relative item.
            return Path.Combine(SandboxDirectory, item);
        }

        public static string LibrarySandboxDirectory(
            LibrarySetName librarySetName, LibraryName libraryName)
        {
            string library = LibrarySetName(librarySetName);
            string name = LibraryName(libraryName);
            // For Platform and Core this gives SandboxDirectory plus Libraries\ESTLS1\Core\,
            // normalised by GetFullPath.
            string librarySandboxRoot = Path.Combine(
                SandboxDirectory, string.Format(CultureInfo.InvariantCulture, @"Libraries\{0}\{1}\", library, name));

            return Path.GetFullPath(librarySandboxRoot);
        }

        public static string LibrarySandboxDirectoryItem(
            LibrarySetName librarySetName,
            LibraryName libraryName,
            string item)
        {
            // This is the DEBUG bin directory relative item.
            return Path.Combine(LibrarySandboxDirectory(librarySetName, libraryName), item);
        }

        public static string PublicSageApplicationDataDirectoryItem(string item)
        {
            return Path.Combine(PublicSageApplicationDataDirectory, item);
        }

        public static string PublicDorriViaApplicationDataDirectoryItem(string item)
        {
            return Path.Combine(PublicDorriViaApplicationDataDirectory, item);
        }

        public static string UserPreferencesRoamingDirectoryItem(string item)
        {
            return Path.Combine(UserPreferencesRoamingDirectory, item);
        }

        public static string EstimatingVersionedFolderNameByVersion(int major, int minor)
        {
            // The Version constructor throws ArgumentOutOfRangeException for a negative major or
            // minor; ToString(2) then yields text such as 19.12.
            var version = new Version(major, minor);
            // Formatted with the current culture into the EstimatingVersionedFolderName resource,
            // whose placeholder receives the major.minor text.
            var folderName = string.Format(CultureInfo.CurrentCulture, Strings.EstimatingVersionedFolderName, version.ToString(2));
            return folderName;
        }

        public static string UserPreferencesRoamingDirectoryByVersion(int major, int minor)
        {
            // Starts from the per-user roaming application data folder, then appends
            // SageFolderName and the versioned folder name.
            string roamingDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string estimatingVersionFolderName = EstimatingVersionedFolderNameByVersion(major, minor);
            string systemEstimatingVersionDirectory = string.Format(
                CultureInfo.InvariantCulture,
                @"{0}\{1}",
                SageFolderName,
                estimatingVersionFolderName);

            return Path.Combine(roamingDirectory, systemEstimatingVersionDirectory);
        }

        public static string UserPreferencesRoamingDirectoryItemByVersion(int major, int minor, string item)
        {
            return Path.Combine(UserPreferencesRoamingDirectoryByVersion(major, minor), item);
        }

        public static string ProductRegistryKeyItem(string item)
        {
            // Appends the item as a registry subpath, for example Software\S\E\19.12\Item.
            var productRegistryKeyItem = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", ProductRegistryKey, item);
            return productRegistryKeyItem;
        }

        public static void AddSupplementaryResolveDirectory(string directory)
        {
            // This method has two parts to it: adding a resolve event handler to the current domain the first time it is called
            // and adding a directory to the list of supplementary resolve directories.
            if (string.IsNullOrEmpty(directory))
            {
                // An empty string is rejected with the same ArgumentNullException as null.
                throw new ArgumentNullException(
                    Strings.DirectoryParameter,
                    Strings.AddSupplementaryResolveDirectoryNullOrEmptyArgument);
            }

            // Existence is checked before taking the lock, so a directory removed afterwards may
            // still be recorded.
            if (!Directory.Exists(directory))
            {
                throw new DirectoryNotFoundException(string.Format(
                    CultureInfo.CurrentCulture,
                    Strings.DirectoryLocationNotFoundErrorFormat,
                    directory));
            }

            lock (SyncRoot)
            {
                if (!resolveEventInitialized)
                {
                    // Subscribing on the current AppDomain means the handler is consulted for
                    // every failed assembly load in the process, not only for this library's
                    // assemblies.
                    AppDomain.CurrentDomain.AssemblyResolve += ResolveLibraryAssembly;
                    resolveEventInitialized = true;
                }

                // Upper-casing before the Contains check makes entries that differ only in letter
                // case count as one.
                if (!SupplementaryResolveDirectories.Contains(directory.ToUpperInvariant()))
                {
                    // It's OK if others call AddSupplementaryResolveDirectory for the same directory; it won't break anything.
                    SupplementaryResolveDirectories.Add(directory.ToUpperInvariant());
                }
            }
        }

        private static Assembly ResolveLibraryAssembly(object sender, ResolveEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Only the simple name is used for probing, so a request for Foo.Bar with any version
            // or token looks for Foo.Bar.dll.
            string fileName = new AssemblyName(args.Name).Name + ".dll";
            // An already loaded assembly is returned only when its full name matches the request
            // exactly, including version and token.
            Assembly resolvedAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => assembly.FullName == args.Name);
            if (resolvedAssembly == null)
            {
                var files = from directory in SupplementaryResolveDirectories
                            select Path.Combine(directory, fileName);
                foreach (string file in files.Where(File.Exists))
                {
                    // The first existing file in list order wins; LoadFrom is used because the
                    // file lives outside the normal probing paths, and its identity is not
                    // compared with the request.
                    resolvedAssembly = Assembly.LoadFrom(file);
                    break;
                }
            }

            // Null tells the runtime this handler could not resolve the name, so the original load
            // failure is then raised.
            return resolvedAssembly;
        }
    }
}
