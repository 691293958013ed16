/*
 * Defines a DbException recording which EstimatingDBKind was expected and the connection string
 * involved when a database type does not match; both values are set only by the three-argument
 * constructor and read back through public properties.
 */
using System;
using System.ComponentModel;
using System.Data.Common;

namespace DorriVia.Database {
   [EditorBrowsable(EditorBrowsableState.Never)]
   public sealed class SqlDBTypeCompatibilityException : DbException
   {
      private readonly EstimatingDBKind expectedDBType;
      private readonly string connectionString;

      public SqlDBTypeCompatibilityException() 
      {
      }

      public SqlDBTypeCompatibilityException(string message) : this(message, null)
      {
      }

      /// <summary>
      /// Chains through the message constructor, so the inner exception is always null here.
      /// </summary>
      public SqlDBTypeCompatibilityException(EstimatingDBKind expectedDBType, string connectionString,  string message) : this(message)
      {
         this.expectedDBType = expectedDBType;
         this.connectionString = connectionString;
      }

      public SqlDBTypeCompatibilityException(string message, Exception innerException) : base(message, innerException)
      {

      }

      public EstimatingDBKind ExpectedDBType => expectedDBType;
      public string ConnectionString => connectionString;
   }
}
