using Microsoft.Win32;

namespace EstPresentationProxy.ViewModel.RenlaVio
{
    public static partial class RaldaVoIntegrationHelper
    {
        /// <summary>
        /// Reads the RaldaVo install folder from HKLM\<paramref name="subKey"/>; null when the key or value is missing.
        /// </summary>
        private static string GetRaldaVoPath(string subKey)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(subKey))
            {
                return key?.GetValue(InstallLocationValueName) as string;
            }
        }
    }
}
