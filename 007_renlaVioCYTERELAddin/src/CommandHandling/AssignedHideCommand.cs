/*
 * Implements a toggle command that hides the model items the bridge context treats as assigned,
 * and asks for confirmation through a warning form before switching it on. The enabled state comes
 * from the takeoff setup, panel visibility, version match and duplicate-object checks. The checked
 * state starts from the context's current assigned-hide state. Execute flips the checked flag,
 * clears hidden flags in the active document and then lets the context apply its hiding, with the
 * executing and executed events raised around that work.
 */
using renlaVio.CYTEREL.Addin.Forms;
using renlaVio.CYTEREL.Addin.IPC;
using renlaVio.CYTEREL.Addin.Utils;
using System;
using System.Windows.Forms;
using Application = Autodesk.Navisworks.Api.Application;

namespace renlaVio.CYTEREL.Addin.CommandHandling
{
    public class AssignedHideCommand : IControlCommand
    {
        /// <summary>
        /// Created once in the constructor, so the same form instance is shown on every
        /// confirmation.
        /// </summary>
        private HideAssignedWarningForm warningForm;

        public AssignedHideCommand()
        {
            isEnabled = ControlCommandHelper.IsTakeoffSetup && ControlCommandHelper.IsPanelVisible && BridgeProjectContext.Instance.NotSetVersionOrMatch() && BridgeProjectContext.Instance.NotDuplicatedObjects;
            isChecked = BridgeProjectContext.Instance.IsAssignedHideOn();

            this.warningForm = new HideAssignedWarningForm();
        }

        public event Action<object> CommandExecuting;
        public event Action<object> CommandExecuted;
        public event Action<object> EnabledChanged;
        public event Action<object> CheckedChanged;

        private bool isEnabled;
        private bool isChecked;

        public bool IsEnabled
        {
            get
            {
                // Recomputed on every read, so a value given to the setter only lasts until the
                // next get.
                isEnabled = ControlCommandHelper.IsTakeoffSetup && ControlCommandHelper.IsPanelVisible && BridgeProjectContext.Instance.NotSetVersionOrMatch() && BridgeProjectContext.Instance.NotDuplicatedObjects;
                return isEnabled;
            }
            set
            {
                if (this.EnabledChanged != null)
                {
                    EnabledChanged(this.TargetObject);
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

            // Turning the toggle off skips the dialog. Turning it on only goes ahead when the
            // dialog returns OK; otherwise the state stays unchanged, but both events still fire.
            if (this.IsChecked || warningForm.ShowWarningDialog() == DialogResult.OK)
            {
                IsChecked = !IsChecked;
                // Clearing every hidden flag first means HideAssigned starts from a fully visible
                // model, whichever way the toggle moved.
                Application.ActiveDocument.Models.ResetAllHidden();
                ctx.HideAssigned();
			}

			if (this.CommandExecuted != null)
			{
				this.CommandExecuted(ctx);
			}

			return true;
		}

		public object TargetObject => renlaVio.CYTEREL.Addin.IPC.BridgeProjectContext.Instance;

        public string DisplayName => Resources.AssignedHide;
    }
}
