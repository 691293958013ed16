/*
 * Describes one column by its index, name and TkoType text, with a flag marking it as primary.
 */
namespace renlaVio.Bridge.Application.ViewModels
{
    public class TkoVariableColumnInfo
    {
        public int ColumnIndex { get; set; }
        public string TkoType { get; set; }
        public string ColumnName { get; set; }
        public bool IsPrimary { get; set; }

    }
}
