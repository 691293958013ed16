namespace DorriVia.Data.Validation
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Globalization;
  using System.ComponentModel.DataAnnotations;
  using Resources;

  /// <summary>Provides methods for validating values that represent a discount amount.</summary>
  [EditorBrowsable(EditorBrowsableState.Advanced)]
  public static class PercentOrDollarAmountValidator
  {
    /// <summary>Gets a value representing the maximum amount for a percent or dollar amount.</summary>
    public const double MaximumAmount = 9999999.99;

    /// <summary>Determines whether the value is valid for being used as a discount amount.</summary>
    /// <param name="percentOrDollar">Indicates if the value is a percentage or a dollar amount.</param>
    /// <param name="amount">The value to validate.</param>
    /// <returns>true if the value is valid; false otherwise.</returns>
    public static bool IsValid(PercentOrDollar percentOrDollar, double amount)
    {
      return string.IsNullOrEmpty(TryValidate(percentOrDollar, amount));
    }

    /// <summary>Attempts to validate the value as being valid for use as a discount amount.</summary>
    /// <param name="percentOrDollar">Indicates if the value is a percentage or a dollar amount.</param>
    /// <param name="amount">The value being validated.</param>
    /// <returns>The empty string if the value is valid; a validation error message otherwise.</returns>
    public static string TryValidate(PercentOrDollar percentOrDollar, double amount)
    {
      // Any value other than Dollar is treated as a percentage, limited to 0 through 100
      // inclusive.
      if (percentOrDollar == PercentOrDollar.Dollar)
      {
        // A dollar amount of exactly 9999999.99 is accepted; 10000000 is rejected.
        if ((amount < 0) || (amount > MaximumAmount))
          return string.Format(CultureInfo.CurrentCulture, ValidationStrings.InvalidValueOutOfRange, 0, MaximumAmount);
        return string.Empty;
      }
      // NaN passes both comparisons here and is reported as valid.
      if ((amount < 0) || (amount > 100))
        return string.Format(CultureInfo.CurrentCulture, ValidationStrings.InvalidValueOutOfRange, 0, 100);
      return string.Empty;
    }

    /// <summary>
    /// Adds at most one result for the candidate property.
    /// </summary>
    internal static void TryValidateProperty(string propertyNameToValidate, string candidatePropertyName, PercentOrDollar percentOrDollar, double amount, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      PropertyValidator.AddError(TryValidate(percentOrDollar, amount), candidatePropertyName, results);
    }
  }
}
