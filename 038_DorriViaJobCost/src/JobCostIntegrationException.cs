using System;

namespace DorriVia.JobCost
{
    /// <summary>
    /// Provides a specialized exception for the Job Cost Integration Module.
    /// </summary>
    public class JobCostIntegrationException : Exception
    {
        #region Constructors.

        /// <summary>
        /// Initializes a new instance of the <see cref="JobCostIntegrationException"/> class.
        /// </summary>
        public JobCostIntegrationException() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobCostIntegrationException"/> class with a specified
        /// error message.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        public JobCostIntegrationException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobCostIntegrationException"/> class with a specified
        /// error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException
        /// parameter is not a null reference (Nothing in VisualBasic), the current exception is raised in a catch
        /// block that handles the inner exception.</param>
        public JobCostIntegrationException(string message, Exception innerException) : base(message, innerException) { }

        #endregion Constructors.
    }
}
