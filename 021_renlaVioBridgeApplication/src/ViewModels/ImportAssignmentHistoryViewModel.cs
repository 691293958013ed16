/*
 * Reads assignment history records from an export file, shows them as a two-level tree grouped
 * either by takeoff object or by estimating resource, and saves the records the user selects into
 * a chosen catalog. LoadAsync reads the file set by SetFilePath, loads the catalog list and picks
 * a catalog, applies the system filters, then calls SetDisplayHierarchy. SetDisplayHierarchy
 * rebuilds the tree on a worker thread and adds synthetic parent rows (dummy nodes).
 * ImportSelectedRecords saves the selected error-free rows; if any selected row carries an error,
 * it drops the saved rows and redraws the tree. UpdateFilter reapplies filters starting from the
 * full file set. IsBusy drives a progress bar that appears only after a two-second delay, and
 * SetFilePath must be called before LoadAsync.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Serialization;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Settings;
namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// NonShared creation gives every resolution its own instance, so the loaded file, the filters
    /// and the imported flag are not carried from one dialog to the next.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ImportAssignmentHistoryViewModel))]
    public class ImportAssignmentHistoryViewModel : ViewModelBase<IImportAssignmentHistoryView>
    {
        private readonly IBridgeDataService _bridgeDataService;
        private readonly IBridgeSettings _bridgeSettings;
        private readonly IMessageService _messageService;
        private readonly IMessageBusService _messageBusService;
        private readonly Infrastructure.Logging.ILogger _logger;
        /// <summary>
        /// Rows currently bound to the tree, including dummy parent nodes after a tree build.
        /// Methods replace this collection rather than edit it in place.
        /// </summary>
        private ObservableCollection<AssignmentHistory> _historicalAssignmentCollection;
        private ObservableCollection<BarSubItemLinkModel> _itemDisplayHierarchyCollection;
        /// <summary>
        /// One representative record per takeoff group, as TkoDetailComparer decides. Each entry
        /// becomes one parent node in the takeoff-first tree.
        /// </summary>
        private List<AssignmentHistory> _distinctTkoAssignmentHistoryRecords;

        /// <summary>
        /// One representative record per estimating resource group, as EstResourceDetailComparer
        /// decides. Each entry becomes one parent node in the resource-first tree.
        /// </summary>
        private List<AssignmentHistory> _distinctEstResourceAssignmentHistoryRecords;
        private Uri _selectedItemImageUri;
        private string _statusText;
        /// <summary>
        /// Set in the finally block of LoadAsync. Until then, HasRows reports true so an
        /// empty-state display does not show before any load has run.
        /// </summary>
        private bool _viewLoaded;
        private ResourcrenlaVioDisplayHierarchy _displayHierarchy;
        private bool _isBusy;
        private string _fileName;
        private ObservableCollection<AssignmentHistoryCatalog> _assignmentHistoryCatalogCollection;
        private AssignmentHistoryCatalog _selectedAssignmentHistoryCatalog;
        /// <summary>
        /// Starts as the shell's HistoryScreenFilter list object itself, and UpdateFilter replaces
        /// it. An entry whose Selected is false excludes the takeoff or estimating system with that
        /// Id.
        /// </summary>
        private List<CatalogFilter> _currentFilterCollection;
        private readonly IBridgeSecurityService _bridgeSecurityService;
        /// <summary>
        /// Set when the progress bar is hidden, so a delayed show that is still pending knows to
        /// skip showing the bar.
        /// </summary>
        private bool _isBusyReset;
        /// <summary>
        /// True while a two-second show timer is pending. It stops a second timer from being
        /// started.
        /// </summary>
        private bool _isBusyTimerWaiting;
        private bool _isProgresssBarVisible;
        private bool _enableFilter;
        private bool _filterApplied;
        /// <summary>
        /// The full record set read from the file, before any filter. Every refilter starts from
        /// here, and it never holds dummy nodes.
        /// </summary>
        private Collection<AssignmentHistory> _assignmentHistoryCollection;
        private Uri _filterImageUri;
        /// <summary>
        /// Set after an import attempt that did not throw. Cleared whenever
        /// SelectedAssignmentHistoryCatalog is assigned through its setter. While it is set,
        /// UpdateFilter hides rows that were selected and error-free, meaning the rows already
        /// saved.
        /// </summary>
        private bool _assignmentImported = false;

        /// <summary>
        /// Only the view and the shell service come in through the constructor. Every other
        /// dependency is pulled from service locators.
        /// </summary>
        [ImportingConstructor]
        public ImportAssignmentHistoryViewModel(IImportAssignmentHistoryView view
            , IShellService shellService)
            : base(view)
        {
            _bridgeSecurityService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IBridgeSecurityService>();
            // The filter list is shared by reference with the shell. Changes to its entries made
            // elsewhere are seen here until UpdateFilter swaps in another list.
            _currentFilterCollection = shellService.HistoryScreenFilter;
            _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
            _messageBusService = ServiceLocatorHelper.Instance.MessageBusService;
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _logger = ServiceLocatorHelper.Instance.Logger;
            _selectedItemImageUri = new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/HierTakeoffResource-16x16.png", UriKind.Absolute);
            _filterImageUri = new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/filter-16x16.png", UriKind.Absolute);
            // Both catalog commands can always execute. Their handlers open modal dialogs and then
            // refresh the catalog list.
            EditCatalogCommand = new DelegateCommand(EditCatalog, () => true);
            AddCatalogCommand = new DelegateCommand(AddCatalog, () => true);
            // A blank catalog keeps SelectedAssignmentHistoryCatalog non-null until
            // LoadCatalogCollectionAsync picks a real one. Because it goes through the setter, it
            // also clears _assignmentImported.
            SelectedAssignmentHistoryCatalog = new AssignmentHistoryCatalog();
            // Decides once, at construction, whether the filter button is enabled.
            InitalizeFilterStatus();
        }

        public bool EnableFilter
        {
            get { return _enableFilter; }
            set
            {
                _enableFilter = value;
                RaisePropertyChanged(() => EnableFilter);
            }
        }
        public string StatusText
        {
            get { return _statusText; }
            set
            {
                _statusText = value;
                RaisePropertyChanged(() => StatusText);
            }
        }

        /// <summary>
        /// Assigning through this setter resets _assignmentImported. After the user switches
        /// catalogs, UpdateFilter therefore stops hiding rows saved into the previous one.
        /// LoadCatalogCollectionAsync writes the backing field directly and so leaves the flag
        /// alone.
        /// </summary>
        public AssignmentHistoryCatalog SelectedAssignmentHistoryCatalog
        {
            get
            {
                return _selectedAssignmentHistoryCatalog;
            }
            set
            {
                _assignmentImported = false;
                _selectedAssignmentHistoryCatalog = value;
                RaisePropertyChanged(() => SelectedAssignmentHistoryCatalog);
            }
        }

        /// <summary>
        /// The setter also raises HasRows, because whether the empty state shows depends on this
        /// collection.
        /// </summary>
        public ObservableCollection<AssignmentHistory> HistoricalAssignmentCollection
        {
            get { return _historicalAssignmentCollection; }
            set
            {
                _historicalAssignmentCollection = value;
                RaisePropertyChanged(() => HistoricalAssignmentCollection);
                RaisePropertyChanged(() => HasRows);
            }
        }
        /// <summary>
        /// The menu items are built on the first read and stored without a change notification.
        /// SetDisplayHierarchy relies on this getter to have them ready.
        /// </summary>
        public ObservableCollection<BarSubItemLinkModel> ItemDisplayHierarchyCollection
        {
            get
            {
                if (_itemDisplayHierarchyCollection == null)
                {
                    LoadItemDisplayHierarchyCollection();
                }
                return _itemDisplayHierarchyCollection;
            }
            set
            {
                _itemDisplayHierarchyCollection = value;
                RaisePropertyChanged(() => ItemDisplayHierarchyCollection);
            }
        }

        public Uri SelectedItemImageUri
        {
            get { return _selectedItemImageUri; }
            set
            {
                _selectedItemImageUri = value;
                RaisePropertyChanged(() => SelectedItemImageUri);
            }
        }
        public Uri FilterImageUri
        {
            get { return _filterImageUri; }
            set
            {
                _filterImageUri = value;
                RaisePropertyChanged(() => FilterImageUri);
            }
        }

        public ResourcrenlaVioDisplayHierarchy DisplayHierarchy
        {
            get { return _displayHierarchy; }
            set
            {
                _displayHierarchy = value;
                RaisePropertyChanged(() => DisplayHierarchy);
            }
        }

        /// <summary>
        /// Setting true does not show the bar at once: a two-second DispatcherTimer shows it only
        /// if false has not been set in the meantime. Setting false hides the bar immediately and
        /// resets the progress display. For example, if IsBusy goes true and then false after one
        /// second, the false branch sets _isBusyReset, and the tick at two seconds sees it and does
        /// not show the bar.
        /// </summary>
        public bool IsProgresssBarVisible
        {
            get
            {
                return _isProgresssBarVisible;
            }
            set
            {
                if (value)
                {
                    // A show is already pending, so this request joins it instead of starting
                    // another timer.
                    if (_isBusyTimerWaiting)
                    {
                        return;
                    }

                    // A DispatcherTimer ticks on the dispatcher of the thread that creates it, so
                    // this handler runs on that thread.
                    var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
                    _isBusyReset = false;
                    timer.Start();
                    _isBusyTimerWaiting = true;
                    timer.Tick += (sender, args) =>
                    {
                        timer.Stop();
                        _isBusyTimerWaiting = false;
                        // Only shows the bar if nothing hid it while the timer was waiting.
                        if (!_isBusyReset)
                        {
                            _isProgresssBarVisible = true;
                            RaisePropertyChanged(() => IsProgresssBarVisible);
                        }

                        // Clears the flag so the next delayed show starts with no stale cancel.
                        _isBusyReset = false;
                    };
                }
                else
                {
                    // Hiding clears the status text, sets progress back to zero and switches to
                    // indeterminate mode. The next busy period therefore starts from a clean
                    // display.
                    _isProgresssBarVisible = false;
                    _isBusyReset = true;
                    StatusText = string.Empty;
                    ViewCore.SetProgressManagerValue(0.0);
                    ViewCore.UpdateProgressManagerType(isInderminateProgress: true);
                    RaisePropertyChanged(() => IsProgresssBarVisible);
                }
            }
        }

        /// <summary>
        /// Releases the displayed rows; the full file set in _assignmentHistoryCollection is kept.
        /// </summary>
        public void OnClose()
        {
            HistoricalAssignmentCollection = null;
        }

        /// <summary>
        /// True only inside the try block of ImportSelectedRecords while the save is running, and
        /// reset in its finally block.
        /// </summary>
        public bool IsSaveInProgress { get; set; }

        /// <summary>
        /// Each change passes on to IsProgresssBarVisible, so the bar follows the busy state but
        /// only appears after the delay. The setter also raises HasRows, which depends on IsBusy.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                IsProgresssBarVisible = value;
                RaisePropertyChanged(() => IsBusy);
                RaisePropertyChanged(() => HasRows);
            }
        }

        /// <summary>
        /// Returns true while busy, before the first load finishes, or when there is no collection.
        /// It can only report false after a load has finished and left an empty, non-null
        /// collection.
        /// </summary>
        public bool HasRows
        {
            get
            {
                if (IsBusy || _historicalAssignmentCollection == null || !_viewLoaded)
                {
                    return true;
                }

                return _historicalAssignmentCollection != null && _historicalAssignmentCollection.Count > 0;
            }
        }

        public ObservableCollection<AssignmentHistoryCatalog> AssignmentHistoryCatalogCollection
        {
            get
            {
                return _assignmentHistoryCatalogCollection;
            }
            set
            {
                _assignmentHistoryCatalogCollection = value;
                RaisePropertyChanged(() => AssignmentHistoryCatalogCollection);
            }
        }
        /// <summary>
        /// Besides raising the change, this swaps the filter icon: a filter-delete icon while a
        /// filter is active, and the plain filter icon otherwise.
        /// </summary>
        public bool FilterApplied
        {
            get { return _filterApplied; }
            set
            {
                _filterApplied = value;
                RaisePropertyChanged(() => FilterApplied);
                if (value)
                {
                    FilterImageUri = new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/filter_delete-16x16.png", UriKind.Absolute);
                }
                else
                {
                    FilterImageUri = new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/filter-16x16.png", UriKind.Absolute);
                }
            }
        }
        public DelegateCommand EditCatalogCommand { get; set; }

        public DelegateCommand AddCatalogCommand { get; set; }

        /// <summary>
        /// Filtering is only worth offering when there is a choice. The button is enabled when
        /// there are more than one takeoff-system entry or more than one estimating-system entry.
        /// For example, one takeoff entry and two estimating entries enable it, while one of each
        /// leaves it disabled. Nothing here sets it back to false.
        /// </summary>
        private void InitalizeFilterStatus()
        {
            if (_currentFilterCollection != null)
            {
                var takeoffCount = _currentFilterCollection.Count(a => a.FilterType == CatalogFilterType.TakeoffSystem);
                var estimatingCount = _currentFilterCollection.Count(a => a.FilterType == CatalogFilterType.EstimatingSystem);

                if (takeoffCount > 1 || estimatingCount > 1)
                {
                    EnableFilter = true;
                }
            }
        }

        /// <summary>
        /// Opens the add-catalog dialog. Only when it closes with a true result does it reload the
        /// catalogs, selecting the newly created catalog by its id.
        /// </summary>
        private void AddCatalog()
        {
            var modalDialogService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IModalDialogService>();
            var viewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<AddAssignmentHistoryCatalogViewModel>();
            var view = viewModel.View as IAddAssignmentHistoryCatalogView;
            modalDialogService.ShowDialog(view, viewModel, async data =>
            {
                if (view.DialogResult != null && view.DialogResult.Value)
                {
                    await LoadCatalogCollectionAsync(viewModel.AssignmentHistoryCatalog.Id);
                }
            });
        }

        /// <summary>
        /// Opens the same dialog in edit mode, preloaded by the current catalog's name. The result
        /// handling runs when the dialog closes.
        /// </summary>
        private void EditCatalog()
        {
            var modalDialogService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IModalDialogService>();
            var viewModel = CommonServiceLocator.ServiceLocator.Current.GetInstance<AddAssignmentHistoryCatalogViewModel>();
            viewModel.Edit(SelectedAssignmentHistoryCatalog.Name);
            var view = viewModel.View as IAddAssignmentHistoryCatalogView;
            modalDialogService.ShowDialog(view, viewModel, async data =>
            {
                if (view.DialogResult != null && view.DialogResult.Value)
                {
                    // After a deletion the list is reloaded with no explicit id. Selection then
                    // falls through to the current id, which is now missing, and then to the
                    // last-used, fixed-default and first-entry fallbacks.
                    if (viewModel.IsDeleted)
                    {
                        await LoadCatalogCollectionAsync(string.Empty);
                    }
                    else
                    {
                        // On an edit, the matching catalog is patched in place instead of
                        // reloading the list. Raising the collection property makes bindings pick
                        // up the new name and notes.
                        var catalog = AssignmentHistoryCatalogCollection.FirstOrDefault(item => item.Id == viewModel.AssignmentHistoryCatalog.Id);
                        catalog.Name = viewModel.AssignmentHistoryCatalog.Name;
                        catalog.Notes = viewModel.AssignmentHistoryCatalog.Notes;
                        RaisePropertyChanged(() => AssignmentHistoryCatalogCollection);
                    }
                }
            });
        }
        /// <summary>
        /// Fetches the catalogs on a worker thread and sorts them by name, then picks the selection
        /// in this order: the id passed in, the current catalog's id, the last-used id from user
        /// settings, a fixed id, and finally the first entry. It writes the backing field and
        /// raises one change at the end, so _assignmentImported is not cleared. The selection is
        /// null when the list is empty.
        /// </summary>
        public async Task LoadCatalogCollectionAsync(string selectedAssignmentHistoryCatalogId = "")
        {
            AssignmentHistoryCatalogCollection = await Task.Run(() => new ObservableCollection<AssignmentHistoryCatalog>
                (_bridgeDataService.GetAssignmentHistoryCatalogCollection().OrderBy(item => item.Name)));

            if (!string.IsNullOrEmpty(selectedAssignmentHistoryCatalogId))
            {
                _selectedAssignmentHistoryCatalog = AssignmentHistoryCatalogCollection.FirstOrDefault(item => item.Id == selectedAssignmentHistoryCatalogId);
            }
            else if (_selectedAssignmentHistoryCatalog != null)
            {
                // Looks the current catalog up again by id so the selection refers to the instance
                // in the new list. If that catalog is gone, the result is null and the fallbacks
                // below run.
                _selectedAssignmentHistoryCatalog = AssignmentHistoryCatalogCollection.FirstOrDefault(item => item.Id == _selectedAssignmentHistoryCatalog.Id);
            }

            if (_selectedAssignmentHistoryCatalog == null)
            {
                string assignmentHistoryCatalogId = _bridgeSettings.User.LastUsedAssignmentHistoryCatalogIdInHistoryScreen;
                if (!string.IsNullOrEmpty(assignmentHistoryCatalogId))
                {
                    _selectedAssignmentHistoryCatalog = AssignmentHistoryCatalogCollection.FirstOrDefault(a => a.Id == assignmentHistoryCatalogId);
                }

                if (_selectedAssignmentHistoryCatalog == null)
                {
                    // A fixed catalog id used only when neither the requested, current nor
                    // last-used id is found in the list.
                    assignmentHistoryCatalogId = "f08a8e4f-eb82-48a5-a8e8-ffa6def3007a";
                    _selectedAssignmentHistoryCatalog = AssignmentHistoryCatalogCollection.FirstOrDefault(a => a.Id == assignmentHistoryCatalogId);
                }

                if (_selectedAssignmentHistoryCatalog == null)
                {
                    _selectedAssignmentHistoryCatalog = AssignmentHistoryCatalogCollection.FirstOrDefault();
                }
            }

            RaisePropertyChanged(() => SelectedAssignmentHistoryCatalog);
        }

        /// <summary>
        /// Only stores the path. LoadAsync reads this file, so this call must come first.
        /// </summary>
        public void SetFilePath(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// Builds the hierarchy menu: the two hierarchy choices, whose Id is the enum's integer
        /// value as a string, followed by separator, expand-all and collapse-all items. Sorting by
        /// the Id string orders the menu by these ids. SetDisplayHierarchy finds a choice by
        /// matching the enum's integer string against Id.
        /// </summary>
        private void LoadItemDisplayHierarchyCollection()
        {
            var newItemCollection = new ObservableCollection<BarSubItemLinkModel>();
            newItemCollection.Add(new BarSubItemLinkModel
            {
                Id = ((int)ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst).ToString(CultureInfo.InvariantCulture),
                Caption = Resources.TakeoffObjectFirstComboboxItem,

            });
            newItemCollection.Add(new BarSubItemLinkModel
            {
                Id = ((int)ResourcrenlaVioDisplayHierarchy.ResourceFirst).ToString(CultureInfo.InvariantCulture),
                Caption = Resources.ResourceFirstComboboxItem
            });
            newItemCollection.Add(new BarSubItemLinkModel
            {
                Id = "2",
                Caption = Resources.SeperatorCaption
            });
            newItemCollection.Add(new BarSubItemLinkModel
            {
                Id = "3",
                Caption = Resources.ExpandAllLabel
            });
            newItemCollection.Add(new BarSubItemLinkModel
            {
                Id = "4",
                Caption = Resources.CollapseAllLabel
            });
            _itemDisplayHierarchyCollection = new ObservableCollection<BarSubItemLinkModel>(newItemCollection.OrderBy(item => item.Id));
        }

        /// <summary>
        /// Rebuilds the resource-first tree from the current rows. It first strips old dummy nodes
        /// so it can run again on its own output. It renumbers the real rows, links each one to its
        /// estimating resource group, and appends one dummy parent per distinct resource. It runs
        /// on a worker thread when called from SetDisplayHierarchy.
        /// </summary>
        private void LoadResourceFirstTreeView()
        {
            var assignmentHistoryCollection = _historicalAssignmentCollection
                .Where(item => item.IsDummyNode == false).ToList();

            _distinctEstResourceAssignmentHistoryRecords = assignmentHistoryCollection
                .Distinct(new EstResourceDetailComparer()).ToList();

            int numberOfRecordsToImport = 0;
            // The total counts both passes, the real rows and the parent nodes. For example, 300
            // rows in 50 resource groups give 350, so recordStepValue is 3. Progress then rises by
            // 3/350 each time the counter reaches 3, 6, 9 and so on.
            numberOfRecordsToImport = _distinctEstResourceAssignmentHistoryRecords.Count + assignmentHistoryCollection.Count;
            double currentProgress = 0.0;
            ViewCore.SetProgressManagerMaximum(1.0);
            double nextUpdateValue = 0.0;
            int recordStepValue = numberOfRecordsToImport / 100;
            nextUpdateValue = recordStepValue;
            Action<double> reportProgress = (value) =>
            {
                if (value >= nextUpdateValue || Math.Abs(value - numberOfRecordsToImport) < 0.0)
                {
                    currentProgress += recordStepValue;
                    ViewCore.SetProgressManagerValue((currentProgress / numberOfRecordsToImport));
                    nextUpdateValue += recordStepValue;
                }
            };

            int counter = 0;
            foreach (var item in assignmentHistoryCollection)
            {
                counter++;
                // Change notifications are paused while several properties are rewritten, and
                // turned back on in both branches below.
                item.DisablePropertyChangeNotification();
                // Ids are reassigned 1..n on every rebuild, so a real row's Id is only stable
                // until the next rebuild. Parent links use ParentNodeId instead.
                item.Id = counter.ToString(CultureInfo.InvariantCulture);
                item.IsResource = false;
                // The parent key is EstSystemId followed by EstResourceId. The dummy node for the
                // group gets the same string as its Id, which is how the tree joins children to
                // parents.
                item.ParentNodeId = string.Format("{0}{1}", item.EstSystemId, item.EstResourceId);
                item.Desc = item.TakeoffObjectType;
                item.HasSecondaryTko = item.TkoCollection.Any(a => a.IsPrimaryTko == false);
                if (reportProgress != null)
                {
                    reportProgress(counter);
                }

                // Only fully automatic rows are checked, and only when the
                // single-assignment-in-full-auto preference is set and true. The row is marked in
                // error when the selected catalog already holds a full-auto record for the same
                // estimating system, takeoff system and object type, but with a different
                // resource. Otherwise the error is cleared, while other row types keep their
                // existing error state.
                if (item.AssignmentHistoryType == AssignmentHistoryType.FullyAutomatic)
                {
                    if (_bridgeSettings.User.AssignmentPreference.GenerateSingleAssignmentOnlyInFullAuto != null)
                    {
                        if (_bridgeSettings.User.AssignmentPreference.GenerateSingleAssignmentOnlyInFullAuto.Value)
                        {
                            // Makes one data service call per fully automatic row while the
                            // preference is on.
                            var assignmentHistory = _bridgeDataService.GetFullAutoAssignmentHistoryRecord(SelectedAssignmentHistoryCatalog.Id, item.EstSystemId, item.TakeoffSystemId, item.TakeoffObjectType);
                            if (assignmentHistory != null && assignmentHistory.EstResourceId != item.EstResourceId)
                            {
                                var error = string.Format(Messages.E069, item.TakeoffObjectType, assignmentHistory.EstResourceDesc, item.EstResourceDesc);
                                item.ErrorInfo = error;
                                item.HasError = true;
                            }
                            else
                            {
                                item.ErrorInfo = string.Empty;
                                item.HasError = false;
                            }

                        }
                        else
                        {
                            item.ErrorInfo = string.Empty;
                            item.HasError = false;
                        }
                    }
                    else
                    {
                        item.ErrorInfo = string.Empty;
                        item.HasError = false;
                    }

                    item.EnablePropertyChangeNotification();
                    continue;
                }

                item.EnablePropertyChangeNotification();
            }

            foreach (var estResourceAssignmentHistory in _distinctEstResourceAssignmentHistoryRecords)
            {
                counter++;

                if (reportProgress != null)
                {
                    reportProgress(counter);
                }

                // The dummy parent copies its group's representative record, which is the first
                // record of that group because Distinct keeps the first occurrence it meets.
                var dummyNode = new AssignmentHistory(estResourceAssignmentHistory.AssignmentHistoryCatalogId);
                dummyNode.IsResource = true;
                dummyNode.IsDummyNode = true;
                dummyNode.TakeoffSystemId = estResourceAssignmentHistory.TakeoffSystemId;
                dummyNode.EstSystemId = estResourceAssignmentHistory.EstSystemId;
                dummyNode.Id = string.Format("{0}{1}", estResourceAssignmentHistory.EstSystemId, estResourceAssignmentHistory.EstResourceId);
                dummyNode.Desc = estResourceAssignmentHistory.EstResourceDesc;
                dummyNode.EstResourceType = estResourceAssignmentHistory.EstResourceType;

                // Children are found by exact ordinal match on ParentNodeId. The parent shows as
                // selected only when all of its children are selected, and All returns true for a
                // group with no matches.
                var selectedAssignmentHistoryRecords = assignmentHistoryCollection.Where(assignmentHistory => string.Equals(assignmentHistory.ParentNodeId, dummyNode.Id, StringComparison.Ordinal));
                var isSelected = selectedAssignmentHistoryRecords.All(selectedAssignmentHistory => selectedAssignmentHistory.IsSelected);
                dummyNode.IsSelected = isSelected;
                // Dummy nodes are appended after all real rows.
                assignmentHistoryCollection.Add(dummyNode);
            }

            // Assigning through the property raises HasRows as well. RefreshTreeList then redraws
            // the grid with the new parent links.
            HistoricalAssignmentCollection = new ObservableCollection<AssignmentHistory>(assignmentHistoryCollection.ToList());
            ViewCore.RefreshTreeList();
        }

        /// <summary>
        /// Mirror of LoadResourceFirstTreeView, but grouped by takeoff object. Children are keyed
        /// by TakeoffSystemId followed by TakeoffObjectType, labelled with their resource
        /// description, and flagged IsResource. Dummy parents take the object type as their label
        /// and are not flagged IsResource. The progress maths and full-auto validation are the
        /// same.
        /// </summary>
        private void LoadTkoFirstTreeView()
        {
            var assignmentHistoryCollection = _historicalAssignmentCollection
                .Where(item => item.IsDummyNode == false).ToList();

            _distinctTkoAssignmentHistoryRecords = assignmentHistoryCollection
                .Distinct(new TkoDetailComparer()).ToList();

            int numberOfRecordsToImport = 0;
            numberOfRecordsToImport = _distinctTkoAssignmentHistoryRecords.Count + assignmentHistoryCollection.Count;
            double currentProgress = 0.0;
            ViewCore.SetProgressManagerMaximum(1.0);
            double nextUpdateValue = 0.0;
            int recordStepValue = numberOfRecordsToImport / 100;
            nextUpdateValue = recordStepValue;

            Action<double> reportProgress = (value) =>
            {
                if (value >= nextUpdateValue || Math.Abs(value - numberOfRecordsToImport) < 0.0)
                {
                    currentProgress += recordStepValue;
                    ViewCore.SetProgressManagerValue((currentProgress / numberOfRecordsToImport));
                    nextUpdateValue += recordStepValue;
                }
            };

            int counter = 0;
            foreach (var item in assignmentHistoryCollection)
            {
                counter++;
                item.DisablePropertyChangeNotification();
                item.Id = counter.ToString(CultureInfo.InvariantCulture);
                item.IsResource = true;
                var parentNodeId = string.Format("{0}{1}", item.TakeoffSystemId, item.TakeoffObjectType);
                item.ParentNodeId = parentNodeId;
                item.Desc = item.EstResourceDesc;
                item.HasSecondaryTko = item.TkoCollection.Any(a => a.IsPrimaryTko == false);

                if (reportProgress != null)
                {
                    reportProgress(counter);
                }

                // Same full-auto check as in the resource-first build, so switching the hierarchy
                // recomputes the same error flags.
                if (item.AssignmentHistoryType == AssignmentHistoryType.FullyAutomatic)
                {
                    if (_bridgeSettings.User.AssignmentPreference.GenerateSingleAssignmentOnlyInFullAuto != null)
                    {
                        if (_bridgeSettings.User.AssignmentPreference.GenerateSingleAssignmentOnlyInFullAuto.Value)
                        {
                            var assignmentHistory = _bridgeDataService.GetFullAutoAssignmentHistoryRecord(SelectedAssignmentHistoryCatalog.Id, item.EstSystemId, item.TakeoffSystemId, item.TakeoffObjectType);
                            if (assignmentHistory != null && assignmentHistory.EstResourceId != item.EstResourceId)
                            {
                                var error = string.Format(Messages.E069, item.TakeoffObjectType, assignmentHistory.EstResourceDesc, item.EstResourceDesc);
                                item.ErrorInfo = error;
                                item.HasError = true;
                            }
                            else
                            {
                                item.ErrorInfo = string.Empty;
                                item.HasError = false;
                            }

                        }
                        else
                        {
                            item.ErrorInfo = string.Empty;
                            item.HasError = false;
                        }
                    }
                    else
                    {
                        item.ErrorInfo = string.Empty;
                        item.HasError = false;
                    }

                    item.EnablePropertyChangeNotification();
                    continue;
                }

                item.EnablePropertyChangeNotification();
            }

            foreach (var tkoAssignmentHistory in _distinctTkoAssignmentHistoryRecords)
            {
                counter++;

                if (reportProgress != null)
                {
                    reportProgress(counter);
                }

                var dummyNode = new AssignmentHistory(tkoAssignmentHistory.AssignmentHistoryCatalogId);
                dummyNode.TakeoffSystemId = tkoAssignmentHistory.TakeoffSystemId;
                dummyNode.EstSystemId = tkoAssignmentHistory.EstSystemId;
                dummyNode.IsDummyNode = true;
                dummyNode.IsResource = false;
                // Matches the ParentNodeId format set on the children above, which the tree uses
                // to link them.
                dummyNode.Id = string.Format("{0}{1}", tkoAssignmentHistory.TakeoffSystemId, tkoAssignmentHistory.TakeoffObjectType);
                dummyNode.Desc = tkoAssignmentHistory.TakeoffObjectType;
                var selectedAssignmentHistoryRecords = assignmentHistoryCollection.Where(assignmentHistory => string.Equals(assignmentHistory.ParentNodeId, dummyNode.Id, StringComparison.Ordinal));
                var isSelected = selectedAssignmentHistoryRecords.All(selectedAssignmentHistory => selectedAssignmentHistory.IsSelected);
                dummyNode.IsSelected = isSelected;
                assignmentHistoryCollection.Add(dummyNode);
            }

            HistoricalAssignmentCollection = new ObservableCollection<AssignmentHistory>(assignmentHistoryCollection.ToList());
            ViewCore.RefreshTreeList();
        }

        /// <summary>
        /// Returns false, changing nothing, when no selected row has an error. Otherwise it keeps
        /// only rows that are unselected, or selected and in error, which drops the rows just
        /// saved. It then rebuilds the tree for the current hierarchy, expands the parent of every
        /// error row, and returns true.
        /// </summary>
        private bool ReportInvalidAssignmentHistoryRecords()
        {
            if (HistoricalAssignmentCollection != null)
            {
                var errorHistory = HistoricalAssignmentCollection.Any(rec => rec.IsSelected == true && rec.HasError == true);
                if (errorHistory == false)
                {
                    return false;
                }
            }

            if (HistoricalAssignmentCollection != null)
            {
                // This filter also covers dummy nodes, but the rebuild below strips all dummy
                // nodes and creates fresh ones.
                HistoricalAssignmentCollection = new ObservableCollection<AssignmentHistory>(HistoricalAssignmentCollection.Where(rec => (rec.IsSelected == true && rec.HasError == true) || rec.IsSelected == false).ToList());
            }

            if (DisplayHierarchy == ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
            {
                _distinctTkoAssignmentHistoryRecords = null;
                // Unlike SetDisplayHierarchy, this rebuild runs on the calling thread.
                LoadTkoFirstTreeView();
            }
            else
            {
                _distinctEstResourceAssignmentHistoryRecords = null;
                LoadResourceFirstTreeView();
            }

            if (HistoricalAssignmentCollection != null)
            {
                var invalidHistoryRecords = HistoricalAssignmentCollection.Where(rec => rec.IsSelected == true && rec.HasError == true);
                foreach (var invalidHistoryRecord in invalidHistoryRecords)
                {
                    // Expands each error row's parent so the user sees every failed record without
                    // opening groups by hand.
                    ViewCore.ExpandTreeListRowData(invalidHistoryRecord.ParentNodeId);
                }
            }

            return true;
        }

        /// <summary>
        /// Refuses to run when the assignment history is locked for the current user, and in that
        /// case returns without broadcasting. Otherwise it needs at least one selected row, saves
        /// the selected real rows that have no error, and reports the outcome. Every path past the
        /// lock check ends by sending the result on the message bus.
        /// </summary>
        public async Task<bool> ImportSelectedRecords()
        {
            bool result = false;

            if (!CanModifyAssignmentHistoryMapping())
            {
                _messageService.ShowWarning("The assignment history is locked. You are not allowed to update the mapping.", "Warning");
                return false;
            }

            if (HistoricalAssignmentCollection.Any(item => item.IsSelected))
            {
                try
                {
                    IsBusy = true;
                    IsSaveInProgress = true;
                    StatusText = "Importing records...";

                    // Dummy parents and rows flagged with an error are left out, so only real,
                    // valid records reach the save.
                    var selectedItems = new Collection<AssignmentHistory>(HistoricalAssignmentCollection.Where(item => item.IsSelected == true && item.IsDummyNode == false && item.HasError == false).ToList());
                    foreach (var item in selectedItems)
                    {
                        if (item.ResourceVariableCollection != null)
                        {
                            // The assembly description and notes variables are added only when
                            // missing, with orders -3 and -4. Running the import again therefore
                            // does not add duplicates.
                            if (!item.ResourceVariableCollection.Any(a => a.VariableName == Constants.AssemblyDescriptionVariableName))
                            {
                                item.ResourceVariableCollection.Add(new HistoryVariable()
                                {
                                    VariableName = Constants.AssemblyDescriptionVariableName,
                                    Order = -3
                                });
                            }

                            if (!item.ResourceVariableCollection.Any(a => a.VariableName == Constants.NotesVariableName))
                            {
                                item.ResourceVariableCollection.Add(new HistoryVariable()
                                {
                                    VariableName = Constants.NotesVariableName,
                                    Order = -4
                                });
                            }
                        }
                    }


                    // Progress here scales by the number of saved records only. For example, 500
                    // records give a step of 5, and reportProgress is handed to
                    // SaveAssignmentHistory.
                    int numberOfRecordsToImport = selectedItems.Count;
                    double currentProgress = 0.0;
                    ViewCore.SetProgressManagerMaximum(1.0);
                    double nextUpdateValue = 0.0;
                    int recordStepValue = numberOfRecordsToImport / 100;
                    nextUpdateValue = recordStepValue;
                    Action<int> reportProgress = (value) =>
                    {
                        if (value >= nextUpdateValue || Math.Abs(value - numberOfRecordsToImport) < 0)
                        {
                            currentProgress += recordStepValue;
                            ViewCore.SetProgressManagerValue((currentProgress / numberOfRecordsToImport));
                            nextUpdateValue += recordStepValue;
                        }
                    };

                    await Task.Run(() =>
                    {
                        // The save runs off the UI thread against the currently selected catalog's
                        // id.
                        _bridgeDataService.SaveAssignmentHistory(SelectedAssignmentHistoryCatalog.Id, selectedItems, false, false, reportProgress, true);
                    });

                    // False means no selected row had an error: the success message shows the
                    // saved count and the result is true. True means the tree now shows only error
                    // rows and unsaved rows, so the result is false and no message appears.
                    if (!ReportInvalidAssignmentHistoryRecords())
                    {
                        IsBusy = false;
                        _messageService.ShowInformation(null, string.Format("{0} records saved successfully", selectedItems.Count), "Info");
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                    // Set for both outcomes, so a later UpdateFilter keeps hiding the saved rows
                    // until the catalog selection changes.
                    _assignmentImported = true;
                    IsBusy = false;
                }
                catch (Exception ex)
                {
                    // Any exception is logged and shown as E020. The result stays false and
                    // _assignmentImported is not set.
                    IsBusy = false;
                    _logger.LogError(ex);
                    _messageService.ShowError(Messages.E020, "Error");
                }
                finally
                {
                    IsSaveInProgress = false;
                }
            }
            else
            {
                _messageService.ShowWarning(Messages.W017, "Warning");
                result = false;
            }

            // Send message to shell so that the Import Assignment History Dialog
            // can be updated as required
            _messageBusService.SendMessage<bool>("AssignmentHistoryImported", new NotificationEventArgs<bool>(result));
            return result;
        }

        /// <summary>
        /// True only when the security service reports the history as not locked for the current
        /// user.
        /// </summary>
        public bool CanModifyAssignmentHistoryMapping()
        {
            return _bridgeSecurityService.IsAssignmentHistoryLockedForCurrentUser() == false;
        }

        /// <summary>
        /// The load order is: count the records, then read the file, then load and select a
        /// catalog, then apply the filters, then build the tree. Each file step runs on a worker
        /// thread. It returns false, clearing IsBusy, on a read failure or any exception. A read
        /// failure also shows E032, while an exception is only logged. _viewLoaded is set however
        /// the method ends.
        /// </summary>
        public async Task<bool> LoadAsync()
        {
            try
            {
                AssignmentHistoryExportFileReadResult fileLoadResult = AssignmentHistoryExportFileReadResult.Success;
                Collection<AssignmentHistory> assignmentHistoryCollection = null;
                AssignmentHistoryCatalog catalog = null;
                IsBusy = true;
                StatusText = "Reading file...";
                ViewCore.SetProgressManagerMaximum(1.0);
                // A small starting value makes the bar show movement before the record count is
                // known.
                ViewCore.SetProgressManagerValue(0.01);
                int numberOfRecordsToImport = 0;
                numberOfRecordsToImport = await Task.Run(() =>
                {
                    return ExportFileHelper.GetAssignmentHistoryCount(_fileName);
                });
                double currentProgress = 0.0;
                double nextUpdateValue = 0.0;
                // The record count from the first pass sets the step. For example, 1,200 records
                // give a step of 12, and the bar then moves by 1 percent for every 12 records
                // read.
                int recordStepValue = numberOfRecordsToImport / 100;
                nextUpdateValue = recordStepValue;

                Action<double> reportProgress = (value) =>
                {
                    if (value >= nextUpdateValue || Math.Abs(value - numberOfRecordsToImport) < 0.0)
                    {
                        currentProgress += recordStepValue;
                        ViewCore.SetProgressManagerValue((currentProgress / numberOfRecordsToImport));
                        nextUpdateValue += recordStepValue;
                    }

                };

                await Task.Run(() =>
                {
                    fileLoadResult = ExportFileHelper.ReadAssignmentHistory(_fileName, reportProgress, out assignmentHistoryCollection, out catalog);
                });

                // Only InvalidFile and Fail stop the load; any other read result carries on.
                if (fileLoadResult == AssignmentHistoryExportFileReadResult.InvalidFile || fileLoadResult == AssignmentHistoryExportFileReadResult.Fail)
                {
                    IsBusy = false;
                    _messageService.ShowError(Messages.E032, "Error");
                    return false;
                }

                var assignmentHistoryCatalogId = string.Empty;

                // When the file names a catalog, that catalog is preselected. Otherwise the
                // fallback chain in LoadCatalogCollectionAsync decides.
                if (catalog != null && !string.IsNullOrEmpty(catalog.Id))
                {
                    assignmentHistoryCatalogId = catalog.Id;
                }

                await LoadCatalogCollectionAsync(assignmentHistoryCatalogId);

                if (assignmentHistoryCollection == null)
                {
                    // A successful read with no collection is treated as an error. The catch block
                    // below logs it and returns false.
                    throw new ArgumentNullException("assignmentHistoryCollection");
                }


                _assignmentHistoryCollection = assignmentHistoryCollection;

                // Takeoff exclusions are applied to the full set, then estimating exclusions to
                // that result. For example, if the filters exclude takeoff T2 and estimating E1, a
                // row with T1 and E1 is removed, T2 with E3 is removed, and T1 with E3 stays.
                if (FilterApplied && _currentFilterCollection.Any(a => a.Selected == false))
                {
                    var excludedTakeoffSystem = _currentFilterCollection.Where(a => a.FilterType == CatalogFilterType.TakeoffSystem && a.Selected == false).Select(a => a.Id);
                    if (excludedTakeoffSystem.Any())
                    {
                        _historicalAssignmentCollection = new ObservableCollection<AssignmentHistory>(_assignmentHistoryCollection.Where(a => !excludedTakeoffSystem.Contains(a.TakeoffSystemId)));
                    }
                    else
                    {
                        _historicalAssignmentCollection = new ObservableCollection<AssignmentHistory>(_assignmentHistoryCollection);
                    }

                    var excludedEstimatingSystem = _currentFilterCollection.Where(a => a.FilterType == CatalogFilterType.EstimatingSystem && a.Selected == false).Select(a => a.Id);
                    if (excludedEstimatingSystem.Any())
                    {
                        _historicalAssignmentCollection = new ObservableCollection<AssignmentHistory>(_historicalAssignmentCollection.Where(a => !excludedEstimatingSystem.Contains(a.EstSystemId)));
                    }
                }
                else
                {
                    _historicalAssignmentCollection = new ObservableCollection<AssignmentHistory>(_assignmentHistoryCollection);
                }

                // Restores the hierarchy last chosen in user settings. SetDisplayHierarchy then
                // writes it back and builds the tree.
                DisplayHierarchy = _bridgeSettings.User.ImportAssignmentHistoryDisplayHierarchy;

                await SetDisplayHierarchy(_displayHierarchy);
                IsBusy = false;
                return true;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _logger.LogError(ex);
                return false;
            }
            finally
            {
                _viewLoaded = true;
            }
        }
        /// <summary>
        /// Records the choice in user settings, checks the matching menu item, swaps the toolbar
        /// icon and rebuilds the tree on a worker thread. It clears IsBusy on failure and rethrows,
        /// so the caller decides how to report it. Other menu items are not unchecked here.
        /// </summary>
        public async Task SetDisplayHierarchy(ResourcrenlaVioDisplayHierarchy displayHierarchy)
        {
            try
            {
                IsBusy = true;
                _displayHierarchy = displayHierarchy;
                _bridgeSettings.User.ImportAssignmentHistoryDisplayHierarchy = displayHierarchy;
                // Reading ItemDisplayHierarchyCollection builds the menu if needed. The match
                // compares the enum's integer value, as a string, with each item's Id.
                var resourceAssignmentHierarchy = ItemDisplayHierarchyCollection.FirstOrDefault(item => string.Equals(item.Id, ((int)displayHierarchy).ToString(CultureInfo.InvariantCulture)));
                if (resourceAssignmentHierarchy != null)
                {
                    resourceAssignmentHierarchy.IsChecked = true;
                }

                if (displayHierarchy == ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst)
                {
                    SelectedItemImageUri = new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/HierTakeoffResource-16x16.png", UriKind.Absolute);
                    StatusText = "Loading records...";
                    await Task.Run(() =>
                    {
                        LoadTkoFirstTreeView();
                    });
                }
                else
                {
                    SelectedItemImageUri = new Uri("pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/HierResourcrenlaVio-16x16.png", UriKind.Absolute);
                    StatusText = "Loading records...";
                    await Task.Run(() =>
                    {
                        LoadResourceFirstTreeView();
                    });
                }

                IsBusy = false;
            }
            catch (Exception )
            {
                IsBusy = false;
                throw;
            }
        }
        /// <summary>
        /// Returns the live list, so changes made to its entries also affect this view model's
        /// filtering.
        /// </summary>
        public List<CatalogFilter> GetCurrentFilterCollection()
        {
            return _currentFilterCollection;
        }

        /// <summary>
        /// With no argument, the full file set is shown again and the stored filters and
        /// FilterApplied stay as they are. With a list, the list replaces the stored filters,
        /// FilterApplied becomes true exactly when some entry is unselected, and the same two-stage
        /// exclusion as LoadAsync runs. Either way the tree is rebuilt at the end.
        /// </summary>
        public async Task UpdateFilter(List<CatalogFilter> filterCollection = null)
        {
            if (filterCollection == null)
            {
                _historicalAssignmentCollection = new ObservableCollection<AssignmentHistory>(_assignmentHistoryCollection);
            }

            else
            {
                _currentFilterCollection = filterCollection;
                if (_currentFilterCollection.Any(a => a.Selected == false))
                {
                    FilterApplied = true;
                }

                else
                {
                    FilterApplied = false;
                }

                if (FilterApplied && _currentFilterCollection.Any(a => a.Selected == false))
                {
                    var excludedTakeoffSystem = _currentFilterCollection.Where(a => a.FilterType == CatalogFilterType.TakeoffSystem && a.Selected == false).Select(a => a.Id);
                    if (excludedTakeoffSystem.Any())
                    {
                        _historicalAssignmentCollection = new ObservableCollection<AssignmentHistory>(_assignmentHistoryCollection.Where(a => !excludedTakeoffSystem.Contains(a.TakeoffSystemId)));
                    }
                    else
                    {
                        _historicalAssignmentCollection = new ObservableCollection<AssignmentHistory>(_assignmentHistoryCollection);
                    }

                    var excludedEstimatingSystem = _currentFilterCollection.Where(a => a.FilterType == CatalogFilterType.EstimatingSystem && a.Selected == false).Select(a => a.Id);
                    if (excludedEstimatingSystem.Any())
                    {
                        _historicalAssignmentCollection = new ObservableCollection<AssignmentHistory>(_historicalAssignmentCollection.Where(a => !excludedEstimatingSystem.Contains(a.EstSystemId)));
                    }
                }
                else
                {
                    _historicalAssignmentCollection = new ObservableCollection<AssignmentHistory>(_assignmentHistoryCollection);
                }

                // After an import into the current catalog, rows that were selected and error-free
                // are hidden again, because they were saved. Their IsSelected and HasError values
                // stay on the shared record objects.
                if (_assignmentImported == true)
                {
                    _historicalAssignmentCollection = new ObservableCollection<AssignmentHistory>(_historicalAssignmentCollection.Where(rec => (rec.IsSelected == true && rec.HasError == true) || rec.IsSelected == false));
                }
            }

            await SetDisplayHierarchy(_displayHierarchy);
        }

        /// <summary>
        /// Drops only the displayed rows; _assignmentHistoryCollection and the other state are
        /// kept.
        /// </summary>
        public void Dispose()
        {
            _historicalAssignmentCollection = null;
        }
    }
}
