using System;
using System.ComponentModel;

namespace DorriVia
{
    /// <summary>
    /// An estimate opened in the native estimating engine (implemented by the business objects
    /// part, Sage.EstSqlBusinessObjects.EstimateProxy).
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IEstimateProxy : IDisposable
    {
        bool IsOpen { get; }

        void Open(OpenEstimateSettings settings);

        void Close();

        void ExportJobCostSummary(DorriVia.JobCost.JobCostExportSummary2 summary, bool recalculateTotals);
    }
}
