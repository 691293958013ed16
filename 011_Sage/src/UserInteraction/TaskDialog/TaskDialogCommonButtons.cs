using System;

namespace Sage.UserInteraction.TaskDialog
{
	/// <summary>
	/// The common push buttons of a task dialog. The values are the bits of the native
	/// TASKDIALOG_COMMON_BUTTON_FLAGS, so they combine, and each member is exactly one button.
	/// </summary>
	[Flags]
	public enum TaskDialogCommonButtons
	{
		None = 0,
		OK = 0x0001,
		Yes = 0x0002,
		No = 0x0004,
		Cancel = 0x0008,
		Retry = 0x0010,
		Close = 0x0020
	}
}
