/*
 * Names the View, Create and Edit modes passed to GetProjectSettingsWindow.
 */
namespace renlaVio.Bridge.TakeoffInterface
{
    public enum OperationMode
    {
        View,
        Create,
        Edit,
    }
}
