/*
 * Hooks three process-wide sources of unhandled exceptions and writes each exception to the event
 * log under the given event source.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using DorriVia.Diagnostics;

namespace DorriVia
{
  /// <summary>
  /// Unhandled exception logging
  /// </summary>
  public static class UnhandledExceptionHelper
  {
    /// <summary>
    /// Logs the unhandled exceptions.
    /// </summary>
    /// <param name="eventSource">The event source.</param>
    public static void LogUnhandledExceptions(EstimatingEventSource eventSource)
    {
      // Each call adds another set of handlers, so calling it twice logs every exception twice.
      AppDomain.CurrentDomain.UnhandledException += (sender, e) => LogUnhandledException(eventSource, e.ExceptionObject);
      Application.ThreadException += (sender, e) => LogUnhandledException(eventSource, e.Exception);
      TaskScheduler.UnobservedTaskException += (sender, e) =>
      {
        // Marking the exception observed keeps it from being escalated when the task is finalized.
        e.SetObserved();
        LogUnhandledException(eventSource, e.Exception);
      };
    }

    private static void LogUnhandledException(EstimatingEventSource eventSource, object exception)
    {
      // AppDomain supplies an object, so anything that is not an Exception is ignored.
      if (exception is Exception ex)
      {
        EstimatingEventLogger.WriteException(eventSource, ex);
      }
    }
  }
}
