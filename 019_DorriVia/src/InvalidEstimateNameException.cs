/*
 * Exception for a rejected estimate name, hidden from IntelliSense, with the three usual
 * constructors passing message and inner exception to Exception.
 */
using System;
using System.ComponentModel;

namespace DorriVia
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class InvalidEstimateNameException : Exception
    {
        public InvalidEstimateNameException()
        {
        }


        public InvalidEstimateNameException(string message)
            : base(message)
        {
        }


        public InvalidEstimateNameException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
