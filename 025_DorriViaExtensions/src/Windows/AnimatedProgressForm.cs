namespace DorriVia.Extensions.Windows
{
    /// <summary>
    /// The job cost progress window (DorriVia.JobCost's) as a status presenter of the older
    /// Sage.JobCostIntegration interfaces.
    /// </summary>
    public sealed class AnimatedProgressForm : DorriVia.JobCost.AnimatedProgressForm, Sage.JobCostIntegration.IStatusPresenter
    {
        public AnimatedProgressForm(string message) : base(message)
        {
        }
    }
}
