/*
 * Export outcome: error text plus success and cancellation flags, with no logic.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class ExportProjectResult
    {
        public string Error { get; set; }

        public bool IsSuccess { get; set; }

        public bool IsCancelled { get; set; }
    }
}
