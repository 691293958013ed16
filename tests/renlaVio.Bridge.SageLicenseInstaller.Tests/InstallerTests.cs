/*
 * Starts the license installer as a separate process, directly on Windows and through mono
 * elsewhere. It checks that, without the COM server, the installer exits within 30 seconds and
 * prints the failure message and no success message.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace renlaVio.Bridge.SageLicenseInstaller.Tests
{
    public class InstallerTests
    {
        [Fact]
        public void Main_WithoutComServer_ReportsFailureAndExits()
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "renlaVio.Bridge.SageLicenseInstaller.exe");
            var onMono = Type.GetType("Mono.Runtime") != null;
            var info = new ProcessStartInfo(onMono ? "mono" : exe, onMono ? "\"" + exe + "\"" : "")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(info))
            {
                // Output is read asynchronously so the wait below cannot stall on a full pipe. The
                // result is only taken after the process has exited.
                var output = process.StandardOutput.ReadToEndAsync();
                Assert.True(process.WaitForExit(30000), "installer did not exit");
                // Registration needs the PEDataObj COM server; here it must always fail (admin or not).
                Assert.Contains("SAGE license registration Failed!", output.Result);
                Assert.DoesNotContain("installed successfully", output.Result);
            }
        }
    }
}
