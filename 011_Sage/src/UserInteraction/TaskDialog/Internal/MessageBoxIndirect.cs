using System.Windows.Forms;

namespace Sage.UserInteraction.TaskDialog.Internal
{
	/// <summary>
	/// Message-box conventions the emulated dialog shares with the system: the Help button id and
	/// the mapping of a dialog result id to a WinForms DialogResult.
	/// </summary>
	internal static class MessageBoxIndirect
	{
		/// <summary>
		/// IDHELP (9): a click raises the callback but does not close the dialog.
		/// </summary>
		internal static readonly TaskDialogButton HelpButton = new TaskDialogButton(9, Resources.Strings.HelpButton);

		internal static DialogResult ConvertDialogResult(TaskDialogResult result)
		{
			switch (result)
			{
				case TaskDialogResult.IDOK:
					return DialogResult.OK;
				case TaskDialogResult.IDCANCEL:
				case TaskDialogResult.IDCLOSE:
					return DialogResult.Cancel;
				case TaskDialogResult.IDRETRY:
					return DialogResult.Retry;
				case TaskDialogResult.IDIGNORE:
					return DialogResult.Ignore;
				case TaskDialogResult.IDYES:
					return DialogResult.Yes;
				case TaskDialogResult.IDNO:
					return DialogResult.No;
				default:
					return DialogResult.None;
			}
		}
	}
}
