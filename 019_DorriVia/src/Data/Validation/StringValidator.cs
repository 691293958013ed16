/*
 * Length checks for string properties, each first filtered by PropertyValidator.ShouldValidate and
 * reporting failures through PropertyValidator.AddError with a formatted resource message; the
 * variants differ in whether null or empty passes and whether the limit is a maximum or an exact
 * length.
 */
namespace DorriVia.Data.Validation
{
  using System.Collections.Generic;
  using System.ComponentModel.DataAnnotations;
  using System.Globalization;
  using Resources;

  internal static class StringValidator
  {
    internal static void TryValidatePropertyLength(string propertyNameToValidate, string candidatePropertyName, int maximumLength, string value, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      // Null passes, and the limit is inclusive: with maximumLength 15, a 15-character value adds
      // nothing and a 16-character value adds an error.
      if ((value == null) || (value.Length <= maximumLength))
        return;
      PropertyValidator.AddError(GetExceededMaximumLegnthErrorMessage(maximumLength), candidatePropertyName, results);
    }

    internal static void TryValidatePropertyLengths(string propertyNameToValidate, string candidatePropertyName, int maximumLength, IList<string> values, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      // Each over-long item adds its own result naming its index, so two bad items give two
      // results; null items are skipped.
      for (int i = 0; i < values.Count; i++)
      {
        string value = values[i];
        if (value != null && (value.Length > maximumLength))
          PropertyValidator.AddError(string.Format(CultureInfo.CurrentCulture, ValidationStrings.CollectionItemExceededMaximumLengthMsg, i, maximumLength), candidatePropertyName, results);
      }
    }

    internal static void TryValidatePropertyNotNullEmptyLength(string propertyNameToValidate, string candidatePropertyName, int maximumLength, string value, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      // Returning here keeps null or empty from also reaching the length check, so at most one
      // error is added.
      if (string.IsNullOrEmpty(value))
      {
        PropertyValidator.AddError(ValidationStrings.InvalidNullOrEmpty, candidatePropertyName, results);
        return;
      }
      if (value.Length > maximumLength)
        PropertyValidator.AddError(GetExceededMaximumLegnthErrorMessage(maximumLength), candidatePropertyName, results);
    }

    /// <summary>
    /// The value must have exactly the given length; null is reported like a wrong length.
    /// </summary>
    internal static void TryValidatePropertyFixedLength(string propertyNameToValidate, string candidatePropertyName, int length, string value, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      // With length 3, "abc" passes while "ab" or "abcd" gets the message.
      if (value != null && value.Length == length)
        return;
      PropertyValidator.AddError(string.Format(CultureInfo.CurrentCulture, ValidationStrings.FixedLengthRequiredMsg, length), candidatePropertyName, results);
    }

    /// <summary>
    /// Shared by the single-value maximum checks so both report the same message.
    /// </summary>
    private static string GetExceededMaximumLegnthErrorMessage(int maximumLength)
    {
      return string.Format(CultureInfo.CurrentCulture, ValidationStrings.MaxLengthExceededMsg, maximumLength);
    }
  }
}
