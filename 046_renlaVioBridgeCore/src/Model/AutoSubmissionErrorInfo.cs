/*
 * Pairs a review item with the error code and message of a failed auto-submission.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class AutoSubmissionErrorInfo
    {
        public ReviewItemNodeDto ReviewItemNodeDto { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorInfo { get; set; }
    }
}
