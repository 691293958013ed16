using System.Runtime.InteropServices;

namespace Sage.UserInteraction.TaskDialog
{
	/// <summary>
	/// A custom button or radio button: the id the dialog returns and its text. The layout is the
	/// native TASKDIALOG_BUTTON, so the launcher copies it into unmanaged memory as it is.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Unicode)]
	public struct TaskDialogButton
	{
		private int buttonId;
		[MarshalAs(UnmanagedType.LPWStr)]
		private string buttonText;

		public TaskDialogButton(int buttonId, string buttonText)
		{
			this.buttonId = buttonId;
			this.buttonText = buttonText;
		}

		public int ButtonId
		{
			get { return this.buttonId; }
			set { this.buttonId = value; }
		}

		public string ButtonText
		{
			get { return this.buttonText; }
			set { this.buttonText = value; }
		}
	}
}
