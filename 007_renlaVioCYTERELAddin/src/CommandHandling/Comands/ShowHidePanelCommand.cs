/*
 * Toolbar command that shows or hides the add-in's docked panel. The checked state is read from
 * the panel's visibility on each read. The panel is fetched again from ControlCommandHelper on
 * each access, so the command always works on the current panel.
 */
using renlaVio.CYTEREL.Addin.Utils;

namespace renlaVio.CYTEREL.Addin.CommandHandling.Comands
{
    internal class ShowHidePanelCommand : IControlCommand
    {
        private bool isEnabled;
        private bool isChecked;

        public ShowHidePanelCommand()
        {
            isEnabled = true;
            isChecked = ControlCommandHelper.IsPanelVisible;
        }

        public event System.Action<object> CommandExecuting;
        public event System.Action<object> CommandExecuted;

        public event System.Action<object> EnabledChanged;
        public event System.Action<object> CheckedChanged;

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                EnabledChanged?.Invoke(TargetObject);
                isEnabled = value;
            }
        }

        public bool IsChecked
        {
            get
            {
                // Overwrites the stored flag so the button follows visibility changes made
                // elsewhere.
                isChecked = ControlCommandHelper.IsPanelVisible;
                return isChecked;
            }
            set
            {
                isChecked = value;
                CheckedChanged?.Invoke(TargetObject);
            }
        }

        public bool Execute()
        {
            renlaVioDocPanel panel = TargetObject as renlaVioDocPanel;
            CommandExecuting?.Invoke(panel);
            // With no panel nothing is toggled, and IsChecked is then set to false.
            if (panel != null) panel.Visible = !panel.Visible;
            // The setter stores the value, then raises CheckedChanged with the panel.
            IsChecked = panel != null && panel.Visible;
            CommandExecuted?.Invoke(panel);
            return true;
        }

        public object TargetObject => ControlCommandHelper.GetDocPanel();
        public string DisplayName => Resources.ShowPanel;
    }
}
