using System.Data.SqlClient;

namespace DorriVia.SqlClient
{
	/// <summary>
	/// Provides helper and extension methods for interacting with SqlException objects.
	/// </summary>
	internal static class SqlExceptionHelper
	{
		#region Number Constants

		/// <summary>
		/// Gets the fatal error number.
		/// </summary>
		/// <value>The fatal error number.</value>
		public static int FatalErrorNumber => 21; //https://msdn.microsoft.com/en-us/library/ms164086.aspx
												  //https://msdn.microsoft.com/en-us/library/ms365310.aspx
												  //http://blogs.msdn.com/b/sqlcat/archive/2009/02/04/lesson-learned-10-difference-between-severity-19-and-severity-19-with-low-priority-errors.aspx

		/// <summary>
		/// Gets the user defined starting error number.
		/// </summary>
		/// <value>The user defined starting error number.</value>
		public static int UserDefinedStartingErrorNumber => 50000; //https://msdn.microsoft.com/en-us/library/ms365310.aspx

		/// <summary>
		/// We have no idea exactly what Microsoft does here, since it is part of the internals
		/// of the framework and not really exposed to us and may be subject to change, but
		/// our tests seem to indicate that this is consistent in all environments we have tested
		/// so far (network service with system administrator domain account, local system in *nix
		/// virtual machine, or local system with system administrator domain account user).
		/// We do have some fairly compelling evidence that it is a TCP/IP or WinSock error on some
		/// level below that for now we will call a server offline error number.
		/// </summary>
		/// <value>The server offline number.</value>
		public static int ServerOfflineNumber //https://msdn.microsoft.com/en-us/library/ke0ffzdh(v=VS.80).aspx
		{
			// This value is matched against SqlException.Number like the SQL Server numbers. The
			// summary above treats it as a network-level code, not a server message number.
			get { return 10061; }
		}

		/// <summary>
		/// Gets the unique index constraint violation number.
		/// </summary>
		/// <value>The unique index constraint violation number.</value>
		public static int UniqueIndexConstraintViolationNumber => 2601;

		/// <summary>
		/// Gets the permission error number.
		/// </summary>
		/// <value>The permission error number.</value>
		public static int PermissionErrorNumber => 229;

		/// <summary>
		/// Gets the missing or permission error number.
		/// </summary>
		/// <value>The missing or permission error number.</value>
		public static int MissingOrPermissionErrorNumber => 1088;

		/// <summary>
		/// Gets the server principal permission error number.
		/// </summary>
		/// <value>The server principal permission error number.</value>
		public static int ServerPrincipalPermissionErrorNumber => 916;

		/// <summary>
		/// Gets the database permission error number.
		/// </summary>
		/// <value>The database permission error number.</value>
		public static int DBPermissionErrorNumber => 262;

		/// <summary>
		/// Gets the system administrator permission error number.
		/// </summary>
		/// <value>The system administrator permission error number.</value>
		public static int SystemAdministratorPermissionErrorNumber => 15151;

		/// <summary>
		/// Gets the alter database permission error number.
		/// </summary>
		/// <value>The alter database permission error number.</value>
		public static int AlterDBPermissionErrorNumber => 5011;

		#endregion Number Constants

		#region IsFatalError

		/// <summary>
		/// Determines whether the specified exception is a fatal error sent from SQL Server.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <returns><see langword="true" /> if the exception is a fatal error sent from SQL server; otherwise, <see langword="false" />.</returns>
		public static bool IsFatalError(SqlException exception)
		{
			// A null exception gives false and never throws. Each exception overload delegates to
			// its int overload, so both forms agree for the same Number.
			return (exception != null) && IsFatalError(exception.Number);
		}

		/// <summary>
		/// Determines whether the specified exception is a fatal error sent from SQL Server.
		/// </summary>
		/// <param name="number">The exception number.</param>
		/// <returns><see langword="true" /> if the exception is a fatal error sent from SQL server; otherwise, <see langword="false" />.</returns>
		public static bool IsFatalError(int number)
		{
			// Only the exact number 21 counts.
			return number == FatalErrorNumber;
		}

		#endregion IsFatalError

		#region IsUserDefinedError

		/// <summary>
		/// Determines whether the specified exception is a user defined error sent from SQL Server.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <returns><see langword="true" /> if the exception is a user defined error sent from SQL server; otherwise, <see langword="false" />.</returns>
		public static bool IsUserDefinedError(SqlException exception)
		{
			// A null exception gives false.
			return (exception != null) && IsUserDefinedError(exception.Number);
		}

		/// <summary>
		/// Determines whether the specified exception is a user defined error sent from SQL Server.
		/// </summary>
		/// <param name="number">The exception number.</param>
		/// <returns><see langword="true" /> if the exception is a user defined error sent from SQL server; otherwise, <see langword="false" />.</returns>
		public static bool IsUserDefinedError(int number)
		{
			// There is no upper bound. 50000 and 60001 both give true, and 49999 gives false.
			return number >= UserDefinedStartingErrorNumber;
		}

		#endregion IsUserDefinedError

		#region IsServerOffline

		/// <summary>
		/// Determines whether the SQL server is online.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <returns><see langword="true" /> if the SQL server is online; otherwise, <see langword="false" />.</returns>
		public static bool IsServerOffline(SqlException exception)
		{
			// A null exception gives false.
			return (exception != null) && IsServerOffline(exception.Number);
		}

		/// <summary>
		/// Determines whether the SQL server is online.
		/// </summary>
		/// <param name="number">The exception number.</param>
		/// <returns><see langword="true" /> if the SQL server is online; otherwise, <see langword="false" />.</returns>
		public static bool IsServerOffline(int number)
		{
			// True only when the number equals ServerOfflineNumber (10061).
			return number == ServerOfflineNumber;
		}

		#endregion IsServerOffline

		#region IsUniqueIndexConstraintViolation

		/// <summary>
		/// Determines whether the specified exception is a SQL unique index constraint violation.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <returns><see langword="true" /> if the exception is a SQL unique index constraint violation; otherwise, <see langword="false" />.</returns>
		public static bool IsUniqueIndexConstraintViolation(SqlException exception)
		{
			// A null exception gives false.
			return (exception != null) && IsUniqueIndexConstraintViolation(exception.Number);
		}

		/// <summary>
		/// Determines whether the specified exception is a SQL unique index constraint violation.
		/// </summary>
		/// <param name="number">The exception number.</param>
		/// <returns><see langword="true" /> if the exception is a SQL unique index constraint violation; otherwise, <see langword="false" />.</returns>
		public static bool IsUniqueIndexConstraintViolation(int number)
		{
			// This is an exact match on 2601 only.
			return number == UniqueIndexConstraintViolationNumber;
		}

		#endregion IsUniqueIndexConstraintViolation

		#region IsPermissionError

		/// <summary>
		/// Determines whether the specified exception is a user does not have permission error.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <returns><see langword="true" /> if the exception is a user does not have permission error; otherwise, <see langword="false" />.</returns>
		public static bool IsPermissionError(SqlException exception)
		{
			// A null exception gives false.
			return (exception != null) && IsPermissionError(exception.Number);
		}

		/// <summary>
		/// Determines whether the specified exception is a user or object does not exist or user does not have permission error.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <returns><see langword="true" /> if the exception is a user or object does not exist or user does not have permission error; otherwise, <see langword="false" />.</returns>
		public static bool IsMissingOrPermissionError(SqlException exception)
		{
			// A null exception gives false.
			return (exception != null) && IsMissingOrPermissionError(exception.Number);
		}

		/// <summary>
		/// Determines whether the specified exception is a user does not have permission error.
		/// </summary>
		/// <param name="number">The exception number.</param>
		/// <returns><see langword="true" /> if the exception is a user does not have permission error; otherwise, <see langword="false" />.</returns>
		public static bool IsPermissionError(int number)
		{
			// Only 229 matches here. The other permission numbers each have their own test.
			return number == PermissionErrorNumber;
		}

		/// <summary>
		/// Determines whether the specified exception is a user or object does not exist or user does not have permission error.
		/// </summary>
		/// <param name="number">The exception number.</param>
		/// <returns><see langword="true" /> if the exception is a user or object does not exist or user does not have permission error; otherwise, <see langword="false" />.</returns>
		public static bool IsMissingOrPermissionError(int number)
		{
			// Only 1088 matches.
			return number == MissingOrPermissionErrorNumber;
		}

		#endregion IsPermissionError

		/// <summary>
		/// Determines whether the specified exception is a database or server principal does not have permission error.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <returns><see langword="true" /> if the exception is a database or server principal does not have permission error; otherwise, <see langword="false" />.</returns>
		public static bool IsServerPrincipalPermissionError(SqlException exception)
		{
			// A null exception gives false.
			return (exception != null) && IsServerPrincipalPermissionError(exception.Number);
		}

		/// <summary>
		/// Determines whether the specified exception is a database or server principal does not have permission error.
		/// </summary>
		/// <param name="number">The exception number.</param>
		/// <returns><see langword="true" /> if the exception is a database or server principal does not have permission error; otherwise, <see langword="false" />.</returns>
		public static bool IsServerPrincipalPermissionError(int number)
		{
			// Only 916 matches.
			return number == ServerPrincipalPermissionErrorNumber;
		}

		/// <summary>
		/// Determines whether the specified exception is a database does not have permission error.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <returns><see langword="true" /> if the exception is a database does not have permission error; otherwise, <see langword="false" />.</returns>
		public static bool IsDBPermissionError(SqlException exception)
		{
			// A null exception gives false.
			return (exception != null) && IsDBPermissionError(exception.Number);
		}

		/// <summary>
		/// Determines whether the specified exception is a database does not have permission error.
		/// </summary>
		/// <param name="number">The exception number.</param>
		/// <returns><see langword="true" /> if the exception is a database does not have permission error; otherwise, <see langword="false" />.</returns>
		public static bool IsDBPermissionError(int number)
		{
			// Only 262 matches.
			return number == DBPermissionErrorNumber;
		}

		/// <summary>
		/// Determines whether the specified exception is a user is not member of system administrators group error.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <returns><see langword="true" /> if the exception is a user is not member of system administrators group error; otherwise, <see langword="false" />.</returns>
		public static bool IsSystemAdministratorPermissionError(SqlException exception)
		{
			// A null exception gives false.
			return (exception != null) && IsSystemAdministratorPermissionError(exception.Number);
		}

		/// <summary>
		/// Determines whether the specified exception is a user is not member of system administrators group error.
		/// </summary>
		/// <param name="number">The exception number.</param>
		/// <returns><see langword="true" /> if the exception is a user is not member of system administrators group error; otherwise, <see langword="false" />.</returns>
		public static bool IsSystemAdministratorPermissionError(int number)
		{
			// Only 15151 matches.
			return number == SystemAdministratorPermissionErrorNumber;
		}

		/// <summary>
		/// Determines whether the specified exception is a user is not member of db creator role error.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <returns><see langword="true" /> if the exception is a user is not member of db creator role error; otherwise, <see langword="false" />.</returns>
		public static bool IsAlterDBPermissionError(SqlException exception)
		{
			// A null exception gives false.
			return (exception != null) && IsAlterDBPermissionError(exception.Number);
		}

		/// <summary>
		/// Determines whether the specified exception is a user is not member of db creator role error.
		/// </summary>
		/// <param name="number">The exception number.</param>
		/// <returns><see langword="true" /> if the exception is a user is not member of db creator role error; otherwise, <see langword="false" />.</returns>
		public static bool IsAlterDBPermissionError(int number)
		{
			// Only 5011 matches.
			return number == AlterDBPermissionErrorNumber;
		}

		/// <summary>
		/// Determines whether the message contains "Sage Security Error."
		/// </summary>
		/// <param name="exception">The exception with our custom text.</param>
		/// <returns><see langword="true" /> if the message contains "Sage Security Error."; otherwise, <see langword="false" />.</returns>
		public static bool IsEditNotAuthorizedError(SqlException exception)
		{
			// A null exception gives false before the message is read.
			if (exception == null)
				return false;
			// This check works on the message text, not the number. string.Contains is ordinal and
			// case-sensitive, so a different casing of the marker text does not match. A null or
			// empty message gives false.
			return (!string.IsNullOrEmpty(exception.Message) && exception.Message.Contains("Sage Security Error"));
		}

		#region IsAnyPermissionError

		/// <summary>
		/// Determines whether the specified exception is any permission related error.
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <returns><see langword="true" /> if the exception is a permission error due to one or more security issues; otherwise, <see langword="false" />.</returns>
		public static bool IsAnyPermissionError(SqlException exception)
		{
			// The message check is added only here. For the same error, this overload can return
			// true while the int overload returns false.
			return (exception != null) && (IsAnyPermissionError(exception.Number) || IsEditNotAuthorizedError(exception));
		}

		/// <summary>
		/// Determines whether the specified exception is any permission related error.
		/// </summary>
		/// <param name="number">The exception number.</param>
		/// <returns><see langword="true" /> if the exception is a permission error due to one or more security issues; otherwise, <see langword="false" />.</returns>
		public static bool IsAnyPermissionError(int number)
		{
			// The set is exactly 5011, 229, 1088, 262 and 916. An error is counted only if its
			// number is one of these.
			return IsAlterDBPermissionError(number) || IsPermissionError(number) || IsMissingOrPermissionError(number) || IsDBPermissionError(number) || IsServerPrincipalPermissionError(number);
		}

		#endregion IsAnyPermissionError
	}
}
