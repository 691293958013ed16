using System.Linq;

namespace DorriVia.Takeoff
{
  /// <summary>
  /// <para>
  /// Contains a collection of <see cref="ModelInterviewVariableValue"/> instances.
  /// </para>
  /// <para>
  /// An instance of this class can be obtained from the <see cref="ModelInterviewVariablePass.VariableValues"/> property.
  /// </para>
  /// </summary>
  /// <since>16.1.2.1</since>
  public sealed class ModelInterviewVariableValueCollection : ModelInterviewObjectCollection<ModelInterviewVariableValue>
  {
  }
}
