using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure.Logging;
using CommonServiceLocator;

namespace renlaVio.Bridge.Core
{
    /// <summary>
    /// Declaring part: the state the other parts work on (the loaded assignment and its current
    /// pass, the estimate, the item columns, the takeoff drop caches) and the services they call.
    /// </summary>
    public partial class AssignmentManager : ModelBase
    {
        #region Fields

        private readonly IBridgeDataService _bridgeDataService;
        private readonly IEstimateCacheService _estimateCacheService;
        private readonly ITakeoffEngineFactory _takeoffEngineFactory;
        private readonly IAssignmentHistoryService _assignmentHistoryService;
        private readonly IMessageBusService _messageBusService;
        private readonly SbLicenseManager _licenseManager;
        private readonly ILogger _logger;

        private BridgeAssignment _bridgeAssignment;
        private BridgeAssignmentPass _currentPass;
        private int _currentPassIndex;
        private ResourceType _currentResourceType;
        private ColumnInfoCollection _columns;
        private ObservableCollection<BridgeAssignmentTakeoffObject> _intitialTkoCollection;
        private readonly Queue<NewPassRequest> _newPassRequestQueue = new Queue<NewPassRequest>();

        /// <summary>
        /// Takeoff drops on item table columns, keyed "table-column", and on fill columns, keyed by
        /// column name; the FromAssignmentHistory caches hold the drops recovered from history.
        /// </summary>
        private readonly TkoDropCache _itemTableColumnTkoDropCache = new TkoDropCache();
        private readonly TkoDropCache _fillColumnTkoDropCache = new TkoDropCache();
        private readonly TkoDropCache _itemTableColumnTkoDropCacheFromAssignmentHistory = new TkoDropCache();
        private readonly TkoDropCache _fillColumnTkoDropCacheFromAssignmentHistory = new TkoDropCache();

        /// <summary>
        /// Keys the user cleared; they are left out of the drop caches handed out.
        /// </summary>
        private readonly List<string> _clearItemTableTkoDropCache = new List<string>();
        private readonly List<string> _clearColumnTkoDropCache = new List<string>();

        /// <summary>
        /// History records per estimating system, resource type and resource, read once per
        /// assignment; callers edit the records in place.
        /// </summary>
        private readonly Dictionary<string, List<AssignmentHistory>> _itemVariableHistoryCache = new Dictionary<string, List<AssignmentHistory>>();

        private int _passId;
        private bool _isNew = true;
        private bool _emptyAssignment;
        private bool _lastPassIsModified;
        private bool _historyTypeSetToDefault;
        private bool _faultedState;

        #endregion

        #region Events

        public event EventHandler OnEstVariableCollectionChanged;

        public event EventHandler OnItemCollectionChanged;

        public event EventHandler<BridgeAssignmentTakeoffObject> OnPrimaryTkoAdded;

        #endregion

        #region Construction

        public AssignmentManager()
        {
            var services = ServiceLocatorHelper.Instance;
            _bridgeDataService = services.BridgeDataService;
            _estimateCacheService = services.EstimateCacheService;
            _takeoffEngineFactory = services.TakeoffEngineFactory;
            _messageBusService = services.MessageBusService;
            _licenseManager = services.LicenseManager;
            _logger = services.Logger;
            _assignmentHistoryService = ServiceLocator.Current.GetInstance<IAssignmentHistoryService>();
        }

        #endregion

        #region Properties

        public BridgeAssignment BridgeAssignment
        {
            get { return _bridgeAssignment; }
            set
            {
                _bridgeAssignment = value;
                OnPropertyChanged("BridgeAssignment");
            }
        }

        /// <summary>
        /// The estimating engine of the bridge that is loaded.
        /// </summary>
        public IEstimateContext Estimate
        {
            get { return BridgeContext.Instance.Bridge.Estimate.EstimateContext; }
        }

        /// <summary>
        /// The estimate's item detail columns, read on first use.
        /// </summary>
        public ColumnInfoCollection Columns
        {
            get { return _columns ?? (_columns = Estimate.GetItemDetailSchemaEx()); }
        }

        public BridgeAssignmentPass CurrentPass
        {
            get { return _currentPass; }
        }

        public int CurrentPassIndex
        {
            get { return _currentPassIndex; }
            set
            {
                _currentPassIndex = value;
                OnPropertyChanged("CurrentPassIndex");
            }
        }

        public ResourceType CurrentResourceType
        {
            get { return _currentResourceType; }
            set
            {
                _currentResourceType = value;
                OnPropertyChanged("CurrentResourceType");
            }
        }

        public Common.AssignmentHistoryType SelectedAssignmentHistoryType { get; set; }

        public bool IsAssignmentLoadedForReview { get; set; }

        public bool InAutoSubmissionMode { get; set; }

        public bool IsReadOnly { get; set; }

        public string Notes { get; set; }

        public bool AssignmentModifiedInEstimate { get; set; }

        public bool IncludeLastPass { get; set; }

        public bool IsItemDetailsLoadedforNewAssignment { get; set; }

        /// <summary>
        /// Cached manual entries fill new item variables, except in automatic submission.
        /// </summary>
        public bool CanInitializeFromManualEntries
        {
            get { return !InAutoSubmissionMode; }
        }

        public bool FaultedState
        {
            get { return _faultedState; }
        }

        public bool EmptyAssignment
        {
            get { return _emptyAssignment; }
        }

        public RootAssignmentViewOperationMode RootAssignmentViewOperationMode { get; set; }

        public bool MultipleResourceMappingWarningMessageDisplayed { get; set; }

        public bool IsQuantityClearedFromDeletedMeasurement { get; set; }

        /// <summary>
        /// Position of the first refused resource variable of the current pass after AddPass
        /// failed; -1 when none was refused.
        /// </summary>
        public int ErrorResourceVariableIndex { get; private set; }

        /// <summary>
        /// An assignment is in progress once it has a resource or a takeoff object.
        /// </summary>
        public bool IsAssignmentInProgress
        {
            get { return BridgeAssignment != null && (BridgeAssignment.ResourceCollection.Any() || BridgeAssignment.TakeoffObjectCollection.Any()); }
        }

        public string CurrentAssemblyResourceId
        {
            get { return CurrentResourceType == ResourceType.Assembly ? BridgeAssignment?.ResourceCollection.FirstOrDefault()?.ResourceId : string.Empty; }
        }

        public bool HasUnSavedPasses
        {
            get { return _lastPassIsModified || _newPassRequestQueue.Any(); }
        }

        public bool CanAddPass
        {
            get
            {
                string error;
                return BridgeAssignment != null && !IsReadOnly && CurrentPass != null && CurrentPass.PrimaryTakeoffObjectCollection.Any() && Estimate.CanAddPass(out error);
            }
        }

        public bool CanDeletePass
        {
            get { return BridgeAssignment != null && !IsReadOnly && BridgeAssignment.AssignmentPassCollection.Count > 1; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the assignment from the bridge database and loads it.
        /// </summary>
        public bool Load(string assignmentId, int? passIndex, out string error)
        {
            var bridgeAssignment = _bridgeDataService.GetAssignmentDetails(BridgeContext.Instance.Bridge.BridgeId, assignmentId);
            if (bridgeAssignment == null)
            {
                error = string.Format("The assignment '{0}' was not found.", assignmentId);
                return false;
            }

            return Load(bridgeAssignment, passIndex, out error);
        }

        /// <summary>
        /// Completes the takeoff in the estimate, stores its context and the selected history type
        /// in the assignment and saves it; history records are written after a successful save.
        /// </summary>
        public bool SaveAssignment(out string error, bool cache)
        {
            error = string.Empty;
            var result = Estimate.Takeoff();
            if (result == null || !result.IsSuccess)
            {
                error = result?.Error;
                return false;
            }

            BridgeAssignment.EstAssignmentContext = result.Context;
            BridgeAssignment.BridgeId = BridgeContext.Instance.Bridge.BridgeId;
            BridgeAssignment.AssignmentHistoryType = SelectedAssignmentHistoryType;
            _bridgeDataService.SaveBridgeAssignment(BridgeAssignment, cache);
            SaveAssignmentHistory(_isNew);
            _isNew = false;
            _lastPassIsModified = false;
            return true;
        }

        public void NavigateToPass(int index)
        {
            if (BridgeAssignment == null || index < 0 || index >= BridgeAssignment.AssignmentPassCollection.Count)
            {
                return;
            }

            _currentPass = BridgeAssignment.AssignmentPassCollection[index];
            CurrentPassIndex = index;
            OnPropertyChanged("CurrentPass");
        }

        /// <summary>
        /// Starts an empty assignment with one empty pass for the loaded bridge.
        /// </summary>
        public void InitializeNewAssignment()
        {
            Close();
            var assignment = new BridgeAssignment { BridgeId = BridgeContext.Instance.Bridge.BridgeId };
            assignment.AssignmentPassCollection.Add(new BridgeAssignmentPass { PassSequenceId = ++_passId });
            BridgeAssignment = assignment;
            CurrentResourceType = ResourceType.None;
            IsReadOnly = !Estimate.CanEditAssignments || !_licenseManager.CanPerformManualAssignment;
            IsItemDetailsLoadedforNewAssignment = true;
            NavigateToPass(0);
        }

        /// <summary>
        /// Shows a stored assignment without the estimate: nothing can be changed.
        /// </summary>
        public void LoadReadOnlyView(BridgeAssignment bridgeAssignment)
        {
            Close();
            BridgeAssignment = bridgeAssignment;
            CurrentResourceType = bridgeAssignment.ResourceType;
            IsReadOnly = true;
            IsAssignmentLoadedForReview = true;
            _isNew = false;
            NavigateToPass(0);
        }

        /// <summary>
        /// Drops the assignment: the estimate forgets its takeoff when one is in progress or the
        /// cancel is forced, and a new empty assignment takes its place.
        /// </summary>
        public void Cancel(bool force = false)
        {
            if (force || IsAssignmentInProgress)
            {
                Estimate.Clear();
            }

            InitializeNewAssignment();
        }

        public bool CanCancelAssignment()
        {
            return IsAssignmentInProgress;
        }

        /// <summary>
        /// An assignment can be saved when it is editable and has a resource and a primary takeoff
        /// object.
        /// </summary>
        public bool CanSaveAssignment()
        {
            return BridgeAssignment != null && !IsReadOnly && BridgeAssignment.ResourceCollection.Any() && BridgeAssignment.PrimaryTkoCollection.Any();
        }

        public bool AddResource(ResourceItemTreeRecord resourceItem, ResourceType resourceType, out string error)
        {
            error = string.Empty;
            try
            {
                return AddResourceToAssignment(resourceItem.AddResource(CurrentPassIndex), resourceType);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
                error = ex.Message;
                return false;
            }
        }

        public bool AddResource(string resourceId, ResourceType resourceType)
        {
            var mapping = Estimate.AddResource(resourceId, CurrentPassIndex, resourceType == ResourceType.Item);
            if (mapping == null)
            {
                return false;
            }

            return AddResourceToAssignment(new BridgeAssignmentResource { ResourceId = mapping.EstResId, Description = mapping.EstResDesc, ResourceType = resourceType }, resourceType);
        }

        private bool AddResourceToAssignment(BridgeAssignmentResource resource, ResourceType resourceType)
        {
            BridgeAssignment.ResourceCollection.Add(resource);
            CurrentResourceType = resourceType;
            AddNewEstVariables();
            AddNewItems();
            return true;
        }

        /// <summary>
        /// Closes the current pass in the estimate and opens the next one with the latest
        /// mappings; a queued measurement becomes the primary of the new pass.
        /// </summary>
        public bool AddPass(out string error)
        {
            ErrorResourceVariableIndex = -1;
            if (!Estimate.AddPass(out error))
            {
                var refused = CurrentPass.VariableAssignmentList.FirstOrDefault(variable => !variable.IsResourceVariableValid);
                ErrorResourceVariableIndex = refused == null ? -1 : CurrentPass.VariableAssignmentList.IndexOf(refused);
                return false;
            }

            var pass = BridgeAssignment.GetNewBridgeAssignmentPass(CurrentPass);
            pass.PassSequenceId = ++_passId;
            BridgeAssignment.AssignmentPassCollection.Add(pass);
            NavigateToPass(BridgeAssignment.AssignmentPassCollection.Count - 1);
            _lastPassIsModified = true;
            if (_newPassRequestQueue.Any())
            {
                var request = _newPassRequestQueue.Dequeue();
                AddPrimaryAndSecondaryTko(request.PrimaryTko, new List<BridgeAssignmentSecondaryTakeoffObject> { new BridgeAssignmentSecondaryTakeoffObject(request.PrimaryTko, request.SecondaryTkoCollection) });
            }

            TotalTkoInQueue = _newPassRequestQueue.Count;
            return true;
        }

        /// <summary>
        /// Adds a pass for every queued measurement; stops at the first pass the estimate refuses.
        /// </summary>
        public bool SubmitAllQueuedPasses(out string error)
        {
            error = string.Empty;
            var added = false;
            while (_newPassRequestQueue.Any())
            {
                if (!AddPass(out error))
                {
                    return added;
                }

                added = true;
            }

            return added;
        }

        /// <summary>
        /// Removes the current pass from the estimate and the assignment. In review the last pass
        /// may go too.
        /// </summary>
        public bool DeletePass(bool inReview)
        {
            if (BridgeAssignment == null || CurrentPass == null || IsReadOnly || (!inReview && !CanDeletePass))
            {
                return false;
            }

            if (!Estimate.DeletePass(CurrentPass.PassSequenceId))
            {
                return false;
            }

            var index = CurrentPassIndex;
            BridgeAssignment.DeletePass(index);
            _lastPassIsModified = true;
            if (BridgeAssignment.AssignmentPassCollection.Any())
            {
                NavigateToPass(Math.Min(index, BridgeAssignment.AssignmentPassCollection.Count - 1));
            }
            else
            {
                _currentPass = null;
            }

            return true;
        }

        /// <summary>
        /// Removes every pass, last one first.
        /// </summary>
        public bool DeleteAllPasses()
        {
            var deleted = false;
            while (BridgeAssignment != null && BridgeAssignment.AssignmentPassCollection.Any())
            {
                NavigateToPass(BridgeAssignment.AssignmentPassCollection.Count - 1);
                if (!DeletePass(true))
                {
                    break;
                }

                deleted = true;
            }

            return deleted;
        }

        public bool HasItems()
        {
            return BridgeAssignment.ItemDetailCollection.Any(item => !item.IsDeleted);
        }

        /// <summary>
        /// True when a pass takes a non-zero value from a takeoff variable.
        /// </summary>
        public bool HasQuantities()
        {
            double quantity;
            return BridgeAssignment.AssignmentPassCollection.SelectMany(pass => pass.VariableAssignmentList)
                .Any(variable => variable.IsMappedToTakeoffVariable && double.TryParse(variable.VariableValue, out quantity) && quantity != 0);
        }

        public bool HasQuantitiesGenerated()
        {
            return BridgeAssignment.ItemDetailCollection.Any(item => !item.IsDeleted && item.QuantityGenerated != 0);
        }

        public string GetCurrentAssemblyName(out string error)
        {
            return Estimate.GetCurrentAssemblyName(out error);
        }

        public IEnumerable<AssignmentHistory> GetAssignmentHistoryRecords(string estSystemId, string tkoSystemId, string tkoTypeId)
        {
            return _bridgeDataService.GetAssignmentHistoryRecords(BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId, estSystemId, tkoSystemId, tkoTypeId);
        }

        public IEnumerable<AssignmentHistory> GetAssignmentHistoryRecords(string estSystemId, string tkoSystemId, string tkoTypeId, ResourceType resourceType, string resourceId)
        {
            return _bridgeDataService.GetAssignmentHistoryRecords(BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId, estSystemId, tkoSystemId, tkoTypeId, resourceType, resourceId);
        }

        /// <summary>
        /// True when another assignment of the bridge already used the takeoff object with this
        /// resource, as primary, or also as secondary when asked.
        /// </summary>
        public bool CheckIfPastAssignmentExists(BridgeAssignmentTakeoffObject takeoffObject, string resourceId, ResourceType resourceType, bool includeSecondaryUse)
        {
            if (takeoffObject == null)
            {
                return false;
            }

            var usedSummary = _bridgeDataService.GetTkoUsedSummary(BridgeContext.Instance.Bridge.BridgeId, takeoffObject.TkoSystemId, takeoffObject.TkoProjectId, takeoffObject.TkoTypeId, takeoffObject.TkoId);
            return usedSummary != null && usedSummary.Any(used => used.ResourceId == resourceId && used.ResourceType == resourceType &&
                                                                  used.AssignmentId != BridgeAssignment?.AssignmentId && (used.IsPrimaryTko || includeSecondaryUse));
        }

        public ICollection<EstResVariable> GetAllResourceVariableCollection()
        {
            return Estimate.GetAllResourceVariableCollection();
        }

        /// <summary>
        /// Sends the changed takeoff values of every pass to the estimate and returns what each
        /// pass holds afterwards.
        /// </summary>
        public void SubmitAllChangesAndGetNewVariableCollection(out List<NewPassVariableInfo> updatedVariableInfoCollection)
        {
            updatedVariableInfoCollection = new List<NewPassVariableInfo>();
            for (var index = 0; index < BridgeAssignment.AssignmentPassCollection.Count; index++)
            {
                var pass = BridgeAssignment.AssignmentPassCollection[index];
                NavigateToPass(index);
                string error;
                if (!UpdatePass(pass, out error))
                {
                    _logger.Log(error);
                }

                updatedVariableInfoCollection.Add(new NewPassVariableInfo { PassId = pass.PassId, VariableAssignmentCollection = pass.VariableAssignmentList.ToList() });
            }
        }

        /// <summary>
        /// Puts submitted values back into the passes of a fresh load: mapped variables from the
        /// pass they were submitted in, the others from the estimate's resource variables.
        /// </summary>
        public void MergeUpdatedAssignmentVariableCollection(List<NewPassVariableInfo> updatedVariableInfoCollection, ICollection<EstResVariable> resourceVariableCollection)
        {
            if (BridgeAssignment == null || updatedVariableInfoCollection == null)
            {
                return;
            }

            var estimateVariables = resourceVariableCollection == null ? new Collection<VariableAssignment>() : resourceVariableCollection.GetVariablesEx();
            foreach (var pass in BridgeAssignment.AssignmentPassCollection)
            {
                var info = updatedVariableInfoCollection.FirstOrDefault(item => item.PassId == pass.PassId);
                foreach (var variable in pass.VariableAssignmentList)
                {
                    var updated = info?.VariableAssignmentCollection.FirstOrDefault(item => item.ToVariableName == variable.ToVariableName && item.IsMappedToTakeoffVariable);
                    if (updated != null)
                    {
                        variable.VariableValue = updated.VariableValue;
                        variable.FromTakeoffNumber = updated.FromTakeoffNumber;
                        variable.FromVariableName = updated.FromVariableName;
                        variable.ActualFromValue = updated.ActualFromValue;
                        variable.IsModified = false;
                        continue;
                    }

                    var estimateVariable = estimateVariables.FirstOrDefault(item => item.ToVariableName == variable.ToVariableName);
                    if (estimateVariable != null && !variable.IsMappedToTakeoffVariable)
                    {
                        variable.VariableValue = estimateVariable.VariableValue;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the changed takeoff values of the pass's mapped variables to the estimate.
        /// </summary>
        private bool UpdatePass(BridgeAssignmentPass pass, out string error)
        {
            error = string.Empty;
            var mappedVariables = pass.VariableAssignmentList.Where(variable => variable.IsMappedToTakeoffVariable).ToList();
            var result = UpdateNewTkoVariableValue(mappedVariables, pass);
            if (result != null && !result.Sucess)
            {
                error = result.Error;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Forgets the loaded assignment and everything gathered for it.
        /// </summary>
        public void Close()
        {
            BridgeAssignment = null;
            _currentPass = null;
            CurrentPassIndex = 0;
            _columns = null;
            _intitialTkoCollection = null;
            _newPassRequestQueue.Clear();
            _itemTableColumnTkoDropCache.Clear();
            _fillColumnTkoDropCache.Clear();
            _itemTableColumnTkoDropCacheFromAssignmentHistory.Clear();
            _fillColumnTkoDropCacheFromAssignmentHistory.Clear();
            _clearItemTableTkoDropCache.Clear();
            _clearColumnTkoDropCache.Clear();
            _itemVariableHistoryCache.Clear();
            _isNew = true;
            _emptyAssignment = false;
            _lastPassIsModified = false;
            _faultedState = false;
            IsAssignmentLoadedForReview = false;
            AssignmentModifiedInEstimate = false;
            Notes = null;
            ResetHistoryType();
        }

        private void ResetHistoryType()
        {
            _historyTypeSetToDefault = false;
        }

        /// <summary>
        /// Marks every item variable mapped to a takeoff variable for re-reading its value.
        /// </summary>
        private void ReActivateLinks()
        {
            foreach (var variable in BridgeAssignment.GetAllItemVariables().Where(variable => variable.IsMappedToTakeoffVariable))
            {
                variable.ReEvaluateLink = true;
            }
        }

        private static bool IsVariableInVariableCollection(ICollection<string> variableCollection, string variableName)
        {
            return variableCollection.Any(name => string.Equals(name, variableName, StringComparison.Ordinal));
        }

        /// <summary>
        /// True for the bridge's own variables, such as notes, that the resources do not define.
        /// </summary>
        private static bool IsVariableInVariableCollectionInternal(ICollection<string> variableCollection, string variableName)
        {
            return !IsVariableInVariableCollection(variableCollection, variableName);
        }

        public IEnumerable<AssignmentHistory> GetAssignmentHistoryForItemVariableInitialization(string estSystemId, ResourceType resourceType, string resourceId)
        {
            var key = string.Format("{0}|{1}|{2}", estSystemId, resourceType, resourceId);
            List<AssignmentHistory> historyCollection;
            if (!_itemVariableHistoryCache.TryGetValue(key, out historyCollection))
            {
                historyCollection = (_bridgeDataService.GetAssignmentHistoryRecords(BridgeContext.Instance.Bridge.AssignmentHistoryCatalogId, estSystemId, resourceType, resourceId)
                                     ?? Enumerable.Empty<AssignmentHistory>()).ToList();
                _itemVariableHistoryCache.Add(key, historyCollection);
            }

            return historyCollection;
        }

        /// <summary>
        /// The newest history record for the estimating system, takeoff system and type, and
        /// resource; null when there is none.
        /// </summary>
        public AssignmentHistory GetAssignmentHistoryForCurrentAssignment(string estSystemId, string tkoSystemId, string tkoTypeId, ResourceType resourceType, string resourceId)
        {
            return GetAssignmentHistoryRecords(estSystemId, tkoSystemId, tkoTypeId, resourceType, resourceId)?.LastOrDefault();
        }

        /// <summary>
        /// Fill-column drops of the newest history record made on the primary takeoff's type.
        /// </summary>
        private void LoadFillHeaderTkoDropCacheFromAssignmentHistory()
        {
            _fillColumnTkoDropCacheFromAssignmentHistory.Clear();
            var historyRecord = GetLatestHistoryRecordWithDrops(rec => rec.ItemHeaderDropInfo);
            if (historyRecord == null)
            {
                return;
            }

            var primaryTko = BridgeAssignment.PrimaryTkoCollection.First();
            foreach (var drop in historyRecord.ItemHeaderDropInfo)
            {
                var takeoffVariable = primaryTko.GetVariable(drop.FromVariableName);
                if (takeoffVariable != null)
                {
                    _fillColumnTkoDropCacheFromAssignmentHistory.Add(drop.ToVariableName, takeoffVariable, drop.AppendVariableValue, drop.ToVariableName, string.Empty, true);
                }
            }
        }

        /// <summary>
        /// Item table column drops of the newest history record made on the primary takeoff's
        /// type, keyed "table-column".
        /// </summary>
        private void LoadItemTableHeaderTkoDropCacheFromAssignmentHistory()
        {
            _itemTableColumnTkoDropCacheFromAssignmentHistory.Clear();
            var historyRecord = GetLatestHistoryRecordWithDrops(rec => rec.ItemTableHeaderDropInfo);
            if (historyRecord == null)
            {
                return;
            }

            var primaryTko = BridgeAssignment.PrimaryTkoCollection.First();
            foreach (var drop in historyRecord.ItemTableHeaderDropInfo)
            {
                var takeoffVariable = primaryTko.GetVariable(drop.FromVariableName);
                if (takeoffVariable != null)
                {
                    _itemTableColumnTkoDropCacheFromAssignmentHistory.Add($"{drop.ItemTableName}-{drop.ToVariableName}", takeoffVariable, drop.AppendVariableValue, drop.ToVariableName, drop.ItemTableName, true);
                }
            }
        }

        private AssignmentHistory GetLatestHistoryRecordWithDrops(Func<AssignmentHistory, IEnumerable<VariableAssignment>> drops)
        {
            var assignmentResource = BridgeAssignment.ResourceCollection.FirstOrDefault();
            var primaryTko = BridgeAssignment.PrimaryTkoCollection.FirstOrDefault();
            if (assignmentResource == null || primaryTko == null)
            {
                return null;
            }

            return GetAssignmentHistoryForItemVariableInitialization(BridgeContext.Instance.Bridge.Estimate.EstSystemId, assignmentResource.ResourceType, assignmentResource.ResourceId)
                .LastOrDefault(rec => drops(rec) != null && drops(rec).Any() &&
                                      string.Equals(rec.TakeoffObjectType, primaryTko.TkoTypeId, StringComparison.InvariantCultureIgnoreCase) &&
                                      string.Equals(rec.TakeoffSystemId, primaryTko.TkoSystemId, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Gives each takeoff variable of the pass that a resource variable maps a colour of its
        /// own, marks the mappings whose takeoff value changed, and then colours the item
        /// variables.
        /// </summary>
        public void UpdateColorCodes(BridgeAssignmentPass pass, BridgeAssignment bridgeAssignment, TkoDropCache itemTableColumnTkoDropCache, TkoDropCache fillColumnTkoDropCache)
        {
            var takeoffCollection = pass.PrimaryTakeoffObjectCollection.Concat(pass.SecondaryTakeoffObjectCollection).ToList();
            foreach (var takeoffVariable in takeoffCollection.SelectMany(tko => tko.TakeoffVariableCollection))
            {
                takeoffVariable.MapIndicationColor = null;
                takeoffVariable.IsModified = false;
                takeoffVariable.IsMappedToAnyItemVariable = false;
            }

            var colorIndex = 0;
            foreach (var variable in pass.VariableAssignmentList)
            {
                variable.MapIndicationColor = null;
                if (!variable.IsMappedToTakeoffVariable)
                {
                    continue;
                }

                var takeoffObject = takeoffCollection.FirstOrDefault(tko => tko.TkoRefId == variable.FromTakeoffNumber);
                var takeoffVariable = takeoffObject?.GetVariable(variable.FromVariableName);
                if (takeoffVariable == null)
                {
                    continue;
                }

                if (takeoffVariable.MapIndicationColor == null)
                {
                    takeoffVariable.MapIndicationColor = Colors[colorIndex++ % Colors.Length].ToString();
                }

                variable.MapIndicationColor = takeoffVariable.MapIndicationColor;
                if (!takeoffObject.GetVariableValue(variable.FromVariableName).AreEqual(variable.ActualFromValue ?? string.Empty))
                {
                    variable.IsModified = true;
                    takeoffVariable.IsModified = true;
                }
            }

            foreach (var drop in itemTableColumnTkoDropCache.FetchAll().Concat(fillColumnTkoDropCache.FetchAll()).Select(entry => entry.Value.TakeoffVariable))
            {
                if (drop != null && drop.MapIndicationColor == null)
                {
                    drop.MapIndicationColor = Colors[colorIndex++ % Colors.Length].ToString();
                }
            }

            UpdateEstItemColorCodes(bridgeAssignment, itemTableColumnTkoDropCache, fillColumnTkoDropCache);
        }

        /// <summary>
        /// After one item variable changed its source: the takeoff variable it was mapped to
        /// before loses its mapped mark when no other item variable still uses it, and the item
        /// colours are worked out again.
        /// </summary>
        public void UpdateEstItemColorCodes(BridgeAssignment bridgeAssignment, ColumnInfoCollection columns, VariableAssignment variableAssignment, int oldTkoNumber,
                                            TkoDropCache itemTableColumnTkoDropCache, TkoDropCache fillColumnTkoDropCache, BridgeAssignmentEstItem itemDetail, string oldTakeoffVariable)
        {
            var oldTakeoffObject = bridgeAssignment.TakeoffObjectCollection.FirstOrDefault(tko => tko.TkoRefId == oldTkoNumber);
            var oldVariable = oldTakeoffObject?.GetVariable(oldTakeoffVariable);
            if (oldVariable != null && !bridgeAssignment.GetAllItemVariables().Any(variable => variable.FromTakeoffNumber == oldTkoNumber &&
                                                                                              string.Equals(variable.FromVariableName, oldTakeoffVariable, StringComparison.CurrentCultureIgnoreCase)))
            {
                oldVariable.IsMappedToAnyItemVariable = false;
            }

            UpdateEstItemColorCodes(bridgeAssignment, itemTableColumnTkoDropCache, fillColumnTkoDropCache);
        }

        /// <summary>
        /// Item table variables fed by a column drop take the colour of the dropped takeoff
        /// variable; a column name limits this to that column.
        /// </summary>
        private static void UpdateItemTableMapIndicationColor(BridgeAssignment bridgeAssignment, TkoDropCache itemTableColumnTkoDropCache, string columnName)
        {
            foreach (var drop in itemTableColumnTkoDropCache.FetchAll().Select(entry => entry.Value))
            {
                if (drop.TakeoffVariable == null || (columnName != null && drop.ToVariableName != columnName))
                {
                    continue;
                }

                var variables = bridgeAssignment.ItemDetailCollection
                    .Where(item => string.Equals(item.ItemTableName, drop.ItemTableName, StringComparison.InvariantCultureIgnoreCase))
                    .SelectMany(item => item.VariableAssignmentList)
                    .Where(variable => variable.ToVariableName == drop.ToVariableName);
                foreach (var variable in variables)
                {
                    variable.MapIndicationColor = drop.TakeoffVariable.MapIndicationColor;
                }
            }
        }

        /// <summary>
        /// Item variables of a column filled by a drop take the colour of the dropped takeoff
        /// variable; a column name limits this to that column.
        /// </summary>
        private static void UpdateFillColumnMapIndicationColor(BridgeAssignment bridgeAssignment, TkoDropCache fillColumnTkoDropCache, string columnName)
        {
            foreach (var entry in fillColumnTkoDropCache.FetchAll())
            {
                if (entry.Value.TakeoffVariable == null || (columnName != null && entry.Key != columnName))
                {
                    continue;
                }

                var variables = bridgeAssignment.ItemDetailCollection
                    .SelectMany(item => item.VariableAssignmentList)
                    .Where(variable => variable.ToVariableName == entry.Key);
                foreach (var variable in variables)
                {
                    variable.MapIndicationColor = entry.Value.TakeoffVariable.MapIndicationColor;
                }
            }
        }

        #endregion
    }
}
