using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using DorriVia.Resources;
using System.Globalization;

namespace DorriVia.Data.Validation
{
	/// <summary>
    /// Provides validation methods for <c>Amount</c> properties in the Bid Amounts tab of a project (ie. <see cref="BidAmountEntity"/>).
    /// </summary>
    /// <seealso href="cref:DorriVia.ErrorHandling#string-length">Error Handling - String Length</seealso>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static class BidAmountValidator
    {
        #region Public Members

        /// <summary>
        /// An estimate Bid Amount value may be from 0 to this value.
        /// </summary>
        public const double MaximumAmount = 9.9999999999999e+13;

        /// <summary>
        /// Determines if the <c>Amount</c> property value is valid.
        /// </summary>
        /// <param name="value">The value to be validated.</param>
        /// <returns><see langword="true"/> if the value is valid; otherwise, <see langword="false"/>.</returns>
        public static bool IsValid(double value) => value >= 0 && value <= MaximumAmount;

        /// <summary>
        /// Determines if the <c>Amount</c> property value is valid.
        /// </summary>
        /// <param name="value">The value to be validated.</param>
        /// <returns>An empty string if validation succeeds. If validation fails, an error message is returned.</returns>
        public static string TryValidate(double value)
        {
            // Inclusive bounds: 0 and 9.9999999999999e+13 pass, negatives fail; NaN fails both
            // comparisons and is rejected.
            if (!IsValid(value)) return string.Format(CultureInfo.CurrentCulture, ValidationStrings.InvalidValueOutOfRange, 0, MaximumAmount);
            return string.Empty;
        }

        #endregion

        #region Internal/Private Members

        /// <summary>
        /// Skips other properties; an error, if any, is recorded under the candidate property name.
        /// </summary>
        internal static void TryValidateProperty(string propertyNameToValidate, string candidatePropertyName, double value, ICollection<ValidationResult> results)
        {
            if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName)) return;
            PropertyValidator.AddError(TryValidate(value), candidatePropertyName, results);
        }

        #endregion
    }
}
