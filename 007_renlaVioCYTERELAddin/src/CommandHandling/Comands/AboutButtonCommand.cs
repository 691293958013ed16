/*
 * Shows an About message box that reports the version of the executing add-in assembly, with the
 * usual command events around it. The command starts enabled and checked. Both flags are plain
 * stored values that only change through the setters, and each setter raises its change event with
 * the shared bridge context.
 */
using renlaVio.CYTEREL.Addin.IPC;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace renlaVio.CYTEREL.Addin.CommandHandling.Comands
{
    class AboutButtonCommand : IControlCommand
    {
        private bool isEnabled;
        private bool isChecked;

        public AboutButtonCommand()
        {
            this.isEnabled = true;
            this.isChecked = true;
        }

        public event Action<object> CommandExecuting;
        public event Action<object> CommandExecuted;
        public event Action<object> EnabledChanged;
        public event Action<object> CheckedChanged;

        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }
            set
            {
                // The change event fires before the new value is stored, so a handler that reads
                // IsEnabled here still sees the old value.
                if (this.EnabledChanged != null)
                {
                    EnabledChanged(this.TargetObject);
                }
                this.isEnabled = value;
            }
        }

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                this.isChecked = value;
                if (this.CheckedChanged != null)
                {
                    CheckedChanged(this.TargetObject);
                }
            }
        }

        public bool Execute()
        {
            var ctx = this.TargetObject as BridgeProjectContext;

            if (this.CommandExecuting != null)
            {
                this.CommandExecuting(ctx);
            }

            var version = Assembly.GetExecutingAssembly().GetName().Version != null ? Assembly.GetExecutingAssembly().GetName().Version.ToString() : string.Empty;

            MessageBox.Show(string.Format(Resources.AboutMsg, version), Resources.AboutButton, MessageBoxButtons.OK, MessageBoxIcon.Information);

            if (this.CommandExecuted != null)
            {
                this.CommandExecuted(ctx);
            }

            return true;
        }

        public object TargetObject => BridgeProjectContext.Instance;

        public string DisplayName => Resources.AboutButton;
    }
}
