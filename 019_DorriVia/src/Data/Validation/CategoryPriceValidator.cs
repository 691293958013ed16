namespace DorriVia.Data.Validation
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Globalization;
  using Algorithms;
  using System.ComponentModel.DataAnnotations;
  using Resources;

  /// <summary>Provides methods for validating values that represent a category price.</summary>
  [EditorBrowsable(EditorBrowsableState.Advanced)]
  public static class CategoryPriceValidator
  {
    /// <summary>Gets a value representing the minimum value for a category price.</summary>
    public const double MinimumValue = 0;

    /// <summary>Gets a value representing the maximum value for a category price.</summary>
    public const double MaximumValue = 99999999.999;

    /// <summary>Gets a value representing the maximum number of decimal places allowed for a category price.</summary>
    public const int MaximumDecimalPlaces = 3;

    /// <summary>Determines whether the value is valid for being used as a category price.</summary>
    /// <param name="isEstimateCostCategory">
    ///   true to validate the value as being used by an instance of
    ///   <see cref="IEstimateCostCategory"/>; false to validate the value as being used
    ///   by an instance of <see cref="ICostDetailCategory"/>.
    /// </param>
    /// <param name="value">The value to validate.</param>
    /// <returns>true if the value is valid; false otherwise.</returns>
    public static bool IsValid(bool isEstimateCostCategory, double value)
    {
      // Validity is derived from the message so the two entry points cannot disagree.
      return string.IsNullOrEmpty(TryValidate(isEstimateCostCategory, value));
    }
    
    /// <summary>Attempts to validate the value as being valid for use as a category price.</summary>
    /// <param name="isEstimateCostCategory">
    ///   true to validate the value as being used by an instance of
    ///   <see cref="IEstimateCostCategory"/>; false to validate the value as being used
    ///   by an instance of <see cref="ICostDetailCategory"/>.
    /// </param>
    /// <param name="value">The value being validated.</param>
    /// <returns>The empty string if the value is valid; a validation error message otherwise.</returns>
    public static string TryValidate(bool isEstimateCostCategory, double value)
    {
      // Estimate cost categories are only checked for being non-negative; the upper bound and the
      // decimal-place limit apply only to cost detail categories.
      if (isEstimateCostCategory)
      {
        if (value < 0)
          return string.Format(CultureInfo.CurrentCulture, ValidationStrings.InvalidNotGreaterThanOrEqual, 0d);
        return string.Empty;
      }
      // NaN fails both comparisons, so it passes this range check and reaches the rounding
      // comparison below.
      if ((value < 0) || (value > MaximumValue))
        return string.Format(CultureInfo.CurrentCulture, ValidationStrings.CategoryPriceOutOfRangeMsg, 0d, MaximumValue);
      // A value carrying more than three decimals differs from its rounded form, e.g. 12.3456
      // rounds to 12.346, so it is rejected while 12.345 passes.
      if (EstMath.CompareDoubles(value, EstMath.Round(value, MaximumDecimalPlaces)) != 0)
        return string.Format(CultureInfo.CurrentCulture, ValidationStrings.CategoryPriceTooManyDecimalsMsg, MaximumDecimalPlaces);
      return string.Empty;
    }

    /// <summary>
    /// Adds at most one result, and only when the requested property name is null, empty or equal
    /// to the candidate name.
    /// </summary>
    internal static void TryValidateProperty(string propertyNameToValidate, string candidatePropertyName, bool isEstimateCostCategory, double value, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      PropertyValidator.AddError(TryValidate(isEstimateCostCategory, value), candidatePropertyName, results);
    }
  }
}
