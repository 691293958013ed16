using System;
using System.Data.SqlClient;

namespace DorriVia.Data
{
  /// <summary>
  /// Defines the behavior of an instance returned when obtaining a temporary lock on an estimate.
  /// </summary>
  public sealed class EstimateTemporaryLock : IDisposable
  {
    private SqlTransaction transaction;

    internal EstimateTemporaryLock(SqlTransaction transaction)
    {
      this.transaction = transaction ?? throw new ArgumentNullException(nameof(transaction));
    }

    /// <summary>
    /// Disposes of the SQL connection but associated with this lock's transaction and also disposes of
    /// the transaction itself.
    /// </summary>
    public void Dispose()
    {
      // The connection must be read before the transaction is disposed and then cleared; a second
      // Dispose finds null and does nothing.
      DisposeConnectionAndTransaction(transaction?.Connection, transaction);
      transaction = null;
    }

    internal static void DisposeConnectionAndTransaction(IDisposable connection, IDisposable transaction)
    {
      // The transaction is disposed before its connection, and each step swallows its own errors
      // so a failure in one never stops the other.
      try
      {
        transaction?.Dispose();
      }
      catch
      {
        // do nothing
      }
      try
      {
        connection?.Dispose();
      }
      catch
      {
        // do nothing
      }
    }
  }
}
