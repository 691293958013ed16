using System;

namespace Sage.UserInteraction.TaskDialog
{
	/// <summary>
	/// Bits of the native TASKDIALOG_FLAGS; the emulated dialog reads the same bits.
	/// </summary>
	[Flags]
	public enum TaskDialogFlags
	{
		None = 0,
		EnableHyperlinks = 0x0001,
		UseHIconMain = 0x0002,
		UseHIconFooter = 0x0004,
		UseCommandLinks = 0x0010,
		ExpandedByDefault = 0x0080,
		VerificationFlagChecked = 0x0100,
		ShowProgressBar = 0x0200,
		ShowMarqueeProgressBar = 0x0400,
		NoDefaultRadioButton = 0x4000,
		CanBeMinimized = 0x8000
	}
}
