/*
 * Exception type with the standard constructor set: parameterless, message, message plus inner
 * exception, and a protected one that restores state during serialization.
 */
using System;
using System.Runtime.Serialization;

namespace DorriVia.Data
{
    [Serializable]
    public class DuplicateEstimateNameException : Exception
    {
        public DuplicateEstimateNameException() { }
        /// <summary>
        /// Chains to the two-argument constructor with a null inner exception.
        /// </summary>
        public DuplicateEstimateNameException(string message) : this(message, null) { }
        public DuplicateEstimateNameException(string message, Exception innerException) : base(message, innerException) { }
        protected DuplicateEstimateNameException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        { }
    }
}
