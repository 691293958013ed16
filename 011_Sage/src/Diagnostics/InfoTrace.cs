namespace Sage.Diagnostics
{
  using System;
  using System.Diagnostics;
  using System.Globalization;
  using DorriVia;

  /// <summary>
	/// Static Utility class to allow easy cominication with the TraceListener.
	/// </summary>
  [TraceListenerIgnoreType]
  public static class InfoTrace
	{
    /// <summary>
    /// This category identifier is utilized where a calling application specifies the level of monitoring built into the software.  When monitoring is turned off no logging while take place for the following category identifier.
    /// </summary>
    private const string MESSAGECATEGORY = "INF";

    /// <summary>
    /// Interface for outputting formatted Information messages to the TraceListener.
    /// </summary>
    /// <param name="caller">Object which originated the call to this method.</param>
    /// <param name="messageToFormat">Format string or straight message to display.</param>   
    /// <param name="list">Parameters for the String Format behavior.</param>
    [Conditional("TRACE")]
    public static void WriteLine(object caller, string messageToFormat, params object[] list)
    {
      // The switch is looked up by the calling assembly's name. Because of Conditional("TRACE"),
      // calls are removed when the caller is built without TRACE.
      if (TracingConfiguration.GetTraceSwitch(System.Reflection.Assembly.GetCallingAssembly().GetName().Name).TraceInfo)
      {
        try
        {
          if (list.Length > 0)
          {
            // String formatting is only done when arguments are supplied, so literal braces in
            // plain messages are safe.
            TraceUtils.WriteLine(caller, MESSAGECATEGORY, string.Format(CultureInfo.InvariantCulture, messageToFormat, list));
          }
          else
          {
            TraceUtils.WriteLine(caller, MESSAGECATEGORY, messageToFormat);
          }
        }
        catch (FormatException)
        {
          // Do not want any exception to stop logging to occur.
          try
          {
            string msg;
            msg = string.Format(CultureInfo.InvariantCulture, Strings.FormatExceptionFailureOccurredDuringOutputTraceFormat, messageToFormat);
            // Formatting failures are written under the error category, not the info category.
            TraceUtils.WriteLine(caller, "ERR", msg);
          }
          catch (Exception)
          {
            // Nothing we can do if this fails.
          }
        }
        catch (Exception)
        {
          // Nothing we can do if this fails.
        }
      }
    }
	}
}
