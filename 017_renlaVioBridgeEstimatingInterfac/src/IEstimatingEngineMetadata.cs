/*
 * Exposes an engine's application identifier and display name, read-only.
 */
namespace renlaVio.Bridge.EstimatingInterface
{
    public interface IEstimatingEngineMetadata
    {
        string ApplicationId { get; }
        string ApplicationDisplayName { get; }
    }
}
