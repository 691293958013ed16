using System;

namespace Sage.Preferences
{
	/// <summary>
	/// Defines additional text formatting done during printing
	/// </summary>
	[Flags]
	public enum TextIgnoreOptions
	{
		/// <summary>
		/// No additional formatting
		/// </summary>
		None = 0x0000,
		/// <summary>
		/// Ignore foreground color
		/// </summary>
		Fore = 0x0001,
		/// <summary>
		/// Ignore background color
		/// </summary>
		Back = 0x0002,
		/// <summary>
		/// Ignore font settings
		/// </summary>
		Font = 0x0004
	} ;
}
