using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using DorriVia.Resources;

namespace DorriVia.SqlClient
{
    /// <summary>
    /// Contains functionality to work with ADO.NET SqlCommand instances.
    /// </summary>
    /// <remarks>
    /// These methods are provided internally so that our other components
    /// in the DorriVia namespaces can use them. End users should
    /// not use these methods.
    /// </remarks>
    static class SqlCommandHandler
    {
        /// <summary>
        /// This constant defines the number of the SQL Server exception that indicates
        /// if a database has space to create new records.
        /// </summary>
        private const int NoSpaceAvailableNumber = 1105;

        /// <summary>
        /// Executes the SqlCommand.ExecuteNonQuery method handling database exceptions.
        /// </summary>
        /// <param name="command">IDbCommand instance</param>
        /// <returns>The SqlCommand.ExecuteNonQuery result.</returns>
        public static int ExecuteNonQuery(IDbCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException(nameof(command));
            }

            try
            {
                return command.ExecuteNonQuery();
            }
            catch (DbException ex)
            {
                // Only a SqlException with the no-space number is translated. Every other
                // DbException is rethrown.
                var sqlex = ex as SqlException;
                if (sqlex != null && sqlex.Number == NoSpaceAvailableNumber)
                {
                    // The message names the command's database, and the original exception is kept
                    // as the inner exception.
                    throw new DBSpaceAllocationException(
                            string.Format(
                                    System.Globalization.CultureInfo.CurrentCulture,
                                    Strings.DBNoSpaceAvailableMsg,
                                    command.Connection.Database),
                            ex);
                }

                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Executes the SqlCommand.ExecuteScalar method handling database exceptions.
        /// </summary>
        /// <param name="command">SqlCommand instance</param>
        /// <returns>The SqlCommand.ExecuteScalar result.</returns>
        public static object ExecuteScalar(IDbCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException(nameof(command));
            }

            try
            {
                return command.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                // Unlike ExecuteNonQuery, only SqlException is caught here; other DbException
                // types propagate untouched.
                if (ex.Number == NoSpaceAvailableNumber)
                {
                    throw new DBSpaceAllocationException(
                            string.Format(
                                    System.Globalization.CultureInfo.CurrentCulture,
                                    Strings.DBNoSpaceAvailableMsg,
                                    command.Connection.Database),
                            ex);
                }

                // A bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
