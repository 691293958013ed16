/*
 * Holds one value change: row id, column name, old and new text, and a fill-all flag.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class ItemValueUpdateFromManualEntryEventArgs
    {
        public int RowId { get; set; }
        public string ColumnName { get; set; }
        public string NewValue { get; set; }
        public string OldValue { get; set; }
        public bool IsFillAllColumnEntry { get; set; }
    }
}
