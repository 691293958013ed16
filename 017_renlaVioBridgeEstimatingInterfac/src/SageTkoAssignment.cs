/*
 * Plain data holder for three settable string identifiers.
 */
namespace renlaVio.Bridge.EstimatingInterface
{
    public class SageTkoAssignment
    {
        public string TkoSystemId { get; set; }
        public string TkoProjectId { get; set; }
        public string TkoId { get; set; }
    }
}
