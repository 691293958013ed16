using System.Collections.Generic;

namespace renlaVio.Bridge.Presentation.Controls
{
    /// <summary>
    /// Selection state of the grid's group rows, keyed by row handle (GroupRowSelectionHelper).
    /// </summary>
    public class SelectedGroupRows : Dictionary<int, bool>
    {
    }
}
