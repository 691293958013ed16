/*
 * Values match the standard Win32 command identifiers reported for the pressed button.
 */
using System;

namespace Sage.UserInteraction.TaskDialog
{
	[Flags]
	public enum TaskDialogResult
	{
		Failed = 0,
		IDOK = 1,
		IDCANCEL = 2,
		IDRETRY = 4,
		IDIGNORE = 5,
		IDYES = 6,
		IDNO = 7,
		IDCLOSE = 8
	}
}
