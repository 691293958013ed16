/*
 * Checks that DBVersion parses four dot-separated parts, orders versions through both < and
 * CompareTo, and prints a fixed-width form. The fourth part parsed from "25" equals 0.25 passed to
 * the numeric constructor.
 */
using System;
using DorriVia;
using Xunit;

public class DBVersionTests
{
    [Fact]
    public void TwoVersionsCompareAndPrintBack()
    {
        var older = new DBVersion("10.2.3.25");
        var newer = new DBVersion("10.2.4.0");

        Assert.True(older < newer);
        Assert.Equal(-1, older.CompareTo(newer));
        Assert.Equal("10.02.03.25000", older.ToString());
        Assert.Equal("10.02.04.000000", newer.ToString());
        Assert.Equal(new DBVersion(10, 2, 3, 0.25), older);
    }

    [Theory]
    [InlineData("1.2.3", typeof(ArgumentException))]
    [InlineData("1.2.3.4.5", typeof(ArgumentException))]
    [InlineData("1.x.3.4", typeof(FormatException))]
    public void MalformedVersionIsRefused(string text, Type expected)
    {
        // Three or five parts throw ArgumentException, while a non-numeric part throws
        // FormatException.
        Assert.Throws(expected, () => new DBVersion(text));
    }
}
