/*
 * Wraps a single Items collection created once; adding or removing items raises no change
 * notification.
 */
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.Core.Model
{
    public class ResourceItemTreeRecordCollection : ModelBase
    {
        public ResourceItemTreeRecordCollection()
        {
            Items = new Collection<ResourceItemTreeRecord>();
        }
        public Collection<ResourceItemTreeRecord> Items { get; private set; }
    }
}
