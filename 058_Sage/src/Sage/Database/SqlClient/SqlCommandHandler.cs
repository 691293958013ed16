using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using Sage.Database.Resources;

namespace Sage.Database.SqlClient
{
    /// <summary>
    /// Provides handling of SqlCommand exceptions.
    /// </summary>
    public static class SqlCommandHandler
    {
        //// Number 1105 is an SqlServer space allocation error.  This is generic so it covers all databases.
        //// These have to do with a sql server database filling up when an action is performed that has side effects.
        //// A few examples are updating an estimate, upgrading a database, etc.
        private const int NoSpaceAvailableNumber = 1105;

        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>Number of rows affected. <br />-1 if rows affected are not applicable to the statement being executed.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="command"/> is <see langword="null"/>.</exception>
        /// <exception cref="DBSpaceAllocationException">Thrown when an exception occurs and sql server error 1105 occurred.</exception>
        public static int ExecuteNonQuery(IDbCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            try
            {
                return command.ExecuteNonQuery();
            }
            catch (DbException exception)
            {
                SqlException sqlException = exception as SqlException;
                // Other DbExceptions and other SQL error numbers are rethrown unchanged, keeping
                // the original stack.
                if ((sqlException != null) && (sqlException.Number == NoSpaceAvailableNumber))
                {
                    // The database name comes from the command's connection, and the original
                    // exception is kept as the inner exception.
                    throw new DBSpaceAllocationException(string.Format(CultureInfo.CurrentCulture, Strings.DBNoSpaceAvailableMsg, command.Connection.Database), exception);
                }

                throw;
            }
        }

        /// <summary>
        /// Executes this instance scalar.<br /><see cref="ExecuteScalar"/> retrieves a single value—for example, an aggregate value—from a database. 
        /// This requires less code than using the ExecuteReader method, and then performing the operations necessary to generate the single value 
        /// using the data returned by a DbDataReader.
        /// A typical ExecuteScalar query can be formatted as follows:
        /// SELECT COUNT(*) FROM region<br />
        /// Although ExecuteScalar always returns a scalar value, it can process queries that return result sets. 
        /// The first column of the first row in the result set is returned by the ExecuteScalar method. All other columns, rows, and result sets are ignored.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>The first column of the first row in the result set, or a null reference (Nothing in Visual Basic) if the result set is empty.<br />
        /// Returns a maximum of 2033 characters.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="command"/> is <see langword="null"/>.</exception>
        /// <exception cref="DBSpaceAllocationException">Thrown when <see cref="SqlException" /> is not <see langword="null" /> and
        /// that <see cref="SqlException" />'s <see cref="SqlException.Number" /> property is equal to <see cref="SqlCommandHandler.NoSpaceAvailableNumber"/>.</exception>
        /// <remarks>
        /// Use the ExecuteScalar method to retrieve a single value (for example, an aggregate value) from a database. This requires less code than using the CommandBase.ExecuteScalar method, and then performing the operations necessary to generate the single value using the data returned by a SqlDataReader.
        /// </remarks>
        public static object ExecuteScalar(IDbCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            try
            {
                return command.ExecuteScalar();
            }
            catch (SqlException exception)
            {
                // Only SqlException is caught here, so other DbExceptions pass through untouched.
                if (exception.Number == NoSpaceAvailableNumber)
                {
                    throw new DBSpaceAllocationException(string.Format(CultureInfo.CurrentCulture, Strings.DBNoSpaceAvailableMsg, command.Connection.Database), exception);
                }

                throw;
            }
        }
    }
}
