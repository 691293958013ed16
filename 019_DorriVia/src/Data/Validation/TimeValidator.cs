namespace DorriVia.Data.Validation
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Globalization;
  using System.ComponentModel.DataAnnotations;
  using Resources;

  /// <summary>Provides methods for validating values that are hour based durations of time, e.g., 12.5 hours per day.</summary>
  [EditorBrowsable(EditorBrowsableState.Advanced)]
  public static class TimeValidator
  {
    /// <summary>Gets a value representing an eight hour day.</summary>
    public const double DefaultHoursPerDay = 8;

    /// <summary>Gets a value representing the maximum time in hours for a single day.</summary>
    public const int MaximumHoursPerDay = 24;

    /// <summary>Gets a value representing a forty hour work week.</summary>
    public const double DefaultHoursPerWeek = 40;

    /// <summary>Gets a value representing the maximum amount of hours allowed in a single work week.</summary>
    /// <remarks>Hours per day (max: 24) * Days in a week (max: 7) = 168 hours per week.</remarks>
    public const int MaximumHoursPerWeek = 168;

    /// <summary>Gets a value representing an average forty hour, four work week month.</summary>
    public const double DefaultHoursPerMonth = 173.33;

    /// <summary>Gets a value representing the maximum amount of hours allowed in a single month.</summary>
    /// <remarks>Hours per day (max: 24) * Days in a month (max: 31) = 744 hours per month.</remarks>
    public const int MaximumHoursPerMonth = 744;

    /// <summary>Determines whether the value is valid for being used as hours per day.</summary>
    /// <param name="hoursPerDay">The hours per day value being validated.</param>
    /// <param name="hoursPerWeek">The current hours per week value.</param>
    /// <param name="hoursPerMonth">The current hours per month value.</param>
    /// <returns>true if the value is valid; false otherwise.</returns>
    public static bool IsValidHoursPerDay(double hoursPerDay, double hoursPerWeek, double hoursPerMonth)
    {
      return string.IsNullOrEmpty(TryValidateHoursPerDay(hoursPerDay, hoursPerWeek, hoursPerMonth));
    }

    /// <summary>Attempts to validate the value as being valid for use as hours per day.</summary>
    /// <param name="hoursPerDay">The hours per day value being validated.</param>
    /// <param name="hoursPerWeek">The current hours per week value.</param>
    /// <param name="hoursPerMonth">The current hours per month value.</param>
    /// <returns>The empty string if the value is valid; a validation error message otherwise.</returns>
    public static string TryValidateHoursPerDay(double hoursPerDay, double hoursPerWeek, double hoursPerMonth)
    {
      // The checks run in order and return on the first failure; for example 30 with 40 per week
      // reports the per-day maximum rather than the per-week comparison.
      if (hoursPerDay > MaximumHoursPerDay)
        return string.Format(CultureInfo.CurrentCulture, ValidationStrings.HrsPerDayTooLargeMsg, MaximumHoursPerDay);
      if (hoursPerDay < 0)
        return ValidationStrings.InvalidHoursPerDay;
      // The day value is compared against the current week and month values as given, which are
      // not themselves range-checked here.
      if (hoursPerDay > hoursPerWeek)
        return ValidationStrings.HrsPerDayExceedsHoursPerWeekMsg;
      // For example 10 per day, 40 per week and 8 per month fails here.
      if (hoursPerDay > hoursPerMonth)
        return ValidationStrings.HrsPerDayExceedsHoursPerMonthMsg;
      return string.Empty;
    }

    /// <summary>Determines whether the value is valid for being used as hours per week.</summary>
    /// <param name="hoursPerWeek">The hours per week value being validated.</param>
    /// <param name="hoursPerMonth">The current hours per month value.</param>
    /// <returns>true if the value is valid; false otherwise.</returns>
    public static bool IsValidHoursPerWeek(double hoursPerWeek, double hoursPerMonth)
    {
      return string.IsNullOrEmpty(TryValidateHoursPerWeek(hoursPerWeek, hoursPerMonth));
    }

    /// <summary>Attempts to validate the value as being valid for use as hours per week.</summary>
    /// <param name="hoursPerWeek">The hours per week value being validated.</param>
    /// <param name="hoursPerMonth">The current hours per month value.</param>
    /// <returns>The empty string if the value is valid; a validation error message otherwise.</returns>
    public static string TryValidateHoursPerWeek(double hoursPerWeek, double hoursPerMonth)
    {
      // 168 is the 24 by 7 maximum; a week above the current month value fails after the range
      // checks.
      if (hoursPerWeek > MaximumHoursPerWeek)
        return string.Format(CultureInfo.CurrentCulture, ValidationStrings.HrsPerWeekTooLargeMsg, MaximumHoursPerWeek);
      if (hoursPerWeek < 0)
        return ValidationStrings.InvalidHoursPerWeek;
      if (hoursPerWeek > hoursPerMonth)
        return ValidationStrings.HrsPerWeekExceedsHoursPerMonthMsg;
      return string.Empty;
    }

    /// <summary>Determines whether the value is valid for being used as hours per month.</summary>
    /// <param name="hoursPerMonth">The hours per month value being validated.</param>
    /// <returns>true if the value is valid; false otherwise.</returns>
    public static bool IsValidHoursPerMonth(double hoursPerMonth)
    {
      return string.IsNullOrEmpty(TryValidateHoursPerMonth(hoursPerMonth));
    }

    /// <summary>Attempts to validate the value as being valid for use as hours per month.</summary>
    /// <param name="hoursPerMonth">The hours per month value being validated.</param>
    /// <returns>The empty string if the value is valid; a validation error message otherwise.</returns>
    public static string TryValidateHoursPerMonth(double hoursPerMonth)
    {
      // Both bounds are inclusive, so 0 and 744 are accepted.
      if ((hoursPerMonth < 0) || (hoursPerMonth > MaximumHoursPerMonth))
        return ValidationStrings.InvalidHoursPerMonth;
      return string.Empty;
    }

    internal static void TryValidatePropertyHoursPerDay(string propertyNameToValidate, string candidatePropertyName, double hoursPerDay, double hoursPerWeek, double hoursPerMonth, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      PropertyValidator.AddError(TryValidateHoursPerDay(hoursPerDay, hoursPerWeek, hoursPerMonth), candidatePropertyName, results);
    }

    internal static void TryValidatePropertyHoursPerWeek(string propertyNameToValidate, string candidatePropertyName, double hoursPerWeek, double hoursPerMonth, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      PropertyValidator.AddError(TryValidateHoursPerWeek(hoursPerWeek, hoursPerMonth), candidatePropertyName, results);
    }

    internal static void TryValidatePropertyHoursPerMonth(string propertyNameToValidate, string candidatePropertyName, double hoursPerMonth, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      // Repeats the TryValidateHoursPerMonth range check inline, so any change to the bounds or
      // message must be made in both places.
      if ((hoursPerMonth < 0) || (hoursPerMonth > MaximumHoursPerMonth))
        PropertyValidator.AddError(ValidationStrings.InvalidHoursPerMonth, candidatePropertyName, results);
    }
  }
}
