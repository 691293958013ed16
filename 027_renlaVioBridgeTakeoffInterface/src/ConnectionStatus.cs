/*
 * Value type bundling a success flag with an error code and description.
 */
namespace renlaVio.Bridge.TakeoffInterface
{
    internal struct ConnectionStatus
    {
        public bool IsSuccess { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorDescription { get; set; }
    }
}
