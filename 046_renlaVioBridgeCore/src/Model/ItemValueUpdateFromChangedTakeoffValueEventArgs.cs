/*
 * Data for a cell update caused by a changed takeoff value: row, column, old and new values, and
 * the variable assignment.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class ItemValueUpdateFromChangedTakeoffValueEventArgs
    {
        public int RowId { get; set; }
        public string ColumnName { get; set; }
        public string NewValue { get; set; }
        public string OldValue { get; set; }
        public VariableAssignment VariableAssignment { get; set; }
    }
}
