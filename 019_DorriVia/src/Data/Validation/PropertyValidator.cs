/*
 * Shared helpers for the property checks in this namespace: ShouldValidate picks which property
 * runs, and AddError records a failure against it.
 */
namespace DorriVia.Data.Validation
{
  using System.Collections.Generic;
  using System.ComponentModel.DataAnnotations;

  internal static class PropertyValidator
  {
    internal static bool ShouldValidate(string propertyNameToValidate, string candidatePropertyName)
    {
      // A null or empty target means every property is validated.
      return string.IsNullOrEmpty(propertyNameToValidate) || propertyNameToValidate == candidatePropertyName;
    }

    internal static void AddError(string errorMessage, string propertyName, ICollection<ValidationResult> results)
    {
      // An empty message means valid, so callers can pass TryValidate results straight in.
      if (string.IsNullOrEmpty(errorMessage))
        return;
      ValidationResult result = new ValidationResult(errorMessage, new[] {propertyName});
      results.Add(result);
    }
  }
}
