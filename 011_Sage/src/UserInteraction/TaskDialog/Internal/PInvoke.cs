/*
 * Declares the native TaskDialogIndirect entry point in comctl32.dll, which shows a task dialog
 * from a config structure.
 */
using System.Runtime.InteropServices;

namespace Sage.UserInteraction.TaskDialog.Internal
{
	internal static class PInvoke
	{
		/// <summary>
		/// Returns an HRESULT as uint; the pressed button, the chosen radio button and the
		/// verification checkbox state come back through the out parameters.
		/// </summary>
		[DllImport("comctl32.dll", EntryPoint = "TaskDialogIndirect", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern uint TaskDialogIndirect( [In] ref TaskDialogConfig pTaskConfig, out int pnButton,
			out int pnRadioButton, [MarshalAs(UnmanagedType.Bool)] out bool pfVerificationFlagChecked);
	}
}
