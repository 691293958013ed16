/*
 * Export summary that also keeps its options typed as ExportOptions2. The base constructor runs
 * first, so a null argument leaves Options and Options2 as two separate new objects.
 */
namespace DorriVia.JobCost
{
    public sealed class JobCostExportSummary2 : JobCostExportSummary
    {
        public JobCostExportSummary2(ExportOptions2 options) : base(options)
        {
            this.Options2 = options;
            this.Initialize();
        }

        public ExportOptions2 Options2 { get; private set; }

        #region Helpers.

        private void Initialize()
        {
            if (this.Options2 == null)
            {
                this.Options2 = new ExportOptions2();
            }
        }

        #endregion Helpers.
    }
}
