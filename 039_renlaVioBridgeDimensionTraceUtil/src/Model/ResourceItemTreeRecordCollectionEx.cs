/*
 * Wraps a list of DimensionTraceInfo items; the list is created once and its reference cannot be
 * replaced from outside the class.
 */
using System.Collections.ObjectModel;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class ResourceItemTreeRecordCollectionEx : ModelBase
    {
        public ResourceItemTreeRecordCollectionEx()
        {
            this.Items = new Collection<DimensionTraceInfo>();
        }

		public Collection<DimensionTraceInfo> Items { get; private set; }
    }
}
