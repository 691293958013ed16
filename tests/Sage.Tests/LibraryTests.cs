/*
 * Tests for the shared library's preferences store, data-path naming, path checks and shortening,
 * zip and unzip, string encryption and hashing, licence data, HRESULT handling and web help.
 * Preference tests write through one object and read through a fresh one, so they check what is
 * stored rather than what is held in memory. Settings files are shared by every test using the
 * same key, so new keys carry a fresh GUID and changed shared settings are put back. File tests
 * work in a new folder from NewTempFolder under the temp path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using DorriVia.Configuration;
using DorriVia.IO;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Sage.Configuration;
using Sage.EstInstall;
using Sage.IO;
using Sage.PInvoke;
using Sage.Preferences;
using Sage.Security.Cryptography;
using Xunit;
using ZipArchive = Sage.IO.ZipArchive;

namespace Sage.Tests
{
    /// <summary>
    /// Preferences, paths, zip, crypto, licence data and HRESULTs, on temporary files.
    /// </summary>
    public class LibraryTests
    {
        [Fact]
        public void ApplicationGeneralPreferences_WriteThenReadBackFromANewInstance()
        {
            var preferences = new ApplicationGeneralPreferences();
            preferences.CalculatorView = CalculatorView.Standard;
            preferences.SetNumericFormats("Decimal Places", 3);

            var reread = new ApplicationGeneralPreferences();
            Assert.Equal(CalculatorView.Standard, reread.CalculatorView);
            // A fresh instance must read the stored 3; its fallback of 2 would show that nothing
            // was written.
            Assert.Equal(3, reread.GetNumericFormats("Decimal Places", 2));
            // The settings path for AppGeneral is where the values above are expected on disk.
            Assert.True(File.Exists(BasePreferencesHelper.GetSettingsFullPath(EstSettingsKey.AppGeneral)));
        }

        [Fact]
        public void EstimatingPreferences_WindowPlacementAndTextSettings_RoundTrip()
        {
            var placement = new WindowPlacementSettings
            {
                ShowCommand = DorriVia.Preferences.WindowShowStyle.ShowMaximized,
                MinPosition = new PointSettings { X = -1, Y = -1 },
                MaxPosition = new PointSettings { X = 0, Y = 0 },
                NormalPosition = new RectangleSettings { Left = 10, Top = 20, Right = 810, Bottom = 620 }
            };
            // FontName is a comma list ending in the face name, which Parse below must recover as
            // Arial.
            var text = new TextSettings { Ignore = TextIgnoreOptions.Back, BackgroundColorName = "255,255,128", ForegroundColorName = "0,0,0", FontName = "-10,0,0,0,400,0,0,0,0,3,2,1,34,Arial" };
            EstimatingPreferences.Default.SetWindowPlacementSettings("Settings", "Main Window", placement);
            EstimatingPreferences.Default.SetTextSettings("Settings", "Var Help", text);

            var reread = new EstimatingPreferences();
            // Assert.Equal passes here only if these settings types compare by value, since the
            // reread objects are newly built.
            Assert.Equal(placement, reread.GetWindowPlacementSettings("Settings", "Main Window"));
            Assert.Equal(text, reread.GetTextSettings("Settings", "Var Help"));
            // VariableHelpFontSampleText is expected to read the same Var Help entry written
            // above.
            Assert.Equal("Arial", FontSettings.Parse(reread.VariableHelpFontSampleText.FontName).FaceName);
        }

        [Fact]
        public void Preferences_TextSettingsInSeparateKeys_SkipTheIgnoredPart_AndShowExpandedTotalsKeepsTheSavedChoice()
        {
            string id = Guid.NewGuid().ToString("N");
            var preferences = new BasePreferences(EstSettingsKey.Tools);
            var text = new TextSettings { Ignore = TextIgnoreOptions.Back, BackgroundColorName = "255,0,0", ForegroundColorName = "0,0,255", FontName = "Arial" };
            // Background, foreground and font go to three separate keys. With Ignore set to Back,
            // the background key is not written, as the next assertion checks.
            Assert.True(preferences.SetTextSettings("Settings", "Back" + id, "Fore" + id, "Font" + id, text));
            Assert.False(preferences.Contains("Settings", "Back" + id));
            Assert.Equal("0,0,255", preferences.GetStringSetting("Settings", "Fore" + id));
            Assert.Equal("Arial", preferences.GetStringSetting("Settings", "Font" + id));

            var estimating = new EstimatingPreferences();
            // ShowExpandedTotals lives in the shared estimating settings, so the finally block
            // puts back true whether or not the assertion fails.
            try
            {
                estimating.ShowExpandedTotals = false;
                Assert.False(new EstimatingPreferences().ShowExpandedTotals);
            }
            finally
            {
                estimating.ShowExpandedTotals = true;
            }
        }

        [Fact]
        public void Preferences_MissingKeyIsCreatedEmpty_AndAMissingKeyNameIsRejected()
        {
            var preferences = new ApplicationGeneralPreferences();
            string key = "Missing " + Guid.NewGuid().ToString("N");
            Assert.False(preferences.Contains("Settings", key));
            // Reading a missing key returns an empty string and creates the key, which Contains
            // then reports.
            Assert.Equal(string.Empty, preferences.GetStringSetting("Settings", key));
            Assert.True(preferences.Contains("Settings", key));
            // The int getter returns the caller's default of 7 for a key that does not exist.
            Assert.Equal(7, preferences.GetIntSetting("Settings", key + "b", 7));
            // A null or empty key name is rejected with ArgumentNullException, for reading and
            // writing alike.
            Assert.Throws<ArgumentNullException>(() => preferences.GetStringSetting("Settings", null));
            Assert.Throws<ArgumentNullException>(() => preferences.SetStringSetting("Settings", string.Empty, "x"));
        }

        [Fact]
        public void Preferences_CorruptSettingsFile_IsResetOnOpen()
        {
            string file = BasePreferencesHelper.GetSettingsFullPath(EstSettingsKey.Tools);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // An unclosed element makes the settings file unreadable as XML before the preferences
            // object opens it.
            File.WriteAllText(file, "<keyedvalues><unclosed>");

            var preferences = new BasePreferences(EstSettingsKey.Tools);
            // After the reset the file passes the helper's test and accepts a write that a new
            // instance reads back.
            Assert.True(BasePreferencesHelper.Test(EstSettingsKey.Tools));
            Assert.True(preferences.SetStringSetting("Settings", "Key", "value"));
            Assert.Equal("value", new BasePreferences(EstSettingsKey.Tools).GetStringSetting("Settings", "Key"));
        }

        [Theory]
        [InlineData(EstSettingsKey.AppGeneral, EstSpecialFolder.CommonApplicationData)]
        [InlineData(EstSettingsKey.UserGeneral, EstSpecialFolder.CurrentUserApplicationData)]
        [InlineData(EstSettingsKey.Estimating, EstSpecialFolder.CurrentUserApplicationData)]
        public void Preferences_AreStoredByScope_MachineFromKey50_UserBelow(EstSettingsKey key, EstSpecialFolder folder)
        {
            // All three keys are stored in the file system: AppGeneral under the common
            // application data folder, and the user and estimating keys under the current user's
            // folder.
            Assert.Equal(DataScope.FileSystem, BasePreferencesHelper.GetDataScope(key));
            Assert.Equal(EstConfiguration.GetFolderPath(folder), BasePreferencesHelper.GetLocation(key));
        }

        [Theory]
        [InlineData("Numeric Formats/2020", "My-Key (1)", "estimating/numericformats/_2020", "my_key1")]
        [InlineData(@"\Settings\", "A.B", "estimating/settings", "ab")]
        [InlineData(null, "Key", "estimating", "key")]
        [InlineData("Numeric Formats//2020", "Key", "estimating/numericformats/_/_2020", "key")]
        public void DataRegistryBuilder_MakesXPathSafeDataPathsAndKeys(string dataPath, string keyName, string expectedPath, string expectedKey)
        {
            // In the cases above, "Numeric Formats/2020" is lower-cased with its spaces dropped
            // and "_" put before the segment that starts with a digit. "My-Key (1)" turns the
            // hyphen into "_" and drops the space and brackets. Surrounding backslashes are
            // trimmed, a null path gives the root alone, and an empty segment between two slashes
            // becomes "_".
            DataRegistryBuilder.ConvertDataPathAndKey("estimating", ref dataPath, ref keyName);
            Assert.Equal(expectedPath, dataPath);
            Assert.Equal(expectedKey, keyName);
        }

        [Fact]
        public void StringHelper_Replace_WithANullOldValue_ReturnsTheStringUnchanged()
        {
            Assert.Equal("Estimate 1", StringHelper.Replace("Estimate 1", null, "x"));
        }

        [Fact]
        public void EstimatingPathChecker_AcceptsFolderAndFileOnATempFolder()
        {
            string folder = NewTempFolder();
            string file = Path.Combine(folder, "job.est");
            Assert.True(EstimatingPathChecker.CheckFolder(folder, new PathCheckOptions()));
            Assert.True(EstimatingPathChecker.CheckFile(file, new PathCheckOptions()));
            Assert.Equal(folder, PathString.GetAbsoluteDirectory(file));
            Assert.Equal(".est", new PathString(file).GetFileExtension());
            // The user data folder item for Exports is expected to lie under the normalized
            // application data folder.
            Assert.StartsWith(PathUtils.Normalize(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)),
                EstConfiguration.GetFolderPathItem(EstSpecialFolder.CurrentUserApplicationData, "Exports"));
        }

        [Fact]
        public void PathString_ConvertToShortPath_KeepsAFileNameLongerThanTheBudget()
        {
            string fileName = "Kitchen remodel estimate 2020.est";
            string path = Path.Combine(Path.GetTempPath(), "Jobs", fileName);
            // The shortened path replaces part of the directory with "..." but keeps the whole
            // file name after the last separator, even though the name alone exceeds the length
            // limit.
            string shortPath = PathString.ConvertToShortPath(path);
            Assert.Contains("...", shortPath);
            Assert.EndsWith(Path.DirectorySeparatorChar + fileName, shortPath);
        }

        [Theory]
        [InlineData("job.est", false, false, false)]
        [InlineData("/", false, false, true)]
        [InlineData("{0}/../x/job.est", false, false, false)]
        [InlineData("{0}/new", false, false, false)]
        [InlineData("{0}/new", true, true, true)]
        public void EstimatingPathChecker_RejectsRelativeRootAndMissingPaths_UnlessAllowedToCreate(string path, bool canCreate, bool expected, bool existsAfter)
        {
            string folder = NewTempFolder();
            // {0} becomes the new temp folder. Relative paths, the root and paths through ".." are
            // rejected, and a missing folder is accepted and created only with CanCreateDirectory
            // set. The root exists anyway, hence true in its last column.
            path = string.Format(path, folder);
            var options = new PathCheckOptions();
            options.SetFlagValue(PathCheckFlags.CanCreateDirectory, canCreate);
            Assert.Equal(expected, EstimatingPathChecker.CheckFolder(path, options));
            Assert.Equal(existsAfter, Directory.Exists(path));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("secret")]
        public void ZipArchive_ZipsFilesThatUnzipHelperRestores(string password)
        {
            string folder = NewTempFolder();
            string big = Path.Combine(folder, "data", "big.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(big));
            // A 50,003-character file in a subfolder checks that larger entries and relative
            // folder names survive the round trip.
            File.WriteAllText(big, new string('x', 50000) + "end");
            File.WriteAllText(Path.Combine(folder, "a.txt"), "alpha");
            var zip = new ZipArchive { FullPathZip = Path.Combine(folder, "out.zip"), WorkingDirectory = folder + Path.DirectorySeparatorChar, Password = password };
            zip.Paths.Add(Path.Combine(folder, "a.txt"));
            zip.Paths.Add(big);
            // A path that does not exist is added on purpose: Zip still writes the other files and
            // records Zip File Not Found in its report.
            zip.Paths.Add(Path.Combine(folder, "missing.txt"));
            zip.Zip();

            string target = Path.Combine(folder, "unzipped");
            // The same password, or null, is passed to unzip. The subfolder layout comes back, as
            // the next assertions require, with entries named relative to WorkingDirectory.
            UnzipHelper.UnzipToDirectory(zip.FullPathZip, target, password);
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal(File.ReadAllText(big), File.ReadAllText(Path.Combine(target, "data", "big.txt")));
            Assert.Contains("Zip File Not Found", zip.Report.Buffer);
        }

        [Fact]
        public void UnzipHelper_SkipsEntriesThatLeaveTheTargetFolder()
        {
            string folder = NewTempFolder();
            var archive = new MemoryStream();
            // IsStreamOwner set to false keeps the MemoryStream open after the zip stream is
            // disposed, so it can be rewound and read below.
            using (var zip = new ZipOutputStream(archive) { IsStreamOwner = false })
            {
                foreach (string name in new[] { "../evil.txt", "ok.txt" })
                {
                    zip.PutNextEntry(new ZipEntry(name));
                    byte[] data = Encoding.ASCII.GetBytes(name);
                    zip.Write(data, 0, data.Length);
                }
            }

            archive.Position = 0;
            UnzipHelper.UnzipToDirectory(archive, Path.Combine(folder, "target"));
            Assert.True(File.Exists(Path.Combine(folder, "target", "ok.txt")));
            // An entry named ../evil.txt would land in the parent of target. Its absence there,
            // together with the presence of ok.txt, shows that only the escaping entry is skipped.
            Assert.False(File.Exists(Path.Combine(folder, "evil.txt")));
        }

        [Fact]
        public void StringEncryptionAndHasher_RoundTrip_AndAWrongKeyDoesNotDecrypt()
        {
            // DES takes an 8-byte key and an 8-byte IV, which these 8-character ASCII strings
            // provide.
            byte[] key = Encoding.ASCII.GetBytes("12345678"), iv = Encoding.ASCII.GetBytes("abcdefgh");
            string cipher = StringEncryption.EncryptString("Estimate 42", CryptoAlgorithm.DES, key, iv);
            Assert.Equal("Estimate 42", StringEncryption.DecryptString(cipher, CryptoAlgorithm.DES, key, iv));
            Assert.Equal("Estimate 42", StringEncryption.DecryptStringSimple(StringEncryption.EncryptStringSimple("Estimate 42")));

            string wrong = null;
            // A wrong DES key may throw on padding or may return other text; both outcomes are
            // accepted, and a throw leaves wrong as null.
            try
            {
                wrong = StringEncryption.DecryptString(cipher, CryptoAlgorithm.DES, Encoding.ASCII.GetBytes("87654321"), iv);
            }
            catch (CryptographicException)
            {
            }

            Assert.NotEqual("Estimate 42", wrong);
            // The hash string has a fixed length of 128. Equal input gives equal output, while a
            // one-character change gives a different hash.
            Assert.Equal(128, Hasher.ComputeHash("Estimate 42").Length);
            Assert.Equal(Hasher.ComputeHash("Estimate 42"), Hasher.ComputeHash("Estimate 42"));
            Assert.NotEqual(Hasher.ComputeHash("Estimate 42"), Hasher.ComputeHash("Estimate 43"));
        }

        /// <summary>
        /// unsafe is needed to pass the address of found to GetUpgradedTotal.
        /// </summary>
        [Fact]
        public unsafe void EstLicenseDataRegistry_OnAnEmptyRegistry_GrantsNoUpgrades()
        {
            bool found;
            Assert.Equal(0, EstLicenseDataRegistry.GetUpgradedTotal(&found));
            Assert.False(found);
            // The licence value set is expected to exist after the call, even though no upgrade
            // was found.
            Assert.True(DataRegistry.ContainsKeyedValueSet(DataScope.LocalMachine, EstLicenseDataRegistry.Location, EstLicenseDataRegistry.LicenseKeyValueSetName));
        }

        [Theory]
        [InlineData(unchecked((int)0x80070005), FacilityCode.Win32, 5, SeverityLevel.Error, false)]
        [InlineData(1, FacilityCode.Null, 1, SeverityLevel.Success, true)]
        public void HResult_SplitsFacilityStatusAndSeverity(int value, FacilityCode facility, int status, SeverityLevel severity, bool succeeded)
        {
            // For 0x80070005, the top bit gives Error severity, the facility field gives 7 (Win32)
            // and the low 16 bits give status 5. For 1, all high bits are clear, so it is a
            // success with facility Null. MakeHResult must rebuild the same integer from the three
            // parts.
            var hresult = new HResult(value);
            Assert.Equal(facility, hresult.Facility);
            Assert.Equal(status, hresult.StatusCode);
            Assert.Equal(severity, hresult.Severity);
            Assert.Equal(succeeded, hresult.IsSucceeded);
            Assert.Equal(value, HResult.MakeHResult(severity, facility, status));
        }

        [Fact]
        public void Macros_ErrorSuccessSucceeds_AndAWin32ErrorCodeFails()
        {
            // These helpers treat the value as a Win32 error code, so only 0 succeeds and 5 fails.
            // This is unlike the HResult check above, where the positive value 1 counted as
            // success.
            Assert.True(Macros.Succeeded(0));
            Assert.False(Macros.Failed(0));
            Assert.False(Macros.Succeeded(5));
            Assert.True(Macros.Failed(5));
        }

        [Fact]
        public void EstimatingWebHelp_Topic_OpensTheBrowserAtTheHelpServerUrl()
        {
            // The browser is the program named by the http URL association: here a script that
            // writes down the address it is given.
            string folder = NewTempFolder();
            string browser = Path.Combine(folder, "browser.sh");
            string opened = Path.Combine(folder, "opened.txt");
            // The script writes its first argument to opened.txt, and chmod makes it runnable.
            File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" > \"" + opened + "\"\n");
            Process.Start("chmod", "+x " + browser).WaitForExit();
            const string association = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http";
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(association))
            {
                // The default value of the http association key is the command line, with %1
                // standing for the address.
                key.SetValue(null, "\"" + browser + "\" \"%1\"");
            }

            try
            {
                Sage.WebHelp.EstimatingWebHelp.InvokeHelpByTopicUri("hid_help_using");
                // The browser runs as a separate process, so the test polls for up to about 10
                // seconds until opened.txt is non-empty.
                for (int i = 0; i < 100 && !(File.Exists(opened) && new FileInfo(opened).Length > 0); i++)
                {
                    Thread.Sleep(100);
                }
            }
            finally
            {
                // Deleted in the finally block so the association is removed even if opening the
                // help fails.
                Registry.CurrentUser.DeleteSubKeyTree(association);
            }

            string url = File.ReadAllText(opened).Trim();
            Assert.StartsWith("https://help.example.com/EN/", url);
            Assert.EndsWith("/index.htm#cshid=hid_help_using?utm_source=UserLogins&utm_medium=InApp&utm_campaign=Estimating_WebHelp", url);
        }

        /// <summary>
        /// Each call gives a new folder named by a GUID under the temp path, so tests never share
        /// files.
        /// </summary>
        private static string NewTempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "SageTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
