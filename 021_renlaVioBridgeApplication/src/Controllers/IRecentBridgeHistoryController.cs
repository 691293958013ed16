using System;
using System.Collections.ObjectModel;
using renlaVio.Bridge.Infrastructure.Settings;

namespace renlaVio.Bridge.Application.Controllers
{
    /// <summary>
    /// Keeps the list of recently opened bridges in the user settings.
    /// </summary>
    public interface IRecentBridgeHistoryController
    {
        ReadOnlyObservableCollection<RecentBridge> RecentBridges { get; }

        int MaxFilesNumber { get; set; }

        event EventHandler RecentFileCollectionChanged;

        void AddBridge(string bridgeId, string bridgeName, string notes, bool isPinned);

        void Load();

        void OnRecentFileCollectionChanged();

        void RemoveBridge(RecentBridge recentBridge);
    }
}
