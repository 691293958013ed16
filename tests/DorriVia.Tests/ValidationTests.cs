/*
 * Pins the behavior of the static validators by probing each rule at its boundary values. Results
 * come back three ways: IsValid returns a bool, TryValidate returns a message that is empty when
 * the value passes, and the TryValidateProperty family appends ValidationResult entries to a
 * shared list. In the property forms a null first argument validates, while a different property
 * name skips the check, so several calls can share one list and only failures add entries. The
 * category and time tests show how a leading flag or sibling values change the limits applied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data;
using DorriVia.Data.Validation;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Job: validation (Data/Validation), one test per rule.
    /// </summary>
    public class DBNameValidatorTests
    {
        /// <summary>
        /// A passing name yields string.Empty rather than null, which is how callers tell success
        /// from a message.
        /// </summary>
        [Fact]
        public void ValidName() => Assert.Equal(string.Empty, DBNameValidator.TryValidate("Estimates_2024"));

        /// <summary>
        /// An empty string is reported as not provided, a different message from the one for a name
        /// made only of spaces.
        /// </summary>
        [Fact]
        public void Blank() => Assert.Equal("The database name must be provided.", DBNameValidator.TryValidate(""));

        /// <summary>
        /// IsValid applies the same rules as a bool, and a null name is refused rather than
        /// throwing.
        /// </summary>
        [Fact]
        public void Null() => Assert.False(DBNameValidator.IsValid(null));

        [Fact]
        public void AllWhiteSpace() => Assert.Equal("The provided name contained only white space characters.", DBNameValidator.TryValidate("   "));

        [Fact]
        public void TooLong()
        {
            // 123 characters is the longest accepted name, and one more character triggers the
            // length message.
            Assert.Equal(string.Empty, DBNameValidator.TryValidate(new string('a', 123)));
            Assert.StartsWith("The provided name exceeded the maximum length", DBNameValidator.TryValidate(new string('a', 124)));
        }

        [Fact]
        public void EmbeddedWhiteSpace() => Assert.StartsWith("The provided name contained white space", DBNameValidator.TryValidate("My Estimates"));

        /// <summary>
        /// A leading digit is refused even though digits are allowed later in a name, as the
        /// passing "Estimates_2024" shows.
        /// </summary>
        [Fact]
        public void MustStartWithLetter() => Assert.StartsWith("The provided name does not start with a letter", DBNameValidator.TryValidate("1Estimates"));

        /// <summary>
        /// A hyphen is outside the accepted character set, while an underscore is inside it.
        /// </summary>
        [Fact]
        public void UnsupportedCharacter() => Assert.StartsWith("The provided name contains at least one unsupported character", DBNameValidator.TryValidate("Est-2024"));

        [Fact]
        public void ReservedKeyword()
        {
            // Only the keyword as a whole name is refused: the exact text fails, while a longer
            // name containing the same letters passes.
            Assert.Equal("The provided name contains at least one reserved keyword.", DBNameValidator.TryValidate("select"));
            Assert.True(DBNameValidator.IsValid("Selections"));
        }

        [Fact]
        public void TryValidateProperty_AddsResultUnderPropertyName()
        {
            var results = new List<ValidationResult>();
            // A null first argument means this property is validated, so "1x", which starts with a
            // digit, adds one result.
            DBNameValidator.TryValidateProperty(null, "DatabaseName", "1x", results);
            // A different name in the first argument skips the check entirely, which is why
            // exactly one result is found.
            DBNameValidator.TryValidateProperty("Other", "DatabaseName", "1x", results);
            var result = Assert.Single(results);
            // The result is attached to the property name passed second, so a binding can show it
            // beside that field.
            Assert.Equal(new[] { "DatabaseName" }, result.MemberNames);
        }
    }

    public class ValueRangeValidatorTests
    {
        [Fact]
        public void Price_InclusiveRange()
        {
            // Both ends are inclusive: 0 and MaximumPrice pass, and one cent below zero fails.
            Assert.True(PriceValidator.IsValid(0));
            Assert.True(PriceValidator.IsValid(PriceValidator.MaximumPrice));
            Assert.False(PriceValidator.IsValid(-0.01));
            // NaN compares false against both bounds, and the assertion confirms it is still
            // treated as invalid.
            Assert.False(PriceValidator.IsValid(double.NaN));
            // The out-of-range message quotes the upper limit as digits.
            Assert.Contains("99999999999", PriceValidator.TryValidate(1e12));
        }

        [Fact]
        public void BidAmount_InclusiveRange()
        {
            Assert.True(BidAmountValidator.IsValid(BidAmountValidator.MaximumAmount));
            // A negative bid gets a non-empty message, while the maximum itself passes.
            Assert.NotEqual(string.Empty, BidAmountValidator.TryValidate(-1));
        }

        [Fact]
        public void JobSize_InclusiveRange()
        {
            Assert.Equal(string.Empty, JobSizeValidator.TryValidate(JobSizeValidator.MaximumJobSize));
            Assert.NotEqual(string.Empty, JobSizeValidator.TryValidate(-0.01));
        }

        [Fact]
        public void ExpectedDuration_InclusiveRange()
        {
            Assert.True(ExpectedDurationValidator.IsValid(0));
            // One above the maximum fails, so the bound is inclusive but exact.
            Assert.False(ExpectedDurationValidator.IsValid(ExpectedDurationValidator.MaximumExpectedDuration + 1));
        }

        [Fact]
        public void PercentOrDollar_DollarRange()
        {
            // In dollar mode the limit lies between 9999999.99, which passes, and 10000000, which
            // fails.
            Assert.True(PercentOrDollarAmountValidator.IsValid(PercentOrDollar.Dollar, 9999999.99));
            Assert.False(PercentOrDollarAmountValidator.IsValid(PercentOrDollar.Dollar, 10000000));
        }

        [Fact]
        public void PercentOrDollar_PercentRange()
        {
            // Percent mode allows exactly 100 and refuses 100.5, while Undefined mode still
            // rejects a negative amount.
            Assert.True(PercentOrDollarAmountValidator.IsValid(PercentOrDollar.Percent, 100));
            Assert.False(PercentOrDollarAmountValidator.IsValid(PercentOrDollar.Percent, 100.5));
            Assert.False(PercentOrDollarAmountValidator.IsValid(PercentOrDollar.Undefined, -1));
        }

        [Fact]
        public void PhoneNumber_LengthOnly()
        {
            // Only length is checked: null passes, 15 characters is the limit and 16 fails.
            Assert.True(PhoneNumberValidator.IsValid(null));
            Assert.True(PhoneNumberValidator.IsValid(new string('9', 15)));
            Assert.False(PhoneNumberValidator.IsValid(new string('9', 16)));
            Assert.NotEqual(string.Empty, PhoneNumberValidator.TryValidate(new string('9', 16)));
        }
    }

    public class CategoryValidatorTests
    {
        [Fact]
        public void Price_NegativeRejectedForEveryCategory()
        {
            // Negatives fail whichever flag is passed first.
            Assert.False(CategoryPriceValidator.IsValid(true, -1));
            Assert.False(CategoryPriceValidator.IsValid(false, -1));
        }

        [Fact]
        public void Price_UpperBoundOnlyForCostDetailCategories()
        {
            // With the flag true 1e9 is accepted, and with it false the same value exceeds the
            // upper bound.
            Assert.True(CategoryPriceValidator.IsValid(true, 1e9));
            Assert.False(CategoryPriceValidator.IsValid(false, 1e9));
        }

        [Fact]
        public void Price_AtMostThreeDecimals()
        {
            // Three decimal places are accepted, and a fourth fails even though the value is in
            // range.
            Assert.True(CategoryPriceValidator.IsValid(false, 12.345));
            Assert.False(CategoryPriceValidator.IsValid(false, 12.3456));
        }

        [Fact]
        public void ConversionFactor_NegativeRejected() => Assert.False(CategoryConversionFactorValidator.IsValid(true, -0.5));

        [Fact]
        public void ConversionFactor_AtMostSevenDecimals()
        {
            // With the flag false seven decimals pass and eight fail, yet with the flag true the
            // eight-decimal value passes.
            Assert.True(CategoryConversionFactorValidator.IsValid(false, 1.1234567));
            Assert.False(CategoryConversionFactorValidator.IsValid(false, 1.12345678));
            Assert.True(CategoryConversionFactorValidator.IsValid(true, 1.12345678));
        }

        [Fact]
        public void RoundingPrecision_Range()
        {
            // With the flag false the largest tested pass is 9999999.999 and 10000000 fails, while
            // with the flag true a larger five-decimal value passes but a negative still fails.
            Assert.True(CategoryRoundingPrecisionValidator.IsValid(false, 9999999.999));
            Assert.False(CategoryRoundingPrecisionValidator.IsValid(false, 10000000));
            Assert.True(CategoryRoundingPrecisionValidator.IsValid(true, 12345678.12345));
            Assert.False(CategoryRoundingPrecisionValidator.IsValid(true, -1));
        }

        [Fact]
        public void RoundingPrecision_AtMostThreeDecimals() => Assert.False(CategoryRoundingPrecisionValidator.IsValid(false, 1.2346));
    }

    public class TimeValidatorTests
    {
        [Fact]
        public void HoursPerDay_Maximum() => Assert.Contains("24", TimeValidator.TryValidateHoursPerDay(30, 40, 173.33));

        [Fact]
        public void HoursPerDay_Negative() => Assert.False(TimeValidator.IsValidHoursPerDay(-1, 40, 173.33));

        /// <summary>
        /// A day longer than the week (10 against 8) fails even though 10 is under 24.
        /// </summary>
        [Fact]
        public void HoursPerDay_NotAboveWeek() => Assert.False(TimeValidator.IsValidHoursPerDay(10, 8, 173.33));

        /// <summary>
        /// Likewise, a day above the month total (10 against 8) fails.
        /// </summary>
        [Fact]
        public void HoursPerDay_NotAboveMonth() => Assert.False(TimeValidator.IsValidHoursPerDay(10, 40, 8));

        /// <summary>
        /// The three defaults must pass together, so any change to one default has to be checked
        /// against the other two.
        /// </summary>
        [Fact]
        public void HoursPerDay_Defaults() => Assert.True(TimeValidator.IsValidHoursPerDay(TimeValidator.DefaultHoursPerDay, TimeValidator.DefaultHoursPerWeek, TimeValidator.DefaultHoursPerMonth));

        [Fact]
        public void HoursPerWeek_Rules()
        {
            // The week ceiling of 168 appears in its message, and a week above the month total (50
            // against 40) fails.
            Assert.Contains("168", TimeValidator.TryValidateHoursPerWeek(169, 744));
            Assert.False(TimeValidator.IsValidHoursPerWeek(-1, 744));
            Assert.False(TimeValidator.IsValidHoursPerWeek(50, 40));
        }

        [Fact]
        public void HoursPerMonth_InclusiveRange()
        {
            // The month range is 0 to 744 inclusive, and 744.5 is just past it.
            Assert.True(TimeValidator.IsValidHoursPerMonth(0));
            Assert.True(TimeValidator.IsValidHoursPerMonth(744));
            Assert.False(TimeValidator.IsValidHoursPerMonth(744.5));
        }
    }

    public class PropertyValidatorTests
    {
        [Fact]
        public void StringLength()
        {
            var results = new List<ValidationResult>();
            // Null and exactly-maximum strings add nothing, while one character over adds a single
            // result.
            StringValidator.TryValidatePropertyLength(null, "Name", 3, null, results);
            StringValidator.TryValidatePropertyLength(null, "Name", 3, "abc", results);
            Assert.Empty(results);
            StringValidator.TryValidatePropertyLength(null, "Name", 3, "abcd", results);
            Assert.Single(results);
        }

        [Fact]
        public void StringNotNullEmptyLength_AddsOneResult()
        {
            var results = new List<ValidationResult>();
            // An empty value and an overlong value each add one result, each with its own message.
            StringValidator.TryValidatePropertyNotNullEmptyLength(null, "Name", 3, "", results);
            StringValidator.TryValidatePropertyNotNullEmptyLength(null, "Code", 3, "abcd", results);
            Assert.Equal(2, results.Count);
            Assert.NotEqual(results[0].ErrorMessage, results[1].ErrorMessage);
        }

        [Fact]
        public void StringLengths_OneResultPerOverlongItem()
        {
            var results = new List<ValidationResult>();
            // Each item longer than 2 adds its own result: "abc" and "abcd" count, "ab" fits and
            // null is skipped, giving 2.
            StringValidator.TryValidatePropertyLengths(null, "Names", 2, new[] { "ab", "abc", null, "abcd" }, results);
            Assert.Equal(2, results.Count);
        }

        [Fact]
        public void InRange()
        {
            var results = new List<ValidationResult>();
            // The upper bound 2 is inclusive, and 2.5 adds one result.
            ValueValidator.TryValidatePropertyInRange(null, "Count", 0, 2, 2, results);
            Assert.Empty(results);
            ValueValidator.TryValidatePropertyInRange(null, "Count", 0, 2, 2.5, results);
            Assert.Single(results);
        }

        [Fact]
        public void NonEmptyGuid()
        {
            var results = new List<ValidationResult>();
            ValueValidator.TryValidatePropertyNonEmpty(null, "Id", Guid.NewGuid(), results);
            Assert.Empty(results);
            // Guid.Empty counts as a missing value.
            ValueValidator.TryValidatePropertyNonEmpty(null, "Id", Guid.Empty, results);
            Assert.Single(results);
        }

        [Fact]
        public void ParentEntity_EntityOrPositiveId()
        {
            var results = new List<ValidationResult>();
            // With no entity object, a positive id of 5 satisfies the parent check, but an id of 0
            // does not.
            ValueValidator.TryValidatePropertyParentEntity(null, "Parent", null, 5, results);
            Assert.Empty(results);
            ValueValidator.TryValidatePropertyParentEntity(null, "Parent", null, 0, results);
            Assert.Single(results);
        }

        [Fact]
        public void OtherPropertySelected_NothingValidated()
        {
            var results = new List<ValidationResult>();
            // When the first argument names another property, invalid values add nothing, for the
            // string and time validators alike.
            StringValidator.TryValidatePropertyLength("Other", "Name", 1, "abc", results);
            TimeValidator.TryValidatePropertyHoursPerMonth("Other", "Hours", -1, results);
            Assert.Empty(results);
        }
    }
}
