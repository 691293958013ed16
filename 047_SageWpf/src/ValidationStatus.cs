namespace Sage.Wpf; 

using System;

/// <summary>
/// Enum representing validation status
/// </summary>
public enum ValidationStatus {
    /// <summary>
    /// FailedValidation is the default value, so an uninitialized status reads as failed.
    /// </summary>
    FailedValidation,
    Validated,
    NotYetValidated
}
