/*
 * Pairs a review item node with the error code and error text reported for it.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class FullAutoSubmissionErrorInfo
    {
        public ReviewItemNodeDto ReviewItemNodeDto { get; set; }

        public string ErrorCode { get; set; }

        public string ErrorInfo { get; set; }
    }
}
