namespace DorriVia.Data.Validation
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.ComponentModel.DataAnnotations;
  using Sage.Database.SqlClient;

  /// <summary>Provides methods for validating values that represent a database name on SQL server.</summary>
  /// <remarks>Validates naming rules derived from numerous documents on the Microsoft SQL Server site.</remarks>
  [EditorBrowsable(EditorBrowsableState.Advanced)]
  public static class DBNameValidator
  {
    /// <summary>Determines whether the value is valid for being used as a database name.</summary>
    /// <param name="value">The value that is potentially a database name.</param>
    /// <returns>true if the value is valid; false otherwise.</returns>
    public static bool IsValid(string value)
    {
      return string.IsNullOrEmpty(TryValidate(value));
    }

    /// <summary>Attempts to validate the value as being valid for use as a database name.</summary>
    /// <param name="value">The value that is potentially a database name.</param>
    /// <returns>The empty string if the value is valid; a validation error message otherwise.</returns>
    public static string TryValidate(string value)
    {
      // The SQL naming rules report failure only by throwing, so the exception message becomes the
      // returned error text.
      try
      {
        // Any exception type other than SqlInvalidDBNameException is not caught and propagates to
        // the caller.
        SqlDBNameValidator.Validate(value, true);
        return string.Empty;
      }
      catch (SqlInvalidDBNameException sqlInvalidDBNameException)
      {
        return sqlInvalidDBNameException.Message;
      }
    }

    /// <summary>
    /// Validation runs only for an empty filter or a matching property name.
    /// </summary>
    internal static void TryValidateProperty(string propertyNameToValidate, string candidatePropertyName, string value, ICollection<ValidationResult> results)
    {
      if (!PropertyValidator.ShouldValidate(propertyNameToValidate, candidatePropertyName))
        return;
      PropertyValidator.AddError(TryValidate(value), candidatePropertyName, results);
    }
  }
}
