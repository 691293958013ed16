// Stand-in for the estimating program's automation server (EstimatingAutomationServer and friends), which is not in the tree: it never finds the program running and refuses every call.
using System;

namespace DorriVia
{
    /// <summary>
    /// IsEstimatingRunning returns a constant false, and each estimate or progress-tab method
    /// throws EstimatingAutomationException with one shared message.
    /// </summary>
    public static class EstimatingAutomationServer
    {
        private const string NotHereMsg = "The estimating program is not here: its automation server is not part of this build.";

        /// <summary>
        /// An int property with a default of 0 until a caller sets it; this class does not read it.
        /// </summary>
        public static int EstimatingProcessTimeoutSeconds { get; set; }

        public static bool IsEstimatingRunning() => false;

        /// <summary>
        /// Throws before connectionInfo is used, so even a null argument gives
        /// EstimatingAutomationException rather than ArgumentNullException.
        /// </summary>
        public static void OpenEstimate(EstimateConnectionInfo connectionInfo) => throw new EstimatingAutomationException(NotHereMsg);

        public static void CloseEstimate(EstimateConnectionInfo connectionInfo) => throw new EstimatingAutomationException(NotHereMsg);

        /// <summary>
        /// Never returns a tab id, so no Guid from here can reach UpdateProgressTab or
        /// CloseProgressTab.
        /// </summary>
        public static Guid OpenProgressTab(EstimatingAutomationProgressTabOptions options) => throw new EstimatingAutomationException(NotHereMsg);

        public static void UpdateProgressTab(Guid tabId, EstimatingAutomationProgressTabOptions options) => throw new EstimatingAutomationException(NotHereMsg);

        public static void CloseProgressTab(Guid tabId) => throw new EstimatingAutomationException(NotHereMsg);
    }

    /// <summary>
    /// The exception type that every refusing EstimatingAutomationServer member throws; catching it
    /// covers all of them.
    /// </summary>
    public class EstimatingAutomationException : Exception
    {
        public EstimatingAutomationException(string message) : base(message) { }
    }

    public sealed class EstimatingAutomationProgressTabOptions
    {
        public string Title { get; set; }
        public string Heading { get; set; }
        public string Detail { get; set; }
        /// <summary>
        /// No range check is made here, so values outside 0 to 100 are kept as given.
        /// </summary>
        public int PercentComplete { get; set; }
        public bool PercentCompleteIndeterminate { get; set; }
    }
}
