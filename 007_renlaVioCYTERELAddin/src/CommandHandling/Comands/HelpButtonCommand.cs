/*
 * Opens the add-in's help file at its contents topic, with the add-in control as the parent of the
 * help window. The command starts enabled and checked, and its flags only change through the
 * setters. Execute raises the executing and executed events around the help call and returns true.
 */
using System;
using System.Windows.Forms;
using renlaVio.Shared.Utils;
using renlaVio.CYTEREL.Addin.Utils;
using renlaVio.CYTEREL.Addin.IPC;

namespace renlaVio.CYTEREL.Addin.CommandHandling.Comands
{
	public class HelpButtonCommand : IControlCommand
	{
		private bool isEnabled;
		private bool isChecked;

		public HelpButtonCommand()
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

			// HelpNavigator.Topic together with Contents.html opens that named topic inside the
			// file at AppConstants.HelpDocPath.
			Help.ShowHelp(ControlCommandHelper.GetrenlaVioControl(), AppConstants.HelpDocPath, HelpNavigator.Topic, "Contents.html");

			if (this.CommandExecuted != null)
			{
				this.CommandExecuted(ctx);
			}

			return true;
		}

		public object TargetObject => BridgeProjectContext.Instance; 

		public string DisplayName => Resources.HelpButton;
	}
}
