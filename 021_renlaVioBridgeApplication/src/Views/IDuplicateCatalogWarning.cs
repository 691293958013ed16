/*
 * Modal duplicate-catalog warning. Callers drive its progress bar by setting the maximum, the
 * value and indeterminate mode.
 */
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    public interface IDuplicateCatalogWarning : IModalView
    {
        void SetProgressManagerMaximum(double value);
        void SetProgressManagerValue(double value);
        void UpdateProgressManagerType(bool isInderminateProgress);
    }
}
