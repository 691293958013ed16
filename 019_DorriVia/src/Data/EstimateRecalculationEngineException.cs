/*
 * Exception type for estimate recalculation failures; the message-only constructor passes a null
 * inner exception to the message-and-inner constructor.
 */
using System;
using System.Runtime.Serialization;

namespace DorriVia.Data
{
	[Serializable]
	public class EstimateRecalculationEngineException : Exception
	{
		#region Ctor methods

		public EstimateRecalculationEngineException() : base()
		{
		}

		public EstimateRecalculationEngineException(string message)
			: this(message, null)
		{
		}

		public EstimateRecalculationEngineException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Rebuilds the exception from serialized data, which the Serializable attribute relies on.
		/// </summary>
		protected EstimateRecalculationEngineException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion
	}
}
