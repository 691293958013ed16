using System;

namespace Sage.WinForms
{
	/// <summary>
	/// Represents commonly used filter text for use with the OpenFileDialog and 
	/// SaveFileDialog controls.
	/// </summary>
	[Flags]
	public enum DefaultFileFilters
	{
		/// <summary>
		/// No filter values are applied. 
		/// </summary>
		None = 0,
		/// <summary>
		/// Represents file text containing all files: *.*
		/// </summary>
		AllFiles = 0x1,
		/// <summary>
		/// Represents file text containing all Text files: *.txt
		/// </summary>
		Text = 0x2,
		/// <summary>
		/// Represents file text containing all Rich Text files: *.rtf
		/// </summary>
		Rtf = 0x04,
		/// <summary>
		/// Represents file text containing all Bitmap image files: *.bmp
		/// </summary>
		Bmp = 0x08,
		/// <summary>
		/// Represents file text containing all JPeg image files: *.jpg;*.jpeg
		/// </summary>
		Jpeg = 0x10,
		/// <summary>
		/// Represents file text containing all Portable Network Graphic image 
		/// files: *.png
		/// </summary>
		Png = 0x20,
		/// <summary>
		/// Represents file text containing all Graphic Interchange Format image 
		/// files: *.gif
		/// </summary>
		Gif = 0x40,
		/// <summary>
		/// Represents file text containing all image files: 
		/// *.bmp;*.jpg;*.jpeg;*.png;*.gif
		/// </summary>
		AllImages = 0x80,
		/// <summary>
		/// Represents file text containing all Microsoft Project files: *.mpp
		/// </summary>
		MicrosoftProject = 0x100,
		/// <summary>
		/// Represents file text containing all Portable Document Format (pdf) files: *.pdf
		/// </summary>
		Pdf = 0x200,
		/// <summary>
		/// Represents file text containing all Extensible Markup Language (xml) files: *.xml
		/// </summary>
		Xml = 0x400,
		/// <summary>
		/// Represents file text containing all Microsoft Access Database files: *.mdb
		/// </summary>
		MicrosoftAccessMdb = 0x800,
		/// <summary>
		/// Represents file text containing all Executable Files: *.exe.
		/// </summary>
		Exe = 0x1000,
	}
}
