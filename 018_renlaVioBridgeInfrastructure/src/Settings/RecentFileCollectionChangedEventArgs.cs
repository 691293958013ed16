using System;
using System.Collections.Generic;

namespace renlaVio.Bridge.Infrastructure.Settings
{
    /// <summary>
    /// Event args defines the recent file collection changes
    /// </summary>
    public class RecentFileCollectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RecentFileCollectionChangedEventArgs" /> class.
        /// </summary>
        /// <param name="recentBridges">The recent bridge updated list.</param>
        public RecentFileCollectionChangedEventArgs(ICollection<RecentBridge> recentBridges)
        {
            // The collection is stored as given, so handlers see later changes the sender makes to
            // it.
            RecentBridges = recentBridges;
        }

        /// <summary>
        /// Gets or sets the recent bridge updated list.
        /// </summary>
        /// <value>The recent bridge updated list.</value>
        public ICollection<RecentBridge> RecentBridges { get; set; }
    }
}
