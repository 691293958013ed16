/*
 * Abstract base control for a restore settings page that validates a target project name.
 */
using System.Windows.Controls;

namespace renlaVio.Bridge.TakeoffInterface
{
    public abstract class TakeoffRestoreConfigWindow : UserControl
    {
        public abstract bool IsValid(string projectName, out string error);

        public virtual void Cancel()
        {

        }
    }
}
