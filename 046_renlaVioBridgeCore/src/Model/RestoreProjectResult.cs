/*
 * Restore outcome: error text, success and cancel flags, the new Bridge, the takeoff import result
 * and the estimate project id.
 */
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.TakeoffInterface;

namespace renlaVio.Bridge.Core.Model
{
    public class RestoreProjectResult
    {
        public string Error { get; set; }

        public bool IsSuccess { get; set; }

        public bool IsCancelled { get; set; }

        public Bridge NewBridge { get; set; }

        public TkoProjectImportResult TkoProjectImportResult { get; set; }

        public string EstimateProjectId { get; set; }
    }
}
