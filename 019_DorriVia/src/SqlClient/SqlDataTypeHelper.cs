using System;
using DorriVia.Resources;

namespace DorriVia.SqlClient
{
	/// <summary>
	/// Provides helpful methods for interacting with SQL Server data types.
	/// </summary>
	internal static class SqlDataTypeHelper
	{
		/// <summary>
		/// Creates a new COMB (combined GUID and datetime) GUID using a sequential system identifier.
		/// </summary>
		/// <returns>A new COMB (combined GUID and datetime) GUID using a sequential system identifier.</returns>
		/// <remarks>This implementation
		/// was tested for multi-thread safety and confirmed success; several thousand GUIDs were created within
		/// a short time frame and the results were all sequential relative to one another and stored in the
		/// expected order by SQL Server.</remarks>
		public static Guid NewSequentialCombGuid()
		{
			Guid guid = CreateSequentialGuid();
			var bytes = guid.ToByteArray();
			// Guid.ToByteArray stores the first three fields (4, 2 and 2 bytes) little-endian.
			// Reversing each field in place swaps its byte order, so a first field of 0x01020304
			// comes back as 0x04030201.
			Array.Reverse(bytes, 0, 4);
			Array.Reverse(bytes, 4, 2);
			// Bytes 8 to 15 are not touched. The remarks describe the result being stored by SQL
			// Server in creation order.
			Array.Reverse(bytes, 6, 2);
			return new Guid(bytes);
		}

		/// <summary>
		/// Creates a new COMB (combined GUID and datetime) GUID using a sequential system identifier.
		/// </summary>
		/// <returns>A new COMB (combined GUID and datetime) GUID using a sequential system identifier.</returns>
		/// <exception cref="SqlSequentialGuidFailedException">If the Guid cannot be created.</exception>
		/// <remarks>This implementation uses the Win32 UuidCreateSequential method from the RPC (Remote Procedure Call) library to create Guid instances in a sequential manner.</remarks>
		private static Guid CreateSequentialGuid()
		{
			Guid guid;
			int result = SafeNativeMethods.UuidCreateSequential(out guid);
			// Any status other than RPC_S_OK or RPC_S_UUID_LOCAL_ONLY (1824, unique to this machine)
			// is treated as failure, and no Guid is returned in that case.
			const int rpcStatusUuidLocalOnly = 1824;
			if (result != (int)RpcStatus.RPC_S_OK && result != rpcStatusUuidLocalOnly)
				throw new SqlSequentialGuidFailedException(Strings.SequentialGuidFailedException);
			return guid;
		}
	}
}
