namespace DorriVia.Takeoff
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Represents a collection of TakeoffVariable items.
    /// </summary>
    /// <remarks>
    /// This class is not inherently thread-safe.
    /// </remarks>
    public sealed class TakeoffVariableCollection : ObservableCollection<TakeoffVariable>
    {
    }
}
