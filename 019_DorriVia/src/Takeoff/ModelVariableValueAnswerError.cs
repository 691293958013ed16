#region Using directives


using DorriVia.DataAccess;

#endregion

namespace DorriVia.Takeoff;

/// <summary>
/// Describes the conditions that cause errors by the answer property for the Variables collection of a Model.
/// </summary>
public enum ModelVariableValueAnswerError
{
  /// <summary>
  /// Variable value answer exceeds the maximum length.
  /// </summary>
  TooLong,

  /// <summary>
  /// The variable answer is a yes/no question with an invalid value.
  /// </summary>
  InvalidYesNo,

  /// <summary>
  /// The variable answer is a number question with an invalid value.
  /// </summary>
  InvalidNumber,

  /// <summary>
  /// The variable answer is a number question with a value below the minimum allowed.
  /// </summary>
  LessThanMinimumValue,

  /// <summary>
  /// The variable answer is a number question with a value above the maximum allowed.
  /// </summary>
  GreaterThanMaximumValue,
}
