/*
 * Writes error and info entries to the platform event log, turning exceptions into readable text.
 * LogException picks a path by exception type: an engine exception logs its detailed message, a
 * SQL exception lists each of its errors, and any other exception logs its inner exceptions first,
 * then itself. Every entry passes through FormatEventLogMessage, which adds the date, the time,
 * the where tag and an optional detail section.
 */
#region Using Directives



#endregion


namespace DorriVia.Diagnostics
{
  #region Imports

  using System;
  using Sage.Platform.EventLogging;
  using System.Globalization;
  using System.Text;
  using System.Data.SqlClient;
  #endregion


  /// <summary>
  /// This class provides the ability to log to the more detailed SDK logging infrastruction.
  /// The main intention is to permit full logging of exception messages.
  /// </summary>
  internal static class ExtendedLogging
  {
    #region Methods

    internal static void LogException(string where, Exception ex)
    {
      // A null exception ends the recursion down the InnerException chain.
      if (ex == null)
      {
        return;
      }

      var engineEx = ex as NativeEstimatingEngineException;
      if (engineEx != null)
      {
        LogError(where, engineEx.DetailedMessage, engineEx.ToString());
        return;
      }

      var sqlException = ex as SqlException;
      if (sqlException != null)
      {
        LogSqlException(where, sqlException);
        return;
      }

      // Inner exceptions are logged before this one. For example, A wrapping B wrapping C gives
      // entries for C, then B, then A. An engine or SQL exception found on the way logs itself and
      // stops the descent there.
      LogException(where, ex.InnerException);
      LogError(where, ex.ToString());
    }

    internal static void LogError(string where, string message)
    {
      LogError(where, message, string.Empty);
    }

    internal static void LogError(string where, string message, string detail)
    {
      var finalMessage = FormatEventLogMessage(where, message, detail);

      EventLogger.WriteErrorMessage(finalMessage);
    }

    internal static void LogInfo(string where, string message, string detail)
    {
      var finalMessage = FormatEventLogMessage(where, message, detail);

      EventLogger.WriteInfoMessage(EstimatingEventSource.Configuration, finalMessage);
    }

    private static void LogSqlException(string where, SqlException exception)
    {
      var sb = new StringBuilder();

      for (int i = 0; i < exception.Errors.Count; i++)
      {
        var sqlError = exception.Errors[i];
        // Writes one block per SqlError, indexed from zero.
        sb.AppendFormat(CultureInfo.CurrentCulture, "Index #{0}\n" + "Message:{1}\n" + "Number:{2}\n" + "LineNumber:{3}\n" + "Source:{4}\n" + "Procedure:{5}\n",
                        i, sqlError.Message, sqlError.Number, sqlError.LineNumber, sqlError.Source, sqlError.Procedure);
      }

      LogError(where, sb.ToString(), exception.ToString());
    }

    private static string FormatEventLogMessage(string where, string message, string detail)
    {
      var sb = new StringBuilder();

      sb.AppendLine("Date: " + DateTime.Today.ToShortDateString());
      sb.AppendLine("Time: " + DateTime.Now.ToShortTimeString());
      sb.AppendLine("Where: " + where);
      sb.AppendLine();
      sb.AppendLine("Message:");
      sb.AppendLine();
      sb.AppendLine(message);

      // A null or empty detail leaves out the Detail section, as happens with the two-argument
      // LogError.
      if (string.IsNullOrEmpty(detail) == false)
      {
        sb.AppendLine();
        sb.AppendLine("Detail:");
        sb.AppendLine();
        sb.AppendLine(detail);
      }

      var finalMessage = sb.ToString();
      return finalMessage;
    }

    #endregion
  }
}
