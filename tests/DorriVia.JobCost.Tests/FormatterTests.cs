/*
 * Tests JobCostFormatter against one layout. Cost codes use three sections of 2, 3 and 2
 * characters joined by '-', and jobs use sections of 4 and 2 characters joined by '.', with
 * capitals on. The file also checks that ListData's Format and Parse undo each other and how
 * ListData compares items.
 */
using System;
using System.Collections.Generic;
using DorriVia.JobCost;
using Xunit;

public class FormatterTests
{
    private static JobCostFormatter Formatter()
    {
        var layout = new JobCostSectionDefinitions { JobCapitals = true };
        layout.AddCostCodeSection(2, '-');
        layout.AddCostCodeSection(3, '-');
        // The last section takes no separator, so cost codes read as 12-345-67.
        layout.AddCostCodeSection(2);
        layout.AddJobSection(4, '.');
        layout.AddJobSection(2);
        return new JobCostFormatter(layout);
    }

    [Theory]
    [InlineData("1234567", JobCostFormatFieldType.CostCode, "12-345-67")]
    [InlineData("12-3-67", JobCostFormatFieldType.CostCode, "12-003-67")]
    [InlineData("12-345-6", JobCostFormatFieldType.CostCode, "12-345-06")]
    [InlineData(" ab.cd ", JobCostFormatFieldType.Job, "AB.CD")]
    public void FormatCode_PutsCodeIntoLayout(string code, JobCostFormatFieldType field, string expected)
    {
        // Seven digits with no separators are split by the section widths. A short section is
        // padded with leading zeros, so "3" becomes "003". The job " ab.cd " is trimmed and
        // capitalised, and its shorter first section stays unpadded.
        var info = Formatter().FormatCode(code, field);
        Assert.Equal(ValidationState.ValidCode, info.State);
        Assert.Equal(expected, info.FormattedCode);
    }

    [Theory]
    [InlineData("123456789")]   // longer than the layout
    [InlineData("12/345/67")]   // separator the layout does not use
    [InlineData("12-3456-7")]   // middle section too long
    [InlineData("   ")]         // nothing after trimming
    [InlineData("12345")]       // too short
    public void FormatCode_RejectsInvalidCodes(string code)
    {
        // A rejected code comes back unchanged with the message "Invalid code".
        var info = Formatter().FormatCode(code, JobCostFormatFieldType.CostCode);
        Assert.Equal(ValidationState.InvalidFormat, info.State);
        Assert.Equal(code, info.FormattedCode);
        Assert.Equal("Invalid code", info.Message);
    }

    [Fact]
    public void FormatCode_NoCategoryLayout_IsInvalid()
    {
        // The layout defines no category sections, so any category is invalid. A null code throws
        // instead of being marked invalid.
        Assert.Equal(ValidationState.InvalidFormat, Formatter().FormatCode("L", JobCostFormatFieldType.Category).State);
        Assert.Throws<ArgumentNullException>(() => Formatter().FormatCode(null, JobCostFormatFieldType.Category));
    }

    [Fact]
    public void ListData_ParseUndoesFormat_AndEqualItemsHashAlike()
    {
        // Parse recovers the id and the description even when the description itself contains " -
        // ", and also when the id is empty.
        var parsed = ListData.Parse(ListData.Format("01-100", "Concrete - poured"));
        Assert.Equal("01-100", parsed.Id);
        Assert.Equal("Concrete - poured", parsed.Description);
        parsed = ListData.Parse(ListData.Format(string.Empty, "Walls"));
        Assert.Equal(string.Empty, parsed.Id);
        Assert.Equal("Walls", parsed.Description);
        // Equality and hashing go by the id alone, ignoring case: "ab" matches "AB" although the
        // descriptions differ.
        Assert.Contains(new ListData("ab", "x"), new HashSet<ListData> { new ListData("AB", "y") });
    }
}
