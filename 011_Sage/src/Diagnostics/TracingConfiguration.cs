namespace Sage.Diagnostics
{
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// One trace switch per assembly name, so the trace level can be set per assembly in the
    /// application configuration (system.diagnostics/switches).
    /// </summary>
    public static class TracingConfiguration
    {
        private static readonly Dictionary<string, TraceSwitch> Switches = new Dictionary<string, TraceSwitch>();

        public static TraceSwitch GetTraceSwitch(string assemblyName)
        {
            lock (Switches)
            {
                if (!Switches.TryGetValue(assemblyName, out TraceSwitch traceSwitch))
                {
                    traceSwitch = new TraceSwitch(assemblyName, Strings.AssemblyTraceLevelSwitch);
                    Switches.Add(assemblyName, traceSwitch);
                }

                return traceSwitch;
            }
        }
    }
}
