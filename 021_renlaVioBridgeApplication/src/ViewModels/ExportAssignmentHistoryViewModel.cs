/*
 * Backs the assignment history screen. It reads the catalogs, keeps the records of the chosen
 * catalog in _records, and rebuilds HistoricalAssignmentCollection from them as a flat list of
 * records plus one dummy parent node per group. Selecting a catalog reloads the records, and
 * selecting a record rebuilds the resource, item and takeoff variable grids from it. Mapping and
 * type edits change the record objects in place and only set their modified flags; they reach the
 * database through SaveRecords, called from Execute or from the Yes answer of
 * CheckForPendingChanges. Copying by drag and drop, export and delete act at once instead, and
 * deleting or saving clears the estimate cache's history.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using CommonServiceLocator;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// The assignment history screen: the records of a catalog as a tree (by takeoff type or by
    /// resource), the mappings of the selected record, which can be changed, and export and
    /// delete of the selected records.
    /// </summary>
    [Export(typeof(ExportAssignmentHistoryViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ExportAssignmentHistoryViewModel : ViewModelBase<IExportAssignmentHistoryView>
    {
        private readonly IBridgeDataService _bridgeDataService;
        private readonly IShellService _shellService;
        /// <summary>
        /// All records of the selected catalog as last read; the tree, the pending-change check and
        /// the duplicate check of copying work from this list, not from the filtered tree.
        /// </summary>
        private List<AssignmentHistory> _records = new List<AssignmentHistory>();
        /// <summary>
        /// Null until UpdateFilter is called; while it is null no engine is excluded, and
        /// GetCurrentFilterCollection offers every engine of the shell's list as ticked.
        /// </summary>
        private List<CatalogFilter> _filter;
        private ObservableCollection<AssignmentHistory> _historicalAssignmentCollection;
        private ObservableCollection<AssignmentHistoryCatalog> _assignmentHistoryCatalogCollection = new ObservableCollection<AssignmentHistoryCatalog>();
        private AssignmentHistoryCatalog _selectedAssignmentHistoryCatalog;
        private AssignmentHistory _selectedAssignmentHistory;
        private ObservableCollection<ResourceVariableAssignment> _resourceVariableAssignmentCollection = new ObservableCollection<ResourceVariableAssignment>();
        private ObservableCollection<ItemVariableAssignment> _itemVariableAssignmentCollection = new ObservableCollection<ItemVariableAssignment>();
        /// <summary>
        /// Holds the rows that LoadTkoVariables builds, or an empty collection when no record is
        /// selected.
        /// </summary>
        private object _dynamicTkoVariableCollectionView = new ObservableCollection<object>();
        private bool _isBusy;
        private string _statusText;
        /// <summary>
        /// Set by ToggleUsedMeasurementVisibility; when true, LoadTkoVariables keeps only the
        /// takeoff variables named as the source of some mapping of the selected record.
        /// </summary>
        private bool _showUsedMeasurementsOnly;

        [ImportingConstructor]
        public ExportAssignmentHistoryViewModel(IExportAssignmentHistoryView view, IShellService shellService) : base(view)
        {
            _shellService = shellService;
            _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            MessageService = ServiceLocatorHelper.Instance.MessageService;
        }

        public IMessageService MessageService { get; }

        public ObservableCollection<AssignmentHistoryCatalog> AssignmentHistoryCatalogCollection
        {
            get { return _assignmentHistoryCatalogCollection; }
            private set { _assignmentHistoryCatalogCollection = value; RaisePropertyChanged(() => AssignmentHistoryCatalogCollection); }
        }

        /// <summary>Choosing another catalog reads its records.</summary>
        public AssignmentHistoryCatalog SelectedAssignmentHistoryCatalog
        {
            get { return _selectedAssignmentHistoryCatalog; }
            set
            {
                // Only a real change to a non-null catalog reloads. While AssignmentHistoryLoading
                // is set (during InitAsync or a read) the reload is skipped, and InitAsync reads
                // the records itself once its selection is done.
                var changed = _selectedAssignmentHistoryCatalog != value;
                _selectedAssignmentHistoryCatalog = value;
                RaisePropertyChanged(() => SelectedAssignmentHistoryCatalog);
                if (changed && value != null && !AssignmentHistoryLoading)
                    LoadRecords();
            }
        }

        public ObservableCollection<AssignmentHistory> HistoricalAssignmentCollection
        {
            get { return _historicalAssignmentCollection; }
            set { _historicalAssignmentCollection = value; RaisePropertyChanged(() => HistoricalAssignmentCollection); }
        }

        /// <summary>Choosing a record shows its resource, item and takeoff variable mappings.</summary>
        public AssignmentHistory SelectedAssignmentHistory
        {
            get { return _selectedAssignmentHistory; }
            set
            {
                // A dummy group node is not a record, so selecting one clears the selection and
                // leaves the mapping grids empty.
                _selectedAssignmentHistory = value != null && value.IsDummyNode ? null : value;
                RaisePropertyChanged(() => SelectedAssignmentHistory);
                // Runs on every set, including null, so the grids always match the current
                // selection.
                LoadMappings();
            }
        }

        public ObservableCollection<ResourceVariableAssignment> ResourceVariableAssignmentCollection
        {
            get { return _resourceVariableAssignmentCollection; }
            private set { _resourceVariableAssignmentCollection = value; RaisePropertyChanged(() => ResourceVariableAssignmentCollection); }
        }

        public ObservableCollection<ItemVariableAssignment> ItemVariableAssignmentCollection
        {
            get { return _itemVariableAssignmentCollection; }
            private set { _itemVariableAssignmentCollection = value; RaisePropertyChanged(() => ItemVariableAssignmentCollection); }
        }

        /// <summary>One column per takeoff type of the selected record, keyed by column index.</summary>
        public Dictionary<int, TkoVariableColumnInfo> TkoColumnNameCollection { get; private set; }

        /// <summary>The takeoff variable rows: "Col{n}" and "Col{n}DisplayName" per column, and "Order".</summary>
        public object DynamicTkoVariableCollectionView
        {
            get { return _dynamicTkoVariableCollectionView; }
            set { _dynamicTkoVariableCollectionView = value; RaisePropertyChanged(() => DynamicTkoVariableCollectionView); }
        }

        /// <summary>
        /// Takeoff types are the parent nodes by default; SetDisplayHierarchy switches this and
        /// rebuilds the tree.
        /// </summary>
        public ResourcrenlaVioDisplayHierarchy DisplayHierarchy { get; set; } = ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst;

        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; RaisePropertyChanged(() => IsBusy); }
        }

        public string StatusText
        {
            get { return _statusText; }
            set { _statusText = value; RaisePropertyChanged(() => StatusText); }
        }

        public bool ExportInProgress { get; private set; }

        /// <summary>
        /// Guards the catalog setter against starting another read; it is set during InitAsync and
        /// ReadRecords.
        /// </summary>
        public bool AssignmentHistoryLoading { get; private set; }

        public bool FilterApplied { get; set; }

        /// <summary>Reads the catalogs and opens the given one, the last one used, or the first.</summary>
        public async Task InitAsync(string assignmentHistoryCatalogId)
        {
            IsBusy = true;
            AssignmentHistoryLoading = true;
            var catalogs = await Task.Run(() => _bridgeDataService.GetAssignmentHistoryCatalogCollection().OrderBy(catalog => catalog.Name).ToList());
            AssignmentHistoryCatalogCollection = new ObservableCollection<AssignmentHistoryCatalog>(catalogs);
            // The catalog to open is the argument, else the one last used on this screen from the
            // user settings, else the open bridge's catalog. When none of these matches, the first
            // catalog by name is taken; with no catalogs the selection is null and ReadRecords
            // does nothing.
            var catalogId = assignmentHistoryCatalogId ?? ServiceLocatorHelper.Instance.BridgeSettings.User.LastUsedAssignmentHistoryCatalogIdInHistoryScreen ?? BridgeContext.Instance.Bridge?.AssignmentHistoryCatalogId;
            SelectedAssignmentHistoryCatalog = catalogs.FirstOrDefault(catalog => catalog.Id == catalogId) ?? catalogs.FirstOrDefault();
            AssignmentHistoryLoading = false;
            // The setter skipped the read because AssignmentHistoryLoading was still set, so the
            // records are read here, once.
            await ReadRecords();
        }

        public async Task SetDisplayHierarchy(ResourcrenlaVioDisplayHierarchy displayHierarchy)
        {
            DisplayHierarchy = displayHierarchy;
            await Task.Run(() => { });
            // Rebuilds the tree from the records already in memory; nothing is read again.
            BuildTree();
        }

        /// <summary>The catalog filter: every engine of the shell's list, ticked unless filtered out.</summary>
        public List<CatalogFilter> GetCurrentFilterCollection()
        {
            // Each call without a stored filter builds a new list, so ticks changed on it take
            // effect only once it is passed to UpdateFilter.
            return _filter ?? _shellService.HistoryScreenFilter.Select(item => new CatalogFilter { Id = item.Id, Name = item.Name, FilterType = item.FilterType, Selected = true }).ToList();
        }

        public async Task UpdateFilter(List<CatalogFilter> filterCollection)
        {
            _filter = filterCollection;
            // FilterApplied is true only when some engine is unticked; a null list clears the
            // filter, and BuildTree then excludes nothing.
            FilterApplied = filterCollection != null && filterCollection.Any(item => !item.Selected);
            await Task.Run(() => { });
            BuildTree();
        }

        /// <summary>
        /// Mapping, type and copy changes all check this first, so a user for whom the history is
        /// locked can view it but not change it.
        /// </summary>
        public bool CanModifyAssignmentHistoryMapping() =>
            !ServiceLocator.Current.GetInstance<IBridgeSecurityService>().IsAssignmentHistoryLockedForCurrentUser();

        /// <summary>
        /// Unsaved mapping or type changes are saved (Yes), dropped (No) or keep the screen open
        /// (Cancel, which returns false).
        /// </summary>
        public bool CheckForPendingChanges()
        {
            // A record counts as changed when either its mappings or its type was edited; with
            // none there is nothing to ask, and the screen may close.
            var modified = _records.Where(record => record.IsMappingModified || record.IsAssignmentHistoryTypeModified).ToList();
            if (!modified.Any())
                return true;
            var answer = MessageService.ShowYesNoQuestion(null, "Save the changes made to the assignment history?", Resources.ApplicationTitle);
            // Cancel returns false and leaves the flags set, so the changes stay pending. No only
            // clears the flags, and the edited values stay on the in-memory records until the next
            // read replaces them.
            if (answer == MessageBoxResult.Cancel)
                return false;
            if (answer == MessageBoxResult.Yes)
                SaveRecords(modified);
            else
                modified.ForEach(record => { record.IsMappingModified = false; record.IsAssignmentHistoryTypeModified = false; });
            return true;
        }

        /// <summary>OK of the screen: the changes are saved.</summary>
        public void Execute(Action<bool> completed)
        {
            // Saves only records with a modified flag; completed is then told true even when
            // nothing was saved.
            SaveRecords(_records.Where(record => record.IsMappingModified || record.IsAssignmentHistoryTypeModified).ToList());
            completed(true);
        }

        public void OnClose()
        {
            // Clears the tree and the takeoff variable columns; _records and the catalog selection
            // are kept.
            HistoricalAssignmentCollection = null;
            ClearTkoColumnInfo();
        }

        /// <summary>Writes the ticked records (all when none is ticked) to a history file.</summary>
        public async Task<bool> ExportHistory()
        {
            // With no record ticked, every non-dummy record of the tree is exported, so the export
            // follows the active filter; an empty tree returns false without a dialog.
            var records = SelectedRecords();
            if (!records.Any())
                return false;
            // The catalog name is offered as the file name.
            var result = ServiceLocator.Current.GetInstance<IFileDialogService>().ShowSaveFileDialog(
                new FileType(Resources.AssignmentHistoryLabel, Constants.AssignmentHistoryFileExtension), SelectedAssignmentHistoryCatalog.Name);
            if (!result.IsValid)
                return false;
            ExportInProgress = true;
            IsBusy = true;
            StatusText = "Exporting records...";
            try
            {
                // The catalog and the record list are fixed before Task.Run, so the write uses
                // them even if the selection changes meanwhile.
                var catalog = SelectedAssignmentHistoryCatalog;
                await Task.Run(() => ExportFileHelper.WriteAssignmentHistory(result.FileName, catalog, records));
                return true;
            }
            finally
            {
                // The finally resets the busy state and status even when the write throws; the
                // exception still reaches the caller.
                ExportInProgress = false;
                IsBusy = false;
                StatusText = string.Empty;
            }
        }

        /// <summary>Deletes the ticked records after the user confirms.</summary>
        public async Task<bool> DeleteHistory()
        {
            var records = SelectedRecords();
            // A false answer from the warning deletes nothing. With no tick, every record in the
            // filtered tree is deleted.
            if (!records.Any() || !MessageService.ShowWarning(null, Messages.W046, Messages.C017, false, string.Empty, MessageBoxButton.YesNo, false, true))
                return false;
            IsBusy = true;
            try
            {
                await Task.Run(() => _bridgeDataService.DeleteAssignmentHistory(records));
                // The estimate cache's history is cleared so that assignment reads elsewhere see
                // the deletion, and ReadRecords then rebuilds this screen from the database.
                ServiceLocatorHelper.Instance.EstimateCacheService.ClearAssignmentHistoryCache();
                await ReadRecords();
                return true;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public async Task<bool> ExportAndDeleteHistory()
        {
            // && stops after a failed or cancelled export, so records are deleted only after they
            // have been written to a file; the delete confirmation is still asked.
            return await ExportHistory() && await DeleteHistory();
        }

        /// <summary>Changes the type of the selected record; saved with the other changes.</summary>
        public bool UpdateAssignmentHistoryType(AssignmentHistoryType assignmentHistoryType)
        {
            if (SelectedAssignmentHistory == null || !CanModifyAssignmentHistoryMapping())
                return false;
            // Only the in-memory record changes; the flag makes SaveRecords and
            // CheckForPendingChanges pick it up.
            SelectedAssignmentHistory.AssignmentHistoryType = assignmentHistoryType;
            SelectedAssignmentHistory.IsAssignmentHistoryTypeModified = true;
            return true;
        }

        /// <summary>
        /// Takeoff objects dropped on a record get a copy of its mappings for their own takeoff
        /// type; a type that already has a record for the resource is skipped.
        /// </summary>
        public bool CopyAssignmentHistory(IDataObject data, AssignmentHistory source)
        {
            if (source == null || source.IsDummyNode || !CanModifyAssignmentHistoryMapping())
                return false;
            var copied = false;
            // Dropped objects are reduced to their distinct takeoff type ids, so several objects
            // of one type make one copy.
            foreach (var tkoTypeId in ServiceLocatorHelper.Instance.TakeoffEngineFactory.LoadFromDrop(data).Select(tko => tko.TkoTypeId).Distinct())
            {
                // A record of the loaded catalog with the same takeoff type, resource and takeoff
                // system blocks the copy; for example, dropping a Wall object on a record whose
                // resource already has a Wall record adds nothing.
                if (_records.Any(record => record.TakeoffObjectType == tkoTypeId && record.EstResourceId == source.EstResourceId && record.TakeoffSystemId == source.TakeoffSystemId))
                    continue;
                // The copy keeps the source's systems, resource and history type, and changes only
                // the takeoff type.
                var copy = new AssignmentHistory(SelectedAssignmentHistoryCatalog.Id)
                {
                    TakeoffSystemId = source.TakeoffSystemId,
                    EstSystemId = source.EstSystemId,
                    TakeoffObjectType = tkoTypeId,
                    EstResourceId = source.EstResourceId,
                    EstResourceType = source.EstResourceType,
                    EstResourceDesc = source.EstResourceDesc,
                    AssignmentHistoryType = source.AssignmentHistoryType
                };
                // The source's variable, item-header and item entries go into the copy's lists in
                // their order.
                foreach (var variable in source.AssignList) copy.AssignList.Add(variable);
                foreach (var variable in source.ItemHeaderDropInfo) copy.ItemHeaderDropInfo.Add(variable);
                foreach (var item in source.EstItemList) copy.EstItemList.Add(item);
                // Each copy is saved at once instead of waiting for Execute.
                _bridgeDataService.SaveAssignmentHistory(SelectedAssignmentHistoryCatalog.Id, copy);
                copied = true;
            }
            // The records are read again only when something was saved, which also clears the
            // current selection.
            if (copied)
                LoadRecords();
            return copied;
        }

        public void UpdateResourceVariableMapping(ResourceVariableAssignment row, string variableName, string takeoffObjectType, bool isPrimary)
        {
            // The stored variable is found by its target name; a row with no match changes
            // nothing.
            var variable = SelectedAssignmentHistory?.AssignList.FirstOrDefault(item => item.ToVariableName == row?.ToVariableName);
            if (variable == null)
                return;
            Map(variable, variableName, takeoffObjectType, isPrimary);
            // The grid row is updated in place, so the grid shows the change without LoadMappings.
            row.FromVariableName = variableName;
            row.MappedToSecondaryMeasurement = !isPrimary;
        }

        public void UpdateItemVariableMapping(ItemVariableAssignment row, string variableName, string takeoffObjectType, bool isPrimary)
        {
            var variable = ItemVariables().FirstOrDefault(item => item.ToVariableName == row?.ToVariableName);
            if (variable == null)
                return;
            Map(variable, variableName, takeoffObjectType, isPrimary);
            row.FromVariableName = variableName;
            row.MappedToPrimaryMeasurement = isPrimary;
            row.MappedToSecondaryMeasurement = !isPrimary;
            row.TakeoffObjectType = takeoffObjectType;
        }

        public void DeleteResourceVariableMapping(ResourceVariableAssignment row)
        {
            // A null source name makes Map clear both mapped flags and the takeoff type, which
            // removes the mapping.
            UpdateResourceVariableMapping(row, null, null, true);
        }

        public void DeleteItemVariableMapping(ItemVariableAssignment row)
        {
            UpdateItemVariableMapping(row, null, null, true);
        }

        /// <summary>Removes a secondary takeoff type of the selected record and the mappings to it.</summary>
        public void DeleteSecondaryMeasurement(int columnIndex)
        {
            // Primary columns cannot be removed; an unknown index or no selection also does
            // nothing.
            if (SelectedAssignmentHistory == null || TkoColumnNameCollection == null || !TkoColumnNameCollection.TryGetValue(columnIndex, out var column) || column.IsPrimary)
                return;
            var tko = SelectedAssignmentHistory.TkoCollection.FirstOrDefault(item => !item.IsPrimaryTko && item.TakeoffObjectType == column.TkoType);
            if (tko != null)
                SelectedAssignmentHistory.TkoCollection.Remove(tko);
            // Every resource and item variable mapped to a secondary measurement of this type is
            // cleared through Map, before LoadMappings rebuilds all three grids.
            foreach (var variable in SelectedAssignmentHistory.AssignList.Concat(ItemVariables()).Where(item => item.MappedToSecondaryMeasurement && item.TakeoffObjectType == column.TkoType))
                Map(variable, null, null, true);
            SelectedAssignmentHistory.IsMappingModified = true;
            LoadMappings();
        }

        /// <summary>Shows every takeoff variable, or only those a mapping uses.</summary>
        public void ToggleUsedMeasurementVisibility(bool usedOnly)
        {
            _showUsedMeasurementsOnly = usedOnly;
            LoadTkoVariables();
        }

        public void ClearTkoColumnInfo()
        {
            TkoColumnNameCollection = null;
            DynamicTkoVariableCollectionView = new ObservableCollection<object>();
        }

        private List<AssignmentHistory> SelectedRecords()
        {
            // Dummy group nodes are never exported or deleted; a null tree counts as empty.
            var real = (HistoricalAssignmentCollection ?? new ObservableCollection<AssignmentHistory>()).Where(record => !record.IsDummyNode).ToList();
            var ticked = real.Where(record => record.IsSelected).ToList();
            // Ticked records win; with none ticked, all real records are returned.
            return ticked.Any() ? ticked : real;
        }

        /// <summary>
        /// Item-level variables: the item header drops come first, then each item's variable list
        /// in order; LoadMappings numbers the item grid rows in this order.
        /// </summary>
        private IEnumerable<VariableAssignment> ItemVariables() =>
            SelectedAssignmentHistory == null
                ? Enumerable.Empty<VariableAssignment>()
                : SelectedAssignmentHistory.ItemHeaderDropInfo.Concat(SelectedAssignmentHistory.EstItemList.SelectMany(item => item.VariableAssignmentList));

        private void Map(VariableAssignment variable, string variableName, string takeoffObjectType, bool isPrimary)
        {
            variable.FromVariableName = variableName;
            variable.TakeoffObjectType = takeoffObjectType;
            // With a null name both flags end up false; otherwise exactly one is set, chosen by
            // isPrimary.
            variable.MappedToPrimaryMeasurement = variableName != null && isPrimary;
            variable.MappedToSecondaryMeasurement = variableName != null && !isPrimary;
            // Every caller passes a variable of the selected record, which is marked as changed
            // here.
            SelectedAssignmentHistory.IsMappingModified = true;
        }

        private void SaveRecords(List<AssignmentHistory> records)
        {
            foreach (var record in records)
            {
                // Each record is saved under the selected catalog's id and its flags are cleared
                // after its own save, so a failure partway leaves only the unsaved records
                // flagged.
                _bridgeDataService.SaveAssignmentHistory(SelectedAssignmentHistoryCatalog.Id, record);
                record.IsMappingModified = false;
                record.IsAssignmentHistoryTypeModified = false;
            }
            // The cache is cleared once per batch, and not at all when the list is empty.
            if (records.Any())
                ServiceLocatorHelper.Instance.EstimateCacheService.ClearAssignmentHistoryCache();
        }

        /// <summary>
        /// Property setters and CopyAssignmentHistory call this without waiting for the read.
        /// </summary>
        private async void LoadRecords() => await ReadRecords();

        private async Task ReadRecords()
        {
            if (SelectedAssignmentHistoryCatalog == null)
                return;
            IsBusy = true;
            AssignmentHistoryLoading = true;
            StatusText = "Loading records...";
            try
            {
                var catalogId = SelectedAssignmentHistoryCatalog.Id;
                // The catalog id is read before Task.Run. The new list replaces _records, so
                // unsaved edits on the previous records are no longer seen by
                // CheckForPendingChanges.
                _records = await Task.Run(() => _bridgeDataService.GetAllAssignmentHistoryRecords(catalogId).ToList());
                // Clearing the selection empties the mapping grids, since the old record is not
                // part of the new list.
                SelectedAssignmentHistory = null;
                BuildTree();
            }
            finally
            {
                AssignmentHistoryLoading = false;
                IsBusy = false;
                StatusText = string.Empty;
            }
        }

        /// <summary>
        /// Groups the records that pass the filter under one node per takeoff type or per
        /// resource, as the display hierarchy says.
        /// </summary>
        private void BuildTree()
        {
            // A record is left out when either its takeoff system id or its estimating system id
            // belongs to an unticked engine.
            var excluded = (_filter ?? new List<CatalogFilter>()).Where(item => !item.Selected).Select(item => item.Id).ToList();
            var records = _records.Where(record => !excluded.Contains(record.TakeoffSystemId) && !excluded.Contains(record.EstSystemId)).ToList();
            var tree = new List<AssignmentHistory>();
            var byTakeoff = DisplayHierarchy == ResourcrenlaVioDisplayHierarchy.TakeoffObjectFirst;
            var counter = 0;
            foreach (var record in records)
            {
                // Records get ids 1, 2, 3 and so on in list order on every rebuild, while each
                // parent node's id is its group key, which the children's ParentNodeId refers to.
                record.Id = (++counter).ToString(System.Globalization.CultureInfo.InvariantCulture);
                record.IsResource = byTakeoff;
                // With takeoff first, a record in takeoff system T1 for type Wall gets the parent
                // key T1Wall and shows its resource description; by resource, the key is the
                // estimating system plus the resource id and the text is the takeoff type.
                record.ParentNodeId = byTakeoff ? record.TakeoffSystemId + record.TakeoffObjectType : record.EstSystemId + record.EstResourceId;
                record.Desc = byTakeoff ? record.EstResourceDesc : record.TakeoffObjectType;
                tree.Add(record);
            }
            // One dummy node per distinct parent key, built from the first record of the group;
            // its IsResource is the opposite of its children's.
            foreach (var group in records.GroupBy(record => record.ParentNodeId))
            {
                var first = group.First();
                tree.Add(new AssignmentHistory(first.AssignmentHistoryCatalogId)
                {
                    TakeoffSystemId = first.TakeoffSystemId,
                    EstSystemId = first.EstSystemId,
                    IsDummyNode = true,
                    IsResource = !byTakeoff,
                    Id = group.Key,
                    Desc = byTakeoff ? first.TakeoffObjectType : first.EstResourceDesc
                });
            }
            // Records come first and the group nodes after them, in one flat collection.
            HistoricalAssignmentCollection = new ObservableCollection<AssignmentHistory>(tree);
        }

        private void LoadMappings()
        {
            var record = SelectedAssignmentHistory;
            // Order is the row's position in AssignList, counting from 0.
            ResourceVariableAssignmentCollection = new ObservableCollection<ResourceVariableAssignment>(
                (record?.AssignList ?? Enumerable.Empty<VariableAssignment>()).Select((variable, index) => new ResourceVariableAssignment
                {
                    FromVariableName = variable.FromVariableName,
                    ToVariableName = variable.ToVariableName,
                    MappedToSecondaryMeasurement = variable.MappedToSecondaryMeasurement,
                    Order = index
                }));
            ItemVariableAssignmentCollection = new ObservableCollection<ItemVariableAssignment>(
                ItemVariables().Select((variable, index) => new ItemVariableAssignment
                {
                    FromVariableName = variable.FromVariableName,
                    ToVariableName = variable.ToVariableName,
                    AppendVariableValue = variable.AppendVariableValue,
                    MappedToPrimaryMeasurement = variable.MappedToPrimaryMeasurement,
                    MappedToSecondaryMeasurement = variable.MappedToSecondaryMeasurement,
                    TakeoffObjectType = variable.TakeoffObjectType,
                    Order = index
                }));
            // The takeoff variable grid depends on the mappings just read, so it is rebuilt last.
            LoadTkoVariables();
        }

        private void LoadTkoVariables()
        {
            var record = SelectedAssignmentHistory;
            // With no record, the columns are cleared and the view is still told to reload them.
            if (record == null)
            {
                ClearTkoColumnInfo();
                ViewCore.LoadTkoColumnView();
                return;
            }
            // Names used as a mapping source in the record's resource or item variables; empty
            // names are ignored.
            var used = new HashSet<string>(record.AssignList.Concat(ItemVariables()).Select(variable => variable.FromVariableName).Where(name => !string.IsNullOrEmpty(name)));
            // Primary takeoff objects come first, so column 0 is the primary one when the record
            // has one.
            var tkos = record.TkoCollection.OrderByDescending(tko => tko.IsPrimaryTko).ToList();
            TkoColumnNameCollection = tkos.Select((tko, index) => new TkoVariableColumnInfo { ColumnIndex = index, TkoType = tko.TakeoffObjectType, ColumnName = "Col" + index, IsPrimary = tko.IsPrimaryTko })
                                          .ToDictionary(column => column.ColumnIndex);
            var columns = tkos.Select(tko => tko.TkoVariableCollection.Where(variable => !_showUsedMeasurementsOnly || used.Contains(variable.VariableName)).OrderBy(variable => variable.Order).ToList()).ToList();
            var rows = new ObservableCollection<object>();
            // The row count is the length of the longest column. For example, a primary with three
            // variables and a secondary with one give three rows, and Col1 is null in rows 1 and
            // 2. No takeoff objects give no rows.
            for (var row = 0; row < (columns.Any() ? columns.Max(column => column.Count) : 0); row++)
            {
                var values = new Dictionary<string, object> { ["Order"] = row };
                for (var index = 0; index < columns.Count; index++)
                {
                    var name = row < columns[index].Count ? columns[index][row].VariableName : null;
                    values["Col" + index] = name;
                    values["Col" + index + "DisplayName"] = name;
                }
                // Each row becomes a dynamic object over its dictionary of Order and the ColN and
                // ColNDisplayName values.
                rows.Add(new BindableDynamicDictionary(values));
            }
            DynamicTkoVariableCollectionView = rows;
            ViewCore.LoadTkoColumnView();
        }
    }
}
