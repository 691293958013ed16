#region Using directives


using DorriVia.DataAccess;

#endregion

namespace DorriVia.Takeoff;

/// <summary>
/// Describes the conditions that cause errors by the answer property for the Lines collection of a Model.
/// </summary>
public enum ModelLineAnswerError
{
  /// <summary>
  /// Line answer exceeds the maximum length.
  /// </summary>
  TooLong,

  /// <summary>
  /// The line answer is a yes/no question with an invalid value.
  /// </summary>
  InvalidYesNo,

  /// <summary>
  /// The line answer is a number question with an invalid value.
  /// </summary>
  InvalidNumber,

  /// <summary>
  /// The line answer is a number question with a value below the minimum allowed.
  /// </summary>
  LessThanMinimumValue,

  /// <summary>
  /// The line answer is a number question with a value above the maximum allowed.
  /// </summary>
  GreaterThanMaximumValue,

  /// <summary>
  /// Minimum value parameter not valid.
  /// </summary>
  InvalidMinimumValue,

  /// <summary>
  /// Maximum value parameter not valid.
  /// </summary>
  InvalidMaximumValue,

  /// <summary>
  /// Number of decimal places specified exceeds the limit.
  /// </summary>
  TooManyDecimalPlaces,

  /// <summary>
  /// List item LineAnswer is not equal to any of the available ListItemAnswers returned by the interview.
  /// </summary>
  NotListItemValue,
}
