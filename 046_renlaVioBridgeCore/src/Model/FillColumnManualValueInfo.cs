/*
 * Holds one manually entered fill-column value and whether it was applied in the current session;
 * ItemDetailPref sets the flag true for new entries and false for loaded ones.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class FillColumnManualValueInfo
    {
        public FillColumnManualValueInfo(string value)
        {
            Value = value;
        }

        public FillColumnManualValueInfo(string value, bool isAppliedInCurrentSession)
        {
            Value = value;
            IsAppliedInCurrentSession = isAppliedInCurrentSession;
        }

        public string Value { get; set; }
        public bool IsAppliedInCurrentSession { get; set; }
    }
}
