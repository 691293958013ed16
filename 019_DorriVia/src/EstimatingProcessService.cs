/*
 * Thin internal wrapper over EstimatingAutomationServer for starting the estimating application
 * and asking whether it is running.
 */
using DorriVia.Data;
using DorriVia.Resources;

namespace DorriVia
{
    internal static class EstimatingProcessService
    {
        internal static void LaunchEstimating()
        {
            EstimatingAutomationServer.LaunchEstimating();
        }


        internal static bool IsEstimatingRunning()
        {
            // Passes false for anySession.
            return IsEstimatingRunning(false);
        }


        internal static bool IsEstimatingRunning(bool anySession)
        {
            return EstimatingAutomationServer.IsEstimatingRunningInternal(anySession);
        }
    }
}
