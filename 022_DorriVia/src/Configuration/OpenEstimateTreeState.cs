/*
 * Tree states for opening an estimate; the default value 0 is LastUsedState.
 */
namespace DorriVia.Configuration
{
    public enum OpenEstimateTreeState
    {
        LastUsedState,
        FullyCollapsed,
        ActiveEstimate
    }
}
