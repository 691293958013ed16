/*
 * Exposes a takeoff engine's read-only application identifier and display name.
 */
namespace renlaVio.Bridge.TakeoffInterface
{
    public interface ITakeoffEngineMetadata
    {
        string ApplicationId { get; }

        string ApplicationDisplayName { get; }
    }
}
