/*
 * Defines a database exception for type mismatches that carries the expected SqlDBType and the
 * connection string. Both values are set only by the three-argument constructor, which chains
 * through the message constructor to the base with a null inner exception.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;

namespace DorriVia.Database.SqlClient
{
  [Serializable]
  public class SqlDBTypeCompatibilityException : DbException
  {
    /// <summary>
    /// Both fields are skipped by serialization, so a deserialized instance reports default values
    /// for ExpectedDBType and ConnectionString.
    /// </summary>
    [NonSerialized]
    private readonly SqlDBType expectedDBType;
    [NonSerialized]
    private readonly string connectionString;
    public SqlDBTypeCompatibilityException()
    {
    }

    public SqlDBTypeCompatibilityException(string message) : this(message, null)
    {
    }

    public SqlDBTypeCompatibilityException(SqlDBType expectedDBType, string connectionString, string message) : this(message)
    {
      this.expectedDBType = expectedDBType;
      this.connectionString = connectionString;
    }

    public SqlDBTypeCompatibilityException(string message, Exception innerException) : base(message, innerException)
    {
    }

    protected SqlDBTypeCompatibilityException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public SqlDBType ExpectedDBType
    {
      get { return expectedDBType; }
    }

    public string ConnectionString
    {
      get { return connectionString; }
    }
  }
}
