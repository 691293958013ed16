using System;
using System.Runtime.Serialization;

namespace DorriVia.ImportExport
{
    /// <summary>
    /// The exception that is thrown when an error is detected in the import process.
    /// </summary>
    [Serializable]
    public class ImportException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportException"/> class.
        /// </summary>
        public ImportException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportException"/> class with a
        /// specified error message.
        /// </summary>
        /// <param name="message">The message that describes the import error.</param>
        public ImportException(string message) 
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportException"/> class with a 
        /// specified error message and a reference to the inner exception that is the
        /// cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the import error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
        public ImportException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportException"/> class with
        /// serialized data.
        /// </summary>
        /// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		protected ImportException(SerializationInfo info, StreamingContext context)
			  : base(info, context)
		{
		}
    }
}
