using System;
using Sage.IO;

namespace Sage.UserInteraction.Progress.ComCallableWrappers
{
	/// <summary>
	/// Text changes raise ProgressTextChanged and SetTitle raises TitleChanged, which lets a window
	/// mirror the writer.
	/// </summary>
	public interface IMarqueeProgressWriter
	{
		event StringWrittenHandler ProgressTextChanged;

		event StringWrittenHandler TitleChanged;
		
		/// <summary>
		/// Sets the window title; listeners receive the new title through TitleChanged.
		/// </summary>
		void SetTitle(string title);

		/// <summary>
		/// Clears the text of the window.
		/// </summary>
		void ClearText();

		/// <summary>
		/// Overwrites the text of the window with provided text.
		/// </summary>
		void WriteText(string text);

		/// <summary>
		/// Appends text onto the existing text.
		/// </summary>
		void AppendText(string text);

		/// <summary>
		/// Retrieves the text in the window.
		/// </summary>
		string GetText();

	}
}
