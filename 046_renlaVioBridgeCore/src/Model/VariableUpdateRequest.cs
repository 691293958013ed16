namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// A changed takeoff value to be written to a resource variable of the estimate.
    /// </summary>
    public class VariableUpdateRequest
    {
        public string FromVariableName { get; set; }
        public string ToVariableName { get; set; }
        public string Value { get; set; }
        public string OldValue { get; set; }
        public bool IsMeasurementDeleted { get; set; }
        public int FromTkoRefId { get; set; }
    }
}
