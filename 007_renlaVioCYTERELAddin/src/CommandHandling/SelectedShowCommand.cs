/*
 * Toggles a show-selected mode on the add-in's document panel. The command is enabled only when
 * the takeoff setup exists, the panel is visible, the active document has at least one selected
 * item, the versions match and no objects are duplicated. This is checked at construction and
 * again on every IsEnabled read. Execute flips the checked flag and asks the panel to show the
 * selection, and passes the panel to both command events.
 */
using renlaVio.CYTEREL.Addin.IPC;
using renlaVio.CYTEREL.Addin.Utils;
using System;
using System.Linq;
using Application = Autodesk.Navisworks.Api.Application;

namespace renlaVio.CYTEREL.Addin.CommandHandling
{
    public class SelectedShowCommand : IControlCommand
    {
        private bool isEnabled;
        private bool isChecked;

        public SelectedShowCommand()
        {
            isEnabled = ControlCommandHelper.IsTakeoffSetup && ControlCommandHelper.IsPanelVisible && Application.ActiveDocument.CurrentSelection.SelectedItems.Any() && BridgeProjectContext.Instance.NotSetVersionOrMatch() && BridgeProjectContext.Instance.NotDuplicatedObjects;
            isChecked = false;
        }

        public event Action<object> CommandExecuting;
        public event Action<object> CommandExecuted;
        public event Action<object> EnabledChanged;
        public event Action<object> CheckedChanged;

        public bool IsEnabled
        {
            get
            {
                isEnabled = ControlCommandHelper.IsTakeoffSetup && ControlCommandHelper.IsPanelVisible && Application.ActiveDocument.CurrentSelection.SelectedItems.Any() && BridgeProjectContext.Instance.NotSetVersionOrMatch() && BridgeProjectContext.Instance.NotDuplicatedObjects;
                return isEnabled;
            }
            set
            {
                if (this.EnabledChanged != null)
                {
                    this.EnabledChanged(this.TargetObject);
                }
                isEnabled = value;
            }
        }

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                this.isChecked = value;
                if (this.CheckedChanged != null)
                {
                    this.CheckedChanged(this.TargetObject);
                }
            }
        }

        public bool Execute()
        {
            // TargetObject looks the panel up on each access. When the lookup returns null or
            // another type, no event fires, the checked flag stays unchanged and Execute returns
            // false.
            if (this.TargetObject is renlaVioDocPanel docPanel)
            {
                if (this.CommandExecuting != null)
                {
                    this.CommandExecuting(docPanel);
                }

                // The flag is flipped before ShowSelected runs, so CheckedChanged handlers fire
                // before the panel shows the selection.
                IsChecked = !IsChecked;
                docPanel.ShowSelected();
                if (this.CommandExecuted != null)
                {
                    this.CommandExecuted(docPanel);
                }
                return true;
            }
            return false;
        }


        public object TargetObject => ControlCommandHelper.GetDocPanel();

        public string DisplayName => Resources.SelectedShow;
    }
}
