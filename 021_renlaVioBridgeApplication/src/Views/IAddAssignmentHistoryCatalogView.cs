using System.Waf.Applications;
using System.Windows.Controls;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Modal dialog for adding a history catalog, with progress reporting.
    /// </summary>
    public interface IAddAssignmentHistoryCatalogView : IModalView
    {
        /// <summary>
        /// Changes a readonly dialog to edit mode.
        /// </summary>
        void EditMode();
        /// <summary>
        /// Sets the upper bound of the progress bar; later values should stay within it.
        /// </summary>
        void SetProgressManagerMaximum(double value);
        void SetProgressManagerValue(double value);
        /// <summary>
        /// Switches the progress bar between indeterminate and determinate display.
        /// </summary>
        void UpdateProgressManagerType(bool isInderminateProgress);
    }
}
