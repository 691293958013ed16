/*
 * Serializable exception for job cost interface failures, with the standard constructors.
 * ExportOptions.Validate throws it for invalid sort settings.
 */
using System;

namespace Sage.JobCostIntegration
{
    [Serializable]
    public class JobCostInterfaceException : Exception
    {
        public JobCostInterfaceException() { }

        public JobCostInterfaceException(string message)
            : base(message)
        {
        }

        public JobCostInterfaceException(
          string message,
          Exception innerException)
          : base(message, innerException)
        {
        }

        /// <summary>
        /// Used when the exception is deserialized. It restores only base Exception state, since
        /// the type adds no fields.
        /// </summary>
        protected JobCostInterfaceException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
          : base(info, context)
        {
        }
    }
}
