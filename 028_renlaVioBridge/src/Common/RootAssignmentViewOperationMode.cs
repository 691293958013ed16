/*
 * Top-level view mode as plain sequential values 0 to 3, not flags.
 */
namespace renlaVio.Bridge.Common
{
    public enum RootAssignmentViewOperationMode
    {
        Manual,
        Automatic,
        Review,
        Custom
    }
}
