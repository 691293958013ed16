using System.Collections.ObjectModel;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Modifed variable input collection class. Generic collection 
    /// for modifed variable.
    /// </summary>
    public class ModifiedVariableInputCollection : Collection<ModifiedVariableInput>
    {
    }
}
