/*
 * Pins how ValueFormatter turns user text into a stored column value. Text made only of digits has
 * its spaces removed and is right-justified to the given width, and the skip mode lets one decimal
 * point count among those digits. Any other text is only trimmed at the end. RightJustify and
 * IsAllDigits are also tested directly.
 */
using System;
using DorriVia.Data;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Job: text formatting (ValueFormatter).
    /// </summary>
    public class ValueFormatterTests
    {
        [Fact]
        public void FormatUserTextToDBText_DigitsAreRightJustified()
        {
            // The spaces in " 12 3" are dropped, leaving three digits padded on the left to width
            // 6.
            Assert.Equal("   123", ValueFormatter.FormatUserTextToDBText(" 12 3", 6, ValueFormatSkipNonDigitMode.DoNotSkipNonDigits));
            // With SkipFirstDecimal the point is tolerated, so "12.5" is padded just like plain
            // digits.
            Assert.Equal("  12.5", ValueFormatter.FormatUserTextToDBText("12.5", 6, ValueFormatSkipNonDigitMode.SkipFirstDecimal));
        }

        [Fact]
        public void FormatUserTextToDBText_OtherTextKeepsInnerSpaces()
        {
            // Text that is not all digits keeps its inner space and loses only the trailing one,
            // with no padding.
            Assert.Equal("AB 1", ValueFormatter.FormatUserTextToDBText("AB 1 ", 6, ValueFormatSkipNonDigitMode.DoNotSkipNonDigits));
            // Without the skip mode a decimal point makes the text non-numeric, so it comes back
            // unpadded.
            Assert.Equal("12.5", ValueFormatter.FormatUserTextToDBText("12.5", 6, ValueFormatSkipNonDigitMode.DoNotSkipNonDigits));
        }

        [Fact]
        public void FormatUserTextToDBText_BlankIsEmpty()
        {
            // Null or blank input becomes an empty string, not a run of padding spaces.
            Assert.Equal(string.Empty, ValueFormatter.FormatUserTextToDBText(null, 6, ValueFormatSkipNonDigitMode.DoNotSkipNonDigits));
            Assert.Equal(string.Empty, ValueFormatter.FormatUserTextToDBText("   ", 6, ValueFormatSkipNonDigitMode.DoNotSkipNonDigits));
        }

        [Fact]
        public void RightJustify_PadsOrTruncates()
        {
            // Shorter input is padded on the left, equal length is unchanged, and longer input
            // keeps its leftmost characters ("12345" at width 3 gives "123"). Null becomes all
            // spaces, and a negative width throws.
            Assert.Equal("  ab", ValueFormatter.RightJustify("ab", 4));
            Assert.Equal("ab", ValueFormatter.RightJustify("ab", 2));
            Assert.Equal("123", ValueFormatter.RightJustify("12345", 3));
            Assert.Equal("   ", ValueFormatter.RightJustify(null, 3));
            Assert.Throws<ArgumentOutOfRangeException>(() => ValueFormatter.RightJustify("ab", -1));
        }

        [Fact]
        public void IsAllDigits()
        {
            Assert.True(ValueFormatter.IsAllDigits("0123", ValueFormatSkipNonDigitMode.DoNotSkipNonDigits));
            // An empty string counts as all digits.
            Assert.True(ValueFormatter.IsAllDigits(string.Empty, ValueFormatSkipNonDigitMode.DoNotSkipNonDigits));
            Assert.False(ValueFormatter.IsAllDigits("1.5", ValueFormatSkipNonDigitMode.DoNotSkipNonDigits));
            Assert.True(ValueFormatter.IsAllDigits("1.5", ValueFormatSkipNonDigitMode.SkipFirstDecimal));
            // SkipFirstDecimal allows only one point, and a letter still fails.
            Assert.False(ValueFormatter.IsAllDigits("1.5.2", ValueFormatSkipNonDigitMode.SkipFirstDecimal));
            Assert.False(ValueFormatter.IsAllDigits("12a", ValueFormatSkipNonDigitMode.SkipFirstDecimal));
        }
    }
}
