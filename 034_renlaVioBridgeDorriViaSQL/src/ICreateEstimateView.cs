/*
 * Modal view for creating an estimate. It exposes the chosen Branch, accepts an owner window, and
 * drives a progress indicator through a maximum, a current value and a switch to indeterminate
 * mode.
 */
using System.Waf.Applications;
using System.Windows;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Interface for the CreateEstimateView.
    /// </summary>
    public interface ICreateEstimateView : IModalView
    {
        #region Properties

        string Branch { get; }

        #endregion

        #region Methods

        void SetOwner(Window parentWindow);

        void SetProgressManagerMaximum(double value);
        void SetProgressManagerValue(double value);
        void UpdateProgressManagerType(bool isInderminateProgress);

        #endregion
    }
}
