namespace DorriVia.Data.Validation
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.ComponentModel.DataAnnotations;
  using Resources;

  /// <summary>Provides methods for validating values that represent a phone number.</summary>
  [EditorBrowsable(EditorBrowsableState.Advanced)]
  public static class PhoneNumberValidator
  {
    /// <summary>Gets a value representing the maximum length of a phone number.</summary>
    public const int MaximumPhoneNumberLength = 15;

    /// <summary>Determines whether the value is valid for being used as a phone number.</summary>
    /// <param name="value">The value that is potentially a phone number.</param>
    /// <returns>true if the value is valid; false otherwise.</returns>
    public static bool IsValid(string value)
    {
      // A null phone number counts as valid, and only the length is checked, not the characters;
      // 15 characters pass, 16 fail.
      return (value == null) || (value.Length <= MaximumPhoneNumberLength);
    }

    /// <summary>Attempts to validate the value as being valid for use as a phone number.</summary>
    /// <param name="value">The value that is potentially a phone number.</param>
    /// <returns>The empty string if the value is valid; a validation error message otherwise.</returns>
    public static string TryValidate(string value)
    {
      // Returns a fixed message, so the maximum length does not appear in the text.
      if (!IsValid(value))
        return ValidationStrings.InvalidPhoneNumberValue;
      return string.Empty;
    }

    /// <summary>
    /// A null value adds no error because IsValid accepts it.
    /// </summary>
    internal static void TryValidateProperty(string propertyNameToValidate, string candidatePropertyName, string value, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      PropertyValidator.AddError(TryValidate(value), candidatePropertyName, results);
    }
  }
}
