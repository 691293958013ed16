/*
 * An unbound Boolean grid column that stays pinned to the right edge with a fixed width.
 * Filtering, editing, moving, sorting, resizing and best-fit are all disabled.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Data;
using DevExpress.Xpf.Grid.Native;
using DevExpress.Utils;

namespace renlaVio.Bridge.UILib
{
    public class GridExpandColumnEx : GridColumn
    {
        public GridExpandColumnEx()
        {
            AllowAutoFilter = false;
            UnboundType = UnboundColumnType.Boolean;

            Fixed = FixedStyle.Right;
            // A width of 23 with FixedWidth stays constant while other columns resize.
            Width = 23;
            FixedWidth = true;
            AllowEditing = DefaultBoolean.False;
            AllowMoving = DefaultBoolean.False;
            AllowSorting = DefaultBoolean.False;
            AllowColumnFiltering = DefaultBoolean.False;
            AllowResizing = DefaultBoolean.False;
            AllowBestFit = DefaultBoolean.False;
        }
    }
}
