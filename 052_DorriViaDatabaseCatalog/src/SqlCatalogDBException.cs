/*
 * Defines a serializable database exception whose constructors all pass their arguments to the
 * base DbException.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;

namespace DorriVia.Database.Catalog
{
	[Serializable]
	public class SqlCatalogDBException : System.Data.Common.DbException
	{

		#region Constructors

			public SqlCatalogDBException()
			{
			}

			/// <summary>
			/// Chains to the two-argument constructor with a null inner exception.
			/// </summary>
			public SqlCatalogDBException(string message)
				: this(message, null)
			{
			}

			public SqlCatalogDBException(string message, Exception innerException)
				: base(message, innerException)
			{
			}

			/// <summary>
			/// Rebuilds the exception from serialized data.
			/// </summary>
			protected SqlCatalogDBException(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}

		#endregion

	}
}
