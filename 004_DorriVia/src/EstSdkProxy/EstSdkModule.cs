/*
 * Opens SQL Server connections and builds stored-procedure commands from a connection description,
 * and exposes unsafe entry points that take a native data-source pointer and run crew queries.
 * UpdateCrewResourceName shows the required order: convert the pointer, open the connection,
 * create the command (which adds the estimate id and sets the procedure), add the arguments, then
 * execute. The nested using blocks dispose the command before the connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using DorriVia;
using DorriVia.Data;

namespace EstSdkProxy
{
    static partial class EstSdkModule
    {
        internal static void GetOpenConnection(out SqlConnection connection, ConnectionInfo connectionInfo)
        {
            connection = connectionInfo.CreateOpenConnection();
        }

        internal static bool ContainsEstimateIdParam(SqlCommand command)
        {
            return command.Parameters.Contains("@EstimateId");
        }

        internal static void CreateCommand(out SqlCommand command, ConnectionInfo connectionInfo, SqlConnection connection, string storedProcedureName)
        {
            // If adding the estimate id or setting the procedure fails, the half-built command is
            // disposed before rethrowing, so a failed call leaves nothing for the caller to clean
            // up.
            command = connectionInfo.CreateCommand(connection);
            try
            {
                CParameterHelper.AddEstimateId(command.Parameters, connectionInfo);
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = storedProcedureName;
            }
            catch
            {
                command.Dispose();
                throw;
            }
        }

        internal static uint HashString(string value)
        {
            // This is the 32-bit FNV-1a offset basis and prime: xor each UTF-16 char, then
            // multiply. An empty string returns the basis unchanged, and a null string throws at
            // value.Length.
            uint hash = 2166136261u;
            for (int i = 0; i < value.Length; i++)
            {
                hash = ((uint)value[i] ^ hash) * 16777619u;
            }
            return hash;
        }

        internal static unsafe void ReadCrewCount(CDataSourceInfo* dataSourceInfo, int* result)
        {
            // The count is written through the pointer, so the caller must pass valid writable
            // memory.
            CrewService svc = new CrewService(SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo));
            *result = svc.ReadCrewCount();
        }

        internal static unsafe void UpdateCrewResourceName(CDataSourceInfo* dataSourceInfo, string currentCrewResourceName, string newCrewResourceName)
        {
            SqlConnection connection;
            SqlCommand command;

            ConnectionInfo sdkConnection = SdkConnectionHelper.ConvertToConnectionInfo(dataSourceInfo);
            GetOpenConnection(out connection, sdkConnection);

            using (connection)
            {
                const string storedProcedureName = "[dbo].[est_CrewResource_UpdateName]";
                CreateCommand(out command, sdkConnection, connection, storedProcedureName);

                using (command)
                {
                    CParameterHelper.Add(command.Parameters, "OldName", currentCrewResourceName, 20);
                    CParameterHelper.Add(command.Parameters, "NewName", newCrewResourceName, 20);

                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
