using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using System.Linq;
using DorriVia.Data;

namespace Sage.Database.SqlClient
{
	/// <summary>
	/// Helps make SQL Server CRUD operations easier to implement.
	/// </summary>
	public class SqlServerCrudHelper
	{
		/// <summary>
		/// Creates an instance of the object using an empty connection string.
		/// </summary>
		public SqlServerCrudHelper() : this(string.Empty) {}

		/// <summary>
		/// Creates an instance of the object using the specified connection string.
		/// </summary>
		/// <param name="connectionString">The connection string.</param>
		public SqlServerCrudHelper(string connectionString)
		{
			// Null and empty both become string.Empty, so ConnectionString is never null after
			// construction; the empty string is then handed to SqlConnection as it stands.
			ConnectionString = string.IsNullOrEmpty(connectionString) ? string.Empty : connectionString;
		}

		/// <summary>
		/// Gets the default retry info object to use with operations for handling deadlock exceptions.
		/// </summary>
		public static RetryInfo DefaultDeadlockRetryInfo
		{
			// Each read builds a new RetryInfo, so code holding the default cannot change the
			// shared setting through that object.
			get { return new RetryInfo(10, TimeSpan.FromSeconds(1.0), TimeSpan.FromSeconds(3.0), 1.0); }
		}

		/// <summary>
		/// Gets or sets the retry info object to use with operations for handling deadlock exceptions.
		/// </summary>
		public static RetryInfo DeadlockRetryInfo
		{
			// This is static and shared by every helper instance, so changing it changes deadlock
			// retry for every caller in the process.
			get { return deadlockRetryInfo; }
			// Assigning null restores a fresh default instead of storing null, so PerformWithRetry
			// never reads a null setting.
			set { deadlockRetryInfo = value ?? DefaultDeadlockRetryInfo; }
		}

		/// <summary>
		/// Gets or sets the SQL connection string to use when interacting with the database.
		/// </summary>
		public string ConnectionString { get; set; }

		/// <summary>
		/// Performs an action, automatically retrying the action if the action fails due to a database deadlock.
		/// </summary>
		/// <param name="action">The action to perform.</param>
		public static void PerformWithRetry(Action action)
		{
			// Only failures that IsDeadlockException recognises are retried; any other exception
			// propagates. Each retry reruns the whole action, so the action must be safe to
			// repeat.
			DeadlockRetryInfo.PerformActionWithRetry(action, IsDeadlockException);
		}

		/// <summary>
		/// Performs a function, automatically retrying the function if the function fails due to a database deadlock.
		/// </summary>
		/// <typeparam name="TResult">The return type of the function.</typeparam>
		/// <param name="function">The function to perform.</param>
		/// <returns>The return value from the function.</returns>
		public static TResult PerformWithRetry<TResult>(Func<TResult> function)
		{
			// Same retry rule as the Action overload. The function reruns from the start on each
			// retry, so any side effects before the deadlock happen again.
			return DeadlockRetryInfo.PerformFunctionWithRetry(function, IsDeadlockException);
		}
		
		/// <summary>
		/// Creates a generic output parameter with the specified name.
		/// </summary>
		/// <param name="name">The name of the parameter to create.</param>
		/// <returns>An output SQL parameter.</returns>
		public static SqlParameter CreateOutParameter(string name)
		{
			// The value starts as DBNull.Value until the server fills it in.
			var parameter = CreateParameter(name, null);
			parameter.Direction = ParameterDirection.Output;
			return parameter;
		}

		/// <summary>
		/// Creates an integer-type output parameter with the specified name.
		/// </summary>
		/// <param name="name">The name of the parameter to create.</param>
		/// <returns>An output SQL parameter.</returns>
		public static SqlParameter CreateIntOutParameter(string name)
		{
			var parameter = CreateOutParameter(name);
			parameter.DbType = DbType.Int32;
			return parameter;
		}

		/// <summary>
		/// Creates a sring-type output parameter with the specified name.
		/// </summary>
		/// <param name="name">The name of the parameter to create.</param>
		/// <param name="maxLength">The maximum length of the string that the output parameter can hold.</param>
		/// <returns>An ouput SQL parameter.</returns>
		public static SqlParameter CreateStringOutParameter(string name, int maxLength)
		{
			var parameter = CreateOutParameter(name);
			parameter.DbType = DbType.String;
			// A variable-length output parameter needs a Size; SqlClient rejects a string output
			// parameter left at size 0 when the command runs.
			parameter.Size = maxLength;
			return parameter;
		}

		/// <summary>
		/// Creates a standard SQL parameter.
		/// </summary>
		/// <param name="name">The name of the parameter to create, including the SQL parameter name prefix '@'.</param>
		/// <param name="value">The value of the SQL parameter.</param>
		/// <returns>A SQL parameter.</returns>
		public static SqlParameter CreateParameter(string name, object value)
		{
			// '@' is always prepended, so pass the name without it: "Id" becomes "@Id", and "@Id"
			// would become "@@Id". A null value is sent as DBNull.Value. IsNullable is true only
			// when the caller passes DBNull.Value itself; a null argument still leaves it false.
			return new SqlParameter
			{
				ParameterName = "@" + name,
				Value = value ?? DBNull.Value,
				IsNullable = value == DBNull.Value
			};
		}

		/// <summary>
		/// Creates a table-valued structured SQL parameter.
		/// </summary>
		/// <param name="name">The name of the parameter to create, including the SQL parameter name prefix '@'.</param>
		/// <param name="table">The data table which stores the structured parameter values.</param>
		/// <returns>The structured SQL parameter.</returns>
		public static SqlParameter CreateStructuredParameter(string name, DataTable table)
		{
			// Same '@' rule as CreateParameter. The DataTable columns are matched to the server
			// table type by position, so their order must follow the type's column order.
			return new SqlParameter
			{
				ParameterName = "@" + name,
				IsNullable = false,
				SqlDbType = SqlDbType.Structured,
				Value = table
			};
		}

		/// <summary>
		/// Creates a nullable SQL parameter using the default SQL DB null value.
		/// </summary>
		/// <param name="name">The name of the parameter to create, including the SQL parameter name prefix '@'.</param>
		/// <param name="value">The value of the SQL parameter.</param>
		/// <returns>A SQL parameter that is nullable.</returns>
		public static SqlParameter CreateNullableParameter(string name, string value)
		{
			// Both null and "" are sent as SQL NULL, so this overload can never store an empty
			// string. DbType is set explicitly because a DBNull value carries no type.
			var parameter = CreateParameter(name, !string.IsNullOrEmpty(value) ? (object)value : DBNull.Value);
			parameter.DbType = DbType.String;
			return parameter;
		}

		/// <summary>
		/// Creates a nullable SQL parameter using the default SQL DB null value.
		/// </summary>
		/// <param name="name">The name of the parameter to create, including the SQL parameter name prefix '@'.</param>
		/// <param name="value">The value of the SQL parameter.</param>
		/// <returns>A SQL parameter that is nullable.</returns>
		public static SqlParameter CreateNullableParameter(string name, Int32 value)
		{
			// Zero is the "no value" sentinel and is sent as NULL, so this overload cannot write a
			// literal 0.
			var parameter = CreateParameter(name, value == 0 ? DBNull.Value : (object)(value));
			parameter.DbType = DbType.Int32;
			return parameter;
		}

		/// <summary>
		/// Creates a nullable SQL parameter using the default SQL DB null value.
		/// </summary>
		/// <param name="name">The name of the parameter to create, including the SQL parameter name prefix '@'.</param>
		/// <param name="value">The value of the SQL parameter.</param>
		/// <returns>A SQL parameter that is nullable.</returns>
		public static SqlParameter CreateNullableParameter(string name, DateTime value)
		{
			// DateTime.MinValue is the "no value" sentinel and is sent as NULL. SqlDbType.DateTime
			// covers a narrower range than .NET DateTime, so other very early dates fail when the
			// command runs.
			var parameter = CreateParameter(name, value == DateTime.MinValue ? DBNull.Value : (object)(value));
			parameter.SqlDbType = SqlDbType.DateTime;
			return parameter;
		}

		/// <summary>
		/// Creates a nullable SQL parameter using the default SQL DB null value.
		/// </summary>
		/// <param name="name">The name of the parameter to create, including the SQL parameter name prefix '@'.</param>
		/// <param name="value">The value of the SQL parameter.</param>
		/// <returns>A SQL parameter that is nullable.</returns>
		public static SqlParameter CreateNullableParameter(string name, DateTime? value)
		{
			// Null and DateTime.MinValue both become NULL, matching the non-nullable DateTime
			// overload.
			var parameter = CreateParameter(name, value.HasValue && value != DateTime.MinValue ? (object)(value) : DBNull.Value);
			parameter.SqlDbType = SqlDbType.DateTime;
			return parameter;
		}

		/// <summary>
		/// Creates a nullable SQL parameter using the default SQL DB null value.
		/// </summary>
		/// <param name="name">The name of the parameter to create, including the SQL parameter name prefix '@'.</param>
		/// <param name="value">The value of the SQL parameter.</param>
		/// <returns>A SQL parameter that is nullable.</returns>
		public static SqlParameter CreateNullableParameter(string name, Guid value)
		{
			// Guid.Empty is the "no value" sentinel and is sent as NULL.
			var parameter = CreateParameter(name, value == Guid.Empty ? DBNull.Value : (object)value);
			parameter.SqlDbType = SqlDbType.UniqueIdentifier;
			return parameter;
		}

		/// <summary>
		/// Creates a nullable SQL parameter using the default SQL DB null value.
		/// </summary>
		/// <param name="name">The name of the parameter to create, including the SQL parameter name prefix '@'.</param>
		/// <param name="value">The value of the SQL parameter.</param>
		/// <returns>A SQL parameter that is nullable.</returns>
		public static SqlParameter CreateNullableParameter(string name, Guid? value)
		{
			// Null and Guid.Empty both become NULL, matching the non-nullable Guid overload.
			var parameter = CreateParameter(name, value.HasValue && value != Guid.Empty ? (object)value : DBNull.Value);
			parameter.SqlDbType = SqlDbType.UniqueIdentifier;
			return parameter;
		}

		/// <summary>
		/// Creates a nullable SQL parameter using the default SQL DB null value.
		/// </summary>
		/// <param name="name">The name of the parameter to create, including the SQL parameter name prefix '@'.</param>
		/// <param name="value">The value of the SQL parameter.</param>
		/// <returns>A SQL parameter that is nullable.</returns>
		public static SqlParameter CreateNullableParameter(string name, SqlBinary value)
		{
			// Only a null SqlBinary becomes NULL; a zero-length SqlBinary is sent as an empty
			// value.
			var parameter = CreateParameter(name, value.IsNull ? DBNull.Value : (object)value);
			parameter.SqlDbType = SqlDbType.VarBinary;
			return parameter;
		}

		/// <summary>
		/// Builds a map of the ordinal positions for the columns in a SQL data reader by the column names.
		/// </summary>
		/// <param name="reader">The data reader to build the column map for.</param>
		/// <returns>A dictionary where the keys are the column names and the values are the ordinal values.</returns>
		public static IDictionary<string, int> BuildOrdinalMap(SqlDataReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Get the mapping of column names (keys) to column ordinals (values).
			var table = reader.GetSchemaTable();
			// A reader without a result set has no schema table; callers then get an empty map,
			// not null.
			if (table == null)
				return new Dictionary<string, int>();

			var ordinalMap = new Dictionary<string, int>(table.Rows.Count);

			foreach (DataRow row in table.Rows)
			{
				var columnName = row["ColumnName"].ToString();
				// Columns without a name, such as an unaliased COUNT(*), are left out and can only
				// be read by ordinal.
				if (string.IsNullOrEmpty(columnName))
					continue;

				var columnOrdinal = Convert.ToInt32(row["ColumnOrdinal"], CultureInfo.InvariantCulture);
				// Add throws ArgumentException on a repeated name, so a result with two columns of
				// the same name (for example from a join) fails here. Keys use the default
				// comparer, so lookups are case-sensitive.
				ordinalMap.Add(columnName, columnOrdinal);
			}

			return ordinalMap;
		}

		/// <summary>
		/// Returns a single value read from the specifying SQL command text, which is a type of command
		/// that is invalid for table-valued function calls.
		/// </summary>
		/// <typeparam name="TValue">The value type to read from the SQL data reader.</typeparam>
		/// <param name="commandText">The SQL text of the command to execute.</param>
		/// <param name="parameters">An optional list of parameters to assign to the command.</param>
		/// <param name="readValueFunction">The method used to read the values from the SQL data reader.</param>
		/// <returns>A value of the specified type.</returns>
		public TValue ReadSingleFromCommandText<TValue>(string commandText, IEnumerable<SqlParameter> parameters, Func<SqlDataReader, IDictionary<string, int>, TValue> readValueFunction)
		{
			return ReadSingleFromCommand(commandText, CommandType.Text, parameters, readValueFunction);
		}

		/// <summary>
		/// Returns a single value read from the specified SQL command that has an assigned type, which is valid
		/// for any table-valued function call.
		/// </summary>
		/// <typeparam name="TValue">The value type to read from the SQL data reader.</typeparam>
		/// <param name="commandText">The SQL text of the command to execute.</param>
		/// <param name="commandType">The type of SQL command represented by the command text.</param>
		/// <param name="parameters">An optional list of parameters to assign to the command.</param>
		/// <param name="readValueFunction">The method used to read the values from the SQL data reader.</param>
		/// <returns>A value of the specified type.</returns>
		public TValue ReadSingleFromCommand<TValue>(string commandText, CommandType commandType, IEnumerable<SqlParameter> parameters, Func<SqlDataReader, IDictionary<string, int>, TValue> readValueFunction)
		{
			return ExecuteCommand(commandText, commandType, parameters, command =>
			{
				using (var reader = command.ExecuteReader())
				{
					// With no row this returns default(TValue), which is null for reference types
					// and 0 for numbers, so callers cannot tell "no row" from a row holding that
					// value.
					if (!reader.Read())
						return default(TValue);

					// Only the first row reaches readValueFunction; further rows and result sets
					// are dropped when the reader is disposed.
					var ordinalMap = BuildOrdinalMap(reader);

					return readValueFunction.Invoke(reader, ordinalMap);
				}
			});
		}

		/// <summary>
		/// Returns a single value read from the specified SQL command using an existing transaction and
		/// is a type of command that is valid for any table-valued function call.
		/// </summary>
		/// <typeparam name="TValue">The value type to read from the SQL data reader.</typeparam>
		/// <param name="transaction">An existing SQL transaction to assign to the SQL command.</param>
		/// <param name="commandText">The SQL text of the command to execute.</param>
		/// <param name="commandType">The type of SQL command represented by the command text.</param>
		/// <param name="parameters">An optional list of parameters to assign to the command.</param>
		/// <param name="readValueFunction">The method used to read the values from the SQL data reader.</param>
		/// <returns>A generic value.</returns>
		public TValue ReadSingleFromCommand<TValue>(SqlTransaction transaction, string commandText, CommandType commandType, IEnumerable<SqlParameter> parameters, Func<SqlDataReader, IDictionary<string, int>, TValue> readValueFunction)
		{
			// Runs inside the caller's transaction with no deadlock retry; see
			// ExecuteCommand(SqlTransaction, ...).
			return ExecuteCommand(transaction, commandText, commandType, parameters, command =>
			{
				using (var reader = command.ExecuteReader())
				{
					if (!reader.Read())
						return default(TValue);

					var ordinalMap = BuildOrdinalMap(reader);

					return readValueFunction.Invoke(reader, ordinalMap);
				}
			});
		}

		/// <summary>
		/// Reads multiple values from the specifying SQL command text, which is a type of command
		/// that is invalid for table-valued function calls.
		/// </summary>
		/// <typeparam name="TValue">The value type to read from the SQL data reader.</typeparam>
		/// <param name="commandText">The SQL text of the command to execute.</param>
		/// <param name="parameters">An optional list of parameters to assign to the command.</param>
		/// <param name="collection">A collection that will receive the values that are read.</param>
		/// <param name="readValueFunction">The method used to read the values from the SQL data reader.</param>
		public void ReadMultipleFromCommandText<TValue>(string commandText, IEnumerable<SqlParameter> parameters, ICollection<TValue> collection, Func<SqlDataReader, IDictionary<string, int>, TValue> readValueFunction)
		{
			ReadMultipleFromCommand(commandText, CommandType.Text, parameters, collection, readValueFunction);
		}

		/// <summary>
		/// Reads multiple values from the specifying SQL command, which is a type of command
		/// that is valid for any table-valued function call.
		/// </summary>
		/// <typeparam name="TValue">The value type to read from the SQL data reader.</typeparam>
		/// <param name="commandText">The SQL text of the command to execute.</param>
		/// <param name="commandType">The type of SQL command represented by the command text.</param>
		/// <param name="parameters">An optional list of parameters to assign to the command.</param>
		/// <param name="collection">A collection that will receive the values that are read.</param>
		/// <param name="readValueFunction">The method used to read the values from the SQL data reader.</param>
		public void ReadMultipleFromCommand<TValue>(string commandText, CommandType commandType, IEnumerable<SqlParameter> parameters, ICollection<TValue> collection, Func<SqlDataReader, IDictionary<string, int>, TValue> readValueFunction)
		{
			// Uses ICollection Add and Clear, so a failed read also removes any items the
			// collection held before the call.
			ReadMultipleFromCommand(commandText, commandType, parameters, collection, readValueFunction, (values, value) => values.Add(value), c => c.Clear());
		}

		/// <summary>
		/// Reads multiple values from the specifying SQL command, which is a type of command
		/// that is valid for any table-valued function call.
		/// </summary>
		/// <typeparam name="TCollection">The collection type to use to store the values.</typeparam>
		/// <typeparam name="TValue">The value type to read from the SQL data reader.</typeparam>
		/// <param name="commandText">The SQL text of the command to execute.</param>
		/// <param name="commandType">The type of SQL command represented by the command text.</param>
		/// <param name="parameters">An optional list of parameters to assign to the command.</param>
		/// <param name="collection">A collection that will receive the values that are read.</param>
		/// <param name="readValueFunction">The method used to read the values from the SQL data reader.</param>
		/// <param name="addValue">The method used to add a value to a collection.</param>
		/// <param name="clearCollectionAction">The method used to clear a collection when an error occurs; used to 'roll back' partial database operations.</param>
		public void ReadMultipleFromCommand<TCollection, TValue>(string commandText, CommandType commandType, IEnumerable<SqlParameter> parameters, TCollection collection, Func<SqlDataReader, IDictionary<string, int>, TValue> readValueFunction, Action<TCollection, TValue> addValue, Action<TCollection> clearCollectionAction)
		{
			ExecuteCommand(commandText, commandType, parameters, command =>
			{
				// A failure clears the collection before rethrowing, so a deadlock retry starts
				// empty and rows from the failed attempt are not added twice; items present before
				// the call are lost as well.
				try
				{
					// Execute the command.
					using (var reader = command.ExecuteReader())
					{
						// Read the data in to the collection.
						IDictionary<string, int> ordinalMap = null;
						// The ordinal map is built on the first row only, so an empty result never
						// builds it and never calls readValueFunction.
						while (reader.Read())
						{
							// Build the column ordinal map if it has not already been built.
							if (ordinalMap == null)
								ordinalMap = BuildOrdinalMap(reader);

							// Read the value from the reader, and add it to the collection.
							var value = readValueFunction(reader, ordinalMap);
							addValue(collection, value);
						}
					}

					// Return success.
					return 0;
				}
				catch
				{
					// Clear the collection if an error occurs.
					clearCollectionAction(collection);
					throw;
				}
			});
		}

		/// <summary>
		/// Executes a SQL command and optionally assigns the command to an existing SQL transaction.
		/// </summary>
		/// <typeparam name="TResult">The type of object that the process action should return.</typeparam>
		/// <param name="commandText">The command to execute.</param>
		/// <param name="commandType">The type of command to execute; this identifies whether the command is table-valued or not.</param>
		/// <param name="parameters">An optional collection of parameters to assign to the command.</param>
		/// <param name="processCommand">The method that reads any tabular data resulting from the command.</param>
		/// <returns>An option object; this should be `null`/`Nothing` by default when an operation returns no data.</returns>
		/// <remarks>
		/// >
		/// This method opens and closes an SQL connection. If your command must be tracked by an SQL transaction, then
		/// open the transaction and pass it to the ExecuteCommand() method that takes an `SqlTransaction` as a parameter.
		/// </remarks>
		public TResult ExecuteCommand<TResult>(string commandText, CommandType commandType, IEnumerable<SqlParameter> parameters, Func<SqlCommand, TResult> processCommand)
		{
			// Checked up front, before the retry loop opens any connection.
			if (processCommand == null)
				throw new ArgumentNullException("processCommand");

			// Execute the command with retry.
			return PerformWithRetry(() =>
			{
				// Create an open a basic connection.
				using (var connection = new SqlConnection(ConnectionString))
				using (var command = connection.CreateCommand())
				{
					// Each attempt opens its own connection, so a retry after a deadlock starts on
					// a fresh one and the using blocks dispose the old one.
					connection.Open();

					// Basic command properties.
					command.CommandText = commandText;
					command.CommandType = commandType;
					// The timeout is read from the shared SqlDBSettings on every attempt; the
					// transaction overload leaves the SqlCommand default instead.
					command.CommandTimeout = SqlDBSettings.Settings.SqlCommandTimeout;

					// Add parameters and execute the command.
					AddParameters(command, parameters);
					// A SqlParameter can belong to only one SqlParameterCollection at a time.
					// Clearing in finally frees the caller's parameters, so the next retry attempt
					// and later calls can add the same objects again without SqlClient throwing.
					// The parameter sequence is enumerated again on each attempt.
					try
					{
						// Return the value based on the result of processing the command.
						return processCommand(command);
					}
					finally
					{
						// Parameters must be cleared in case the command is used again.
						command.Parameters.Clear();
					}
				}
			});
		}

		/// <summary>
		/// Executes a SQL command and optionally assigns the command to an existing SQL transaction.
		/// </summary>
		/// <typeparam name="TResult">The type of object that the process action should return.</typeparam>
		/// <param name="transaction">The transaction object that contains the SQL connection to assign to the command.</param>
		/// <param name="commandText">The command to execute.</param>
		/// <param name="commandType">The type of command to execute; this identifies whether the command is table-valued or not.</param>
		/// <param name="parameters">An optional collection of parameters to assign to the command.</param>
		/// <param name="processCommand">The method that reads any tabular data resulting from the command.</param>
		/// <returns>An option object; this should be `null`/`Nothing` by default when an operation returns no data.</returns>
		public TResult ExecuteCommand<TResult>(SqlTransaction transaction, string commandText, CommandType commandType, IEnumerable<SqlParameter> parameters, Func<SqlCommand, TResult> processCommand)
		{
			// This overload never retries. SQL Server rolls back a deadlock victim's whole
			// transaction, so only the code that owns the transaction can decide to repeat the
			// work.
			if (processCommand == null)
				throw new ArgumentNullException("processCommand");

			// Checked before transaction.Connection is used; a committed or rolled-back
			// SqlTransaction has a null Connection.
			if (transaction == null)
				throw new ArgumentNullException("transaction");

			// Create an open a command assigned to the transaction.
			using (var command = transaction.Connection.CreateCommand())
			{
				// A command on a connection with a pending local transaction must be enlisted in
				// it, or SqlClient refuses to execute it.
				command.Transaction = transaction;

				// Basic command properties.
				command.CommandText = commandText;
				command.CommandType = commandType;

				// Add parameters and execute the command.
				AddParameters(command, parameters);
				// Same parameter release as the connection-owning overload, so the caller's
				// parameters can be reused in the same transaction.
				try
				{
					// Return the value based on the result of processing the command.
					return processCommand(command);
				}
				finally
				{
					// Parameters must be cleared in case the command is used again.
					command.Parameters.Clear();
				}
			}
		}

		/// <summary>
		/// Executes a SQL command and optionally assigns the command to an existing SQL transaction.
		/// </summary>
		/// <typeparam name="TResult">The type of object that the process action should return.</typeparam>
		/// <param name="transaction">The transaction object that contains the SQL connection to assign to the command.</param>
		/// <param name="commandText">The command to execute.</param>
		/// <param name="commandType">The type of command to execute; this identifies whether the command is table-valued or not.</param>
		/// <param name="parameters">An optional collection of parameters to assign to the command.</param>
		/// <param name="processCommand">The method that reads any tabular data resulting from the command.</param>
		/// <returns>An option object; this should be `null`/`Nothing` by default when an operation returns no data.</returns>
		public TResult ExecuteCommandText<TResult>(SqlTransaction transaction, string commandText, CommandType commandType, IEnumerable<SqlParameter> parameters, Func<SqlCommand, TResult> processCommand)
		{
			// Plain alias of ExecuteCommand(SqlTransaction, ...), so it also runs without retry.
			return ExecuteCommand(transaction, commandText, commandType, parameters, processCommand);
		}

		/// <summary>
		/// Executes a SQL command and optionally assigns the command to an existing SQL transaction.
		/// </summary>
		/// <typeparam name="TResult">The type of object that the process action should return.</typeparam>
		/// <param name="commandText">The command to execute.</param>
		/// <param name="commandType">The type of command to execute; this identifies whether the command is table-valued or not.</param>
		/// <param name="parameters">An optional collection of parameters to assign to the command.</param>
		/// <param name="processCommand">The method that reads any tabular data resulting from the command.</param>
		/// <returns>An option object; this should be `null`/`Nothing` by default when an operation returns no data.</returns>
		/// <remarks>
		/// >
		/// This method opens and closes an SQL connection. If your command must be tracked by an SQL transaction, then
		/// open the transaction and pass it to the ExecuteCommand() method that takes an `SqlTransaction` as a parameter.
		/// </remarks>
		public TResult ExecuteCommandText<TResult>(string commandText, CommandType commandType, IEnumerable<SqlParameter> parameters, Func<SqlCommand, TResult> processCommand)
		{
			// Same steps as ExecuteCommand(string, ...): a fresh connection for each attempt,
			// deadlock retry, the shared timeout, and parameters released in finally.
			if (processCommand == null)
				throw new ArgumentNullException("processCommand");

			// Execute the command with retry.
			return PerformWithRetry(() =>
			{
				// Create an open a basic connection.
				using (var connection = new SqlConnection(ConnectionString))
				using (var command = connection.CreateCommand())
				{
					connection.Open();

					// Basic command properties.
					command.CommandText = commandText;
					command.CommandType = commandType;
					command.CommandTimeout = SqlDBSettings.Settings.SqlCommandTimeout;

					// Add parameters and execute the command.
					AddParameters(command, parameters);
					try
					{
						// Return the value based on the result of processing the command.
						return processCommand(command);
					}
					finally
					{
						// Parameters must be cleared in case the command is used again.
						command.Parameters.Clear();
					}
				}
			});
		}

		/// <summary>
		/// Executes an SQL command and returns the number of rows affected just like
		/// the `ExecuteNonQuery` method on an SQL command.
		/// </summary>
		/// <param name="transaction">The transaction object that contains the connection to use for the command.</param>
		/// <param name="commandText">The command to execute.</param>
		/// <param name="commandType">The type of command to execute; this identifies whether the command is table-valued or not.</param>
		/// <param name="parameters">An optional collection of parameters to assign to the command.</param>
		/// <returns>
		/// Returns the number of rows affected by the command.
		/// </returns>
		/// <remarks>
		/// More on ExecuteNonQuery can be found at: http://msdn.microsoft.com/en-us/library/system.data.sqlclient.sqlcommand.executenonquery.aspx
		/// </remarks>
		public int ExecuteNonReaderCommand(SqlTransaction transaction, string commandText, CommandType commandType, IEnumerable<SqlParameter> parameters)
		{
			// This is the transaction overload, so there is no deadlock retry.
			return ExecuteCommand(transaction, commandText, commandType, parameters, command =>
			{
				command.Transaction = transaction;
				return SqlCommandHandler.ExecuteNonQuery(command);
			});
		}

		/// <summary>
		/// Executes an SQL command and returns the number of rows affected just like
		/// the `ExecuteNonQuery` method on an SQL command.
		/// </summary>
		/// <param name="commandText">The command to execute.</param>
		/// <param name="commandType">The type of command to execute; this identifies whether the command is table-valued or not.</param>
		/// <param name="parameters">An optional collection of parameters to assign to the command.</param>
		/// <returns>
		/// Returns the number of rows affected by the command.
		/// </returns>
		/// <remarks>
		/// More on ExecuteNonQuery can be found at: http://msdn.microsoft.com/en-us/library/system.data.sqlclient.sqlcommand.executenonquery.aspx
		/// </remarks>
		public int ExecuteNonReaderCommand(string commandText, CommandType commandType, IEnumerable<SqlParameter> parameters)
		{
			// Runs with deadlock retry, so the statement may be sent again after a deadlock and
			// must be safe to repeat.
			return ExecuteCommand<int>(commandText, commandType, parameters, SqlCommandHandler.ExecuteNonQuery);
		}

		/// <summary>
		/// Executes an SQL command and returns the first column of the first row in the result set returned by
		/// the command just like the `ExecuteScalar` method on an SQL command.
		/// </summary>
		/// <param name="commandText">The command to execute.</param>
		/// <param name="commandType">The type of command to execute; this identifies whether the command is table-valued or not.</param>
		/// <param name="parameters">An optional collection of parameters to assign to the command.</param>
		/// <returns>The first column of the first row in the result set, or a null reference if the result set is empty.</returns>
		public object ExecuteScalarCommand(string commandText, CommandType commandType, IEnumerable<SqlParameter> parameters)
		{
			// Runs with deadlock retry on its own connection and returns what
			// SqlCommandHandler.ExecuteScalar yields.
			return ExecuteCommandText<object>(commandText, commandType, parameters, SqlCommandHandler.ExecuteScalar);
		}

		/// <summary>
		/// Determines if the specified exception indicates a transaction deadlock;
		/// this method looks recursively at exception objects and their inner exception
		/// objects to determine if an SQL error reported as a deadlock has occurred.
		/// </summary>
		/// <param name="exception">The exception to check.</param>
		/// <returns>
		/// `True` if the exception indicates a transaction deadlock, otherwise `false`.
		/// </returns>
		internal static bool IsDeadlockException(Exception exception)
		{
			// Walks down the InnerException chain and stops at the first SqlException; a deeper
			// SqlException is never examined. For example, an InvalidOperationException wrapping a
			// SqlException numbered 1205 counts as a deadlock.
			while (true)
			{
				if (exception == null)
					return false;

				var sqlException = exception as SqlException;
				// Number is the SqlException's first error number; 1205 is SQL Server's
				// deadlock-victim error.
				if (sqlException != null)
					return sqlException.Number == 1205;

				exception = exception.InnerException;
			}
		}

		/// <summary>
		/// Adds a set of parameters to an SQL command.
		/// </summary>
		/// <param name="command">The command to assign the parameters to.</param>
		/// <param name="parameters">An optional collection of parameters to assign to the command.</param>
		private static void AddParameters(SqlCommand command, IEnumerable<SqlParameter> parameters)
		{
			// A null sequence means no parameters.
			if (parameters == null)
				return;

			// Null entries are skipped, so callers can leave optional parameters as null in the
			// list.
			foreach (var parameter in parameters.Where(parameter => parameter != null))
				command.Parameters.Add(parameter);
		}

		/// <summary>
		/// Variable used to store the lock deadlock retry information.
		/// </summary>
		private static RetryInfo deadlockRetryInfo = DefaultDeadlockRetryInfo;
	}
}
