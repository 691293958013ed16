using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using DorriVia.Resources;
using System.Globalization;

namespace DorriVia.Data.Validation
{
	/// <summary>
    /// Provides validation methods for <c>ExpectedDuration</c> properties.
    /// </summary>
    /// <seealso href="cref:DorriVia.ErrorHandling#string-length">Error Handling - String Length</seealso>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static class ExpectedDurationValidator
	{
		#region Public Members
		
		/// <summary>
        /// An estimate <c>ExpectedDuration</c> value may be from 0 to this value.
        /// </summary>
        public const int MaximumExpectedDuration = 99999999;

        /// <summary>
        /// Determines if the <c>ExpectedDuration</c> value is valid.
        /// </summary>
        /// <param name="value">The value to be validated.</param>
        /// <returns><see langword="true"/> if the value is valid; otherwise, <see langword="false"/>.</returns>
        public static bool IsValid(int value) => value >= 0 && value <= MaximumExpectedDuration;

        /// <summary>
        /// Determines if the <c>ExpectedDuration</c> value is valid.
        /// </summary>
        /// <param name="value">The value to be validated.</param>
        /// <returns>An empty string if validation succeeds. If validation fails, an error message is returned.</returns>
        public static string TryValidate(int value)
        {
            // Both ends are inclusive: 0 and 99999999 pass, while -1 or 100000000 fail with a
            // message naming the range.
            if (!IsValid(value)) return string.Format(CultureInfo.CurrentCulture, ValidationStrings.InvalidValueOutOfRange, 0, MaximumExpectedDuration);
            return string.Empty;
        }

		#endregion

		#region Internal/Private Members

		/// <summary>
		/// Does nothing unless the property being checked is this candidate; any message is added
		/// to results.
		/// </summary>
		internal static void TryValidateProperty(string propertyNameToValidate, string candidatePropertyName, int value, ICollection<ValidationResult> results)
        {
            // An empty message from TryValidate means valid, and AddError is still handed it.
            if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName)) return;
            PropertyValidator.AddError(TryValidate(value), candidatePropertyName, results);
        }

        #endregion
    }
}
