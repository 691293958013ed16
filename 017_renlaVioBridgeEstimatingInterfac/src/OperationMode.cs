/*
 * Lists the modes passed to GetProjectSettingsWindow; View is the zero value and therefore the
 * default.
 */
namespace renlaVio.Bridge.EstimatingInterface
{
    public enum OperationMode
    {
        View,
        Create,
        Edit
    }
}
