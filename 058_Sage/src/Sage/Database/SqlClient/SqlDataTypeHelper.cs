using System;
using System.Runtime.InteropServices;
using Sage.Database.Resources;

namespace Sage.Database.SqlClient
{
    /// <summary>
    /// Provides methods for using SqlServer data types in a thread safe manner.  
    /// </summary>
    public static class SqlDataTypeHelper
    {
        /// <summary>
        /// Retrieves a sequentially generated guid in a secure and thread safe manner.
        /// This is optimized for use with SqlGuid datatype.
        /// It is decomposed in such a way as to increase the sequential nature of the guid from right to left.
        /// </summary>
        /// <returns>A globally unique identifier that is specifically composed to work best with the 
        /// Microsoft SQL Server uniqueidentifier datatype.</returns>
        /// <exception cref="SqlSequentialGuidFailedException">Thrown when there is a problem with generating sequential guid.</exception>
        public static Guid NewSequentialCombGuid()
        {
            Guid sequentialGuid = CreateSequentialGuid();

            byte[] b = sequentialGuid.ToByteArray();
            // The first three GUID fields are byte-reversed to swap their endianness as laid out
            // by ToByteArray.
            Array.Reverse(b, 0, 4);
            Array.Reverse(b, 4, 2);
            Array.Reverse(b, 6, 2);
            return new Guid(b);
        }

        private static Guid CreateSequentialGuid()
        {
            Guid guid;
            // Any status other than 0 or RPC_S_UUID_LOCAL_ONLY (1824, unique to this machine) is
            // treated as failure.
            int result = SafeNativeMethods.UuidCreateSequential(out guid);
            if (result != 0 && result != 1824)
            {
                throw new SqlSequentialGuidFailedException(Strings.SequentialGuidFailedException);
            }

            return guid;
        }
    }
}
