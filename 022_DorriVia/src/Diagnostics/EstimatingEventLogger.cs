/*
 * Passes each call straight to the platform EventLogger with the given EstimatingEventSource. No
 * formatting, filtering or catching happens here, so any behaviour of the log comes from
 * EventLogger.
 */
using System;
using Sage.Platform.EventLogging;

namespace DorriVia.Diagnostics
{
    /// <summary>
    /// Writes the product's event-log entries under an <see cref="EstimatingEventSource"/>, whose
    /// name is the event source.
    /// </summary>
    public static class EstimatingEventLogger
    {
        public static void WriteException(EstimatingEventSource eventSource, Exception exception)
        {
            EventLogger.WriteException(eventSource, exception);
        }

        /// <summary>
        /// Same as the overload above, but adds the caller's text next to the exception.
        /// </summary>
        public static void WriteException(EstimatingEventSource eventSource, Exception exception, string message)
        {
            EventLogger.WriteException(eventSource, exception, message);
        }

        public static void WriteErrorMessage(EstimatingEventSource eventSource, string message)
        {
            EventLogger.WriteErrorMessage(eventSource, message);
        }

        public static void WriteInfoMessage(EstimatingEventSource eventSource, string message)
        {
            EventLogger.WriteInfoMessage(eventSource, message);
        }
    }
}
