/*
 * Runs RaldaVoHelper.exe under mono as a child process and checks its JSON answer to /license,
 * first with no license key and then with a serial that does not load. It also checks the reply to
 * empty or unknown arguments. The last test calls RaldaVoIntegrationHelper in-process, which
 * starts the helper only once an install location is set in the registry, and tells whether it ran
 * by the growth of the day's log file. Registry values a test adds are removed in finally blocks,
 * so later tests start with them absent.
 */
using System;
using System.Diagnostics;
using System.IO;
using EstPresentationProxy.ViewModel.RenlaVio;
using Microsoft.Win32;
using Xunit;

namespace renlaVio.Bridge.InterfaceHelper.Tests
{
    // One class: the tests share the registry keys and 020's cached flags, so they run one after another.
    public class LicenseHelperTests
    {
        private const string LicenseKey = @"SOFTWARE\renlaVio\raldaVo\License";
        private const string InstallKey = @"SOFTWARE\Sage\Estimating\ExtensionInstallLocation";
        /// <summary>
        /// The helper executable is expected next to the test assembly, and the same folder is
        /// later written as the install location.
        /// </summary>
        private static readonly string HelperFolder = AppDomain.CurrentDomain.BaseDirectory;

        private static string RunHelper(string arguments)
        {
            // The executable path is quoted so that spaces in the base directory keep it as one
            // argument, and the request follows it.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(HelperFolder, "RaldaVoHelper.exe") + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(start))
            {
                // Output is read in full before WaitForExit, so a full stdout pipe cannot block
                // the child process.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output.Trim();
            }
        }

        [Fact]
        public void License_WithNoKey_ReportsNothingInstalled()
        {
            // With no license key the helper reports only two flags.
            Assert.Equal("{\"IsLicenseInstalled\":false,\"IsActive\":false}", RunHelper("/license"));
        }

        [Fact]
        public void License_WithSerialThatDoesNotLoad_ReportsAllFlagsFalse()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(LicenseKey))
            {
                // The value name is the product and its data is the serial. A serial that does not
                // load still yields the product name, with all four flags false.
                key.SetValue("SBSage", "00112233445566778899");
                key.Flush(); // Mono writes its registry file lazily; the helper reads it at once
                try
                {
                    Assert.Equal("{\"Product\":\"SBSage\",\"IsLicenseInstalled\":false,\"IsActive\":false,\"IsConcurrent\":false,\"IsLicenseCheckedOut\":false}",
                        RunHelper("/license"));
                }
                finally
                {
                    key.DeleteValue("SBSage");
                }
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("/other")]
        public void BadArguments_PrintInvalidRequest(string arguments)
        {
            Assert.StartsWith("Invalid request.", RunHelper(arguments));
        }

        [Fact]
        public unsafe void IntegrationHelper_RunsHelperOnlyWhenInstallLocationIsSet()
        {
            // The log name carries today's day and short month. The test compares file lengths
            // before and after, not the log's content.
            string log = Path.Combine(Path.GetTempPath(), "norriVex", string.Format("norriVex {0}.txt", DateTime.Now.ToString("d MMM")));
            Func<long> logLength = () => File.Exists(log) ? new FileInfo(log).Length : 0;

            long before = logLength();
            Assert.False(RaldaVoIntegrationHelper.IsBridgeLicenseInstalledAndActive());
            Assert.False(RaldaVoIntegrationHelper.CanRunBridge());
            Assert.Equal(before, logLength()); // no install location: the helper was never started

            using (var key = Registry.LocalMachine.CreateSubKey(InstallKey))
            {
                // The stored location ends in exactly one directory separator, whether or not the
                // base directory already had one.
                key.SetValue("RaldaVo", HelperFolder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
                key.Flush();
                try
                {
                    bool installed = true, active = true, concurrent = true, checkedOut = true;
                    // All four flags start true, so a false result shows that the call wrote each
                    // of them.
                    RaldaVoIntegrationHelper.GetBridgeLicenseFlags(&installed, &active, &concurrent, &checkedOut);
                    Assert.False(installed || active || concurrent || checkedOut);
                    Assert.False(RaldaVoIntegrationHelper.CanRunBridge());
                    Assert.True(logLength() > before); // the helper ran and logged its search
                }
                finally
                {
                    key.DeleteValue("RaldaVo");
                }
            }
        }
    }
}
