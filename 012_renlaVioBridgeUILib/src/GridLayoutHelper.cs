using DevExpress.Xpf.Grid;

namespace renlaVio.Bridge.UILib
{
    /// <summary>
    /// Sender of a grid's layout-changed notification (GridLayoutChangedEventArgs): the grid whose
    /// layout changed.
    /// </summary>
    public class GridLayoutHelper
    {
        public GridLayoutHelper(GridControl grid)
        {
            Grid = grid;
        }

        public GridControl Grid { get; }
    }
}
