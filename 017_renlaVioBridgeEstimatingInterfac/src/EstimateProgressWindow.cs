/*
 * Plain data holder for progress text and a completion percentage, with a separate flag marking
 * that percentage as indeterminate.
 */
using renlaVio.Bridge.EstimatingInterface.Properties;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// EstimateProgress Window
    /// </summary>
    public class EstimateProgressWindow
    {
        public string Title { get; set; }

        public string Heading { get; set; }

        public int PercentComplete { get; set; }

        public bool PercentCompleteIndeterminate { get; set; }

        public string Detail { get; set; }
    }
}
