using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using DorriVia.Algorithms;
using DorriVia.Resources;
using System.Globalization;

namespace DorriVia.Data.Validation
{
	/// <summary>
    /// Provides validation methods for <c>ConversionFactor</c> properties from the current column in an estimate's cost categories.
    /// </summary>
    /// <seealso href="cref:DorriVia.ErrorHandling#string-length">Error Handling - String Length</seealso>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static class CategoryConversionFactorValidator
    {
        #region Public Members

        /// <summary>
        /// Zero itself is allowed; only values below it fail.
        /// </summary>
        public const double MinimumValue = 0;

        [Obsolete("This value is obsolete since the constraint has been removed.")]
        public const double MaximumValue = 10000000;
        
        /// <summary>
        /// Applies only to cost categories not used by the estimate; estimate categories are not
        /// checked for decimal places.
        /// </summary>
        public const int MaximumDecimalPlaces = 7;

        /// <summary>
        /// Determines if the <c>ConversionFactor</c> value is valid.
        /// </summary>
        /// <param name="isEstimateCostCategory">A value indicating if the cost category is used by the estimate or only by the cost database.</param>
        /// <param name="value">The value to be validated.</param>
        /// <returns><see langword="true"/> if the value is valid; otherwise, <see langword="false"/>.</returns>
        public static bool IsValid(bool isEstimateCostCategory, double value) => string.IsNullOrEmpty(TryValidate(isEstimateCostCategory, value));

        /// <summary>
        /// Determines if the <c>ConversionFactor</c> value is valid.
        /// </summary>
        /// <param name="isEstimateCostCategory">A value indicating if the cost category is used by the estimate or only by the cost database.</param>
        /// <param name="value">The value to be validated.</param>
        /// <returns>An empty string if validation succeeds. If validation fails, an error message is returned.</returns>
        public static string TryValidate(bool isEstimateCostCategory, double value)
        {
            // The sign check runs first and applies to every category, so a negative value is
            // rejected even when it also has too many decimals.
            if (value < 0) return string.Format(CultureInfo.CurrentCulture, ValidationStrings.InvalidNotGreaterThanOrEqual, 0d);
            if (isEstimateCostCategory) return string.Empty;
            // A value is rejected if rounding to 7 places changes it: 1.12345678 rounds to
            // 1.1234568 and fails, while 2.5 passes.
            if (EstMath.CompareDoubles(value, EstMath.Round(value, MaximumDecimalPlaces)) != 0) return string.Format(CultureInfo.CurrentCulture, ValidationStrings.CategoryConversionFactorTooManyDecimalsMsg, MaximumDecimalPlaces);
            return string.Empty;
        }
        #endregion

        #region Internal/Private Members

        /// <summary>
        /// Runs only for the matching property and passes the category kind through to TryValidate.
        /// </summary>
        internal static void TryValidateProperty(string propertyNameToValidate, string candidatePropertyName, bool isEstimateCostCategory, double value, ICollection<ValidationResult> results)
        {
            if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName)) return;
            PropertyValidator.AddError(TryValidate(isEstimateCostCategory, value), candidatePropertyName, results);
        }

        #endregion
    }
}
