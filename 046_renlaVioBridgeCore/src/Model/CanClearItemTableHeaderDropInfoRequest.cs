/*
 * Names the item table and column for a request about clearing header drop info.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class CanClearItemTableHeaderDropInfoRequest
    {
        public string ItemTableName { get; set; }

        public string ColumnName { get; set; }
    }
}
