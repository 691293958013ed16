using System;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface
{
    /// <summary>
    /// Represents an item in a drop down list.
    /// </summary>
    [Serializable]
    public class EstDropDownItem
    {
        /// <summary>
        /// Gets or sets identifier.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets description.
        /// </summary>
        public string Description { get; set; }
    }
}
