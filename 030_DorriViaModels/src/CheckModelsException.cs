namespace DorriVia.Models
{
    using System;
    
    /// <summary>
    /// The exceptions that indicates an error occurred when using the CheckModelUtility class.
    /// </summary>
	public sealed class CheckModelsException : Exception
	{
        /// <summary>
        /// Initializes a new instance of the CheckModelsException class.
        /// </summary>
        /// <param name="message">Specifies the message.</param>
        /// <param name="innerException">Specifies the inner exception.</param>
		public CheckModelsException(string message, Exception innerException) : base(message, innerException) 
		{					
		}

        /// <summary>
        /// Initializes a new instance of the CheckModelsException class.
        /// </summary>
        /// <param name="message">Specifies the message.</param>
        public CheckModelsException(string message) : base(message) 
		{					
		}

        /// <summary>
        /// Initializes a new instance of the CheckModelsException class.
        /// </summary>
		public CheckModelsException() : base()
		{		
		}
	}
}
