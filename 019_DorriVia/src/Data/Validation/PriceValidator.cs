namespace DorriVia.Data.Validation
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.ComponentModel.DataAnnotations;
  using System.Globalization;
  using Resources;

  /// <summary>Provides methods for validating values that represent a price.</summary>
  [EditorBrowsable(EditorBrowsableState.Advanced)]
  public static class PriceValidator
  {
    /// <summary>Gets a value representing the maximum price allowed.</summary>
    public const double MaximumPrice = 99999999999;

    /// <summary>Determines whether the value is valid for being used as a price.</summary>
    /// <param name="value">The value to validate.</param>
    /// <returns>true if the value is valid; false otherwise.</returns>
    public static bool IsValid(double value)
    {
      // Bounds are inclusive: 0 and 99999999999 are valid, and NaN fails both comparisons and is
      // invalid.
      return (value >= 0) && (value <= MaximumPrice);
    }

    /// <summary>Attempts to validate the value as being valid for use as a price.</summary>
    /// <param name="value">The value being validated.</param>
    /// <returns>The empty string if the value is valid; a validation error message otherwise.</returns>
    public static string TryValidate(double value)
    {
      // Message arguments are 0 and MaximumPrice, matching the bounds checked in IsValid.
      if (!IsValid(value))
        return string.Format(CultureInfo.CurrentCulture, ValidationStrings.InvalidValueOutOfRange, 0, MaximumPrice);
      return string.Empty;
    }

    internal static void TryValidateProperty(string propertyNameToValidate, string candidatePropertyName, double value, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      PropertyValidator.AddError(TryValidate(value), candidatePropertyName, results);
    }
  }
}
