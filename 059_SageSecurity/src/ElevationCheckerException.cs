/*
 * Exception type that adds a read-only IsVista flag to the usual exception constructors. Only the
 * constructor taking a message and a flag sets it, and serialization goes through the base
 * Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Sage.Security
{
	[Serializable]
	public class ElevationCheckerException : Exception
	{
		public ElevationCheckerException() : base()
		{
		}

		public ElevationCheckerException(string message) : base(message)
		{
		}
		
		public ElevationCheckerException(string message, bool isVista) : base(message)
		{
		    IsVista = isVista;
		}

		public ElevationCheckerException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Stays false unless the message-and-flag constructor set it.
		/// </summary>
		public bool IsVista { get; }

		protected ElevationCheckerException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
