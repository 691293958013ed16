using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using DorriVia.Resources;
using System.Globalization;

namespace DorriVia.Data.Validation
{
	/// <summary>
    /// Provides validation methods for <c>JobSize</c> properties.
    /// </summary>
    /// <seealso href="cref:DorriVia.ErrorHandling#string-length">Error Handling - String Length</seealso>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static class JobSizeValidator
	{
		#region Public Members
		
		/// <summary>
        /// An estimate <c>JobSize</c> value may be from 0 to this value.
        /// </summary>
        public const double MaximumJobSize = 99999999.99;

        /// <summary>
        /// Determines if the <c>JobSize</c> value is valid.
        /// </summary>
        /// <param name="value">The value to be validated.</param>
        /// <returns><see langword="true"/> if the value is valid; otherwise, <see langword="false"/>.</returns>
        public static bool IsValid(double value) => value >= 0 && value <= MaximumJobSize;

        /// <summary>
        /// Determines if the <c>JobSize</c> value is valid.
        /// </summary>
        /// <param name="value">The value to be validated.</param>
        /// <returns>An empty string if validation succeeds. If validation fails, an error message is returned.</returns>
        public static string TryValidate(double value)
        {
            // The range is inclusive at both ends, so 0 and 99999999.99 are valid and -0.01 is
            // not; NaN fails both comparisons and so is rejected.
            if (!IsValid(value)) return string.Format(CultureInfo.CurrentCulture, ValidationStrings.InvalidValueOutOfRange, 0, MaximumJobSize);
            return string.Empty;
        }

		#endregion

		#region Internal/Private Members

		/// <summary>
		/// Only validates when the requested property matches the candidate, then records any error
		/// under the candidate name.
		/// </summary>
		internal static void TryValidateProperty(string propertyNameToValidate, string candidatePropertyName, double value, ICollection<ValidationResult> results)
        {
            if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName)) return;
            PropertyValidator.AddError(TryValidate(value), candidatePropertyName, results);
        }

        #endregion
    }
}
