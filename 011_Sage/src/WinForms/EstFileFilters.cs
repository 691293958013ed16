using System;

namespace Sage.WinForms
{
	/// <summary>
	/// The values start at 0x80000 so they sit above every DefaultFileFilters bit, which lets both
	/// sets be combined in one mask without overlap.
	/// </summary>
	[Flags]
	public enum EstFileFilters
	{
		/// <summary>
		/// No filter values are applied.
		/// </summary>
		None = 0,
		/// <summary>
		/// Represents files with the extension *.rptx (Satori Report Generator report templates).
		/// </summary>
		EstimatingReport = 0x80000,
		/// <summary>
		/// Represents files with the extensions that are commonly attached to emails. Including:
		/// *.pdf;*.doc;*.docx;*.xls;*.xlsx;*.ppt;*.pptx;*.jpg;*.jpeg;*.png;*.gif;*.bmp;*.zip
		/// </summary>
		CommonAttachments = 0x100000
	}
}
