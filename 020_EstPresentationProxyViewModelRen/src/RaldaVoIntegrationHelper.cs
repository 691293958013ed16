using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;

namespace EstPresentationProxy.ViewModel.RenlaVio
{
    public static partial class RaldaVoIntegrationHelper
    {
        private static string MainSubKey = @"SOFTWARE\Sage\Estimating\ExtensionInstallLocation";
        private static string WowSubKey = @"SOFTWARE\WOW6432Node\Sage\Estimating\ExtensionInstallLocation";
        private static string InstallLocationValueName = "RaldaVo";
        private static string HelperExeFileName = "RaldaVoHelper.exe";

        private static DateTime m_lastLicenseCheckTime = DateTime.MinValue;
        private static bool m_isLicenseInstalled = false;
        private static bool m_isLicenseActive = false;
        private static bool m_isLicenseConcurrent = false;
        private static bool m_isLicenseCheckedOut = false;

        public static bool IsBridgeLicenseInstalledAndActive()
        {
            RefreshLicense();
            return (m_isLicenseInstalled && m_isLicenseActive);
        }

        public static bool CanRunBridge()
        {
            RefreshLicense();
            // A concurrent license also has to be checked out. Any other license only needs to be
            // installed and active.
            return (m_isLicenseInstalled && m_isLicenseActive && (m_isLicenseConcurrent == false || m_isLicenseCheckedOut == true));
        }
        /// <summary>
        /// Each pointer has to be valid for writing; all four are written after the refresh.
        /// </summary>
        public static unsafe void GetBridgeLicenseFlags(bool* isInstalled, bool* isActive, bool* isConcurrent, bool* isCheckedOut)
        {
            RefreshLicense();
            *isInstalled = m_isLicenseInstalled;
            *isActive = m_isLicenseActive;
            *isConcurrent = m_isLicenseConcurrent;
            *isCheckedOut = m_isLicenseCheckedOut;
        }

        /// <summary>
        /// Re-queries when the last check is at least 30 minutes old, or when the license is
        /// installed, active and concurrent, even if it was just checked.
        /// </summary>
        private static void RefreshLicense()
        {
            var now = DateTime.Now;

            // If it is over 30 minutes, refresh license info
            // Also, if the license is considered good for us (installed and active), and it is a concurrent license, refresh
            //      so we can check out as soon as we can
            // Mainly what we don't want to see happen is to be hitting this a lot if the extension is not installed or
            //      if the concurrent license is checked out
            if ((now - m_lastLicenseCheckTime).Ticks >= new TimeSpan(0, 30, 0).Ticks
                || (m_isLicenseInstalled && m_isLicenseActive && m_isLicenseConcurrent))
            {
                // Reset and check
                m_lastLicenseCheckTime = DateTime.MinValue;
                // Flags are cleared before the query, so a missing registry entry or missing
                // helper leaves everything false and every check fails until the next refresh.
                m_isLicenseInstalled = false;
                m_isLicenseActive = false;
                m_isLicenseConcurrent = false;
                m_isLicenseCheckedOut = false;

                // Get the RaldaVo path. First try the WOW64 space, then the main, as this needs to be installed manually, and should have more
                //      chance to return the right answer by querying the WOW64 space first
                string etbPath = GetRaldaVoPath(WowSubKey);
                // A null or empty value from the WOW64 key falls back to the main key.
                if (String.IsNullOrEmpty(etbPath))
                    etbPath = GetRaldaVoPath(MainSubKey);

                // Even if there is no RaldaVo installed, there is still functionality to
                //      checkout an RaldaVo offline concurrent license, so test for the
                //      RaldaVoHelper before failing completely out of here.
                if (!String.IsNullOrEmpty(etbPath))
                {
                    // Plain concatenation, so the registry value has to end with a path separator
                    // for this to name the helper.
                    string pathToHelper = etbPath + HelperExeFileName;

                    if(File.Exists(pathToHelper))
                    { 
                        // Note: here with the autocheckout parameter, if this license is a concurrent license, it will try to checkout,
                        //       but not break or return until it gets a license checkout or gets a return from the checkout attempt
                        //       While it is waiting for license checkout to finish, it will get no data back (so it looks hung).
                        string parameters = "/license --autocheckout";
                        // The cached flags change only after the helper returns and its output is
                        // parsed. If either step throws, the flags stay cleared.
                        RaldaVoLicenseData etbLicenseData = RaldaVoLicenseData.DeserializeFromJsonString(CallProcessAndCaptureOutput(pathToHelper, parameters));

                        // Update cached values
                        m_lastLicenseCheckTime = DateTime.Now;
                        // Stamping the time only on success means a missing helper is probed again
                        // on every call.
                        m_isLicenseInstalled = etbLicenseData.IsLicenseInstalled;
                        m_isLicenseActive = etbLicenseData.IsActive;
                        m_isLicenseConcurrent = etbLicenseData.IsConcurrent;
                        m_isLicenseCheckedOut = etbLicenseData.IsLicenseCheckedOut;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the helper with no window and returns all of its standard output. Blocks until the
        /// helper exits, so a helper waiting on a concurrent checkout blocks the caller for as
        /// long.
        /// </summary>
        private static string CallProcessAndCaptureOutput(string executablePath, string arguments)
        {
            // To call a process and get the value it outputs, set the standard output
            //      option to true
            Process process = new Process();
            process.StartInfo.FileName = executablePath;
            process.StartInfo.Arguments = arguments;
            // Output redirection needs UseShellExecute off.
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.CreateNoWindow = true;
            process.Start();
            // Reading to the end before WaitForExit keeps the helper from stalling on a full
            // output pipe while this side waits for it to exit.
            string result = process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            return result;
        }

    }
}
