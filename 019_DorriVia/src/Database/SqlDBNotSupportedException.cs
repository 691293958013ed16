/*
 * Defines a DbException that can carry the SqlDBInfo for the database it was raised about; only
 * the internal constructor sets that info, which is read back internally through DBInfo.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SqlClient;

namespace DorriVia.Database
{
   [EditorBrowsable(EditorBrowsableState.Never)]
   public sealed class SqlDBNotSupportedException : DbException
   {
      [NonSerialized]
      private readonly SqlDBInfo databaseInfo;

      public SqlDBNotSupportedException()
      {
      }

      public SqlDBNotSupportedException(string message) : this(message, (Exception)null)
      {
      }

      public SqlDBNotSupportedException(string message, Exception innerException) : base(message, innerException)
      {
      }

      /// <summary>
      /// Chains to the message-only constructor, which passes a null inner exception, then stores
      /// the info; every other constructor leaves it null.
      /// </summary>
      internal SqlDBNotSupportedException(SqlDBInfo databaseInfo, string message) : this(message)
      {
         this.databaseInfo = databaseInfo;
      }

      internal SqlDBInfo DBInfo => databaseInfo;
   }
}
