using System;

namespace DorriVia.Data
{
    /// <summary>
    /// How an estimate's report data is staged into an external report database.
    /// </summary>
    public sealed class StageEstimateReportOptions
    {
        /// <summary>Raised with a message at each step of the staging.</summary>
        public event EventHandler<StageEstimateReportProgressEventArgs> Progress;

        public bool AllocateAddons { get; set; }

        public bool GenerateHeaderInfoOnly { get; set; }

        public bool CombineItems { get; set; }

        public bool GenerateExcludedAlternates { get; set; }

        public bool IncludeOverlines { get; set; }

        public bool RoundQuantities { get; set; }

        public SpreadsheetSequenceGroupingElementCollection ItemSequenceGroupingHierarchy { get; set; }

        public bool UseCurrentUnitConversionSystem { get; set; }

        public string CustomUnitConversionSystemName { get; set; }

        public UnitConversionSystemEntity CustomUnitConversionSystem { get; set; }

        public ExternalReportDBConnectionInfo DestinationDBConnectionInfo { get; set; }

        /// <summary>The estimate open in the estimating program, if any.</summary>
        public IntPtr EstimatePtr { get; set; }

        internal void ReportProgress(string message)
        {
            Progress?.Invoke(this, new StageEstimateReportProgressEventArgs(message));
        }
    }

    /// <summary>
    /// The message of a staging step.
    /// </summary>
    public sealed class StageEstimateReportProgressEventArgs : EventArgs
    {
        public StageEstimateReportProgressEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
