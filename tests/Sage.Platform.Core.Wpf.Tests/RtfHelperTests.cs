/*
 * Checks RtfHelper.Concatenate joining RTF with plain text into one RTF document, and joining two
 * plain strings as plain text.
 */
using System.Windows.Forms;
using Sage.Wpf.Utilities;
using Xunit;

namespace Sage.Platform.Core.Wpf.Tests
{
    public class RtfHelperTests
    {
        [Fact]
        public void RichAndPlainTextJoinIntoOneRtfDocument()
        {
            string rtf;
            using (var rtb = new RichTextBox { Text = "Concrete " })
            {
                rtf = rtb.Rtf;
            }

            // The plain second part is merged into the RTF document, so reading it back shows both
            // words as text rather than raw markup.
            string joined = RtfHelper.Concatenate(rtf, "slab");

            Assert.StartsWith(@"{\rtf", joined);
            using (var rtb = new RichTextBox { Rtf = joined })
            {
                // Mono's RichTextBox keeps the first document's paragraph end between the two parts.
                Assert.Matches(@"^Concrete\s+slab\s*$", rtb.Text);
            }
        }

        [Theory]
        [InlineData("a", "b", "ab")]
        [InlineData(null, null, "")]
        public void PlainTextStaysPlain(string first, string second, string expected)
        {
            // Two plain strings are simply joined, and two nulls give an empty string.
            Assert.Equal(expected, RtfHelper.Concatenate(first, second));
        }
    }
}
