/*
 * Defines a database exception for unsupported servers that can carry a SqlDBInfo about the
 * server; the message constructors all reach the base (message, innerException) constructor.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;

namespace DorriVia.Database.SqlClient
{
  [Serializable]
  public class SqlDBNotSupportedException : DbException
  {
    /// <summary>
    /// This field is excluded from serialization, so after deserialization DBInfo returns the
    /// field's default value.
    /// </summary>
    [NonSerialized]
    private readonly SqlDBInfo databaseInfo;

    public SqlDBNotSupportedException()
    {
    }

    public SqlDBNotSupportedException(string message) : this(message, null)
    {
    }

    public SqlDBNotSupportedException(SqlDBInfo databaseInfo, string message) : this(message)
    {
      this.databaseInfo = databaseInfo;
    }

    public SqlDBNotSupportedException(string message, Exception innerException) : base(message, innerException)
    {
    }

    protected SqlDBNotSupportedException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public SqlDBInfo DBInfo
    {
      get { return databaseInfo; }
    }
  }
}
