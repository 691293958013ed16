/*
 * Pairs a resource id string with its ResourceType; plain data only.
 */
using renlaVio.Bridge.Common;

namespace renlaVio.Bridge.Core.Model
{
    public class GetResourceItemRecordInfo
    {
        public string ResourceId { get; set; }

        public ResourceType ResourceType { get; set; }
    }
}
