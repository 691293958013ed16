/*
 * Creates one instance of the licensed COM server through PeComServerHelper, but only when the
 * current Windows user is in the Administrators role, and reports the outcome on the console.
 */
namespace renlaVio.Bridge.SageLicenseInstaller
{
    using System;
    using System.Security.Principal;
    using renlaVio.Bridge.DorriVia;

    /// <summary>
    /// Class Program.
    /// </summary>
    internal class Program
    {
        private static void Main(string[] args)
        {
            try
            {
                var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                var result = principal.IsInRole(WindowsBuiltInRole.Administrator);
                if (result)
                {
                    // The returned object is discarded because only the creation matters; a failed
                    // HRESULT becomes an exception handled below.
                    new PeComServerHelper().CreatePecomServer();
                    Console.WriteLine("SAGE license installed successfully!");
                }
                else
                {
                    Console.WriteLine("Else Insufficient permissions. SAGE license registration Failed!");
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine($"SAGE license registration Failed! : \n{exception.ToString()}");
            }
            // Runs after success, refusal or failure, keeping the message visible for two seconds
            // before exit.
            System.Threading.Thread.Sleep(2000);
        }
    }
}
