/*
 * Abstract WPF user control whose subclasses must implement IsValid.
 */
using System.Windows.Controls;

namespace renlaVio.Bridge.EstimatingInterface
{
    public abstract class RestoreParametersConfigWindow : UserControl
    {
        public abstract bool IsValid(out string error);
    }
}
