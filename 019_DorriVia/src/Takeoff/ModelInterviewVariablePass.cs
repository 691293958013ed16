using System.Linq;
using DorriVia.Data;

namespace DorriVia.Takeoff
{
  /// <summary>
  /// <para>
  /// A variable pass instance.
  /// </para>
  /// <para>
  /// An instance of this class can be obtained from the <see cref="ModelInterviewSession.VariablePasses"/> property.
  /// </para>
  /// </summary>
  /// <since>16.1.1.4</since>
  public sealed class ModelInterviewVariablePass : ModelInterviewObject<ModelVariablePassEntity>
  {
    /// <summary>
    /// Builds one wrapper per entity variable value, in the entity's order. Capacity is preset to
    /// the entity count so the list grows only once.
    /// </summary>
    internal ModelInterviewVariablePass(ModelVariablePassEntity entity) : base(entity)
    {
      VariableValues.Capacity = Entity.VariableValues.Count;
      // AddIgnoreReadOnly is needed because VariableValues is marked read-only when it is created,
      // before this constructor body runs.
      foreach (ModelVariableValueEntity modelVariableValueEntity in Entity.VariableValues)
        VariableValues.AddIgnoreReadOnly(new ModelInterviewVariableValue(modelVariableValueEntity));
    }

    /// <summary>
    /// <para>
    /// An <see cref="ModelInterviewVariableValueCollection"/> instance containing all variable values for this variable pass instance.
    /// </para>
    /// <para>
    /// The returned instance is a read-only collection.
    /// </para>
    /// <para>
    /// Provided for informational purposes only.
    /// </para>
    /// </summary>
    /// <since>16.1.1.4</since>
    public ModelInterviewVariableValueCollection VariableValues { get; } = new ModelInterviewVariableValueCollection
      { IsReadOnlyInternal = true };
  }
}
