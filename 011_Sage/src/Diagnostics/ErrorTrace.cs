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
  public static class ErrorTrace
	{
    /// <summary>
    /// This category identifier is utilized where a calling application specifies the level of monitoring built into the software.  When monitoring is turned off no logging while take place for the following category identifier.
    /// </summary>
    internal const string MESSAGECATEGORY = "ERR";

    /// <summary>
    /// Interface for outputting formatted Error messages to the TraceListener.
    /// </summary>
    /// <param name="caller">Object which originated the call to this method.</param>
    /// <param name="messageToFormat">Format string or straight message to display.</param>   
    /// <param name="list">Parameters for the String Format behavior.</param>  
    [Conditional("TRACE")]
    public static void WriteLine(object caller, string messageToFormat, params object[] list)
    {
      // The switch is looked up by the calling assembly's name, so the level can be set per
      // assembly. Because of Conditional("TRACE"), calls disappear from callers built without
      // TRACE.
      if (TracingConfiguration.GetTraceSwitch(System.Reflection.Assembly.GetCallingAssembly().GetName().Name).TraceError)
      {
        try
        {
          // With no arguments, the message is written literally, so braces in plain text do not
          // throw.
          if (list.Length > 0)
          {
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
            // A bad format string is logged as a formatting failure, not allowed to propagate to
            // the caller.
            msg = string.Format(CultureInfo.InvariantCulture, Strings.FormatExceptionFailureOccurredDuringOutputTraceFormat, messageToFormat);
            TraceUtils.WriteLine(caller, MESSAGECATEGORY, msg);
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
