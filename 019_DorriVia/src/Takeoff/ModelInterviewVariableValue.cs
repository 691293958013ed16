using DorriVia.Data;

namespace DorriVia.Takeoff
{
  /// <summary>
  /// <para>
  /// A variable value instance.
  /// </para>
  /// <para>
  /// Instances of this class are provided by <see cref="ModelInterviewVariablePass.VariableValues"/> collection.
  /// </para>
  /// </summary>
  /// <since>16.1.1.4</since>
  public sealed class ModelInterviewVariableValue : ModelInterviewObject<ModelVariableValueEntity>
  {
    internal ModelInterviewVariableValue(ModelVariableValueEntity entity) : base(entity)
    {
    }

    /// <summary>
    /// <para>
    /// The variable value answer.
    /// </para>
    /// <para>
    /// This property can be get and set.
    /// </para>
    /// <para>
    /// The setter sets the <see cref="IsAnswerManual"/> property to true.
    /// </para>
    /// <para>
    /// If the specified value is null then the answer is set to an empty string.
    /// </para>
    /// </summary>
    /// <since>16.1.1.4</since>
    public string Answer
    {
      get { return answer; }
      set
      {
        // A null answer is stored as an empty string, so the getter never returns null.
        answer = (value ?? string.Empty);
        // Any assignment marks the answer as manual, even when the same text is assigned again.
        // Callers that want the flag cleared must reset it after setting the answer.
        IsAnswerManual = true;
      }
    }

    /// <summary>
    /// <para>
    /// Specifies whether this variable value's answer was set manually.
    /// </para>
    /// <para>
    /// This property can be get and set.
    /// </para>
    /// </summary>
    /// <seealso cref="Answer"/>
    /// <since>16.1.1.4</since>
    public bool IsAnswerManual { get; set; }

    /// <summary>
    /// Starts empty, so an unanswered value reads as "" rather than null.
    /// </summary>
    string answer = string.Empty;
  }
}
