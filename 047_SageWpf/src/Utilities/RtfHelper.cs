using System;
using System.Windows.Forms;
using Sage;

namespace Sage.Wpf.Utilities
{
    /// <summary>
    /// Utilities used to work with rich text
    /// </summary>
    public static class RtfHelper
    {
        /// <summary>
        /// Concatenates two strings. The strings may be plain or rich text.
        /// </summary>
        /// <param name="text1">The first string.</param>
        /// <param name="text2">The second string.</param>
        /// <returns>A plain or rich text string depending on the strings formats.</returns>
        public static string Concatenate(string text1, string text2)
        {
            // Null is treated as empty so both checks and the plain join never see null; two nulls
            // give an empty string.
            text1 = text1 ?? string.Empty;
            text2 = text2 ?? string.Empty;

            bool isRtf1 = IsRtf(text1);
            bool isRtf2 = IsRtf(text2);

            // If neither are rtf, just concatenate them.
            if (!isRtf1 && !isRtf2)
            {
                // Only when both are plain does the result stay plain.
                return text1 + text2;
            }

            // Use rtb to concatenate rtf.
            using (var rtb = new RichTextBox())
            {
                // Append rtf text1 or text.
                if (isRtf1)
                {
                    rtb.Rtf = text1;
                }
                else
                {
                    // Plain first text is loaded as text, so the result is still one RTF document.
                    rtb.Text = text1;
                }

                // Select end of text.
                rtb.Select(rtb.Rtf.Length, 0);

                // Append rtf text2 or text.
                if (isRtf2)
                {
                    rtb.SelectedRtf = text2;
                }
                else
                {
                    rtb.SelectedText = text2;
                }

                // Return rtb rtf.
                return rtb.Rtf;
            }
        }

        /// <summary>
        /// Determines if <see cref="text"/> is a RTF.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        private static bool IsRtf(string text)
        {
            // Not null and starts with RTF magic string.
            if (text == null || !text.StartsWith(@"{\rtf", StringComparison.OrdinalIgnoreCase))
            {
                // The cheap prefix check skips creating a control for most plain text.
                return false;
            }

            // Starts with RTF magic string, but may not be an RTF anyway.
            using (var rtb = new RichTextBox())
            {
                try
                {
                    // Loading into a RichTextBox is the only test that the markup parses, so text
                    // that merely starts with the RTF header but fails to load counts as plain.
                    rtb.Rtf = text;
                    return true;
                }
                catch (Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
                {
                    // Only exceptions the filter accepts mean plain text; any other exception
                    // propagates to the caller.
                    return false;
                }
            }
        }
    }
}
