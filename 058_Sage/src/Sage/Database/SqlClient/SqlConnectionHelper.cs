using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

namespace Sage.Database.SqlClient
{
    /// <summary>
    /// Represents methods used for supporting sqlconnections.
    /// </summary>
    public static class SqlConnectionHelper
    {
        /// <summary>
        /// Gets an open sql connection to the server.
        /// <br />
        /// Pools the connection and connects to the SqlServer Master database.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <returns>A SqlConnection.</returns>
        /// <seealso cref="CreateOpenServerConnection(string, bool)"/>
        public static SqlConnection CreateOpenServerConnection(string server)
        {
            // Pooling defaults to true.
            return CreateOpenServerConnection(server, true);
        }

        /// <summary>
        /// Gets an open sql connection to the server Master database.
        /// </summary>
        /// <param name="server">The server to connect to.</param>
        /// <param name="pooling">Whether the connection should be pooled or not.</param>
        /// <returns>A sql connection</returns>
        /// <seealso cref="CreateOpenDBConnection(string, string, bool)"/>
        /// <remarks>
        /// This calls <see cref="CreateOpenDBConnection(string, string, bool)"/> passing <paramref name="server" />, <see cref="string.Empty" />, and <paramref name="pooling" />.
        /// </remarks>
        public static SqlConnection CreateOpenServerConnection(string server, bool pooling)
        {
            // An empty database leaves InitialCatalog blank, so SqlClient connects to the login's
            // default database.
            return CreateOpenDBConnection(server, string.Empty, pooling);
        }

        /// <summary>
        /// Gets an open sql connection to the server Master database. Pooling is always set to true.
        /// </summary>
        /// <param name="server">The server to connect to.</param>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The password.</param>
        /// <returns>A sql connection</returns>
        /// <seealso cref="CreateOpenDBConnection(string, string, string, SecureString, bool)"/>
        /// <remarks>
        /// This calls <see cref="CreateOpenServerConnection(string, string, SecureString, bool)"/> passing <paramref name="server" />, <paramref name="userName"/>, <paramref name="password"/>, and <c>true</c>.
        /// </remarks>
        public static SqlConnection CreateOpenServerConnection(string server, string userName, SecureString password)
        {
            return CreateOpenServerConnection(server, userName, password, true);
        }

        /// <summary>
        /// Gets an open sql connection to the server Master database.
        /// </summary>
        /// <param name="server">The server to connect to.</param>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The password.</param>
        /// <param name="pooling">Whether the connection should be pooled or not.</param>
        /// <returns>A sql connection</returns>
        /// <seealso cref="CreateOpenDBConnection(string, string, string, SecureString, bool)"/>
        /// <remarks>
        /// This calls <see cref="CreateOpenDBConnection(string, string, string, SecureString, bool)"/> passing <paramref name="server" />, <see cref="string.Empty" />, <paramref name="userName"/>, <paramref name="password"/>, and <paramref name="pooling"/>.
        /// </remarks>
        public static SqlConnection CreateOpenServerConnection(string server, string userName, SecureString password, bool pooling)
        {
            return CreateOpenDBConnection(server, string.Empty, userName, password, pooling);
        }

        /// <summary>
        /// Gets an open sql connection that uses Windows authentication.
        /// <br />
        /// Pools the connection and connects to existing sql connection.
        /// </summary>
        /// <param name="server">The server to connect to.</param>
        /// <param name="database">The database to connect to.</param>
        /// <returns>A sql connection</returns>
        /// <seealso cref="CreateOpenDBConnection(string, string, bool)"/>
        /// <remarks>
        /// This calls <see cref="CreateOpenDBConnection(string, string, bool)"/> passing <paramref name="server" />, <paramref name="database" />, and <see langword="true" />. 
        /// </remarks>
        public static SqlConnection CreateOpenDBConnection(string server, string database)
        {
            return CreateOpenDBConnection(server, database, true);
        }

        /// <summary>
        /// Gets an open sql connection. <br />
        /// Pooling on connection depends on <paramref name="pooling"/> arguments.
        /// </summary>
        /// <param name="server">The server to connect to.</param>
        /// <param name="database">The database to connect to.</param>
        /// <param name="pooling">Whether the connection should be pooled or not.</param>
        /// <returns>An open sql connection</returns>
        /// <seealso cref="CreateConnectionStringBuilder(string, string, bool)" />
        /// <seealso cref="CreateOpenDBConnection(string, string, string, SecureString, bool)" />
        public static SqlConnection CreateOpenDBConnection(string server, string database, bool pooling)
        {
            //// This overload uses Windows authentication.
            var connection = new SqlConnection(CreateConnectionStringBuilder(server, database, pooling).ConnectionString);
            
            // The caller owns the returned open connection and must dispose it.
            OpenConnection(connection);

            return connection;
        }

        /// <summary>
        /// Gets an open sql connection uses SqlServer authentication. Pooling is always set to <c>true</c>.
        /// <br />
        /// Pools the connection and connects to existing sql connection
        /// </summary>
        /// <param name="server">The server to connect to.</param>
        /// <param name="database">The database to connect to.</param>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The password.</param>
        /// <returns>An open sql connection</returns>
        /// <seealso cref="CreateOpenDBConnection(string, string, string, SecureString, bool)" />
        public static SqlConnection CreateOpenDBConnection(string server, string database, string userName, SecureString password)
        {
            return CreateOpenDBConnection(server, database, userName, password, true);
        }

        /// <summary>
        /// Gets an open sql connection. <br />
        /// Uses SqlServer authentication.  Pooling on connection depends on <paramref name="pooling"/> arguments.
        /// </summary>
        /// <param name="server">The server to connect to.</param>
        /// <param name="database">The database to connect to.</param>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The password.</param>
        /// <param name="pooling">Whether the connection should be pooled or not.</param>
        /// <returns>An open sql connection</returns>
        /// <seealso cref="CreateConnectionStringBuilder(string, string, string, SecureString, bool)" />
        public static SqlConnection CreateOpenDBConnection(string server, string database, string userName, SecureString password, bool pooling)
        {
            //// This overload uses SqlServer authentication.
            var connection = new SqlConnection(CreateConnectionStringBuilder(server, database, userName, password, pooling).ConnectionString);
            
            // The caller owns the returned open connection and must dispose it.
            OpenConnection(connection);

            return connection;
        }

        /// <summary>
        /// Creates a new sql connection string builder based on the local process name.
        /// </summary>
        /// <returns>A sql connection string builder</returns>
        /// <remarks>
        /// This calls <see cref="CreateConnectionStringBuilder(string)" /> passing <see cref="string.Empty" />.
        /// </remarks>
        public static SqlConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return CreateConnectionStringBuilder(string.Empty);
        }

        /// <summary>
        /// Creates a new sql connection string builder based on the local process name.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <returns>A sql connection string builder</returns>
        /// <remarks>
        /// This calls <see cref="CreateConnectionStringBuilder(string, string)" /> passing <paramref name="server" />, <see cref="string.Empty" />.
        /// </remarks>
        public static SqlConnectionStringBuilder CreateConnectionStringBuilder(string server)
        {
            return CreateConnectionStringBuilder(server, string.Empty);
        }

        /// <summary>
        /// Creates a new sql connection string builder based on the local process name.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="database">The database.</param>
        /// <returns>A sql connection string builder</returns>
        /// <remarks>
        /// This calls <see cref="CreateConnectionStringBuilder(string, string, bool)" /> passing <paramref name="server" />, <paramref name="database" />, <see langword="true" />.
        /// </remarks>
        public static SqlConnectionStringBuilder CreateConnectionStringBuilder(string server, string database)
        {
            return CreateConnectionStringBuilder(server, database, true);
        }

        /// <summary>
        /// Creates a new sql connection string builder based on the local process name.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="database">The database.</param>
        /// <param name="pooling">Whether the connection should be pooled or not.</param>
        /// <returns>A sql connection string builder</returns>
        /// <remarks>
        /// This returns a <see cref="SqlConnectionStringBuilder"/>, which uses Windows authentication.
        /// </remarks>
        public static SqlConnectionStringBuilder CreateConnectionStringBuilder(string server, string database, bool pooling)
        {
            // Using the process name as ApplicationName lets server-side sessions be traced to the
            // calling program.
            return new SqlConnectionStringBuilder
                       {
                           ApplicationName = Process.GetCurrentProcess().ProcessName,
                           DataSource = server,
                           InitialCatalog = database,
                           IntegratedSecurity = true,  //// This overload creates a connection string builder that uses Windows authentication.
                           Pooling = pooling
                       };
        }

        /// <summary>
        /// Creates a new sql connection string builder based on the local process name.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="database">The database.</param>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The password.</param>
        /// <returns>A sql connection string builder</returns>
        /// <seealso cref="CreateConnectionStringBuilder(string, string, string, SecureString, bool)" />
        /// <remarks>
        /// This calls <see cref="CreateConnectionStringBuilder(string, string, string, SecureString, bool)" /> passing <paramref name="server" />, <paramref name="database" />, <paramref name="userName" />, <paramref name="password" />, <see langword="true" />.
        /// </remarks>
        public static SqlConnectionStringBuilder CreateConnectionStringBuilder(string server, string database, string userName, SecureString password)
        {
            return CreateConnectionStringBuilder(server, database, userName, password, true);
        }

        /// <summary>
        /// Creates a new sql connection string builder based on the local process name.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="database">The database.</param>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The password.</param>
        /// <param name="pooling">Whether the connection should be pooled or not.</param>
        /// <returns>A sql connection string builder</returns>
        /// <remarks>
        /// This returns a <see cref="SqlConnectionStringBuilder"/>, which uses SqlServer authentication.
        /// </remarks>
        public static SqlConnectionStringBuilder CreateConnectionStringBuilder(string server, string database, string userName, SecureString password, bool pooling)
        {
            // The password is copied into a BSTR and read into a managed string, then the BSTR is
            // zeroed and freed. A null SecureString makes SecureStringToBSTR throw
            // ArgumentNullException.
            IntPtr passwordPointer = Marshal.SecureStringToBSTR(password);
            var unsecurePassword = Marshal.PtrToStringBSTR(passwordPointer);
            Marshal.ZeroFreeBSTR(passwordPointer);

            //// This overload creates a connection string builder that uses SqlServer authentication.
            SqlConnectionStringBuilder connectionStringBuilder = CreateConnectionStringBuilder(server, database, pooling);
            // This must follow the base overload, which sets IntegratedSecurity to true.
            connectionStringBuilder.IntegratedSecurity = false;
            connectionStringBuilder.UserID = userName;
            connectionStringBuilder.Password = unsecurePassword;
            return connectionStringBuilder;
        }

        /// <summary>
        /// Opens a database connection with the property settings specified by the ConnectionString.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="connection"/> is <see langword="null"/>.</exception>
        public static void OpenConnection(IDbConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            // A connection that is already open is left as it is, so calling this again does not
            // throw.
            if ((connection.State & ConnectionState.Open) != ConnectionState.Open)
            {
                connection.Open();
            }
        }
    }
}
