/*
 * Sends trace messages to two places: a text-file listener that callers switch on and off at
 * runtime, and the standard Trace listeners. The Trace listeners are written to only when one of
 * them is a type from a companion listener library with the same version and public key token as
 * this assembly, which the static constructor checks once. WriteLine formats each message with its
 * category and a caller identity through one shared writer. The attribute marks classes whose
 * instances are logged with a fixed identity.
 */
namespace Sage.Diagnostics
{
	using System;
	using System.Diagnostics;
	using System.Collections.Specialized;
    using Sage.Configuration;
    using System.Reflection;

	[TraceListenerIgnoreType]
	static class TraceUtils
	{
		static private readonly TraceMessageDataWriter TraceMessageDataWriter = new TraceMessageDataWriter();
		/// <summary>
		/// Null while file logging is off. EnableTraceLogging swaps it, and WriteLine reads it
		/// without a lock.
		/// </summary>
		static private TextWriterTraceListener programmaticallyConfiguredTraceLogger;

		#region Constructors
		static TraceUtils()
		{
			// Try to verify if the trace listeners library is loaded using reflection
			// here because our program would not be able to load without this library
			try
			{
				Assembly traceListenersAssembly = Assembly.Load(LibraryManager.LibraryAssemblyFullName("Sage.Platform.Core.TraceListeners"));
				byte[] traceListenersPublicKeyToken = traceListenersAssembly.GetName().GetPublicKeyToken();
				Version traceListenersVersion = traceListenersAssembly.GetName().Version;

				byte[] executingAssemblyPublicKeyToken = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();

				Version executingAssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
                
                // Listener types count only if the version and public key token both match. The
                // Base64 strings compare the token bytes by value instead of by array reference.
                if (executingAssemblyVersion.CompareTo(traceListenersVersion) == 0 &&
					Convert.ToBase64String(traceListenersPublicKeyToken, 0, traceListenersPublicKeyToken.Length) == Convert.ToBase64String(executingAssemblyPublicKeyToken, 0, executingAssemblyPublicKeyToken.Length))
				{
					Type[] definedTypes = traceListenersAssembly.GetTypes();
					StringCollection traceListenerNames = new StringCollection();
					foreach (Type definedType in definedTypes)
						if (definedType.IsSubclassOf(typeof(TraceListener)))
							traceListenerNames.Add(definedType.FullName);

					// The flag is set if any registered listener's full type name matches a
					// listener subclass defined in the library.
					foreach (TraceListener traceListener in Trace.Listeners)
						if (traceListenerNames.Contains(traceListener.GetType().FullName))
							customTraceListenersPresent = true;
				}
			}
			catch (Exception)
			{
				// If anything goes wrong, just don't set this up
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Stays false unless the static constructor finds a match; any load or reflection failure
		/// leaves it false.
		/// </summary>
		static private bool customTraceListenersPresent;
		#endregion

		#region Methods
		/// <summary>
		/// Calls to this method are left out of a caller's build unless TRACE is defined there.
		/// </summary>
		[Conditional("TRACE")]
		public static void EnableTraceLogging(bool enable, string logFilePath)
		{
			// Enabling twice or disabling while off throws, so calls must alternate, starting with
			// enable.
			if (enable && programmaticallyConfiguredTraceLogger != null)
				throw new InvalidOperationException(Strings.InvalidStateTraceLoggingIsAlreadyEnabled);

			if (!enable && programmaticallyConfiguredTraceLogger == null)
				throw new InvalidOperationException(Strings.InvalidStateTraceLoggingIsAlreadyDisabled);

			if (enable)
				programmaticallyConfiguredTraceLogger = new TextWriterTraceListener(logFilePath);
			else
				lock (programmaticallyConfiguredTraceLogger)
				{
					programmaticallyConfiguredTraceLogger.Dispose();
					programmaticallyConfiguredTraceLogger = null;
				}
		}

		[Conditional("TRACE")]
		static public void WriteLine(object caller, string messageCategory, string message)
		{
			TextWriterTraceListener traceLogger = programmaticallyConfiguredTraceLogger;
			if (traceLogger != null)
				lock (traceLogger)
				{
					// This re-check skips the write if a disable disposed and cleared the listener
					// between the read above and taking the lock.
					if (traceLogger == programmaticallyConfiguredTraceLogger)
					{
						traceLogger.WriteLine(message);
						traceLogger.Flush();
					}
				}

			// Only bother writing if we are using a custom trace listener
			if (!customTraceListenersPresent)
				return;

			string messageText;
			// The writer is shared static state, so clearing, filling and formatting all happen
			// under one lock.
			lock (TraceMessageDataWriter)
			{
				TraceMessageDataWriter.Clear();
				TraceMessageDataWriter.Message = message;

				// OID is 0 with no caller, -1 for a type marked with the attribute, and otherwise
				// the caller's hash code.
				if (caller == null)
					TraceMessageDataWriter.AddData("OID", 0);
				else
					if (caller.GetType().GetCustomAttributes(typeof(TraceListenerIgnoreTypeAttribute), false).Length == 1)
						TraceMessageDataWriter.AddData("OID", -1);
					else
						TraceMessageDataWriter.AddData("OID", caller.GetHashCode());
				TraceMessageDataWriter.AddData("MC", messageCategory);
				messageText = TraceMessageDataWriter.ToString();
			}

			Trace.WriteLine(messageText);
		}
		#endregion
	}
	#region TraceListenerIgnoreTypeAttribute
	[AttributeUsage(AttributeTargets.Class)]
    public sealed class TraceListenerIgnoreTypeAttribute : Attribute
    {
        public TraceListenerIgnoreTypeAttribute()
        {
        }
    }
    #endregion
}
