/*
 * Reports whether a pass has an invalid resource-variable link not excused by re-evaluation,
 * manual entry or removal.
 */
using System.Linq;

namespace renlaVio.Bridge.Core.Extensions
{
  public static class BridgeAssignmentPassExtension
  {
    public static bool InvalidResourceVariableMappingExists(this Model.BridgeAssignmentPass pass)
    {
      return pass.VariableAssignmentList.Any(variable => (!variable.IsResourceVariableValid && !variable.ReEvaluateLink && !variable.IsManualEntry && !variable.IsRemoved));
    }
  }
}
