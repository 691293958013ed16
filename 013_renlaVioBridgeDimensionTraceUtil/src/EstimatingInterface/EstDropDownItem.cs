/*
 * Holds one serializable drop-down choice: an id, a display name and a description.
 */
using System;

namespace renlaVio.Bridge.DimensionTraceUtility.EstimatingInterface
{
    [Serializable]
    public class EstDropDownItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
