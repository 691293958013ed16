using System.Linq;

namespace DorriVia.Takeoff
{
  /// <summary>
  /// <para>
  /// Contains a collection of <see cref="ModelInterviewVariablePass"/> instances.
  /// </para>
  /// <para>
  /// An instance of this class can be obtained from the <see cref="ModelInterviewSession.VariablePasses"/> property.
  /// </para>
  /// </summary>
  /// <since>16.1.2.1</since>
  public sealed class ModelInterviewVariablePassCollection : ModelInterviewObjectCollection<ModelInterviewVariablePass>
  {
  }
}
