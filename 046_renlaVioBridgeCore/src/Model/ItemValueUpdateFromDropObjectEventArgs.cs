/*
 * Data for a cell update from a dropped takeoff variable: row, column, old and new values, plus
 * header-drop, has-items and append flags.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class ItemValueUpdateFromDropObjectEventArgs
    {
        public int RowId { get; set; }
        public string ColumnName { get; set; }
        public string NewValue { get; set; }
        public string OldValue { get; set; }
        public TakeoffVariableDto TakeoffVariable { get; set; }
        public bool IsDroppedOnHeader { get; set; }
        public bool HasItems { get; set; }
        public bool AppendVariableValue { get; set; }
    }
}
