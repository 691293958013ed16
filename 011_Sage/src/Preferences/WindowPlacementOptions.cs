/*
 * Bit flags for window placement that can be combined; None (zero) sets no option.
 */
using System;

namespace Sage.Preferences
{
	[Flags]
	public enum WindowPlacementOptions
	{
		None = 0,
		SetMinPosition = 0x0001,
		RestoreMaximized = 0x0002,
		AsyncWindowPlacement = 0x0004
	};
}
