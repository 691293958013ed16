/*
 * Holds one merge option: whether estimates are deleted after merging.
 */
namespace renlaVio.Bridge.EstimatingInterface
{
    public interface IMergeConfig
    {
        bool DeleteEstimateAfterMerge { get; set; }
    }
}
