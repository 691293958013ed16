#region Using directives

using DorriVia.DataAccess;

#endregion

namespace DorriVia.Takeoff;

/// <summary>
/// Describes the conditions that cause errors by the answer property for the Fields collection of a Model.
/// </summary>
public enum ModelFieldValueAnswerError
{

  /// <summary>
  /// Line answer exceeds the maximum length.
  /// </summary>
  TooLong,

  /// <summary>
  /// Productivity adjustment is not valid.
  /// </summary>
  InvalidProductivityAdjustment,

	/// <summary>
	/// Specified rate table does not exist.
	/// </summary>
	RateTableDoesNotExist,
}
