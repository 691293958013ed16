/*
 * Lists project properties; ProjectId, with value 0, is the only member.
 */
namespace renlaVio.Bridge.BPI.IPC
{
    internal enum renlaVioProjectProperty
    {
        ProjectId = 0,
    }
}
