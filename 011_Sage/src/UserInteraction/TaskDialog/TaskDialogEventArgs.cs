using System;

namespace Sage.UserInteraction.TaskDialog
{
	/// <summary>
	/// Carries one notification of a task dialog: what happened and its data (a button or radio
	/// id, a hyperlink target, or the timer value).
	/// </summary>
	public class TaskDialogEventArgs : EventArgs
	{
		public TaskDialogEventArgs(CallbackAction action, object callbackData)
		{
			this.Action = action;
			this.CallbackData = callbackData;
		}

		public CallbackAction Action { get; }

		public object CallbackData { get; }
	}
}
