using Sage.Platform.EventLogging;
namespace DorriVia.Report.Diagnostics {
    /// <summary>
    /// Provides an abstract class for the Report Manager's log helper for the <see cref="ExternalReportDBObject"/>.
    /// </summary>
    /// <seealso cref="Sage.AE.Formulas.ExternalReportContext.GetDBObjectLogger"/>
    /// <seealso cref="Sage.AE.Formulas.ExternalReportContext.SetDBObjectLogger"/>
    public abstract class ExternalReportDBLogHelper {

        /// <summary>
        /// Logs the specified data to the DorriVia logging mechanism.
        /// </summary>
        /// <param name="messageType">Specifies the Estimating message type to log see <see cref="EventLogMessageType"/>.</param>
        /// <param name="forceWrite">Indicate to write the message regardless if diagnostic logging is enabled or not.</param>
        /// <param name="format">The log message text to format.</param>
        /// <param name="args">An object array containing zero or more objects to format.</param>
        public abstract void Log(EventLogMessageType messageType, bool forceWrite, string format, params object[] args);

        /// <summary>
        /// Logs the specified data to the DorriVia logging mechanism, using <see cref="EventLogMessageType.Info"/>.
        /// Only logs if diagnostic logging is enabled.
        /// </summary>
        /// <param name="format">The log message text to format.</param>
        /// <param name="args">An object array containing zero or more objects to format.</param>
        public void LogInfo(string format, params object[] args) {
            // Always sends false for forceWrite, so these messages are dropped when diagnostic
            // logging is disabled.
            this.Log(EventLogMessageType.Info, false, format, args);
        }

        /// <summary>
        /// Logs the specified data to the DorriVia logging mechanism, using <see cref="EventLogMessageType.Error"/>.
        /// Only logs if diagnostic logging is enabled.
        /// </summary>
        /// <param name="format">The log message text to format.</param>
        /// <param name="args">An object array containing zero or more objects to format.</param>
        public void LogError(string format, params object[] args) {
            this.Log(EventLogMessageType.Error, false, format, args);
        }

        /// <summary>
        /// Logs the specified data to the DorriVia logging mechanism.
        /// Only logs if diagnostic logging is enabled.
        /// </summary>
        /// <param name="messageType">Specifies the Estimating message type to log see <see cref="EventLogMessageType"/>.</param>
        /// <param name="format">The log message text to format.</param>
        /// <param name="args">An object array containing zero or more objects to format.</param>
        public void Log(EventLogMessageType messageType, string format, params object[] args) {
            this.Log(messageType, false, format, args);
        }
    }
}
