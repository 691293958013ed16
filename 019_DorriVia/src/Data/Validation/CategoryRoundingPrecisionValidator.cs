using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Resources;
using DorriVia.Algorithms;
using DorriVia.Resources;

namespace DorriVia.Data.Validation
{
    /// <summary>
    /// The CategoryRoundingPrecisionValidator class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static class CategoryRoundingPrecisionValidator
    {
        /// <summary>
        /// The minimum value for the RoundingPrecisionValidator class.
        /// </summary>
        public const Double MinimumValue = 0;
        /// <summary>
        /// The maximum value for the RoundingPrecisionValidator class.
        /// </summary>
        public const Double MaximumValue = 9999999.999;
        /// <summary>
        /// The maximum decimal places for the RoundingPrecisionValidator class.
        /// </summary>
        public const Int32 MaximumDecimalPlaces = 3;

        /// <summary>
        /// Determines whether the specified value is valid.
        /// </summary>
        /// <param name="isEstimateCostCategory">If set to <c>true</c> [is estimate cost category].</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// Returns <c>true</c> if value is valid; otherwise <c>false</c>
        /// </returns>
        public static Boolean IsValid(Boolean isEstimateCostCategory, Double value)
        {
            // An empty message means the value passed, and any other message means it failed.
            return String.IsNullOrEmpty(TryValidate(isEstimateCostCategory, value));
        }

        /// <summary>
        /// Tries to validate the specified value data.
        /// </summary>
        /// <param name="isEstimateCostCategory">If set to <c>true</c> [is the given category being checked an Estimate Cost Category (EST_CTGY)].</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// Returns the string.Empty if the validation was successful; otherwise, the corresponsing error message.
        /// </returns>
        public static String TryValidate(Boolean isEstimateCostCategory, Double value)
        {
            // An Estimate Cost Category must be greater than or equal to 0.
            if (isEstimateCostCategory)
            {
                // Zero itself is allowed; only values below MinimumValue fail.
                if (value < MinimumValue)
                {
                    // Default: Value must be greater than or equal to 0.
                    return String.Format(System.Globalization.CultureInfo.CurrentCulture, ValidationStrings.InvalidNotGreaterThanOrEqual, MinimumValue);
                }
                // Estimate cost categories return here, so the upper bound and the decimal-place
                // check never apply to them. A value such as 12345678.12345 is accepted.
                return String.Empty;
            }
            // Must be greater than or equal to 0 and less than or equal to 9999999.999.
            if (value < MinimumValue || value > MaximumValue)
            {
                // Both bounds are inclusive: 9999999.999 passes, while 10000000 and any negative
                // value fail.
                return String.Format(System.Globalization.CultureInfo.CurrentCulture, ValidationStrings.CategoryRoundFactorOutOfRangeMsg, MinimumValue, MaximumValue);
            }
            else
            {
                // On some computers, rounding to 3 may fail since it is calculating only to the hundredth and then it
                // rounds to the number. So we may have a value of .0015 which rounds to .002, but doesn't pass
                // validation, which only rounds to .001. So we really need to compare the round to .999 with the
                // round of the actual number.
                if (EstMath.CompareDoubles(value, EstMath.Round(value, MaximumDecimalPlaces)) != 0)
                {
                    // The value is rejected when rounding it to three places changes it. For
                    // example, 1.2346 rounds to 1.235 and is rejected, while 1.25 is unchanged and
                    // passes.
                    return String.Format(System.Globalization.CultureInfo.CurrentCulture, ValidationStrings.CategoryRoundFactorTooManyDecimalsMsg, MaximumDecimalPlaces);
                }
            }
            // An empty string signals success to IsValid and to callers that pass the message on.
            return String.Empty;
        }

        /// <summary>
        /// Tries to validate the specified property name to validate.
        /// </summary>
        /// <param name="propertyNameToValidate">The property name to validate.</param>
        /// <param name="candidatePropertyName">Name of the candidate property.</param>
        /// <param name="isEstimateCostCategory">If set to <c>true</c> [is the given category being checked an Estimate Cost Category (EST_CTGY)].</param>
        /// <param name="value">The value.</param>
        /// <param name="results">The results.</param>
        internal static void TryValidateProperty(String propertyNameToValidate, String candidatePropertyName, Boolean isEstimateCostCategory, Double value, ICollection<ValidationResult> results)
        {
            // When ShouldValidate returns false, results is left unchanged.
            if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
            {
                return;
            }

            // The message is empty when the value passes and is handed on as it is.
            PropertyValidator.AddError(TryValidate(isEstimateCostCategory, value), candidatePropertyName, results);
        }
    }
}
