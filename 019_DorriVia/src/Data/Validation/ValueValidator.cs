/*
 * Property checks for non-string values, all following one pattern: skip unless
 * PropertyValidator.ShouldValidate selects the property, then add at most one error through
 * PropertyValidator.AddError. Two take delegates, so the message, or the whole check, is computed
 * only when the property is selected.
 */
namespace DorriVia.Data.Validation
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel.DataAnnotations;
  using System.Globalization;
  using Resources;

  internal static class ValueValidator
  {
    internal static void TryValidateProperty(string propertyNameToValidate, string candidatePropertyName, ICollection<ValidationResult> results, Func<string> validator)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      // The delegate returns an error message or empty; empty adds nothing.
      PropertyValidator.AddError(validator.Invoke(), candidatePropertyName, results);
    }

    internal static void TryValidatePropertyParentEntity(string propertyNameToValidate, string candidatePropertyName, Entity parentEntity, int parentId, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      // A parent counts as present either as a loaded entity or as a positive id; only when both
      // are missing, with parentId zero or negative, is the error added.
      if (parentEntity != null)
        return;
      if (parentId > 0)
        return;
      PropertyValidator.AddError(ValidationStrings.InvalidEntityNoParent, candidatePropertyName, results);
    }

    internal static void TryValidatePropertyNonEmpty(string propertyNameToValidate, string candidatePropertyName, Guid value, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      if (value != Guid.Empty)
        return;
      PropertyValidator.AddError(ValidationStrings.InvalidEmptyGuid, candidatePropertyName, results);
    }

    internal static void TryValidatePropertyInRange(string propertyNameToValidate, string candidatePropertyName, int minimumValue, int maximumValue, double value, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      // Bounds are inclusive and the double is compared against int limits, so with 0 and 100,
      // 100.0 passes but 100.5 fails.
      if ((value < minimumValue) || (value > maximumValue))
        PropertyValidator.AddError(string.Format(CultureInfo.CurrentCulture, ValidationStrings.InvalidValueOutOfRange, minimumValue, maximumValue), candidatePropertyName, results);
    }

    internal static void TryValidatePropertyMustBeTrue(string propertyNameToValidate, string candidatePropertyName, bool value, Func<string> getErrorMessageFunction, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      if (value)
        return;
      // The message delegate is invoked only on failure.
      PropertyValidator.AddError(getErrorMessageFunction.Invoke(), candidatePropertyName, results);
    }
  }
}
