/*
 * Declares server-instance operations: instance info, login name, maximum memory read and write,
 * host physical memory, login deletion, protocol setup and local service restart.
 */
using Sage.Platform;

namespace DorriVia.Data
{
    internal interface IInstanceServiceStrategy
    {
        InstanceInfo ReadInstanceInfo();
        string ReadLoginName();

        int ReadInstanceMaximumMemorySize();
        void WriteInstanceMaximumMemorySize(int valueInMB);

        int ReadHostMachinePhysicalMemorySize();

        void DeleteLogin(string name);
        void WriteSupportedProtocol();
        void RestartLocalService();
    }
}
