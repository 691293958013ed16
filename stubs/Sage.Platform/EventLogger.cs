// Stand-in for Sage.Platform.EventLogging.EventLogger, the maker's event-log writer (not in the tree).
using System;
using System.Diagnostics;
using System.Globalization;

namespace Sage.Platform.EventLogging
{
    public enum EventLogMessageType
    {
        Error,
        Warning,
        Info,
        ErrorInfo
    }

    /// <summary>
    /// Writes to the Windows Application event log under the given source (an event source enum
    /// value gives its name). Where the log cannot be written the entry goes to the trace
    /// listeners instead, so logging never fails the caller.
    /// </summary>
    public static class EventLogger
    {
        private const string DefaultSource = "Sage";

        public static void WriteMessage(string source, string message, EventLogMessageType type)
        {
            EventLogEntryType entryType = type == EventLogMessageType.Error || type == EventLogMessageType.ErrorInfo ? EventLogEntryType.Error
                : type == EventLogMessageType.Warning ? EventLogEntryType.Warning : EventLogEntryType.Information;
            try
            {
                EventLog.WriteEntry(source, message, entryType);
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1}: {2}", entryType, source, message));
            }
        }

        public static void WriteErrorMessage(Enum eventSource, string message)
        {
            WriteMessage(eventSource.ToString(), message, EventLogMessageType.Error);
        }

        public static void WriteErrorMessage(string message)
        {
            WriteMessage(DefaultSource, message, EventLogMessageType.Error);
        }

        public static void WriteInfoMessage(Enum eventSource, string message)
        {
            WriteMessage(eventSource.ToString(), message, EventLogMessageType.Info);
        }

        public static void WriteException(Enum eventSource, Exception exception, string message)
        {
            WriteMessage(eventSource.ToString(), message + Environment.NewLine + exception, EventLogMessageType.Error);
        }

        public static void WriteException(Enum eventSource, Exception exception)
        {
            WriteMessage(eventSource.ToString(), exception.ToString(), EventLogMessageType.Error);
        }

        public static void WriteException(Exception exception)
        {
            WriteMessage(DefaultSource, exception.ToString(), EventLogMessageType.Error);
        }

        public static void LogException(Exception exception)
        {
            WriteException(exception);
        }

        public static void LogException(string source, Exception exception)
        {
            WriteMessage(source, exception.ToString(), EventLogMessageType.Error);
        }

        public static void LogException(string source, Exception exception, string message)
        {
            WriteMessage(source, message + Environment.NewLine + exception, EventLogMessageType.Error);
        }
    }
}
