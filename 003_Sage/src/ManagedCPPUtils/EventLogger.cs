using System.Diagnostics;

namespace Sage.ManagedCPPUtils
{
    /// <summary>
    /// Logging events to the built-in MSwindows Event Logger.
    /// </summary>
    internal abstract class EventLogger
    {
        /// <summary>
        /// Logs an informational message to the default 'sage' event log.
        /// </summary>
        /// <param name="message">message to be written to event log.</param>
        public static void LogInfoMessage(string message)
        {
            // Each call builds a new EventLog instance that is never disposed.
            EventLog sageLog = CreateEventLog();

            sageLog.WriteEntry(message, EventLogEntryType.Information);
        }

        /// <summary>
        /// Logs an warning message to the default 'sage' event log.
        /// </summary>
        /// <param name="message">message to be written to event log.</param>
        public static void LogWarningMessage(string message)
        {
            EventLog sageLog = CreateEventLog();

            sageLog.WriteEntry(message, EventLogEntryType.Warning);
        }

        /// <summary>
        /// Logs an error message to the default 'sage' event log.
        /// </summary>
        /// <param name="message">message to be written to event log.</param>
        public static void LogErrorMessage(string message)
        {
            EventLog sageLog = CreateEventLog();

            sageLog.WriteEntry(message, EventLogEntryType.Error);
        }

        /// <summary>
        /// Creates a new instance of the default 'sage' event log.
        /// </summary>
        private static EventLog CreateEventLog()
        {
            // Writing needs the "Diagnostics" source registered for this log; if it is not,
            // WriteEntry tries to register it, which needs administrative rights and otherwise
            // throws to the caller.
            EventLog eventLog = new EventLog("Sage");

            // The source ties entries to the "Sage" log; all three levels share this one source.
            eventLog.Source = "Diagnostics";

            return eventLog;
        }
    }
}
