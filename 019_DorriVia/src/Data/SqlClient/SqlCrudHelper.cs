/*
 * Wraps SQL Server access through ADO.NET: it builds parameters, runs text commands or stored
 * procedures, and turns the results into single values, scalars or caller-supplied collections.
 * Most calls pass through ExecuteCommand. If the service strategy factory holds a transaction for
 * this connection, the command runs inside it directly. Otherwise the command runs inside the
 * deadlock retry helper, on either the factory's shared open connection or a fresh connection that
 * is disposed after each attempt. The multi-row readers add rows to the caller's collection and
 * clear it when anything throws, so a failed attempt leaves no partial rows behind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using Sage.Database.SqlClient;

namespace DorriVia.Data.SqlClient;

internal sealed class SqlCrudHelper
{
	internal const int MaximumSystemNameLength = 128;

	internal const int MaximumMachineNameLength = 255;

	/// <summary>
	/// Null when the single-argument constructor is used; the execute paths then see no outer
	/// transaction and open a new connection for each attempt.
	/// </summary>
	private readonly SqlServiceStrategyFactory serviceStrategyFactory;

	internal ConnectionInfo ConnectionInfo { get; }

	internal SqlCrudHelper(ConnectionInfo connectionInfo)
	{
		ConnectionInfo = connectionInfo ?? throw new ArgumentNullException("connectionInfo");
	}

	internal SqlCrudHelper(SqlServiceStrategyFactory serviceStrategyFactory, ConnectionInfo connectionInfo)
	{
		this.serviceStrategyFactory = serviceStrategyFactory;
		ConnectionInfo = connectionInfo ?? throw new ArgumentNullException("connectionInfo");
	}

	/// <summary>
	/// Maps each column name to its position, taken from the reader's schema table; for "SELECT Id,
	/// Name" the result is {Id: 0, Name: 1}. A reader with no schema yields an empty map, and
	/// columns with empty names are skipped. Dictionary.Add throws ArgumentException when two
	/// columns share a name, and lookups are case-sensitive.
	/// </summary>
	internal static IDictionary<string, int> BuildOrdinalMap(DbDataReader reader)
	{
		DataTable schemaTable = reader.GetSchemaTable();
		if (schemaTable == null)
		{
			return new Dictionary<string, int>();
		}
		Dictionary<string, int> dictionary = new Dictionary<string, int>(schemaTable.Rows.Count);
		foreach (DataRow row in schemaTable.Rows)
		{
			string text = row["ColumnName"].ToString();
			if (!string.IsNullOrEmpty(text))
			{
				int value = Convert.ToInt32(row["ColumnOrdinal"], System.Globalization.CultureInfo.InvariantCulture);
				dictionary.Add(text, value);
			}
		}
		return dictionary;
	}

	/// <summary>
	/// A null sequence is a no-op and null entries are skipped. This is what lets callers pass
	/// CreateEstimateIdParameter's null result for a connection that is not an estimate connection.
	/// </summary>
	internal static void AddParameters(DbCommand command, IEnumerable<DbParameter> parameters)
	{
		if (parameters == null)
		{
			return;
		}
		foreach (DbParameter parameter in parameters)
		{
			if (parameter != null)
			{
				command.Parameters.Add(parameter);
			}
		}
	}

	internal static void PerformWithRetry(Action action)
	{
		EntityService.DeadlockRetryInfo.PerformActionWithRetry(action, IsDeadlockException);
	}

	internal static TResult PerformWithRetry<TResult>(Func<TResult> function)
	{
		return EntityService.DeadlockRetryInfo.PerformFunctionWithRetry(function, IsDeadlockException);
	}

	/// <summary>
	/// Walks the InnerException chain and lets the first SqlException found decide. 1205 is SQL
	/// Server's deadlock-victim error number. For example, an InvalidOperationException wrapping a
	/// SqlException with Number 1205 gives true, while a chain with no SqlException ends at null
	/// and gives false.
	/// </summary>
	internal static bool IsDeadlockException(Exception exception)
	{
		while (true)
		{
			if (exception == null)
			{
				return false;
			}
			if (exception is SqlException ex)
			{
				return ex.Number == 1205;
			}
			exception = exception.InnerException;
		}
	}

	/// <summary>
	/// Inside a factory transaction, the statement joins that transaction and is not retried.
	/// Otherwise each retry attempt runs in its own transaction, which is opened and committed by
	/// ExecuteNonReaderCommandTextNoRetry.
	/// </summary>
	internal int ExecuteNonReaderCommandText(string commandText, IEnumerable<DbParameter> parameters)
	{
		SqlTransaction outerTransaction = serviceStrategyFactory?.GetTransaction(ConnectionInfo);
		if (outerTransaction != null)
		{
			return ExecuteNonReaderCommandText(outerTransaction, commandText, parameters);
		}
		return EntityService.DeadlockRetryInfo.PerformFunctionWithRetry(() =>
		{
			if (serviceStrategyFactory != null)
			{
				// The factory owns the shared connection, so it is not disposed here. Only the
				// locally created connection below is wrapped in using.
				return ExecuteNonReaderCommandTextNoRetry(serviceStrategyFactory.GetOrCreateOpenConnection(ConnectionInfo), commandText, parameters);
			}
			using (SqlConnection connection = ConnectionInfo.CreateOpenConnection())
			{
				return ExecuteNonReaderCommandTextNoRetry(connection, commandText, parameters);
			}
		}, IsDeadlockException);
	}

	internal int ExecuteNonReaderCommandText(string commandText)
	{
		// Passes an empty array so the parameterised overload treats the statement as having no
		// parameters.
		return ExecuteNonReaderCommandText(commandText, new DbParameter[0]);
	}

	/// <summary>
	/// Runs in the caller's transaction with no retry and no commit; committing or rolling back is
	/// left to the caller.
	/// </summary>
	internal int ExecuteNonReaderCommandText(SqlTransaction transaction, string commandText, IEnumerable<DbParameter> parameters)
	{
		return ExecuteCommandText(transaction, commandText, parameters, delegate(DbCommand command)
		{
			command.Transaction = transaction;
			return SqlCommandHandler.ExecuteNonQuery(command);
		});
	}

	/// <summary>
	/// Has an effect only for estimate connections, and for those the factory constructor must have
	/// been used, since the estimate-info read goes through the factory. The estimate is read
	/// through a strategy built on the underlying database connection info. A missing estimate
	/// raises the not-found exception; an estimate this connection cannot unlock raises
	/// EstimateLockException with its detailed message.
	/// </summary>
	internal void ValidateEstimateLock()
	{
		if (!(ConnectionInfo is EstimateConnectionInfo estimateConnectionInfo))
		{
			return;
		}
		EstimateInfo estimateInfo = serviceStrategyFactory.CreateEstimateDBServiceStrategy(estimateConnectionInfo.DBConnectionInfo, null).ReadEstimateInfo(estimateConnectionInfo.Identity);
		if (estimateInfo == null)
		{
			throw ValidationCache.CreateEstimateNotFoundException(estimateConnectionInfo, estimateInfo);
		}
		if (!estimateInfo.CanUnlock(estimateConnectionInfo))
		{
			string detailedMessage = estimateInfo.GetDetailedMessage(estimateConnectionInfo);
			throw new EstimateLockException(estimateInfo, detailedMessage);
		}
	}

	/// <summary>
	/// Reads only the first row and ignores any later rows. An empty result returns
	/// default(TValue), which is null for reference types and 0 for int. The ordinal map is built
	/// only after Read succeeds, so it is skipped when there are no rows.
	/// </summary>
	internal TValue ReadSingleFromCommandText<TValue>(string commandText, IEnumerable<DbParameter> parameters, Func<IDataRecord, IDictionary<string, int>, TValue> readValueFunction)
	{
		return ExecuteCommand(commandText, CommandType.Text, parameters, delegate(DbCommand command)
		{
			using (DbDataReader dbDataReader = command.ExecuteReader())
			{
				if (!dbDataReader.Read())
				{
					TValue result = default(TValue);
					return result;
				}
				IDictionary<string, int> readerInfo = BuildOrdinalMap(dbDataReader);
				return readValueFunction(dbDataReader, readerInfo);
			}
		});
	}

	/// <summary>
	/// Same single-row rule, but the callback uses positional or named access on the record itself,
	/// with no ordinal map.
	/// </summary>
	internal TValue ReadSingleFromCommandText<TValue>(string commandText, IEnumerable<DbParameter> parameters, Func<IDataRecord, TValue> readValueFunction)
	{
		return ExecuteCommand(commandText, CommandType.Text, parameters, delegate(DbCommand command)
		{
			using DbDataReader dbDataReader = command.ExecuteReader();
			return dbDataReader.Read() ? readValueFunction(dbDataReader) : default(TValue);
		});
	}

	internal TValue ReadSingleFromStoredProcedure<TValue>(string storedProcedureName, IEnumerable<DbParameter> parameters, Func<IDataRecord, TValue> readValueFunction)
	{
		return ExecuteCommand(storedProcedureName, CommandType.StoredProcedure, parameters, delegate(DbCommand command)
		{
			using DbDataReader dbDataReader = command.ExecuteReader();
			return dbDataReader.Read() ? readValueFunction(dbDataReader) : default(TValue);
		});
	}

	/// <summary>
	/// Adapts a plain ICollection to the general overload by supplying Add as the append step and
	/// Clear as the cleanup after a failure.
	/// </summary>
	internal void ReadMultipleFromCommandText<TValue>(string commandText, IEnumerable<DbParameter> parameters, ICollection<TValue> collection, Func<IDataRecord, TValue> readValueFunction)
	{
		ReadMultipleFromCommandText(commandText, parameters, collection, readValueFunction, delegate(ICollection<TValue> values, TValue value)
		{
			values.Add(value);
		}, delegate(ICollection<TValue> c)
		{
			c.Clear();
		});
	}

	internal void ReadMultipleFromCommandTextWithCount<TCollection, TValue>(string commandText, IEnumerable<DbParameter> parameters, TCollection collection, Action<int> setCapacityAction, Func<IDataRecord, TValue> readValueFunction) where TCollection : ICollection<TValue>
	{
		ReadMultipleFromCommandTextWithCount(commandText, parameters, collection, setCapacityAction, readValueFunction, delegate(TCollection values, TValue value)
		{
			values.Add(value);
		}, delegate(TCollection c)
		{
			c.Clear();
		});
	}

	internal void ReadMultipleFromCommandText<TValue>(string commandText, IEnumerable<DbParameter> parameters, ICollection<TValue> collection, Func<IDataRecord, IDictionary<string, int>, TValue> readValueFunction)
	{
		ReadMultipleFromCommandText(commandText, parameters, collection, readValueFunction, delegate(ICollection<TValue> values, TValue value)
		{
			values.Add(value);
		}, delegate(ICollection<TValue> c)
		{
			c.Clear();
		});
	}

	internal void ReadMultipleFromStoredProcedure<TValue>(string storedProcedureName, IEnumerable<DbParameter> parameters, ICollection<TValue> collection, Func<IDataRecord, IDictionary<string, int>, TValue> readValueFunction)
	{
		ReadMultipleFromStoredProcedure(storedProcedureName, parameters, collection, readValueFunction, delegate(ICollection<TValue> values, TValue value)
		{
			values.Add(value);
		}, delegate(ICollection<TValue> c)
		{
			c.Clear();
		});
	}

	/// <summary>
	/// Expects two result sets. The first column of the first row of the first set is an int row
	/// count, which goes to setCapacityAction; the rows of the second set are then read into the
	/// collection. For a batch such as "SELECT COUNT(*) ...; SELECT ...", a count of 3 is reported
	/// before three rows are added.
	/// </summary>
	internal void ReadMultipleFromCommandTextWithCount<TCollection, TValue>(string commandText, IEnumerable<DbParameter> parameters, TCollection collection, Action<int> setCapacityAction, Func<IDataRecord, TValue> readValueFunction, Action<TCollection, TValue> addValue, Action<TCollection> clearCollectionAction)
	{
		ExecuteCommand(commandText, CommandType.Text, parameters, delegate(DbCommand command)
		{
			try
			{
				using (DbDataReader dbDataReader = command.ExecuteReader())
				{
					// The result of Read is not checked. If the first set is empty, GetInt32
					// throws, the catch below clears the collection, and the exception propagates.
					dbDataReader.Read();
					int obj = dbDataReader.GetInt32(0);
					setCapacityAction(obj);
					dbDataReader.NextResult();
					while (dbDataReader.Read())
					{
						TValue arg = readValueFunction(dbDataReader);
						addValue(collection, arg);
					}
				}
				// The 0 has no meaning of its own; it exists only because ExecuteCommand needs a
				// TResult from the callback.
				return 0;
			}
			catch
			{
				// Removes rows added before the failure, so a later attempt or the caller never
				// sees a half-filled collection; the bare throw keeps the original stack trace.
				clearCollectionAction(collection);
				throw;
			}
		});
	}

	internal void ReadMultipleFromCommandText<TCollection, TValue>(string commandText, IEnumerable<DbParameter> parameters, TCollection collection, Func<IDataRecord, TValue> readValueFunction, Action<TCollection, TValue> addValue, Action<TCollection> clearCollectionAction)
	{
		ExecuteCommand(commandText, CommandType.Text, parameters, delegate(DbCommand command)
		{
			try
			{
				using (DbDataReader dbDataReader = command.ExecuteReader())
				{
					while (dbDataReader.Read())
					{
						TValue arg = readValueFunction(dbDataReader);
						addValue(collection, arg);
					}
				}
				return 0;
			}
			catch
			{
				clearCollectionAction(collection);
				throw;
			}
		});
	}

	internal void ReadMultipleFromStoredProcedure<TCollection, TValue>(string storedProcedureName, IEnumerable<DbParameter> parameters, TCollection collection, Func<IDataRecord, TValue> readValueFunction, Action<TCollection, TValue> addValue, Action<TCollection> clearCollectionAction)
	{
		ExecuteCommand(storedProcedureName, CommandType.StoredProcedure, parameters, delegate(DbCommand command)
		{
			try
			{
				using (DbDataReader dbDataReader = command.ExecuteReader())
				{
					while (dbDataReader.Read())
					{
						TValue arg = readValueFunction(dbDataReader);
						addValue(collection, arg);
					}
				}
				return 0;
			}
			catch
			{
				clearCollectionAction(collection);
				throw;
			}
		});
	}

	/// <summary>
	/// The ordinal map is built once, on the first row, and reused for every later row, since all
	/// rows in one result set share the same schema. An empty result never builds it.
	/// </summary>
	internal void ReadMultipleFromCommandText<TCollection, TValue>(string commandText, IEnumerable<DbParameter> parameters, TCollection collection, Func<IDataRecord, IDictionary<string, int>, TValue> readValueFunction, Action<TCollection, TValue> addValue, Action<TCollection> clearCollectionAction)
	{
		ExecuteCommand(commandText, CommandType.Text, parameters, delegate(DbCommand command)
		{
			try
			{
				using (DbDataReader dbDataReader = command.ExecuteReader())
				{
					IDictionary<string, int> readerInfo = null;
					while (dbDataReader.Read())
					{
						readerInfo = readerInfo ?? BuildOrdinalMap(dbDataReader);
						TValue arg = readValueFunction(dbDataReader, readerInfo);
						addValue(collection, arg);
					}
				}
				return 0;
			}
			catch
			{
				clearCollectionAction(collection);
				throw;
			}
		});
	}

	internal void ReadMultipleFromStoredProcedure<TCollection, TValue>(string storedProcedureName, IEnumerable<DbParameter> parameters, TCollection collection, Func<IDataRecord, IDictionary<string, int>, TValue> readValueFunction, Action<TCollection, TValue> addValue, Action<TCollection> clearCollectionAction)
	{
		ExecuteCommand(storedProcedureName, CommandType.StoredProcedure, parameters, delegate(DbCommand command)
		{
			try
			{
				using (DbDataReader dbDataReader = command.ExecuteReader())
				{
					IDictionary<string, int> readerInfo = null;
					while (dbDataReader.Read())
					{
						readerInfo = readerInfo ?? BuildOrdinalMap(dbDataReader);
						TValue arg = readValueFunction(dbDataReader, readerInfo);
						addValue(collection, arg);
					}
				}
				return 0;
			}
			catch
			{
				clearCollectionAction(collection);
				throw;
			}
		});
	}

	/// <summary>
	/// The ICollection constraint lets this overload call Add and Clear directly instead of taking
	/// delegates for them.
	/// </summary>
	internal void ReadMultipleFromStoredProcedure<TCollection, TValue>(string storedProcedureName, IEnumerable<DbParameter> parameters, TCollection collection, Func<IDataRecord, TValue> readValueFunction) where TCollection : ICollection<TValue>
	{
		ExecuteCommand(storedProcedureName, CommandType.StoredProcedure, parameters, delegate(DbCommand command)
		{
			try
			{
				using (DbDataReader dbDataReader = command.ExecuteReader())
				{
					while (dbDataReader.Read())
					{
						TValue item = readValueFunction(dbDataReader);
						collection.Add(item);
					}
				}
				return 0;
			}
			catch
			{
				collection.Clear();
				throw;
			}
		});
	}

	/// <summary>
	/// A null sequence, or one left with no ids, returns without contacting the database. An ISet
	/// is used as given. Any other sequence is reduced to its distinct positive values; for
	/// example, [3, 0, 3, -1, 5] becomes {3, 5}. The estimate-id parameter may be null, and
	/// AddParameters then drops it.
	/// </summary>
	internal void ReadMultipleFromStoredProcedureByIdentities<TCollection, TEntity>(string storedProcedureName, IEnumerable<int> identities, TCollection collection, Func<IDataRecord, TEntity> readEntityFunction) where TCollection : ICollection<TEntity>
	{
		if (identities == null)
		{
			return;
		}
		if (!(identities is ISet<int> set))
		{
			set = new HashSet<int>(identities.Where((int v) => v > 0));
		}
		ISet<int> localIdentities = set;
		if (localIdentities.Count == 0)
		{
			return;
		}
		UseIdentityTableParameter(localIdentities, delegate(DbParameter idsParameter)
		{
			DbParameter[] parameters = new DbParameter[2]
			{
				CreateEstimateIdParameter(),
				idsParameter
			};
			ExecuteCommand(storedProcedureName, CommandType.StoredProcedure, parameters, delegate(DbCommand command)
			{
				try
				{
					using (DbDataReader dbDataReader = command.ExecuteReader())
					{
						while (dbDataReader.Read())
						{
							TEntity item = readEntityFunction(dbDataReader);
							collection.Add(item);
						}
					}
				}
				catch
				{
					collection.Clear();
					throw;
				}
				return 0;
			});
			// The outer 0 only satisfies UseIdentityTableParameter's generic return type.
			return 0;
		});
	}

	internal TValue UseIdentityTableParameter<TValue>(ISet<int> identities, Func<DbParameter, TValue> function)
	{
		using DataTable dataTable = new DataTable();
		dataTable.Locale = System.Globalization.CultureInfo.InvariantCulture;
		dataTable.Columns.Add(new DataColumn("Id", typeof(int)));
		dataTable.MinimumCapacity = identities.Count;
		foreach (int identity in identities)
		{
			dataTable.Rows.Add(identity);
		}
		DbParameter idsParameter = CreateStructuredParameter("InputTable", dataTable);
		return function(idsParameter);
	}

	internal object ReadScalarFromStoredProcedure(string storedProcedureName, IEnumerable<DbParameter> parameters)
	{
		// Returns whatever ExecuteScalar yields, which is the first column of the first row. With
		// no rows, ExecuteScalar returns null; a database NULL comes back as DBNull.
		return ExecuteStoredProcedureCommand(storedProcedureName, parameters, (DbCommand command) => command.ExecuteScalar());
	}

	internal object ReadScalarFromCommandText(string commandText)
	{
		// Null parameters are allowed because AddParameters treats null as an empty list.
		return ReadScalarFromCommandText(commandText, null);
	}

	internal object ReadScalarFromCommandText(string commandText, IEnumerable<DbParameter> parameters)
	{
		return ExecuteCommand(commandText, CommandType.Text, parameters, (DbCommand command) => command.ExecuteScalar());
	}

	internal int ExecuteNonReaderStoredProcedure(string storedProcedureName, IEnumerable<DbParameter> parameters)
	{
		return ExecuteStoredProcedureCommand(storedProcedureName, parameters, SqlCommandHandler.ExecuteNonQuery);
	}

	/// <summary>
	/// The command is created on the transaction's own connection, because SQL Server requires a
	/// command and its transaction to share a connection.
	/// </summary>
	internal int ExecuteNonReaderStoredProcedure(SqlTransaction transaction, string storedProcedureName, IEnumerable<DbParameter> parameters)
	{
		using SqlCommand sqlCommand = ConnectionInfo.CreateCommand(transaction.Connection);
		sqlCommand.Transaction = transaction;
		sqlCommand.CommandText = storedProcedureName;
		sqlCommand.CommandType = CommandType.StoredProcedure;
		AddParameters(sqlCommand, parameters);
		try
		{
			return sqlCommand.ExecuteNonQuery();
		}
		finally
		{
			// Clearing detaches the parameter objects. A SqlParameter can belong to only one
			// parameter collection at a time, so without this, reusing the same parameter objects
			// in another command would throw.
			sqlCommand.Parameters.Clear();
		}
	}

	internal DbParameter CreateEstimateIdParameter()
	{
		if (ConnectionInfo is EstimateConnectionInfo estimateConnectionInfo)
		{
			return CreateParameter("EstimateId", estimateConnectionInfo.Identity);
		}
		return null;
	}

	internal DbParameter CreateBoolOutParameter(string name)
	{
		return CreateOutParameter(name, DbType.Boolean);
	}

	internal DbParameter CreateTinyIntOutParameter(string name)
	{
		return CreateOutParameter(name, DbType.Byte);
	}

	internal DbParameter CreateIntOutParameter(string name)
	{
		return CreateOutParameter(name, DbType.Int32);
	}

	internal DbParameter CreateUniqueIdentifierOutParameter(string name)
	{
		return CreateOutParameter(name, DbType.Guid);
	}

	internal DbParameter CreateDateTimeOutParameter(string name)
	{
		return CreateOutParameter(name, DbType.DateTime);
	}

	internal DbParameter CreateStringOutParameter(string name, int maxLength)
	{
		DbParameter dbParameter = CreateOutParameter(name, DbType.String);
		// Output string parameters need an explicit Size, because ADO.NET requires a size for
		// variable-length output values.
		dbParameter.Size = maxLength;
		return dbParameter;
	}

	internal DbParameter CreateParameter(string name, object value)
	{
		SqlParameter sqlParameter = ConnectionInfo.CreateParameter();
		sqlParameter.ParameterName = "@" + name;
		sqlParameter.Value = value ?? DBNull.Value;
		return sqlParameter;
	}

	internal DbParameter CreateStructuredParameter(string name, DataTable value)
	{
		// The cast is valid because ConnectionInfo.CreateParameter returns a SqlParameter. Setting
		// SqlDbType to Structured is what makes the DataTable travel as a table-valued parameter.
		SqlParameter sqlParameter = (SqlParameter)CreateParameter(name, value);
		sqlParameter.SqlDbType = SqlDbType.Structured;
		return sqlParameter;
	}

	internal DbParameter CreateParameter(string name, string value, int maximumWidth)
	{
		SqlParameter sqlParameter = ConnectionInfo.CreateParameter();
		sqlParameter.ParameterName = "@" + name;
		sqlParameter.Value = value ?? ((object)DBNull.Value);
		// Size fixes the declared parameter width instead of letting it follow the length of each
		// value.
		sqlParameter.Size = maximumWidth;
		return sqlParameter;
	}

	internal DbParameter CreateNullableParameter(string name, Guid value)
	{
		SqlParameter sqlParameter = ConnectionInfo.CreateParameter();
		sqlParameter.ParameterName = "@" + name;
		// Guid.Empty is stored as a database NULL; any other Guid is sent as-is.
		sqlParameter.Value = ((value != Guid.Empty) ? ((object)value) : ((object)DBNull.Value));
		return sqlParameter;
	}

	internal DbParameter CreateReturnParameter()
	{
		// No name is set; a ReturnValue parameter receives the procedure's RETURN code whatever
		// its name.
		SqlParameter sqlParameter = ConnectionInfo.CreateParameter();
		sqlParameter.Direction = ParameterDirection.ReturnValue;
		sqlParameter.DbType = DbType.Int32;
		return sqlParameter;
	}

	internal int ReadEntityCount(string tableName)
	{
		// Builds the name of a per-table count procedure and doubles any "]" so the name stays
		// inside its brackets; for example, "Item" gives [dbo].[est_Item_SelectCount]. A null
		// tableName gives [dbo].[est__SelectCount].
		string storedProcedureName = "[dbo].[est_" + tableName?.Replace("]", "]]") + "_SelectCount]";
		DbParameter[] parameters = new DbParameter[1] { CreateEstimateIdParameter() };
		// The cast to int throws if the procedure returns no rows, a NULL or a non-int value.
		return (int)ReadScalarFromStoredProcedure(storedProcedureName, parameters);
	}

	internal TResult ExecuteStoredProcedureCommand<TResult>(string storedProcedureName, IEnumerable<DbParameter> parameters, Func<DbCommand, TResult> processCommand)
	{
		return ExecuteCommand(storedProcedureName, CommandType.StoredProcedure, parameters, processCommand);
	}

	/// <summary>
	/// Inside a factory transaction there is no retry loop, because the command joins that
	/// transaction directly. Only the self-managed path is wrapped in PerformFunctionWithRetry,
	/// which calls IsDeadlockException to judge each failure.
	/// </summary>
	internal TResult ExecuteCommand<TResult>(string commandText, CommandType commandType, IEnumerable<DbParameter> parameters, Func<DbCommand, TResult> processCommand)
	{
		SqlTransaction outerTransaction = serviceStrategyFactory?.GetTransaction(ConnectionInfo);
		if (outerTransaction != null)
		{
			return ExecuteCommand(outerTransaction, commandText, commandType, parameters, processCommand);
		}
		return EntityService.DeadlockRetryInfo.PerformFunctionWithRetry(() =>
		{
			if (serviceStrategyFactory != null)
			{
				// The shared connection is owned by the factory and is not disposed here. A factory
				// transaction was handled above, so none is attached here.
				SqlConnection sharedConnection = serviceStrategyFactory.GetOrCreateOpenConnection(ConnectionInfo);
				return ExecuteCommandNoRetry(sharedConnection, commandText, commandType, parameters, processCommand);
			}
			using (SqlConnection connection = ConnectionInfo.CreateOpenConnection())
			{
				return ExecuteCommandNoRetry(connection, commandText, commandType, parameters, processCommand);
			}
		}, IsDeadlockException);
	}

	/// <summary>
	/// Runs on the transaction's connection with the transaction attached. Parameters are cleared
	/// afterwards so the same parameter objects can be added to another command.
	/// </summary>
	internal TResult ExecuteCommand<TResult>(SqlTransaction transaction, string commandText, CommandType commandType, IEnumerable<DbParameter> parameters, Func<DbCommand, TResult> processCommand)
	{
		using SqlCommand sqlCommand = ConnectionInfo.CreateCommand(transaction.Connection);
		sqlCommand.Transaction = transaction;
		sqlCommand.CommandText = commandText;
		sqlCommand.CommandType = commandType;
		AddParameters(sqlCommand, parameters);
		try
		{
			return processCommand(sqlCommand);
		}
		finally
		{
			sqlCommand.Parameters.Clear();
		}
	}

	internal TResult ExecuteCommandText<TResult>(SqlTransaction transaction, string commandText, IEnumerable<DbParameter> parameters, Func<DbCommand, TResult> processCommand)
	{
		return ExecuteCommand(transaction, commandText, CommandType.Text, parameters, processCommand);
	}

	/// <summary>
	/// Opens a transaction, runs the statement in it and commits, so each retry attempt either
	/// takes effect fully or not at all.
	/// </summary>
	private int ExecuteNonReaderCommandTextNoRetry(SqlConnection connection, string commandText, IEnumerable<DbParameter> parameters)
	{
		SqlTransaction sqlTransaction = null;
		try
		{
			sqlTransaction = connection.BeginTransaction();
			int result = ExecuteNonReaderCommandText(sqlTransaction, commandText, parameters);
			sqlTransaction.Commit();
			sqlTransaction.Dispose();
			return result;
		}
		catch
		{
			// Disposing an uncommitted SqlTransaction rolls it back. Any error from that disposal
			// is swallowed so that the bare throw below rethrows the original failure rather than
			// a secondary one.
			try
			{
				sqlTransaction?.Dispose();
			}
			catch
			{
			}
			throw;
		}
	}

	/// <summary>
	/// Runs with no transaction attached; each command takes effect on its own.
	/// </summary>
	private TResult ExecuteCommandNoRetry<TResult>(SqlConnection connection, string commandText, CommandType commandType, IEnumerable<DbParameter> parameters, Func<DbCommand, TResult> processCommand)
	{
		using SqlCommand sqlCommand = ConnectionInfo.CreateCommand(connection);
		sqlCommand.CommandText = commandText;
		sqlCommand.CommandType = commandType;
		AddParameters(sqlCommand, parameters);
		try
		{
			return processCommand(sqlCommand);
		}
		finally
		{
			sqlCommand.Parameters.Clear();
		}
	}

	private DbParameter CreateOutParameter(string name, DbType parameterType)
	{
		// The parameter starts as DBNull with Output direction. DbType is set explicitly because a
		// null value gives ADO.NET no type to infer.
		DbParameter dbParameter = CreateParameter(name, null);
		dbParameter.Direction = ParameterDirection.Output;
		dbParameter.DbType = parameterType;
		return dbParameter;
	}
}
