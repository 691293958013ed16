/*
 * Round-trips BridgeSettings through its files on disk. Loading with no files gives defaults,
 * values that are set and saved come back in a new instance, and SaveAs writes a named users file.
 * Each test points XDG_CONFIG_HOME at its own temporary folder, so the per-user files land there,
 * and creates the company and application folders under both roots before any settings object
 * runs.
 */
using System;
using System.IO;
using renlaVio.Bridge.Infrastructure.Settings;
using Xunit;

namespace renlaVio.Bridge.Infrastructure.Tests
{
    public class SettingsTests
    {
        // Mono: ApplicationData follows XDG_CONFIG_HOME; CommonApplicationData is /usr/share.
        // The company and application folders are made beforehand, because the helper's
        // access-rule step (DirectoryInfo.GetAccessControl) needs Windows.
        [Fact]
        public void LoadWithoutFilesThenSaveAndLoadBackKeepsConnection()
        {
            var appData = Path.Combine(Path.GetTempPath(), "bridge-settings-" + Guid.NewGuid().ToString("N"));
            var programCompany = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "renlaVio");
            // The variable applies to the whole process, so each test sets its own folder before
            // the first Load.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            Directory.CreateDirectory(Path.Combine(appData, "renlaVio", "raldaVo"));
            Directory.CreateDirectory(Path.Combine(programCompany, "raldaVo"));
            try
            {
                var settings = new BridgeSettings();
                settings.Load();
                // With no settings file, the connection defaults to not using a server.
                Assert.False(settings.GetDbConnectionInfo().ServerUsed);

                // GetConnectionString packs the connection fields into one string, and
                // GetDbConnectionInfo unpacks it after the reload. The data folder contains a
                // semicolon, which must survive inside its value.
                settings.Application.BridgeDatabaseConnectionString = new BridgeDatabaseConnectionSettings
                {
                    ServerUsed = true, ServerIpAddress = "10.1.2.3", ServerDataFolder = @"C:\data;1"
                }.GetConnectionString();
                settings.SaveProgramDataSetting("Theme", "Dark");
                settings.Save();

                var reloaded = new BridgeSettings();
                reloaded.Load();
                var info = reloaded.GetDbConnectionInfo();
                Assert.True(info.ServerUsed);
                Assert.Equal("10.1.2.3", info.ServerIpAddress);
                Assert.Equal(@"C:\data;1", info.ServerDataFolder);
                Assert.Equal("Dark", reloaded.GetProgramDataSetting("Theme"));
            }
            finally
            {
                // The all-users folder stays: other test assemblies use it at the same time.
                Directory.Delete(appData, true);
            }
        }

        [Fact]
        public void ReloadedSettingsKeepTheDefaultUpdateIntervalAndSaveAsWritesTheNewUsersFile()
        {
            var appData = Path.Combine(Path.GetTempPath(), "bridge-settings-" + Guid.NewGuid().ToString("N"));
            var programCompany = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "renlaVio");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            Directory.CreateDirectory(Path.Combine(appData, "renlaVio", "raldaVo"));
            Directory.CreateDirectory(Path.Combine(programCompany, "raldaVo"));
            try
            {
                var settings = new BridgeSettings();
                settings.Load();
                settings.Save();

                var reloaded = new BridgeSettings();
                reloaded.Load();
                // A file saved with no changes must read back the default update interval of 1440.
                Assert.Equal(1440.0, reloaded.Application.CheckForUpdateInterval);

                // The space and the dot in the name both become underscores, in the folder under
                // Settings and in the .cfg file inside it.
                reloaded.SaveAs("Site Estimator.2");
                Assert.True(File.Exists(Path.Combine(reloaded.AppDataFolderPath, "Settings", "Site_Estimator_2", "Site_Estimator_2.cfg")));
            }
            finally
            {
                Directory.Delete(appData, true);
            }
        }
    }
}
