/*
 * Static helpers for license handling on Windows. They derive a numeric site id from a volume
 * serial number through the kernel32 GetVolumeInformation call and convert dates to and from the
 * MMddyyyy text used in license strings. They also supply the key for decrypting install replies
 * and create a desktop shortcut through the Windows Script Host COM object. The two date methods
 * form a pair: a null date is written as "0" and read back as null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace renlaVio.Bridge.Core.License
{
    #region Using directives

    #endregion

    public static class LicenseUtils
    {
        [DllImport("kernel32.dll")]
        private static extern long GetVolumeInformation(
            string pathName,
            StringBuilder volumeNameBuffer,
            uint volumeNameSize,
            ref uint volumeSerialNumber,
            ref uint maximumComponentLength,
            ref uint fileSystemFlags,
            StringBuilder fileSystemNameBuffer,
            uint fileSystemNameSize);

        /// <summary>
        /// Uses late-bound dynamic calls on WshShellClass to create and save the .lnk file;
        /// arguments, working directory and icon are set only when non-empty, otherwise the
        /// shortcut keeps its defaults.
        /// </summary>
        private static void CreateShortcut(string sourceFile, string shortcutFile, string description, string arguments, string workingDirectory, string iconLocation)
        {
            if (string.IsNullOrEmpty(sourceFile))
                throw new ArgumentNullException("sourceFile");
            if (string.IsNullOrEmpty(shortcutFile))
                throw new ArgumentNullException("shortcutFile");
            dynamic shell = new IWshRuntimeLibrary.WshShellClass();
            dynamic shortcutTemp = shell.CreateShortcut(shortcutFile);
            shortcutTemp.TargetPath = sourceFile;
            shortcutTemp.Description = description;
            if (!string.IsNullOrEmpty(arguments))
            {
                shortcutTemp.Arguments = arguments;
            }
            if (!string.IsNullOrEmpty(workingDirectory))
            {
                shortcutTemp.WorkingDirectory = workingDirectory;
            }
            if (!string.IsNullOrEmpty(iconLocation))
            {
                shortcutTemp.IconLocation = iconLocation;
            }
            shortcutTemp.Save();
        }

        /// <summary>
        /// A missing date becomes "0", which TryExtractDateFromMMddyyyyFormat reads back as a null
        /// result.
        /// </summary>
        public static string ConvertToMMddyyyyFormat(DateTime? input)
        {
            if (!input.HasValue)
                return 0.ToString(CultureInfo.InvariantCulture);
            return input.Value.ToString(@"MMddyyyy");
        }

        /// <summary>
        /// The shortcut starts the entry executable with "CheckoutLic" followed by the product
        /// names joined by semicolons, so ["X","Y"] gives the arguments "CheckoutLic X;Y". The .lnk
        /// file is named after the description and uses icon index 0 of the executable.
        /// </summary>
        public static void CreatDesktopShortcut(List<string> productCollection, string description)
        {
            var sourceFile = Assembly.GetEntryAssembly().Location;
            var desktopFolder = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            var shortcutFile = string.Format("{0}\\{1}.lnk", desktopFolder, description);
            var iconLocation = string.Format("{0},{1}", sourceFile, 0);
            var arguments = string.Format("{0} {1}", "CheckoutLic", string.Join(";", productCollection));
            var workingDirectory = GetWorkingDirectory();
            CreateShortcut(sourceFile, shortcutFile, description, arguments, workingDirectory, iconLocation);
        }

        private static string GetWorkingDirectory()
        {
            // CodeBase is a file URI, so its path is unescaped (for example %20 back to a space)
            // before the directory is taken.
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            var workingDirectory = Path.GetDirectoryName(Uri.UnescapeDataString(
                uri.Path));
            return workingDirectory;
        }

        /// <summary>
        /// Supplies the key that InstallLicense passes to Rc4Encoder.Decrypt for the payload of
        /// install replies.
        /// </summary>
        public static string GetOtherEncodeKey()
        {
            return "ENCODE_KEY_PLACEHOLDER";
        }

        /// <summary>
        /// Prefers drive C when present, otherwise the first drive listed, and keeps only the low
        /// 12 bits of its volume serial, so the id is a decimal string from 0 to 4095. For example,
        /// serial 0x1234ABCD keeps 0xBCD and gives "3021". With no drives the serial falls back to
        /// 4321, which masks to "225".
        /// </summary>
        public static string GetSiteId()
        {
            uint serialNumber = 0;
            var driveLetter = string.Empty;
#pragma warning disable 168
            var drives = System.IO.DriveInfo.GetDrives();
#pragma warning restore 168
            if (drives.Any())
            {
                var result = drives.Select(drive => drive.Name.First().ToString(CultureInfo.InvariantCulture)).ToList();
                driveLetter = result.First();
                if (result.Any(drive => string.Equals(drive, "C", StringComparison.CurrentCultureIgnoreCase)))
                {
                    driveLetter = "C";
                }
                serialNumber = GetVolumeSerial(driveLetter);

            }
            if (string.IsNullOrEmpty(driveLetter))
            {
                serialNumber = 4321;
            }
            if (string.IsNullOrEmpty(driveLetter))
            {
                serialNumber = 4321;
            }
            var test = 4095 & serialNumber;
            return (test).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Appends ":\" to the letter to form the root path. Any exception from the native call is
        /// swallowed and the serial stays 0, as it also does if the call fills nothing in.
        /// </summary>
        public static uint GetVolumeSerial(string driveLetter)
        {
            uint serialNumber = 0;
            uint maxComponentLen = 0;
            var volLabel = new StringBuilder(256); // Label
            uint volFlags = 0;
            var fsName = new StringBuilder(256); // File System Name
            driveLetter += @":\";
            try
            {
                GetVolumeInformation(driveLetter, volLabel, (uint)volLabel.Capacity, ref serialNumber, ref maxComponentLen,
                         ref volFlags, fsName, (uint)fsName.Capacity);
            }
            catch
            {
            }
            return serialNumber;

        }

        /// <summary>
        /// Returns true with a null result for "0" or "000000". A six-character value gets "20"
        /// inserted at index 4, turning MMddyy into MMdd20yy before parsing. Null input, or any
        /// parse failure, is caught and returns false.
        /// </summary>
        public static bool TryExtractDateFromMMddyyyyFormat(string input, out DateTime? result)
        {
            result = null;
            try
            {
                if (input == "0" || input == "000000")
                {
                    return true;
                }

                if (input.Length == 6)
                {
                    input = input.Insert(4, "20");
                }
                result = DateTime.ParseExact(input, @"MMddyyyy", CultureInfo.InvariantCulture);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
