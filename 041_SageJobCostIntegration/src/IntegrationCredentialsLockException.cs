/*
 * Exception that can carry the LogOnInfo describing an existing credentials lock. The details are
 * set through a constructor or, inside the assembly, through the property setter.
 */
using System;
using DorriVia.JobCost;

namespace Sage.JobCostIntegration
{
    [Serializable]
    public class IntegrationCredentialsLockException : Exception
    {
        /// <summary>
        /// Excluded from serialization, and the serialization constructor does not restore it. A
        /// deserialized instance therefore has a null LogOnInfo.
        /// </summary>
        [NonSerialized]
        private LogOnInfo logOnInfo;

        public IntegrationCredentialsLockException()
        {
        }

        public IntegrationCredentialsLockException(string message)
            : base(message)
        {
        }

        public IntegrationCredentialsLockException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public IntegrationCredentialsLockException(LogOnInfo logOnInfo, string message)
            : base(message)
        {
            this.logOnInfo = logOnInfo;
        }

        protected IntegrationCredentialsLockException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
          : base(info, context)
        {
        }

        public LogOnInfo LogOnInfo
        {
            get
            {
                return logOnInfo;
            }

            // Internal so that assembly code, such as JobCostSession, can attach lock details in
            // an object initializer.
            internal set
            {
                logOnInfo = value;
            }
        }
    }
}
