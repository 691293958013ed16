using System;
using System.Runtime.Serialization;

namespace DorriVia.Report {
    /// <summary>
    /// Represents Report Manager presentation service errors that occur during report staging.
    /// </summary>
    [Serializable]
    public class ReportStagingException : Exception {

        /// <summary>
        /// Constructs an instance of the ReportStagingException class.
        /// </summary>
        public ReportStagingException() {
        }

        /// <summary>
        /// Constructs an instance of the ReportStagingException class with a message.
        /// </summary>
        /// <param name="message">The message associated with this exception.</param>
        public ReportStagingException(string message) : this(message, null) {
        }

        /// <summary>
        /// Constructs an instance of the ReportStagingException class with a message and an inner Exception.
        /// </summary>
        /// <param name="message">The message associated with this exception.</param>
        /// <param name="innerException">The Exception that caused this ReportStagingException to be thrown.</param>
        public ReportStagingException(string message, Exception innerException)  : base(message, innerException) {
        }

        /// <summary>
        /// Constructs an instance of the ReportStagingException class, given serialized object data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> for the <see cref="Exception"/> class.</param>
        /// <param name="context">The <see cref="StreamingContext"/> for the <see cref="Exception"/> class.</param>
        protected ReportStagingException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }

    }
}
