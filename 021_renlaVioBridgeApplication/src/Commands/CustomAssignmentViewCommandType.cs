/*
 * Names the six actions a custom assignment view can be asked to carry out.
 */
namespace renlaVio.Bridge.Application.Commands
{
    public enum CustomAssignmentViewCommandType
    {
        AddNew,
        Delete,
        SaveCurrentConfiguration,
        DeleteConfiguration,
        SelectConfiguration,
        ModifiedAssignmentsOnly
    }
}
