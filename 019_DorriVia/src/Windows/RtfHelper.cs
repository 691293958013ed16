namespace DorriVia.Windows
{
    using Sage;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Provides functionality to help with mani upulating Rtf text.
    /// </summary>
    internal static class RtfHelper
    {
        /// <summary>
        /// Concatenate the two provided text items as a single RTF string.
        /// </summary>
        /// <param name="text1">The first text string</param>
        /// <param name="text2">The second text string</param>
        /// <returns>The concatenated text code as Rtf</returns>
        internal static string Concatenate(string text1, string text2)
        {
            // Null inputs act as empty text, so the result is never null.
            text1 = text1 ?? string.Empty;
            text2 = text2 ?? string.Empty;

            bool isRtf1 = IsRtf(text1);
            bool isRtf2 = IsRtf(text2);

            // Two plain strings are joined directly without a RichTextBox. In this case the result
            // is plain text, not RTF.
            if (!isRtf1 && !isRtf2)
            {
                return text1 + text2;
            }

            using (RichTextBox rtfBox = new RichTextBox())
            {
                if (isRtf1)
                {
                    rtfBox.Rtf = text1;
                }
                else
                {
                    rtfBox.Text = text1;
                }

                // The caret goes to the end, so the second item is inserted after the first rather
                // than replacing it.
                rtfBox.Select(rtfBox.Rtf.Length, 0);

                if (isRtf2)
                {
                    rtfBox.SelectedRtf = text2;
                }
                else
                {
                    rtfBox.SelectedText = text2;
                }

                return rtfBox.Rtf;
            }
        }

        /// <summary>
        /// Determines if the provided text reference is an Rtf string.
        /// </summary>
        /// <param name="text">The text reference to test</param>
        /// <returns>true if the text reference is an Rtf string, otherwise false</returns>
        private static bool IsRtf(string text)
        {
            // The prefix check skips creating a RichTextBox for text that cannot be RTF.
            if (text == null || !text.StartsWith(@"{\rtf", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            using (RichTextBox rtfBox = new RichTextBox())
            {
                // Text that starts like RTF but fails to load counts as plain text and is inserted
                // literally.
                try
                {
                    rtfBox.Rtf = text;
                    return true;
                }
                catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
                {
                    return false;
                }
            }
        }
    }
}
