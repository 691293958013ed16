/*
 * Manages one SQL Server instance through two channels: T-SQL sent via the inherited Helper, and
 * Windows service control on the local machine. The query methods read server properties, login
 * name and memory figures, or change memory limits, logins and network-protocol registry values.
 * The service methods share StartService, which drives a controller from any state to Running,
 * while StopLocalService drives one to Stopped. RestartLocalService chains the two, so each step
 * blocks until the service reaches the awaited state.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.ServiceProcess;

namespace DorriVia.Data.SqlClient
{
    internal sealed class SqlInstanceServiceStrategy : SqlServiceStrategy, IInstanceServiceStrategy
    {
        /// <summary>
        /// The base and the cache set each get their own new EntityReadOptions instance rather than
        /// sharing one.
        /// </summary>
        internal SqlInstanceServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, InstanceConnectionInfo connectionInfo) : base(serviceStrategyFactory, connectionInfo, new EntityReadOptions(), new EntityReadCacheSet(connectionInfo, new EntityReadOptions())) { }

        /// <summary>
        /// Narrows the inherited property by casting, since the constructor always hands the base
        /// an InstanceConnectionInfo.
        /// </summary>
        public new InstanceConnectionInfo ConnectionInfo => (InstanceConnectionInfo)base.ConnectionInfo;

        /// <summary>
        /// Only the Running state counts, so a StartPending or Paused browser service reports
        /// false.
        /// </summary>
        public static bool IsSqlBrowserServiceRunning()
        {
            using (var serviceController = CreateSqlBrowserServiceController())
            {
                return serviceController.Status == ServiceControllerStatus.Running;
            }
        }

        public static void StartSqlBrowserServiceIfStopped()
        {
            using (var serviceController = CreateSqlBrowserServiceController())
            {
                StartService(serviceController);
            }
        }

        public InstanceInfo ReadInstanceInfo()
        {
            // SERVERPROPERTY returns one row; the reader maps columns by position, so reordering
            // the SELECT list breaks the mapping below.
            return Helper.ReadSingleFromCommandText(
                @"SELECT
    SERVERPROPERTY(N'Edition'),
    SERVERPROPERTY(N'ProductVersion'),
    SERVERPROPERTY(N'Collation'),
    SERVERPROPERTY(N'IsIntegratedSecurityOnly'),
    SERVERPROPERTY(N'MachineName')
",
                null,
                reader =>
                {
                    // Trailing blanks are trimmed so the edition reads cleanly and the version
                    // parses.
                    var productEdition = reader.GetString(0).TrimEnd();
                    // Version throws on a malformed string, for example "15.0.2000.5" parses but
                    // "15.0.2000.5 RTM" does not.
                    var productVersion = new Version(reader.GetString(1).TrimEnd());
                    var collationName = reader.GetString(2);
                    // The property yields 1 for Windows-only authentication and 0 for mixed mode.
                    var isIntegratedSecurityOnly = (reader.GetInt32(3) == 1);

                    return new InstanceInfo(this.ConnectionInfo)
                    {
                        CollationName = collationName,
                        ProductEdition = productEdition,
                        ProductVersion = productVersion,
                        IsIntegratedSecurityOnly = isIntegratedSecurityOnly,
                        MachineName = reader.GetString(4),
                    };
                }
            );
        }

        public string ReadLoginName()
        {
            using (var connection = this.ConnectionInfo.CreateOpenConnection())
            {
                return Database.SqlUtilities.GetLogonName(connection);
            }
        }

        public int ReadInstanceMaximumMemorySize()
        {
            // The value is in megabytes, matching WriteInstanceMaximumMemorySize and
            // ReadHostMachinePhysicalMemorySize.
            return (Int32)Helper.ReadScalarFromCommandText(
@"
SELECT
    [value]
FROM
    [sys].[configurations]
WHERE
    [Name] = N'max server memory (MB)';"
            );
        }

        public void WriteInstanceMaximumMemorySize(int valueInMB)
        {
            // Zero and negative sizes are rejected before any SQL is built.
            if (valueInMB <= 0)
            {
                var format = string.Format(CultureInfo.CurrentCulture, Resources.Strings.InstanceMaximumMemoryOutOfRangeErrorMsg, nameof(valueInMB));
                throw new ArgumentOutOfRangeException(nameof(valueInMB), valueInMB, format);
            }
            // max server memory is an advanced option, so show advanced options must be enabled
            // and reconfigured first; the int is formatted invariantly so no culture separators
            // reach the SQL text.
            var commandText = @"
EXECUTE [sys].[sp_configure] N'show advanced options', N'1'; RECONFIGURE;
EXECUTE [sys].[sp_configure] N'max server memory', N'" + valueInMB.ToString(CultureInfo.InvariantCulture) + "'; RECONFIGURE;";
            Helper.ExecuteCommand<int>(
                commandText,
                CommandType.Text,
                null,
                command =>
                {
                    command.ExecuteNonQuery();
                    // ExecuteCommand is generic, so a dummy 0 satisfies its return type.
                    return 0;
                }
            );
        }

        public int ReadHostMachinePhysicalMemorySize()
        {
            // Integer division converts kilobytes to megabytes, for example 16777216 KB gives
            // 16384 MB, truncating any remainder.
            return (Int32)Helper.ReadScalarFromCommandText(
                @"
SELECT
    CAST([total_physical_memory_kb] / 1024 AS INT)
FROM
    [sys].[dm_os_sys_memory];"
            );
        }

        public void DeleteLogin(string name)
        {
            // 128 matches the length of SYSNAME, the type declared for the parameter below.
            var loginNameParameter = Helper.CreateParameter("LoginName", name, 128);

            // DROP LOGIN cannot take a parameter, so the statement is built with QUOTENAME to
            // bracket the name, and the EXISTS check makes deleting an absent login a no-op.
            Helper.ExecuteNonReaderCommandText(
@"
DECLARE @statement NVARCHAR(512) = N'IF (EXISTS (SELECT 1 FROM [sys].[server_principals] WHERE [name] = @LoginName)) DROP LOGIN ' + QUOTENAME(@LoginName) + N';';
EXECUTE sp_executesql
    @statement,
    N'@LoginName SYSNAME',
    @LoginName = @LoginName;",
                new DbParameter[]
                {
                    loginNameParameter,
                }
             );
        }

        /// <summary>
        /// Enables the TCP protocol and disables the Named pipes, Shared memory
        /// and VIA (Virtual Interface Architecture) protocols on the
        /// instance.
        /// </summary>
        public void WriteSupportedProtocol()
        {
            // Enable TCP.
            Helper.ExecuteNonReaderCommandText(@"EXEC xp_instance_regwrite N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer\SuperSocketNetLib\Tcp', N'Enabled', REG_DWORD, 1");
            // Disable Named pipes.
            Helper.ExecuteNonReaderCommandText(@"EXEC xp_instance_regwrite N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer\SuperSocketNetLib\Np', N'Enabled', REG_DWORD, 0");
            // Disable Shared memory.
            Helper.ExecuteNonReaderCommandText(@"EXEC xp_instance_regwrite N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer\SuperSocketNetLib\Sm', N'Enabled', REG_DWORD, 0");
            // Disable VIA (Virtual Interface Architecture).
            Helper.ExecuteNonReaderCommandText(@"EXEC xp_instance_regwrite N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer\SuperSocketNetLib\Via', N'Enabled', REG_DWORD, 0");
        }

        /// <summary>
        /// Both steps block until the target state is reached, so on return the service is Running.
        /// </summary>
        public void RestartLocalService()
        {
            StopLocalService();
            StartLocalService();
        }

        private static ServiceController CreateSqlBrowserServiceController()
        {
            // Looks up the browser service by its service name on the local machine.
            return new ServiceController("SQLBrowser", Environment.MachineName);
        }

        private static void StartService(ServiceController controller)
        {
            // Running returns at once; pending start or continue states fall through to the final
            // wait.
            switch (controller.Status)
            {
                case ServiceControllerStatus.Running:
                    return;

                case ServiceControllerStatus.PausePending:
                case ServiceControllerStatus.Paused:
                    // Continue is only valid from Paused, so a pause in progress is awaited first.
                    controller.WaitForStatus(ServiceControllerStatus.Paused);
                    controller.Continue();
                    break;

                case ServiceControllerStatus.Stopped:
                case ServiceControllerStatus.StopPending:
                    // Start is only valid from Stopped, so a stop in progress is awaited first.
                    controller.WaitForStatus(ServiceControllerStatus.Stopped);
                    controller.Start();
                    break;
            }
            // WaitForStatus without a timeout blocks until the service reaches Running.
            controller.WaitForStatus(ServiceControllerStatus.Running);
        }

        private void StartLocalService()
        {
            using (var serviceController = CreateLocalServiceController())
            {
                StartService(serviceController);
            }
        }

        private void StopLocalService()
        {
            using (var serviceController = CreateLocalServiceController())
            {
                // StopPending is not listed and falls through to the final wait.
                switch (serviceController.Status)
                {
                    case ServiceControllerStatus.Stopped:
                        return;

                    case ServiceControllerStatus.Running:
                    case ServiceControllerStatus.Paused:
                        // Stop is accepted from both Running and Paused without an intermediate
                        // step.
                        serviceController.Stop();
                        break;

                    case ServiceControllerStatus.StartPending:
                    case ServiceControllerStatus.ContinuePending:
                        // A service still starting or resuming is awaited to Running before Stop
                        // is issued.
                        serviceController.WaitForStatus(ServiceControllerStatus.Running);
                        serviceController.Stop();
                        break;
                    case ServiceControllerStatus.PausePending:
                        serviceController.WaitForStatus(ServiceControllerStatus.Paused);
                        serviceController.Stop();
                        break;
                }
                serviceController.WaitForStatus(ServiceControllerStatus.Stopped);
            }
        }

        private ServiceController CreateLocalServiceController()
        {
            var connectionStringBuilder = new Sage.Database.SqlClient.SqlServerInstanceInfo(this.ConnectionInfo.Name);
            // An empty instance part means the default instance, whose name is MSSQLSERVER.
            var instanceName = !string.IsNullOrEmpty(connectionStringBuilder.Instance) ?
                connectionStringBuilder.Instance :
                "MSSQLSERVER";
            // ServiceController accepts a display name, for example instance SQLEXPRESS gives "SQL
            // Server (SQLEXPRESS)".
            var serviceName = string.Format(CultureInfo.InvariantCulture, "SQL Server ({0})", instanceName);
            return new ServiceController(serviceName, Environment.MachineName);
        }
    }
}
