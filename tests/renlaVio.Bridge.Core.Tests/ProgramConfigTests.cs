/*
 * Tests that a `BridgeDataService` built from real `BridgeSettings`, with no explicit connection,
 * creates its database file in the settings' client data folder. The settings are loaded from a
 * new `XDG_CONFIG_HOME`, so they start from an empty configuration.
 */
using System;
using System.IO;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.Infrastructure.Settings;
using Xunit;

namespace renlaVio.Bridge.Core.Tests
{
    // This test assembly runs with the Bridge program's own raldaVo.exe.config (009's App.config).
    public class ProgramConfigTests
    {
        /// <summary>
        /// Touching `Current` installs the shared locator before the service is built.
        /// </summary>
        public ProgramConfigTests() => _ = TestServices.Current;

        [Fact]
        public void InitializeFromTheProgramSettingsCreatesTheDatabase()
        {
            var appData = TestServices.NewFolder();
            // The variable is process-wide and stays set after this test.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            Directory.CreateDirectory(Path.Combine(appData, "renlaVio", "raldaVo"));
            // Both folders exist before `Load`, in the same way the application test locator
            // prepares them.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "renlaVio", "raldaVo"));
            var settings = new BridgeSettings();
            settings.Load();
            settings.Application.ClientDataFolder = TestServices.NewFolder();

            var service = new BridgeDataService(settings, new MessageBusService());
            Assert.Equal(DatabaseStatus.OK, service.Initialize());
            // The file name is the same first name that `TestServices.Connection` passes in the
            // other tests.
            Assert.True(File.Exists(Path.Combine(settings.Application.ClientDataFolder, "raldaVo.421Data.ctr")));
            service.Close();
        }
    }
}
