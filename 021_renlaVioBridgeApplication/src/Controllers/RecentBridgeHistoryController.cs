/*
 * Keeps the ordered list of recently used bridges and writes it back to the user settings after
 * most changes. The list starts empty and is filled by Load(), which reads the stored list and
 * cuts it to MaxFilesNumber. AddBridge, RemoveBridge, pin toggles and the BridgeDeleted message
 * change or reorder the private collection and then call OnRecentFileCollectionChanged. That
 * method stores the collection in the settings, saves them and raises RecentFileCollectionChanged.
 * AddBridge and pin toggles place pinned entries ahead of unpinned ones.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Settings;

namespace renlaVio.Bridge.Application.Controllers
{
    /// <summary>
    /// Handles the list of recent files inside the users settings file.
    /// </summary>
    [Export(typeof(IRecentBridgeHistoryController))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    internal class RecentBridgeHistoryController : IRecentBridgeHistoryController
    {
        /// <summary>
        /// Taken from ServiceLocatorHelper in the constructor rather than imported like the message
        /// bus.
        /// </summary>
        private readonly IBridgeSettings _bridgeSettings;
        /// <summary>
        /// Backing list; each entry added through Add or Insert carries
        /// RecentBridgePropertyChanged, and each removal path detaches it again.
        /// </summary>
        private readonly ObservableCollection<RecentBridge> _recentBridges;
        /// <summary>
        /// Read-only view over _recentBridges, so callers see every change but can't edit the list
        /// directly.
        /// </summary>
        private readonly ReadOnlyObservableCollection<RecentBridge> _readOnlyRecentBridges;
        private readonly IMessageBusService _messageBusService;

        /// <summary>
        /// Gets the recent bridge list.
        /// </summary>
        public ReadOnlyObservableCollection<RecentBridge> RecentBridges => _readOnlyRecentBridges;

        /// <summary>
        /// Gets or sets the maximum number of items in the recent files list.
        /// </summary>
        public int MaxFilesNumber
        {
            get => _maxFilesNumber;
            set
            {
                // Setting the current value again skips the range check, so only a real change to
                // 0 or below throws.
                if (_maxFilesNumber != value)
                {
                    if (value <= 0)
                    {
                        throw new ArgumentException(@"The value must be equal or larger than 1.");
                    }

                    _maxFilesNumber = value;
                    // Trims from the tail: with 10 entries and a new limit of 8, RemoveRange(8, 2)
                    // drops the last two.
                    if (_recentBridges.Count - _maxFilesNumber >= 1)
                    {
                        RemoveRange(_maxFilesNumber, _recentBridges.Count - _maxFilesNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Because pinned entries are placed ahead of unpinned ones, this count is also the index
        /// of the first unpinned slot.
        /// </summary>
        private int PinCount => _recentBridges.Count(r => r.IsPinned);

        /// <summary>
        /// Occurs when the content of the recent files collection has changed.
        /// </summary>
        public event EventHandler RecentFileCollectionChanged;

        private int _maxFilesNumber = 8;

        [ImportingConstructor]
        public RecentBridgeHistoryController(IMessageBusService messageBusService)
        {
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
            _messageBusService = messageBusService;
            // BridgeUpdated carries the whole changed bridge, BridgeDeleted only its id; both are
            // handled from construction on, even before Load.
            _messageBusService.RegisterToReceiveMessages<Core.Model.Bridge>("BridgeUpdated",
                (sender, args) => OnBridgeUpdated(args.Data));
            _messageBusService.RegisterToReceiveMessages<string>("BridgeDeleted",
                (sender, args) => OnBridgeDeleted(args.Data));

            _recentBridges = new ObservableCollection<RecentBridge>();
            _readOnlyRecentBridges = new ReadOnlyObservableCollection<RecentBridge>(_recentBridges);
            _maxFilesNumber = 8;
        }

        private void Add(RecentBridge recentBridge)
        {
            recentBridge.PropertyChanged += RecentBridgePropertyChanged;
            _recentBridges.Add(recentBridge);
        }

        private void AddRange(IEnumerable<RecentBridge> recentFilesToAdd)
        {
            foreach (var recentBridge in recentFilesToAdd)
            {
                Add(recentBridge);
            }
        }

        private void Clear()
        {
            foreach (var recentBridge in _recentBridges)
            {
                recentBridge.PropertyChanged -= RecentBridgePropertyChanged;
            }
            _recentBridges.Clear();
        }

        private void Insert(int index, RecentBridge recentBridge)
        {
            recentBridge.PropertyChanged += RecentBridgePropertyChanged;
            _recentBridges.Insert(index, recentBridge);
        }

        private void Load(IEnumerable<RecentBridge> recentBridges)
        {
            if (recentBridges == null) throw new ArgumentNullException(nameof(recentBridges));

            // Copied into a list before Clear, so the items survive even if the source is the
            // collection being cleared.
            var bridgesToLoad = recentBridges.Take(_maxFilesNumber).ToList();
            Clear();
            AddRange(bridgesToLoad);
        }

        private void OnBridgeUpdated(Core.Model.Bridge modifiedBridge)
        {
            if (modifiedBridge == null)
            {
                return;
            }
            
            // Matches by BridgeId and copies only name and notes; no save is made here, and the
            // item handler ignores these properties.
            var bridgeToUpdate = RecentBridges.FirstOrDefault(bridge => bridge.BridgeId == modifiedBridge.BridgeId);
            if (bridgeToUpdate != null)
            {
                bridgeToUpdate.BridgeName = modifiedBridge.Name;
                bridgeToUpdate.Notes = modifiedBridge.Notes;
            }
        }

        private void OnBridgeDeleted(string bridgeId)
        {
            // An unknown id is ignored; a match goes through RemoveBridge, which detaches the
            // handler and saves.
            var bridgeToDelete = _recentBridges.FirstOrDefault(item => item.BridgeId == bridgeId);
            if (bridgeToDelete != null)
            {
                RemoveBridge(bridgeToDelete);
            }
        }

        private void RecentBridgePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only pin changes reorder the list; the branch below reads the item's new IsPinned
            // value.
            if(e.PropertyName == nameof(RecentBridge.IsPinned))
            {
                var recentBridge = (RecentBridge)sender;
                var currentPosition = _recentBridges.IndexOf(recentBridge);
                if (recentBridge.IsPinned)
                {
                    // Last other pinned entry, compared by BridgeName rather than id, so the newly
                    // pinned item can follow it.
                    var pinnedBridge = _recentBridges.LastOrDefault(item => item.IsPinned && item.BridgeName != recentBridge.BridgeName);
                    if (pinnedBridge != null)
                    {
                        var pinnedPosition = _recentBridges.IndexOf(pinnedBridge);
                        // With 5 entries: another pinned entry at 1 moves this item to 2; at 3
                        // (second to last) leaves it in place; at 4 (last) moves it to 0.
                        if(pinnedPosition + 1 < _recentBridges.Count - 1)
                        {
                            _recentBridges.Move(currentPosition, pinnedPosition + 1);
                        }
                        else if(pinnedPosition + 1 != _recentBridges.Count - 1)
                        {
                            _recentBridges.Move(currentPosition, 0);
                        }
                    }
                    else
                    {
                        // The only pinned entry goes to the top.
                        _recentBridges.Move(currentPosition, 0);
                    }
                }
                else
                {
                    // PinCount already leaves out this item: with pinned entries at 0, 1 and 2,
                    // unpinning index 0 gives PinCount 2 and Move(0, 2), right after the remaining
                    // pinned ones.
                    var unpinnedPosition = PinCount;
                    if (currentPosition != unpinnedPosition)
                    {
                        _recentBridges.Move(currentPosition, unpinnedPosition);
                    }
                }
                OnRecentFileCollectionChanged();
            }
        }

        private void RemoveAt(int index)
        {
            // Detached before removal, while the item is still reachable by index.
            _recentBridges[index].PropertyChanged -= RecentBridgePropertyChanged;
            _recentBridges.RemoveAt(index);
        }

        private void RemoveRange(int index, int count)
        {
            // Removes at the same index count times because each removal shifts the following
            // entries down into it.
            for (var i = 0; i < count; i++)
            {
                RemoveAt(index);
            }
        }

        /// <summary>
        /// Adds the specified file to the recent file collection.
        /// The file is pinned when it already has been pinned.
        /// </summary>
        /// <param name="bridgeId">Id of the bridge which should be added</param>
        /// <param name="bridgeName">Name of the bridge which should be added</param>
        /// <param name="notes">Notes of the bridge which should be added</param>
        /// <param name="isPinned">IsPinned flag of the bridge which should be added</param>
        /// <exception cref="ArgumentException">bridgeId must not be null or empty</exception>
        public void AddBridge(string bridgeId, string bridgeName, string notes, bool isPinned)
        {
            if (string.IsNullOrEmpty(bridgeId))
                throw new ArgumentException("The argument bridgeId must not be null or empty.");

            var recentBridge = _recentBridges.FirstOrDefault(r => r.BridgeId == bridgeId);

            if (recentBridge != null)
            {
                var currentPosition = _recentBridges.IndexOf(recentBridge);
                // An existing entry moves to the top if pinned, else to the first unpinned slot:
                // with two pinned entries, an unpinned one at index 4 moves to 2. The name, notes
                // and pin flag passed in are not applied on this path.
                var newPosition = recentBridge.IsPinned ? 0 : PinCount;
                if (currentPosition != newPosition)
                {
                    _recentBridges.Move(currentPosition, newPosition);
                }
                else if (currentPosition == newPosition)
                {
                    // Already in place: the entry is replaced by one built from the arguments, so
                    // they take effect. RemoveBridge saves and raises the event, which then
                    // happens again at the end.
                    RemoveBridge(recentBridge);
                    Insert(PinCount, new RecentBridge(bridgeId, bridgeName, notes, isPinned));
                }
            }
            else if (PinCount < _maxFilesNumber)
            {
                // New entries are only added while some slot isn't pinned; otherwise nothing is
                // inserted but the list is still saved. When full, the last entry is dropped: with
                // limit 8, 8 entries and 3 pinned, index 7 goes and the new entry lands at index
                // 3.
                if (_recentBridges.Count >= _maxFilesNumber)
                {
                    RemoveAt(_recentBridges.Count - 1);
                }
                Insert(PinCount, new RecentBridge(bridgeId, bridgeName, notes, isPinned));
            }
            
            OnRecentFileCollectionChanged();
        }

        /// <summary>
        /// Loads the recent files from the settings.
        /// </summary>
        public void Load()
        {
            // Reads the stored list, trims it to MaxFilesNumber and saves the result straight
            // back.
            Load(_bridgeSettings.User.RecentBridgeList);
            OnRecentFileCollectionChanged();
        }

        /// <summary>
        /// Raises the RecentFileCollectionChanged event to notify for changes in the recent files list and updates bridge user settings.
        /// </summary>
        public void OnRecentFileCollectionChanged()
        {
            // The collection is handed to the settings before Save, so the stored list follows the
            // current order.
            _bridgeSettings.User.RecentBridgeList = _recentBridges;
            _bridgeSettings.Save();
            RecentFileCollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removes the specified recent bridge.
        /// </summary>
        /// <param name="recentBridge">The recent bridge.</param>
        /// <exception cref="ArgumentNullException">recentBridge</exception>
        public void RemoveBridge(RecentBridge recentBridge)
        {
            if (recentBridge == null) throw new ArgumentNullException(nameof(recentBridge));

            // The handler is detached only when Remove succeeds; an item not in the list throws
            // instead and nothing is saved.
            if (_recentBridges.Remove(recentBridge))
            {
                recentBridge.PropertyChanged -= RecentBridgePropertyChanged;
            }
            else
            {
                throw new ArgumentException(@"The passed RecentBridge was not found in the recent bridges list.");
            }

            OnRecentFileCollectionChanged();
        }
    }
}
