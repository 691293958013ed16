/*
 * A checkable command tied to the add-in's document panel. Its Execute only flips the checked
 * flag, which raises CheckedChanged between the executing and executed events, each with the panel
 * as argument. It is enabled under the same takeoff, panel visibility, version and
 * duplicate-object conditions as the other panel commands, and these are re-evaluated on each
 * IsEnabled read.
 */
using renlaVio.CYTEREL.Addin.IPC;
using renlaVio.CYTEREL.Addin.Utils;
using System;

namespace renlaVio.CYTEREL.Addin.CommandHandling
{
	public class SyncQWorkbookCommand : IControlCommand
	{
		private bool isEnabled;
		private bool isChecked;

		public SyncQWorkbookCommand()
		{
			isEnabled = ControlCommandHelper.IsTakeoffSetup && ControlCommandHelper.IsPanelVisible && BridgeProjectContext.Instance.NotSetVersionOrMatch() && BridgeProjectContext.Instance.NotDuplicatedObjects;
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
				isEnabled = ControlCommandHelper.IsTakeoffSetup && ControlCommandHelper.IsPanelVisible && BridgeProjectContext.Instance.NotSetVersionOrMatch() && BridgeProjectContext.Instance.NotDuplicatedObjects;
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
			// Without a document panel, nothing is toggled, no events fire and false is returned.
			if (this.TargetObject is renlaVioDocPanel docPanel)
			{
				if (this.CommandExecuting != null)
				{
					this.CommandExecuting(docPanel);
				}

				IsChecked = !IsChecked;

				if (this.CommandExecuted != null)
				{
					this.CommandExecuted(docPanel);
				}
				return true;
			}
			return false;
		}



		public object TargetObject => ControlCommandHelper.GetDocPanel();
		public string DisplayName => Resources.SyncQWorkbook;
	}
}
