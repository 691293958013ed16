/*
 * Serializable exception type, separate from JobCostInterfaceException, with the standard message,
 * inner-exception and deserialization constructors and no extra data.
 */
using System;

namespace Sage.JobCostIntegration
{
    [Serializable]
    public class JobCostInterfaceInstallationException : Exception
    {
        public JobCostInterfaceInstallationException() { }

        public JobCostInterfaceInstallationException(string message)
            : base(message)
        {
        }

        public JobCostInterfaceInstallationException(
          string message,
          Exception innerException)
          : base(message, innerException)
        {
        }

        /// <summary>
        /// Called during deserialization and restores only base Exception state.
        /// </summary>
        protected JobCostInterfaceInstallationException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
          : base(info, context)
        {
        }
    }
}
