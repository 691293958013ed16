/*
 * Wraps a validated instance connection info and exposes SQL Server instance operations on it.
 * Static methods find instance names from the active system info, from the network browse
 * enumeration, or from the local registry's 64- and 32-bit views. Names found by browsing or from
 * the registry drop default instance names and are then normalized, de-duplicated
 * case-insensitively, sorted and wrapped into a connection info collection. Instance methods route
 * each operation through UseStrategy, which builds a strategy factory from the stored connection
 * info for that one call and disposes it afterwards, so no strategy is held between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.Sql;
using System.Linq;
using Microsoft.Win32;
using DorriVia.Data.SqlClient;
using DorriVia.Licensing;
using DorriVia.Resources;
using Sage.Database.SqlClient;

namespace DorriVia.Data
{
    /// <summary>
    /// Provides service operations using <see cref="InstanceConnectionInfo"/>.
    /// </summary>
    public sealed class InstanceService
    {
        /// <summary>
        /// Sentinel for an unset maximum: a configured maximum equal to Int32.MaxValue makes
        /// WriteInstanceMaximumMemorySizeIfNotSetOrInvalid write a new value.
        /// </summary>
        internal static int InstanceDefaultMaximumMemorySize => Int32.MaxValue;

        internal InstanceConnectionInfo ConnectionInfo { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstanceService"/> class containing
        /// the given connection info.
        /// </summary>
        /// <param name="connectionInfo">The service operation connection info.</param>
        public InstanceService(InstanceConnectionInfo connectionInfo)
        {
            if (connectionInfo == null) throw new ArgumentNullException("connectionInfo");
            // Validity is checked only here, so later strategy calls rely on the connection info
            // having been valid at construction.
            if (!connectionInfo.IsValid)
            {
                throw new ArgumentException(Strings.ConnectionInfoNotValidExceptionMsg, "connectionInfo");
            }
            ConnectionInfo = connectionInfo;
        }

        /// <summary>
        /// Reads the connection info of the active instance.
        /// </summary>
        /// <returns>Returns the instance connection info or null</returns>
        public static InstanceConnectionInfo? ReadActiveInstance()
        {
            EstimatingSystemInfo? systemInfo = EstimatingSystemInfoHelper.ActiveSystemInfo;
            // The null-conditional covers both a missing active system info and one with no server
            // instance; either case returns null.
            if (!String.IsNullOrEmpty(systemInfo?.ServerInstance))
            {
                return InstanceConnectionInfo.FromSystemInfo(systemInfo);
            }
            return null;
        }

        /// <summary>
        /// Reads the instance connection info for browsable instances.
        /// </summary>
        /// <returns>Returns the browsable instance connection info.</returns>
        [CLSCompliant(false)]
        public static InstanceConnectionInfoCollection ReadBrowsableInstances()
        {
            // Only instances that answer the network browse are listed; rows with an empty server
            // or instance name, and default instance names, are dropped while reading the table.
            return ToConnectionInfoCollection(GetInstanceNamesFromDataTable(SqlDataSourceEnumerator.Instance.GetDataSources()));
        }

        /// <summary>
        /// Reads the instance connection info for locally installed instances from the registry.
        /// </summary>
        /// <returns>Returns the locally installed instance connection info.</returns>
        [CLSCompliant(false)]
        public static InstanceConnectionInfoCollection ReadLocallyInstalledInstancesFromRegistry()
        {
            var instanceNames = new List<string>();
            // The 64-bit view is read only on a 64-bit OS, while the 32-bit view is always read.
            if (Environment.Is64BitOperatingSystem)
            {
                AddInstanceNamesFromView(instanceNames, Microsoft.Win32.RegistryView.Registry64);
            }
            AddInstanceNamesFromView(instanceNames, Microsoft.Win32.RegistryView.Registry32);
            return ToConnectionInfoCollection(instanceNames);
        }

        /// <summary>
        /// Reads component security info of the connected instance.
        /// </summary>
        [CLSCompliant(false)]
        public InstanceInfo ReadInstanceInfo()
        {
            return UseStrategy(strategy => strategy.ReadInstanceInfo());
        }

        /// <summary>
        /// Reads the login name of the connected instance.
        /// </summary>
        /// <returns>The login name of the connected instance.</returns>
        public string ReadLoginName()
        {
            return UseStrategy(strategy => strategy.ReadLoginName());
        }

        /// <summary>
        /// Calls the SQL strategy type directly instead of UseStrategy, so no connection info or
        /// factory is involved.
        /// </summary>
        internal static bool IsSqlBrowserServiceRunning()
        {
            return SqlInstanceServiceStrategy.IsSqlBrowserServiceRunning();
        }

        internal static void StartSqlBrowserServiceIfStopped()
        {
            SqlInstanceServiceStrategy.StartSqlBrowserServiceIfStopped();
        }

        internal int ReadInstanceMaximumMemorySize()
        {
            return UseStrategy(strategy => strategy.ReadInstanceMaximumMemorySize());
        }

        internal void WriteInstanceMaximumMemorySize(int valueInMB)
        {
            UseStrategy(strategy => strategy.WriteInstanceMaximumMemorySize(valueInMB));
        }

        internal void WriteInstanceMaximumMemorySizeIfNotSetOrInvalid(int ratioToPhysicalMemory, int minimumValueInMB, int maximumValueInMB)
        {
            // Both values are read through separate strategy calls, each with its own factory.
            int maximumMemorySizeInMB = ReadInstanceMaximumMemorySize();
            int physicalMemorySizeInMB = ReadHostMachinePhysicalMemorySize();
            // A new value is written only when the maximum is still the unset sentinel or exceeds
            // the host's physical memory; any other value is left untouched.
            if (maximumMemorySizeInMB == InstanceDefaultMaximumMemorySize || maximumMemorySizeInMB > physicalMemorySizeInMB)
            {
                // Integer arithmetic rounds down to whole GB. For example, 16384 MB physical with
                // ratio 2 gives (16 + 1) / 2 = 8, so 8192 MB; 8000 MB gives (7 + 1) / 2 = 4, so
                // 4096 MB. A ratio of zero throws DivideByZeroException.
                int newMaximumMemorySizeInMB = (physicalMemorySizeInMB / 1024 + 1) / ratioToPhysicalMemory * 1024;
                newMaximumMemorySizeInMB = Math.Min(newMaximumMemorySizeInMB, maximumValueInMB);
                // The minimum is applied after the maximum, so if the minimum exceeds the maximum
                // the minimum wins.
                newMaximumMemorySizeInMB = Math.Max(newMaximumMemorySizeInMB, minimumValueInMB);
                WriteInstanceMaximumMemorySize(newMaximumMemorySizeInMB);
            }
        }

        internal int ReadHostMachinePhysicalMemorySize()
        {
            return UseStrategy(strategy => strategy.ReadHostMachinePhysicalMemorySize());
        }

        internal void DeleteLogin(string name)
        {
            UseStrategy(strategy => strategy.DeleteLogin(name));
        }

        internal void WriteSupportedProtocol()
        {
            UseStrategy(strategy => strategy.WriteSupportedProtocol());
        }

        internal void RestartLocalService()
        {
            UseStrategy(strategy => strategy.RestartLocalService());
        }

        static IEnumerable<string> GetInstanceNamesFromDataTable(System.Data.DataTable serverDataTable)
        {
            // If either column is absent the method returns no names instead of throwing on the
            // missing column.
            System.Data.DataColumn? serverNameColumn = serverDataTable.Columns["ServerName"];
            System.Data.DataColumn? instanceNameColumn = serverDataTable.Columns["InstanceName"];
            if (serverNameColumn == null || instanceNameColumn == null)
            {
                return Array.Empty<string>();
            }
            var instanceNames = new List<string>();
            foreach (System.Data.DataRow row in serverDataTable.Rows)
            {
                // The as-cast turns DBNull or non-string cells into null, which the emptiness
                // checks below then skip.
                string? serverName = row[serverNameColumn] as string;
                string? instanceName = row[instanceNameColumn] as string;
                if (!String.IsNullOrEmpty(serverName) && !String.IsNullOrEmpty(instanceName) && !IsDefaultInstanceName(instanceName))
                {
                    // Entries are built as server\instance; since default instances were excluded
                    // above, only named instances reach this point.
                    string name = serverName + '\\' + instanceName;
                    instanceNames.Add(name);
                }
            }
            return instanceNames;
        }

        static void AddInstanceNamesFromView(List<string> instanceNames, Microsoft.Win32.RegistryView registryView)
        {
            using RegistryKey localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
            instanceNames.AddRange(ReadInstanceNamesFromKey(localMachineKey));
        }

        static IEnumerable<string> ReadInstanceNamesFromKey(RegistryKey? key)
        {
            // A null base key yields an empty sequence rather than an exception.
            if (key == null) return Array.Empty<string>();
            object installedInstancesValue;
            // The subkey is disposed as soon as the value is read; the later processing works only
            // on the copied value.
            using (RegistryKey? microsoftSqlServerKey = key.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server"))
            {
                if (microsoftSqlServerKey == null)
                {
                    return Array.Empty<string>();
                }
                try
                {
                    // An IOException while reading the value is treated as having no installed
                    // instances.
                    installedInstancesValue = microsoftSqlServerKey.GetValue("InstalledInstances");
                }
                catch (System.IO.IOException)
                {
                    return Array.Empty<string>();
                }
            }
            // Only a multi-string value is accepted; a missing value or one of any other type
            // yields an empty sequence.
            var instanceNames = installedInstancesValue as string[];
            if (instanceNames == null)
            {
                return Array.Empty<string>();
            }

            // Registry entries hold bare instance names, so each one is prefixed with this
            // machine's name to match the server\instance form used for browsed instances.
            string machineName = Environment.MachineName;
            var fullInstanceNames = new List<string>(instanceNames.Length);
            foreach(var instanceName in instanceNames)
            {
                if (!IsDefaultInstanceName(instanceName))
                {
                    string instanceFullName = machineName + '\\' + instanceName;
                    fullInstanceNames.Add(instanceFullName);
                }
            }
            return fullInstanceNames;
        }

        static bool IsDefaultInstanceName(string? instanceName)
        {
            // A null name counts as default and is skipped; the ordinal case-insensitive
            // comparison also matches spellings such as sqlexpress or MSSQLSERVER.
            return instanceName == null || String.Compare(instanceName, "SQLExpress", StringComparison.OrdinalIgnoreCase) == 0
                || String.Compare(instanceName, "MSSQLServer", StringComparison.OrdinalIgnoreCase) == 0;
        }

        static InstanceConnectionInfoCollection ToConnectionInfoCollection(IEnumerable<string> instanceNames)
        {
            // Names are normalized before duplicates are removed
            // case-insensitively. An instance found in both registry views, or spelled in
            // different casing, therefore yields one entry.
            var normalizedInstanceNames = instanceNames.Select(n => {
                var instanceInfo = new SqlServerInstanceInfo(n);
                return instanceInfo.Normalize();
            }).ToHashSet(StringComparer.OrdinalIgnoreCase).ToList();
            // Sorting happens after de-duplication and uses the default string comparer, so the
            // collection comes out in a stable alphabetical order.
            normalizedInstanceNames.Sort();
            var connectionInfos = new InstanceConnectionInfoCollection();
            foreach (string instanceName in normalizedInstanceNames)
            {
                InstanceConnectionInfo connectionInfo = new InstanceConnectionInfo(instanceName);
                connectionInfos.Add(connectionInfo);
            }
            return connectionInfos;
        }

        /// <summary>
        /// The factory lives only for this call and is disposed when func returns or throws, so
        /// every operation gets a fresh factory and strategy built from ConnectionInfo.
        /// </summary>
        TResult UseStrategy<TResult>(Func<IInstanceServiceStrategy, TResult> func)
        {
            using IServiceStrategyFactory serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory();
            IInstanceServiceStrategy instanceStrategy = serviceStrategyFactory.CreateInstanceServiceStrategy(ConnectionInfo);
            return func(instanceStrategy);
        }

        void UseStrategy(Action<IInstanceServiceStrategy> action)
        {
            // The action overload adapts to the generic one with a dummy zero result, so factory
            // creation and disposal stay in one place.
            UseStrategy<int>(strategy => { action(strategy); return 0; });
        }
    }
}
