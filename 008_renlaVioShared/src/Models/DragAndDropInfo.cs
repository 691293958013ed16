namespace renlaVio.Shared.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    ///     Collect information about drag and drop command
    /// </summary>
    [Serializable]
    public class DragAndDropInfo
    {
        /// <summary>
        ///     Bridge model id
        /// </summary>
        public string ProjectId { get; private set; }

        /// <summary>
        ///     Collection of object ids to transfer
        /// </summary>
        public IList<string> TkoItemIds { get; private set; }

        /// <summary>
        ///     Default constructor
        /// </summary>
        public DragAndDropInfo(string projectId, List<string> tkoItemIds)
        {
            ProjectId = projectId;
            // The list is kept as given rather than copied, so later changes by the caller show
            // through here. Null is accepted without a check.
            TkoItemIds = tkoItemIds;
        }
    }
}
