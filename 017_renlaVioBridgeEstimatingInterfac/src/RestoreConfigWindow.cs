/*
 * Abstract WPF user control whose subclasses validate against a project name; Cancel does nothing
 * by default.
 */
using System.Windows.Controls;

namespace renlaVio.Bridge.EstimatingInterface
{
    public abstract class RestoreConfigWindow : UserControl
    {
        public abstract bool IsValid(string projoectName, out string error);

        public virtual void Cancel()
        {
        }
    }
}
