/*
 * Exception types for the data provider, with a subtype signalling exceeded database size and
 * recording whether a server connection was used.
 */
using System;

namespace renlaVio.Bridge.DataProvider
{
    public class DbException : Exception
    {
        public DbException(string message, Exception innerexception)
            : base(message, innerexception)
        {
        }
    }

    public class DbSizeExceededException : DbException
    {
        public DbSizeExceededException(string message, Exception innerexception)
            : base(message, innerexception)
        {
        }

        public bool ServerUsed { get; set; }
    }
}
