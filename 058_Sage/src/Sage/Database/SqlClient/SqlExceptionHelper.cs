using System;
using System.Data.SqlClient;

namespace Sage.Database.SqlClient
{
    /// <summary>
    /// Exception codes
    /// https://docs.microsoft.com/en-us/sql/relational-databases/errors-events/database-engine-events-and-errors
    /// </summary>
    public static class SqlExceptionHelper
    {
        /// <summary>
        /// User-defined error
        /// </summary>
        public static int UserDefinedStartingErrorNumber
        {
            // Any error number at or above this value counts as user-defined, not only this exact
            // number.
            get
            {
                return 50000;
            }
        }

        /// <summary>
        /// Fatal error
        /// </summary>
        public static int FatalErrorNumber
        {
            get
            {
                // Compared by exact equality in IsFatalError; no range of numbers is treated as
                // fatal.
                return 21;
            }
        }

        /// <summary>
        /// Server not in the network.
        /// </summary>
        public static int ServerOfflineNumber
        {
            get
            {
                // Matched against SqlException.Number, so it is recognised only when the client
                // surfaces it as that number.
                return 10061;
            }
        }

        /// <summary>
        /// Unique index constraint violation.
        /// </summary>
        public static int UniqueIndexConstraintViolationNumber
        {
            get
            {
                return 2601;
            }
        }

        /// <summary>
        /// Permission error
        /// </summary>
        public static int PermissionErrorNumber
        {
            get
            {
                return 229;
            }
        }

        /// <summary>
        /// Object doesn't exist or doesn't support this usage.
        /// </summary>
        public static int MissingOrPermissionErrorNumber
        {
            get
            {
                return 1088;
            }
        }

        /// <summary>
        /// The user cannot alter the database, because it doesn't have ALTER permission.
        /// </summary>
        public static int ServerPrincipalPermissionErrorNumber
        {
            get
            {
                return 916;
            }
        }

        /// <summary>
        /// Permission denied.
        /// </summary>
        public static int DBPermissionErrorNumber
        {
            get
            {
                return 262;
            }
        }

        /// <summary>
        /// Must be a member of the Sys Admin fixed server role
        /// </summary>
        public static int SystemAdministratorPermissionErrorNumber
        {
            get
            {
                return 15151;
            }
        }

        /// <summary>
        /// Cannot alter the database, because it does not exist or no permission.
        /// </summary>
        public static int AlterDBPermissionErrorNumber
        {
            get
            {
                return 5011;
            }
        }

        /// <summary>
        /// Indicates if the specified <paramref name="exception"/> contains a fatal error.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static bool IsFatalError(SqlException exception)
        {
            // A null exception is reported as "not this error" rather than throwing, so callers
            // can pass a caught exception without checking it. Every SqlException overload below
            // follows the same rule.
            if (exception == null)
            {
                return false;
            }

            // SqlException.Number reflects only one error of the exception, so other errors
            // carried by the same exception are not inspected here.
            return IsFatalError(exception.Number);
        }

        /// <summary>
        /// Indicates if the specified <paramref name="number"/> contains a fatal error.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool IsFatalError(int number)
        {
            return number == FatalErrorNumber;
        }

        /// <summary>
        /// Indicates if the specified <paramref name="exception"/> contains an user-defined error.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static bool IsUserDefinedError(SqlException exception)
        {
            if (exception == null)
            {
                return false;
            }

            return IsUserDefinedError(exception.Number);
        }

        /// <summary>
        /// Indicates if the specified <paramref name="number"/> contains an user-defined error.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool IsUserDefinedError(int number)
        {
            // This is an open-ended range: 50000 and every higher number match. For example, 50001
            // is user-defined, while 49999 is not.
            return number >= UserDefinedStartingErrorNumber;
        }

        /// <summary>
        /// Indicates if the specified <paramref name="exception"/> contains an ServerOffline error.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static bool IsServerOffline(SqlException exception)
        {
            if (exception == null)
            {
                return false;
            }

            return IsServerOffline(exception.Number);
        }

        /// <summary>
        /// Indicates if the specified <paramref name="number"/> contains an ServerOffline error.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool IsServerOffline(int number)
        {
            return number == ServerOfflineNumber;
        }

        /// <summary>
        /// Indicates if the specified <paramref name="exception"/> contains a unique index constraint violation.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static bool IsUniqueIndexConstraintViolation(SqlException exception)
        {
            if (exception == null)
            {
                return false;
            }

            return IsUniqueIndexConstraintViolation(exception.Number);
        }

        /// <summary>
        /// Indicates if the specified <paramref name="number"/> contains a unique index constraint violation.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool IsUniqueIndexConstraintViolation(int number)
        {
            return number == UniqueIndexConstraintViolationNumber;
        }

        /// <summary>
        /// Indicates if the specified <paramref name="exception"/> contains a permission error.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static bool IsPermissionError(SqlException exception)
        {
            if (exception == null)
            {
                return false;
            }

            return IsPermissionError(exception.Number);
        }

        /// <summary>
        /// Indicates if the specified <paramref name="exception"/> contains an object missing/permission error.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static bool IsMissingOrPermissionError(SqlException exception)
        {
            if (exception == null)
            {
                return false;
            }

            return IsMissingOrPermissionError(exception.Number);
        }

        /// <summary>
        /// Indicates if the specified <paramref name="number"/> contains a permission error.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool IsPermissionError(int number)
        {
            return number == PermissionErrorNumber;
        }

        /// <summary>
        /// Indicates if the specified <paramref name="number"/> contains an object missing/permission error.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool IsMissingOrPermissionError(int number)
        {
            return number == MissingOrPermissionErrorNumber;
        }

        /// <summary>
        /// Indicates if the specified <paramref name="exception"/> contains a Server/Principal permission error.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static bool IsServerPrincipalPermissionError(SqlException exception)
        {
            if (exception == null)
            {
                return false;
            }

            return IsServerPrincipalPermissionError(exception.Number);
        }

        /// <summary>
        /// Indicates if the specified <paramref name="number"/> contains a Server/Principal permission error.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool IsServerPrincipalPermissionError(int number)
        {
            return number == ServerPrincipalPermissionErrorNumber;
        }

        /// <summary>
        /// Indicates if the specified <paramref name="exception"/> contains a Database Permission error.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static bool IsDBPermissionError(SqlException exception)
        {
            if (exception == null)
            {
                return false;
            }

            return IsDBPermissionError(exception.Number);
        }

        /// <summary>
        /// Indicates if the specified <paramref name="number"/> contains an Database Permission error.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool IsDBPermissionError(int number)
        {
            return number == DBPermissionErrorNumber;
        }

        /// <summary>
        /// Indicates if the specified <paramref name="exception"/> contains a System Administrator Permission error.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static bool IsSystemAdministratorPermissionError(SqlException exception)
        {
            if (exception == null)
            {
                return false;
            }

            return IsSystemAdministratorPermissionError(exception.Number);
        }

        /// <summary>
        /// Indicates if the specified <paramref name="number"/> contains a System Administrator Permission error.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool IsSystemAdministratorPermissionError(int number)
        {
            return number == SystemAdministratorPermissionErrorNumber;
        }

        /// <summary>
        /// Indicates if the specified <paramref name="exception"/> contains an Alter Database Permission error.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static bool IsAlterDBPermissionError(SqlException exception)
        {
            if (exception == null)
            {
                return false;
            }

            return IsAlterDBPermissionError(exception.Number);
        }

        /// <summary>
        /// Indicates if the specified <paramref name="number"/> contains an Alter Database Permission error.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool IsAlterDBPermissionError(int number)
        {
            return number == AlterDBPermissionErrorNumber;
        }

        /// <summary>
        /// Indicates if the specified <paramref name="exception"/> is an Edit Not Authorized error.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static bool IsEditNotAuthorizedError(SqlException exception)
        {
            if (exception == null)
            {
                return false;
            }

            // This check ignores the error number entirely and matches on message text. It is an
            // ordinal, case-sensitive substring test, so a reworded or translated message will not
            // match.
            return !string.IsNullOrEmpty(exception.Message) && exception.Message.Contains(@"Sage Security Error");
        }

        /// <summary>
        /// Indicates if the specified <paramref name="exception"/> contains any of the defined permission errors.
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public static bool IsAnyPermissionError(SqlException exception)
        {
            if (exception == null)
            {
                return false;
            }

            // The number test comes first. The message test only runs when the number is not one
            // of the listed permission codes.
            return IsAnyPermissionError(exception.Number) || IsEditNotAuthorizedError(exception);
        }

        /// <summary>
        /// Indicates if the specified <paramref name="number"/> contains any of the defined permission errors.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool IsAnyPermissionError(int number)
        {
            // This covers 5011, 229, 1088, 262 and 916. SystemAdministratorPermissionErrorNumber
            // (15151) is not part of this set, so callers that care about it must test it
            // separately.
            return IsAlterDBPermissionError(number) || IsPermissionError(number) || IsMissingOrPermissionError(number) || IsDBPermissionError(number) || IsServerPrincipalPermissionError(number);
        }
    }
}
