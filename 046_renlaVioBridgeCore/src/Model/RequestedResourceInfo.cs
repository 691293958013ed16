/*
 * Pairs a resource tree record with whether it was reached by double-click.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class RequestedResourceInfo
    {
        public ResourceItemTreeRecord ResourceItemTreeRecord { get; set; }
        public bool IsResourceDoubleClicked { get; set; }
    }
}
