namespace renlaVio.Shared.Utils
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Microsoft.Win32;
    using static AppConstants;

    /// <summary>
    ///     Retrieves the file path to the Navisworks install location from the registry.
    /// </summary>
    public class FilePathHelper
    {
        /// <summary>
        ///     Return Navis install location
        /// </summary>
        public static string NavisworksLocationPath
        {
            get
            {
                // Keys are tried in array order and the first one with a Path value wins. The
                // order therefore decides which installation is preferred when several are
                // present.
                foreach (var navVerRegKey in NavisworksRegistryInstall)
                {
                    // Opening the 64-bit view explicitly makes a 32-bit process read the same
                    // keys. Its default view would be redirected under WOW6432Node.
                    using (var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                        RegistryView.Registry64))
                    {
                        using (var locationKey = localMachine.OpenSubKey(navVerRegKey))
                        {
                            if (locationKey != null)
                            {
                                var value = locationKey.GetValue(NWRegistryKeySubName);

                                // A key that exists without the value does not stop the search;
                                // the next key is tried.
                                if (value == null)
                                {
                                    continue;
                                }

                                return value.ToString();
                            }
                        }
                    }
                }

                // Returns an empty string, never null, when no key matches, so callers have to
                // test for empty.
                return string.Empty;
            }
        }

        /// <summary>
        ///     Return Bridge install location
        /// </summary>
        public static string BridgeApplicationPath
        {
            get
            {
                foreach (var bridgeVerRegKey in BridgeRegistryInstall)
                {
                    using (var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                        RegistryView.Registry64))
                    {
                        using (var locationKey = localMachine.OpenSubKey(bridgeVerRegKey))
                        {
                            if (locationKey != null)
                            {
                                var value = locationKey.GetValue(BridgeRegistryKeySubName);

                                if (value == null)
                                {
                                    continue;
                                }

                                return value.ToString();
                            }
                        }
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        ///     Return if opened file in navis works has .nwf or .dwd format.
        /// </summary>
        /// <param name="currentFileName">String file name from navis works.</param>
        /// <returns>True - if file has standart extension format, otherwise - false.</returns>
        public static bool IsSavedFileFormat(string currentFileName)
        {
            var extension = Path.GetExtension(currentFileName);
            // Case-sensitive comparison. ".NWD", a name without an extension and a null name all
            // give false.
            return extension == FileExtensionNWD || extension == FileExtensionNWF;
        }

        /// <summary>
        ///     Temporary JSON file location path
        /// </summary>
        public static string TmpJsonFileName
        {
            get
            {
                var tmpFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    @"renlaVio\raldaVo\Temp");
                // Random name with its extension replaced, so every read of this property yields a
                // new path.
                var filename = Path.ChangeExtension(Path.GetRandomFileName(), JsonFileExtension);
                // CreateDirectory does nothing if the folder already exists, so each read at least
                // ensures the folder exists. The file itself is not created.
                return Path.Combine(Directory.CreateDirectory(tmpFolderPath).FullName, filename);
            }
        }

        /// <summary>
        ///     Retrieval of navis works file names from user document directory.
        /// </summary>
        /// <param name="targetDirectory">String value user document folder.</param>
        /// <returns>Collection of .nwd and .nwf file names from user document folder.</returns>
        public static IEnumerable<string> GetAllNavisworksFiles(string targetDirectory)
        {
            // Lists top-level files only. Throws if the directory does not exist.
            return Directory.GetFiles(targetDirectory).Where(IsSavedFileFormat);
        }
    }
}
