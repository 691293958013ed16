/*
 * Backs a WPF view that edits how the takeoff variables of one trace item feed the resource and
 * item variables of its assignment history, including extension variables and secondary
 * measurements. Trace items arrive on the message bus. Load saves the previous item and snapshots
 * the new item's history, flags and secondary traces. LoadSelectedMappingDetails then rebuilds
 * every bound collection and its color codes from the live history. Each edit method changes that
 * live history directly, refreshes the cancel state through HasChanges and reloads; CancelChanges
 * restores from the snapshot, and OnClose unregisters the handlers and saves.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    using renlaVio.Bridge.Common;
    using renlaVio.Bridge.Core.Services;
    using renlaVio.Bridge.DimensionTraceUtility.Core;
    using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
    using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
    using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
    using renlaVio.Bridge.DimensionTraceUtility.Views;
    using renlaVio.Bridge.Infrastructure;
    using renlaVio.Bridge.Infrastructure.Logging;
    using CommonServiceLocator;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Waf.Applications;
    using System.Waf.Applications.Services;
    using System.Windows;
    using System.Windows.Media;
    using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;

    /// <summary>
    /// MEF hands out a new instance for every import. Each instance registers its own three bus
    /// handlers in the constructor, and OnClose unregisters them when the view closes.
    /// </summary>
    [Export(typeof(HistoryMappingViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class HistoryMappingViewModel : ViewModelBase<IHistoryMappingView>
    {
        /// <summary>
        /// Takeoff variable names kept when the current item is a secondary trace item:
        /// LoadSelectedMappingDetails copies only rows whose VariableName is in this list into
        /// TkoVariableCollectionView. The list is static and shared by every instance.
        /// </summary>
        private static List<string> _primaryTkoVariableCollection = new List<string>() { "Count", "Length", "Perimeter", "Area" };

        /// <summary>
        /// The history the view edits. Load assigns the current item's own AssignmentHistory object
        /// here, not a copy, so every edit made through this property changes the trace item at
        /// once; only _oldAssignmentHistory keeps the earlier state.
        /// </summary>
        private renlaVio.Bridge.DimensionTraceUtility.Core.Model.AssignmentHistory _selectedAssignmentHistory;
        private renlaVio.Bridge.DimensionTraceUtility.Core.Model.AssignmentHistoryTypeInfo _selectedAssignmentHistoryType;
        /// <summary>
        /// Backing list for the history type choices, built lazily by the getter with two fixed
        /// entries.
        /// </summary>
        private ObservableCollection<renlaVio.Bridge.DimensionTraceUtility.Core.Model.AssignmentHistoryTypeInfo> _assignmentHistoryTypeCollection;
        private DelegateCommand _showExtensionCommand;
        private DelegateCommand _completeHistoryDetailsCommand;
        private IMessageService _messageService;
        /// <summary>
        /// Carries the load, group-edit, selection, deletion and secondary measurement messages
        /// this view model sends and receives.
        /// </summary>
        private readonly IMessageBusService _messageBusService;
        /// <summary>
        /// Supplies and stores trace items, secondary traces and extension variables; most edits
        /// that reach other trace items go through it.
        /// </summary>
        private readonly IAppDataService _appDataService;
        private bool _isBusy;
        /// <summary>
        /// The trace item now shown. Edit methods such as CompleteHistory and
        /// ToggleExtensionVariables dereference it directly and so need an item to be loaded; the
        /// command predicates check it for null.
        /// </summary>
        private renlaVio.Bridge.DimensionTraceUtility.Core.Model.DimensionTraceInfo _currentResourceItem;
        /// <summary>
        /// The bound row collections are replaced rather than changed in place on each reload, so
        /// bindings follow them through the property change notification.
        /// </summary>
        private ObservableCollection<renlaVio.Bridge.DimensionTraceUtility.Core.Model.ResourceVariableAssignment> _resourceVariableCollection;
        private ObservableCollection<renlaVio.Bridge.DimensionTraceUtility.Core.Model.HistoryTkoVariable> _tkoVariableCollection;
        private ObservableCollection<renlaVio.Bridge.DimensionTraceUtility.Core.Model.ItemVariableAssignment> _itemVariableAssignmentCollection;
        /// <summary>
        /// Last value received on the CurrentResourceTypeChanged message.
        /// </summary>
        private ResourceType _currentResourceType;
        /// <summary>
        /// Snapshot of the history taken in Load and after each CancelChanges. HasChanges compares
        /// against it and CancelChanges restores lists from it; SaveHistoryMappingDetails sets it
        /// to null, after which HasChanges reports no changes.
        /// </summary>
        private renlaVio.Bridge.DimensionTraceUtility.Core.Model.AssignmentHistory _oldAssignmentHistory;
        /// <summary>
        /// Secondary traces as listed at snapshot time, each carrying a copy of its history in
        /// AssignmentHistoryClone. HasChanges matches them to the current list by Id, CancelChanges
        /// by VariableName.
        /// </summary>
        private List<SecondaryTraceItemRequestParam> _oldSecondaryTraceCollection;
        /// <summary>
        /// Flag values at snapshot time. The first two are refreshed by CancelChanges;
        /// _oldAppendAssemblyDescription is set only in Load and is what CancelChanges restores the
        /// append flag from.
        /// </summary>
        private bool _oldCreateExtension;
        private bool _oldAssignmentHistoryCompleted;
        private bool _oldAppendAssemblyDescription;
        private readonly ILogger _logger;
        private DelegateCommand _cancelCommand;
        /// <summary>
        /// Estimate database, used only to refuse Fully Automatic history for non-Item resources
        /// with select-at-takeoff items that lack defaults.
        /// </summary>
        private readonly ISageEstimateDbContext _standardDbContext;
        /// <summary>
        /// Bound mirror of HasChanges; every edit path sets it right after raising CancelCommand's
        /// CanExecuteChanged.
        /// </summary>
        private bool _canCancel;
        /// <summary>
        /// Set true by each reload and set false again for secondary trace items, whose item detail
        /// mapping is hidden.
        /// </summary>
        private bool _estItemDetailMappingVisible;
        /// <summary>
        /// What the view lists: the same instance as TkoVariableCollection for primary items, a
        /// filtered copy for secondary ones.
        /// </summary>
        private ObservableCollection<renlaVio.Bridge.DimensionTraceUtility.Core.Model.HistoryTkoVariable> _tkoVariableCollectionView;
        /// <summary>
        /// False for secondary trace items, whose history type cannot be changed here.
        /// </summary>
        private bool _canChangeAssignmentHistoryType;
        /// <summary>
        /// Set false by the dialog overload of AddSecondaryMeasurement and true by the direct
        /// overload. The dialog's close callback returns early when it is true, so a direct add
        /// made while the selection window is open is not followed by a second add from that
        /// window.
        /// </summary>
        private bool _ignoreSecondaryMeasurementUpdateUsingOK;

        /// <summary>
        /// Built by MEF with its view. The commands are wired to their CanExecute predicates and
        /// the services come from the service locator. The three bus registrations make this
        /// instance react to single-item loads, multi-item selections and resource type changes
        /// until OnClose removes them.
        /// </summary>
        [ImportingConstructor]
        public HistoryMappingViewModel(IHistoryMappingView view)
            : base(view)
        {
            // Toggling extensions is offered only while CanCreateExtension holds; Load raises
            // CanExecuteChanged after each switch of item.
            this._showExtensionCommand = new DelegateCommand(() => ToggleExtensionVariables(), CanCreateExtension);
            // Approval can be toggled whenever an item is loaded.
            this._completeHistoryDetailsCommand = new DelegateCommand(() => CompleteHistory(), CanCompleteHistory);
            this._messageService = ServiceLocatorHelper.Instance.MessageService;
            this._messageBusService = ServiceLocator.Current.GetInstance<IMessageBusService>();
            this._logger = ServiceLocatorHelper.Instance.Logger;
            this._appDataService = ServiceLocator.Current.GetInstance<IAppDataService>();
            // Cancel is enabled exactly when HasChanges finds a difference from the snapshot taken
            // at load or at the last cancel.
            this._cancelCommand = new DelegateCommand(() => CancelChanges(), HasChanges);
            this._standardDbContext = ServiceLocator.Current.GetInstance<ISageEstimateDbContext>();

            // OnClose passes the same method groups to UnregisterToReceiveMessages, so each
            // registration here has a matching removal.
            this._messageBusService.RegisterToReceiveMessages<ResourceType>("CurrentResourceTypeChanged", SetCurrentResourceType);
            // Load treats a null item on this message as a cleared selection and hides the view.
            this._messageBusService.RegisterToReceiveMessages<renlaVio.Bridge.DimensionTraceUtility.Core.Model.DimensionTraceInfo>("LoadHistoryMappingDetails", Load);
            // Multi-item selections go to ShowGroupEditActivateOption instead of Load.
            this._messageBusService.RegisterToReceiveMessages<IEnumerable<renlaVio.Bridge.DimensionTraceUtility.Core.Model.DimensionTraceInfo>>("LoadHistoryMultipleMappingDetails", ShowGroupEditActivateOption);
        }

        public ObservableCollection<renlaVio.Bridge.DimensionTraceUtility.Core.Model.AssignmentHistoryTypeInfo> AssignmentHistoryTypeCollection
        {
            get
            {
                // Built on first read with the two selectable types. LoadSelectedMappingDetails
                // matches the history's converted type against these Ids with FirstOrDefault, so a
                // type not in this list selects nothing.
                if (this._assignmentHistoryTypeCollection == null)
                {
                    this._assignmentHistoryTypeCollection = new ObservableCollection<renlaVio.Bridge.DimensionTraceUtility.Core.Model.AssignmentHistoryTypeInfo>(
                        new Collection<renlaVio.Bridge.DimensionTraceUtility.Core.Model.AssignmentHistoryTypeInfo>()
                        {
                                  new renlaVio.Bridge.DimensionTraceUtility.Core.Model.AssignmentHistoryTypeInfo()
                                  {
                                      Id=AssignmentHistoryType.SemiAutomatic,
                                      Name="Semi Automatic"
                                  },
                                  new renlaVio.Bridge.DimensionTraceUtility.Core.Model.AssignmentHistoryTypeInfo()
                                  {
                                      Id=AssignmentHistoryType.FullyAutomatic,
                                      Name="Fully Automatic"
                                  }
                        });
                }

                return this._assignmentHistoryTypeCollection;
            }

            set
            {
                // The setter replaces the list and raises the change every time, unlike the
                // command setters, which compare first.
                this._assignmentHistoryTypeCollection = value;
                RaisePropertyChanged(() => AssignmentHistoryTypeCollection);
            }
        }

        public DelegateCommand ShowExtensionCommand
        {
            get
            {
                return this._showExtensionCommand;
            }

            set
            {
                // The change is raised only when a different command instance is assigned.
                if (this._showExtensionCommand != value)
                {
                    this._showExtensionCommand = value;
                    RaisePropertyChanged(() => ShowExtensionCommand);
                }
            }
        }

        public DelegateCommand CompleteHistoryDetailsCommand
        {
            get
            {
                return this._completeHistoryDetailsCommand;
            }

            set
            {
                if (this._completeHistoryDetailsCommand != value)
                {
                    this._completeHistoryDetailsCommand = value;
                    RaisePropertyChanged(() => CompleteHistoryDetailsCommand);
                }
            }
        }

        public DelegateCommand CancelCommand
        {
            get
            {
                return this._cancelCommand;
            }

            set
            {
                if (this._cancelCommand != value)
                {
                    this._cancelCommand = value;
                    RaisePropertyChanged(() => CancelCommand);
                }
            }
        }

        public bool EstItemDetailMappingVisible
        {
            get
            {
                return this._estItemDetailMappingVisible;
            }

            set
            {
                this._estItemDetailMappingVisible = value;
                RaisePropertyChanged(() => this.EstItemDetailMappingVisible);
            }
        }

        public bool CanChangeAssignmentHistoryType
        {
            get
            {
                return this._canChangeAssignmentHistoryType;
            }

            set
            {
                this._canChangeAssignmentHistoryType = value;
                RaisePropertyChanged(() => this.CanChangeAssignmentHistoryType);
            }
        }

        public bool CanCancel
        {
            get
            {
                return this._canCancel;
            }

            set
            {
                this._canCancel = value;
                RaisePropertyChanged(() => this.CanCancel);
            }
        }

        public bool IsBusy
        {
            get
            {
                return this._isBusy;
            }

            set
            {
                // Set true around Load and LoadSelectedMappingDetails and reset in their finally
                // blocks, so a thrown exception does not leave the view busy.
                this._isBusy = value;
                RaisePropertyChanged(() => this.IsBusy);
            }
        }

        public ObservableCollection<renlaVio.Bridge.DimensionTraceUtility.Core.Model.HistoryTkoVariable> TkoVariableCollection
        {
            get
            {
                return this._tkoVariableCollection;
            }

            set
            {
                // LoadSelectedMappingDetails replaces this collection rather than filling it in
                // place; for a primary item TkoVariableCollectionView ends up as this same
                // instance.
                this._tkoVariableCollection = value;
                RaisePropertyChanged(() => TkoVariableCollection);
            }
        }

        public ObservableCollection<renlaVio.Bridge.DimensionTraceUtility.Core.Model.HistoryTkoVariable> TkoVariableCollectionView
        {
            get
            {
                return this._tkoVariableCollectionView;
            }

            set
            {
                // Holds the full collection for primary items and only the dimension quantity
                // variables for secondary ones.
                this._tkoVariableCollectionView = value;
                RaisePropertyChanged(() => TkoVariableCollectionView);
            }
        }

        public ObservableCollection<renlaVio.Bridge.DimensionTraceUtility.Core.Model.ResourceVariableAssignment> ResourceVariableAssignmentCollection
        {
            get
            {
                return this._resourceVariableCollection;
            }

            set
            {
                this._resourceVariableCollection = value;
                RaisePropertyChanged(() => ResourceVariableAssignmentCollection);
            }
        }

        public ObservableCollection<renlaVio.Bridge.DimensionTraceUtility.Core.Model.ItemVariableAssignment> ItemVariableAssignmentCollection
        {
            get
            {
                return this._itemVariableAssignmentCollection;
            }

            set
            {
                this._itemVariableAssignmentCollection = value;
                RaisePropertyChanged(() => ItemVariableAssignmentCollection);
            }
        }

        public renlaVio.Bridge.DimensionTraceUtility.Core.Model.AssignmentHistoryTypeInfo SelectedAssignmentHistoryType
        {
            get
            {
                return this._selectedAssignmentHistoryType;
            }

            set
            {
                // Whenever a history is selected, the chosen entry's Id is converted with
                // ToTraceHistoryType and written straight into that history, so picking a type
                // edits the live history. LoadSelectedMappingDetails also sets this property,
                // writing back the type it has just read.
                this._selectedAssignmentHistoryType = value;

                if (this.SelectedAssignmentHistory != null)
                {
                    this.SelectedAssignmentHistory.AssignmentHistoryType = value.Id.ToTraceHistoryType();
                }

                RaisePropertyChanged(() => SelectedAssignmentHistoryType);
            }
        }

        public renlaVio.Bridge.DimensionTraceUtility.Core.Model.AssignmentHistory SelectedAssignmentHistory
        {
            get
            {
                return this._selectedAssignmentHistory;
            }

            set
            {
                // IsBusy is announced together with the selection so the view refreshes its busy
                // state whenever the edited history changes.
                this._selectedAssignmentHistory = value;
                RaisePropertyChanged(() => SelectedAssignmentHistory);
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public renlaVio.Bridge.DimensionTraceUtility.Core.Model.DimensionTraceInfo CurrentResourceItem
        {
            get
            {
                return this._currentResourceItem;
            }

            set
            {
                this._currentResourceItem = value;
                RaisePropertyChanged(() => CurrentResourceItem);
            }
        }

        /// <summary>
        /// Handles LoadHistoryMappingDetails. It saves the item shown so far, then hides the view
        /// for a null item, loads the history on demand, or hides the details when no history or
        /// data type exists. For a usable item it records the snapshot that HasChanges and
        /// CancelChanges compare against. It makes the item's history the selected one and rebuilds
        /// the view. The snapshot is taken before any edit can reach the new item, so it reflects
        /// the stored state.
        /// </summary>
        private void Load(object sender, NotificationEventArgs<renlaVio.Bridge.DimensionTraceUtility.Core.Model.DimensionTraceInfo> e)
        {
            var item = e.Data;
            // Saving comes first, while CurrentResourceItem and the snapshot still describe the
            // previous item, because SaveHistoryMappingDetails calls HasChanges on them.
            if (this.CurrentResourceItem != null)
            {
                // Save changes.
                this.SaveHistoryMappingDetails();
            }

            // A null item stands for no selection: the edited history is dropped and the whole
            // view is hidden.
            if (item == null)
            {
                this.SelectedAssignmentHistory = null;
                this.ViewCore.HideMainView();
                return;
            }

            this.ViewCore.ShowMainView();

            // Load assignment history.
            try
            {
                // History is fetched only when the item has none yet and has a data type. An item
                // that already carries a history keeps it, including unsaved edits from an earlier
                // visit.
                if (item.AssignmentHistory == null)
                {
                    if (item.DataType.HasValue)
                    {
                        this._appDataService.LoadAssignmentHistory(item);
                    }
                }
            }
            catch (Exception exception)
            {
                // A failed load clears the selection, logs the exception, closes the view and
                // reports the message, leaving CurrentResourceItem as it was.
                this.SelectedAssignmentHistory = null;
                this._logger.LogError(exception);
                this.ViewCore.Close();
                this._messageService.ShowError(exception.Message, "Error");
                return;
            }

            // Still no history, or no data type: the main view stays visible but the mapping
            // details are hidden.
            if (item.AssignmentHistory == null || !item.DataType.HasValue)
            {
                this.SelectedAssignmentHistory = null;
                this.ViewCore.HideMappingDetails();
                return;
            }

            try
            {
                this.ViewCore.ShowMappingDetails();
                this.IsBusy = true;
                this.CurrentResourceItem = item;
                // Flags are copied as values. The history is cloned so that edits to the live
                // lists, which CloneAssignmentHistory copies entry by entry, do not reach the
                // snapshot.
                this._oldCreateExtension = this.CurrentResourceItem.CreateExtension;
                this._oldAssignmentHistoryCompleted = this.CurrentResourceItem.IsAssignmentHistoryCompleted;
                this._oldAppendAssemblyDescription = this.CurrentResourceItem.AssignmentHistory.AppendAssemblyDescription;
                this._oldAssignmentHistory = this.CloneAssignmentHistory(item.AssignmentHistory);
                // Secondary trace items are listed now, and each one that has a history gets its
                // own clone below, so HasChanges can later detect added, removed or remapped
                // secondary measurements.
                this._oldSecondaryTraceCollection = this._appDataService.GetAllSecondaryTraceItems(this.CurrentResourceItem.Id).ToList();

                foreach (var secondaryMeasurement in this._oldSecondaryTraceCollection)
                {
                    if (secondaryMeasurement.DimensionTraceInfo.AssignmentHistory != null)
                    {
                        secondaryMeasurement.AssignmentHistoryClone = this.CloneAssignmentHistory(secondaryMeasurement.DimensionTraceInfo.AssignmentHistory);
                    }
                }

                this.SelectedAssignmentHistory = this.CurrentResourceItem.AssignmentHistory;
                // The view loads the history first; LoadSelectedMappingDetails then fills the
                // bound collections.
                this.ViewCore.LoadAssignmentHistory();
                LoadSelectedMappingDetails();
                // Both commands' predicates read _currentResourceItem, which has just changed.
                this.ShowExtensionCommand.RaiseCanExecuteChanged();
                this.CompleteHistoryDetailsCommand.RaiseCanExecuteChanged();
            }
            finally
            {
                // LoadSelectedMappingDetails clears IsBusy in its own finally block too; this one
                // also covers exceptions raised before it is reached.
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Copies the parts that HasChanges and CancelChanges compare or restore. Takeoff
        /// variables, extension variables and variable assignments are copied entry by entry, but
        /// only the listed fields of each. ResourceVariableCollection and ItemVariableCollection
        /// are shared with the source. For Item resources the header drop assignments are copied,
        /// and for other types only the first EstItem, so the unused side keeps whatever a new
        /// AssignmentHistory starts with.
        /// </summary>
        private AssignmentHistory CloneAssignmentHistory(AssignmentHistory assignmentHistory)
        {
            AssignmentHistory result = new AssignmentHistory();
            result.EstResourceType = assignmentHistory.EstResourceType;
            result.EstResourceId = assignmentHistory.EstResourceId;
            result.EstResourceDesc = assignmentHistory.EstResourceDesc;
            result.AssignmentHistoryType = assignmentHistory.AssignmentHistoryType;
            result.AppendAssemblyDescription = assignmentHistory.AppendAssemblyDescription;
            // These are the same collection instances as in the source, so a change to the
            // resource or item variable lists shows in both.
            result.ResourceVariableCollection = assignmentHistory.ResourceVariableCollection;
            result.ItemVariableCollection = assignmentHistory.ItemVariableCollection;
            // Hide is not among the copied fields, so a cloned takeoff variable has the Hide value
            // a new HistoryVariable starts with.
            result.TkoVariableCollection = new Collection<HistoryVariable>();
            foreach (HistoryVariable item in assignmentHistory.TkoVariableCollection)
            {
                result.TkoVariableCollection.Add(new HistoryVariable() { Order = item.Order, VariableName = item.VariableName, AllowOverrideDefaultValue = item.AllowOverrideDefaultValue, IsRequired = item.IsRequired, DisplayVariableStatus = item.DisplayVariableStatus, IsFromGenericTrace = item.IsFromGenericTrace, IsDataType1 = item.IsDataType1 });
            }

            // The copies are added to the collection the new instance already holds; Hide and
            // DefaultValue are not copied.
            foreach (ExtensionVariable extensionVariable in assignmentHistory.ExtensionVariableCollection)
            {
                result.ExtensionVariableCollection.Add(new ExtensionVariable() { Name = extensionVariable.Name, AllowOverrideDefaultValue = extensionVariable.AllowOverrideDefaultValue, Description = extensionVariable.Description, IsRequired = extensionVariable.IsRequired, DisplayVariableStatus = extensionVariable.DisplayVariableStatus, OldIsRequired = extensionVariable.OldIsRequired, CurrentIsRequiredState = extensionVariable.CurrentIsRequiredState, IsFromGenericTrace = extensionVariable.IsFromGenericTrace, IsDataType1 = extensionVariable.IsDataType1 });
            }

            // Only FromVariableName, ToVariableName and Index are copied; flags such as
            // AppendVariableValue or MappedToSecondaryMeasurement start at their defaults in the
            // copy.
            result.AssignList = new Collection<VariableAssignment>();
            foreach (VariableAssignment assignment in assignmentHistory.AssignList)
            {
                result.AssignList.Add(new VariableAssignment() { FromVariableName = assignment.FromVariableName, ToVariableName = assignment.ToVariableName, Index = assignment.Index });
            }

            // Item resources keep their item mapping in ItemHeaderDropInfo, so only that list is
            // copied for them.
            if (assignmentHistory.EstResourceType == ResourceType.Item)
            {
                result.ItemHeaderDropInfo = new Collection<VariableAssignment>();
                foreach (VariableAssignment assignment in assignmentHistory.ItemHeaderDropInfo)
                {
                    result.ItemHeaderDropInfo.Add(new VariableAssignment() { FromVariableName = assignment.FromVariableName, ToVariableName = assignment.ToVariableName, Index = assignment.Index });
                }
            }
            else
            {
                // Only the first EstItem is copied, and the copy takes its id and description from
                // the history's EstResourceId and EstResourceDesc. Unlike the assignment list,
                // AppendVariableValue is kept here.
                AssignmentEstItem estItem = assignmentHistory.EstItemList.FirstOrDefault();
                if (estItem != null)
                {
                    result.EstItemList.Add(new AssignmentEstItem() { VariableAssignmentList = new ObservableCollection<VariableAssignment>() { }, EstItemId = assignmentHistory.EstResourceId, Description = assignmentHistory.EstResourceDesc });
                    foreach (VariableAssignment assignment in estItem.VariableAssignmentList)
                    {
                        result.EstItemList.FirstOrDefault().VariableAssignmentList.Add(new VariableAssignment() { AppendVariableValue = assignment.AppendVariableValue, FromVariableName = assignment.FromVariableName, ToVariableName = assignment.ToVariableName, Index = assignment.Index });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Passing no takeoff variable leaves the new source empty, which UpdateItemVariableMapping
        /// treats as removing the mapping for this item variable.
        /// </summary>
        internal void ClearItemVariableMapping(ItemVariableAssignment data)
        {
            this.UpdateItemVariableMapping(data, null);
        }

        /// <summary>
        /// Same for resource variables: a null takeoff variable means the mapping to data's target
        /// is removed.
        /// </summary>
        internal void ClearMapping(ResourceVariableAssignment data)
        {
            this.UpdateResourceVariableMapping(data, null);
        }

        /// <summary>
        /// Rebuilds every bound collection from SelectedAssignmentHistory and the secondary trace
        /// items, then recolors them. Each edit method calls it after changing the history, so the
        /// view reflects the live data. The order of steps matters: rows must exist before
        /// assignments are copied onto them, and colors are computed only after secondary mappings
        /// have been applied.
        /// </summary>
        private void LoadSelectedMappingDetails()
        {
            try
            {
                this.IsBusy = true;
                if (this.SelectedAssignmentHistory == null)
                {
                    return;
                }

                // Selecting the matching entry also writes its type back into the history through
                // the SelectedAssignmentHistoryType setter.
                this.SelectedAssignmentHistoryType = this.AssignmentHistoryTypeCollection.FirstOrDefault(a => a.Id == this.SelectedAssignmentHistory.AssignmentHistoryType.ToBridgeHistoryType());
                this.CanChangeAssignmentHistoryType = !this.CurrentResourceItem.IsSecondaryTraceItem;
                this.ResourceVariableAssignmentCollection = new ObservableCollection<ResourceVariableAssignment>();
                foreach (HistoryVariable resourceVariable in this.SelectedAssignmentHistory.ResourceVariableCollection.OrderBy(a => a.Order))
                {
                    string variableName = resourceVariable.VariableName;
                    int order = resourceVariable.Order;
                    // Description and Notes are pinned to the top with orders -100 and -99,
                    // whatever order the history gives them; LoadTkoVariableCollection pins the
                    // same names the same way on the takeoff side.
                    if (variableName == "#Description#")
                    {
                        order = -100;
                    }
                    else if (variableName == "#Notes#")
                    {
                        order = -99;
                    }

                    this.ResourceVariableAssignmentCollection.Add(new ResourceVariableAssignment() { Order = order, ToVariableName = variableName, Color = null });
                }

                List<SecondaryTraceItemRequestParam> secondaryTraceItemCollection = this._appDataService.GetAllSecondaryTraceItems(this.CurrentResourceItem.Id);
                // With the extension on or any secondary trace, blank rows of order -1 are
                // inserted: two, one more for an Item, and, when the extension is on, one per
                // visible generic extension variable. For example, an Item with the extension on
                // and three such variables gets 2 + 1 + 3 = 6 blank rows.
                if (this.CurrentResourceItem.CreateExtension || secondaryTraceItemCollection.Any())
                {
                    // The padding is added only when the list holds no blank row of order -1 yet,
                    // so it is not added twice.
                    if (!this.ResourceVariableAssignmentCollection.Any(a => a.Order == -1 && a.ToVariableName == " "))
                    {
                        // Add spacing
                        this.ResourceVariableAssignmentCollection.Add(new ResourceVariableAssignment() { ToVariableName = " ", Order = -1 });
                        this.ResourceVariableAssignmentCollection.Add(new ResourceVariableAssignment() { ToVariableName = " ", Order = -1 });
                        if (this.CurrentResourceItem.IsItem)
                        {
                            this.ResourceVariableAssignmentCollection.Add(new ResourceVariableAssignment() { ToVariableName = " ", Order = -1 });
                        }

                        if (this.CurrentResourceItem.CreateExtension)
                        {
                            List<ExtensionVariable> extensionVariableCollection = this.SelectedAssignmentHistory.ExtensionVariableCollection.Where(a => a.IsFromGenericTrace && a.Hide == false).ToList();
                            if (extensionVariableCollection.Any())
                            {
                                for (int i = 0; i < extensionVariableCollection.Count; i++)
                                {
                                    this.ResourceVariableAssignmentCollection.Add(new ResourceVariableAssignment() { ToVariableName = " ", Order = -1 });
                                }
                            }
                        }

                        // Sorting by Order puts the -1 blank rows after the pinned -100 and -99
                        // rows and ahead of rows with non-negative orders.
                        this.ResourceVariableAssignmentCollection = new ObservableCollection<ResourceVariableAssignment>(this.ResourceVariableAssignmentCollection.OrderBy(a => a.Order));
                    }
                }
                else if (this.ResourceVariableAssignmentCollection.Any(a => a.Order == -1 && a.ToVariableName == " "))
                {
                    // Get rid of spacing
                    this.ResourceVariableAssignmentCollection = new ObservableCollection<ResourceVariableAssignment>(this.ResourceVariableAssignmentCollection.Where(a => a.Order != -1 || a.ToVariableName != " ").OrderBy(a => a.Order));
                }

                // The takeoff list is filled and then sorted. The pinned -100 and -99 orders are
                // applied while iterating in the history's order, so without the sort
                // #Description# with order 5 would stay in fifth place.
                this.TkoVariableCollection = new ObservableCollection<HistoryTkoVariable>();
                this.LoadTkoVariableCollection(this.SelectedAssignmentHistory, this.TkoVariableCollection);
                this.TkoVariableCollection = new ObservableCollection<HistoryTkoVariable>(this.TkoVariableCollection.OrderBy(a => a.Order));
                // Each assignment copies its source onto the resource row with the same target
                // name; assignments whose target has no row are ignored.
                var assignList = this.SelectedAssignmentHistory.AssignList.ToList();
                if (assignList != null && assignList.Count != 0)
                {
                    foreach (VariableAssignment item in assignList)
                    {
                        string variableName = item.ToVariableName;
                        ResourceVariableAssignment destinationMapping = this.ResourceVariableAssignmentCollection.FirstOrDefault(a => a.ToVariableName == variableName);
                        if (destinationMapping != null)
                        {
                            destinationMapping.FromVariableName = item.FromVariableName;
                            // The Description row is flagged for appending only when the history
                            // appends assembly descriptions and the row really has a source.
                            if (this.SelectedAssignmentHistory.AppendAssemblyDescription)
                            {
                                if (variableName == "#Description#")
                                {
                                    if (!string.IsNullOrEmpty(item.FromVariableName))
                                    {
                                        destinationMapping.AppendAssemblyDescription = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // Re-sorted into a fresh collection after the sources have been copied onto the
                // rows.
                this.ResourceVariableAssignmentCollection = new ObservableCollection<ResourceVariableAssignment>(this.ResourceVariableAssignmentCollection.OrderBy(a => a.Order));
                this.ItemVariableAssignmentCollection = new ObservableCollection<ItemVariableAssignment>();
                // For Item resources the item rows come from the first EstItem's assignments, and
                // for every other type from ItemHeaderDropInfo. Each row shows
                // ToVariableDisplayName and takes the assignment's Index as its order.
                if (this.SelectedAssignmentHistory.EstResourceType == ResourceType.Item)
                {
                    if (this.SelectedAssignmentHistory.EstItemList != null)
                    {
                        if (this.SelectedAssignmentHistory.EstItemList.Any())
                        {
                            var assignmentList = this.SelectedAssignmentHistory.EstItemList.FirstOrDefault().VariableAssignmentList.ToList();

                            foreach (VariableAssignment variableAssignment in assignmentList)
                            {
                                this.ItemVariableAssignmentCollection.Add(new ItemVariableAssignment() { ToVariableName = variableAssignment.ToVariableDisplayName, Order = variableAssignment.Index, FromVariableName = variableAssignment.FromVariableName, AppendVariableValue = variableAssignment.AppendVariableValue });
                            }
                        }
                    }
                }
                else
                {
                    if (this.SelectedAssignmentHistory.ItemHeaderDropInfo != null)
                    {
                        foreach (VariableAssignment variableAssignment in this.SelectedAssignmentHistory.ItemHeaderDropInfo)
                        {
                            this.ItemVariableAssignmentCollection.Add(new ItemVariableAssignment() { ToVariableName = variableAssignment.ToVariableDisplayName, Order = variableAssignment.Index, FromVariableName = variableAssignment.FromVariableName, AppendVariableValue = variableAssignment.AppendVariableValue });
                        }
                    }
                }

                // Item variables without an assignment are added as empty rows; rows already
                // present only take the variable's order. Matching is by name against the display
                // name copied above.
                if (this.SelectedAssignmentHistory.ItemVariableCollection != null && this.SelectedAssignmentHistory.ItemVariableCollection.Any())
                {
                    foreach (HistoryVariable itemVariable in this.SelectedAssignmentHistory.ItemVariableCollection)
                    {
                        var newVariable = this.ItemVariableAssignmentCollection.FirstOrDefault(a => a.ToVariableName == itemVariable.VariableName);
                        if (newVariable != null)
                        {
                            newVariable.Order = itemVariable.Order;
                        }
                        else
                        {
                            this.ItemVariableAssignmentCollection.Add(new ItemVariableAssignment() { Order = itemVariable.Order, ToVariableName = itemVariable.VariableName });
                        }
                    }
                }

                this.ItemVariableAssignmentCollection = new ObservableCollection<ItemVariableAssignment>(this.ItemVariableAssignmentCollection.OrderBy(a => a.Order));

                // The cancel state is refreshed here so it is current even when the history was
                // changed just before this reload.
                this.CancelCommand.RaiseCanExecuteChanged();
                this.CanCancel = this.HasChanges();
                this.EstItemDetailMappingVisible = true;

                // A secondary trace item hides the item detail mapping and shows only the
                // dimension quantity takeoff variables. Each of its own mappings is marked as
                // mapped to a secondary measurement, both on the resource rows and in the selected
                // history; after Load, CurrentResourceItem.AssignmentHistory and
                // SelectedAssignmentHistory are the same object.
                if (this.CurrentResourceItem.IsSecondaryTraceItem)
                {
                    this.EstItemDetailMappingVisible = false;
                    this.TkoVariableCollectionView = new ObservableCollection<HistoryTkoVariable>(this.TkoVariableCollection.Where(a => _primaryTkoVariableCollection.Contains(a.VariableName)));
                    foreach (var variable in this.CurrentResourceItem.AssignmentHistory.AssignList)
                    {
                        var mapping = this.ResourceVariableAssignmentCollection.FirstOrDefault(a => a.ToVariableName == variable.ToVariableName);

                        if (mapping != null)
                        {
                            mapping.FromVariableName = variable.FromVariableName;
                            mapping.MappedToSecondaryMeasurement = true;
                        }

                        var parentTraceItemMapping = this.SelectedAssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == variable.ToVariableName);
                        if (parentTraceItemMapping != null)
                        {
                            parentTraceItemMapping.FromVariableName = variable.FromVariableName;
                            parentTraceItemMapping.MappedToSecondaryMeasurement = true;
                        }
                    }
                }
                else
                {
                    // For a primary item, each secondary trace's mappings are shown on the
                    // resource rows and linked to the matching takeoff variable.
                    List<SecondaryTraceItemRequestParam> secondaryTraceItems = secondaryTraceItemCollection;
                    // With the extension off but secondary traces present, a clone of the history
                    // receives all extension variables. The takeoff list is rebuilt from that
                    // clone with every extension variable forced unused, so they start hidden, and
                    // the live history is not changed. The loop below then reveals only those a
                    // secondary trace uses.
                    if (!this.CurrentResourceItem.CreateExtension && secondaryTraceItems.Any())
                    {
                        // Simulate
                        ICollection<ExtensionVariable> tempExtensionVariableCollection = this._appDataService.GetAllExtensionVariables(this.CurrentResourceItem);
                        AssignmentHistory tempCurrentAssignmentHistory = this.CloneAssignmentHistory(this.CurrentResourceItem.AssignmentHistory);
                        tempCurrentAssignmentHistory.ExtensionVariableCollection = tempExtensionVariableCollection;
                        this._appDataService.AddExtensionVariables(tempCurrentAssignmentHistory, tempExtensionVariableCollection.ToList());
                        this.TkoVariableCollection = new ObservableCollection<HistoryTkoVariable>();
                        this.LoadTkoVariableCollection(tempCurrentAssignmentHistory, this.TkoVariableCollection, true);
                    }

                    foreach (var secondaryMeasurement in secondaryTraceItems)
                    {
                        if (secondaryMeasurement.DimensionTraceInfo.AssignmentHistory != null)
                        {
                            foreach (var variable in secondaryMeasurement.DimensionTraceInfo.AssignmentHistory.AssignList)
                            {
                                var mapping = this.ResourceVariableAssignmentCollection.FirstOrDefault(a => a.ToVariableName == variable.ToVariableName);

                                if (mapping != null)
                                {
                                    mapping.FromVariableName = variable.FromVariableName;
                                    mapping.MappedToSecondaryMeasurement = true;
                                    // Takeoff rows are matched against the target name as
                                    // formatted by FormatExtensionVariableName.
                                    var tkoVariable = this.TkoVariableCollection.FirstOrDefault(a => a.VariableName == this._appDataService.FormatExtensionVariableName(variable.ToVariableName, null));

                                    if (tkoVariable != null)
                                    {
                                        // Link details are recorded only on a variable that was
                                        // still hidden. A variable already visible, such as a
                                        // generic one, or one revealed by an earlier secondary
                                        // trace keeps its previous values.
                                        if (!tkoVariable.TkoVariableVisible)
                                        {
                                            tkoVariable.TkoVariableVisible = true;
                                            tkoVariable.SecondaryMeasurementDescription = secondaryMeasurement.DimensionTraceInfo.FullDescription;
                                            tkoVariable.MappedToSecondaryMeasurement = true;
                                            tkoVariable.SecondaryTraceItemId = secondaryMeasurement.Id;
                                            tkoVariable.MappedToSecondaryMeasurementFromVariableName = variable.FromVariableName;
                                            tkoVariable.MappedToSecondaryMeasurementToVariableName = variable.ToVariableName;
                                        }
                                    }
                                }

                                // The parent's own assignment for the same target takes the
                                // secondary source and is flagged, so the parent history records
                                // where that target is fed from.
                                var parentTraceItemMapping = this.SelectedAssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == variable.ToVariableName);

                                if (parentTraceItemMapping != null)
                                {
                                    parentTraceItemMapping.FromVariableName = variable.FromVariableName;
                                    parentTraceItemMapping.MappedToSecondaryMeasurement = true;
                                }
                            }
                        }
                    }
                }

                // Colors are computed last, after the secondary mappings have set the final
                // sources on the rows.
                this.UpdateResourceVariableMappingColorCodes(this.SelectedAssignmentHistory);
                this.UpdateItemVariableMappingColorCodes();

                // Sorted again because the simulated rebuild above produces a new list whose
                // pinned rows are not yet in front.
                this.TkoVariableCollection = new ObservableCollection<HistoryTkoVariable>(this.TkoVariableCollection.OrderBy(a => a.Order));
                // For a primary item the view shares the full collection instance, so later color
                // changes on its rows show directly.
                if (!this.CurrentResourceItem.IsSecondaryTraceItem)
                {
                    this.TkoVariableCollectionView = this.TkoVariableCollection;
                }
                this.ViewCore.HistoryMappingLoaded();
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// The view is closed before the group edit request is broadcast.
        /// </summary>
        internal void RequestGroupEdit()
        {
            this.ViewCore.Close();
            this._messageBusService.SendMessage("RequestGroupEdit", new NotificationEventArgs());
        }

        /// <summary>
        /// Applies only where the variable allows overriding its default. A required extension
        /// variable gets an empty default and an optional one the default "0"; because value is a
        /// plain bool, IsRequired always has a value after the assignment here. The history's
        /// takeoff variable of the same name gets the same flag under the same condition.
        /// </summary>
        internal void UpdateExtensionVariableRequiredStatus(string variableName, bool value)
        {
            ExtensionVariable extensionVariable = this.SelectedAssignmentHistory.ExtensionVariableCollection.FirstOrDefault(a => a.Name == variableName);
            if (extensionVariable != null)
            {
                if (extensionVariable.AllowOverrideDefaultValue)
                {
                    extensionVariable.IsRequired = value;
                    if (extensionVariable.IsRequired.HasValue)
                    {
                        if (extensionVariable.IsRequired.Value)
                        {
                            extensionVariable.DefaultValue = string.Empty;
                        }
                        else
                        {
                            extensionVariable.DefaultValue = "0";
                        }
                    }
                    else
                    {
                        extensionVariable.DefaultValue = "0";
                    }
                }
            }

            HistoryVariable historyVariable = this.SelectedAssignmentHistory.TkoVariableCollection.FirstOrDefault(a => a.VariableName == variableName);
            if (historyVariable != null)
            {
                if (historyVariable.AllowOverrideDefaultValue)
                {
                    historyVariable.IsRequired = value;
                }
            }

            // Of these flags, only the extension variables' IsRequired take part in HasChanges.
            this.CancelCommand.RaiseCanExecuteChanged();
            this.CanCancel = this.HasChanges();
        }

        /// <summary>
        /// Rejects Fully Automatic with an error for secondary trace items, and for non-Item
        /// resources whose estimate data has select-at-takeoff items without defaults; the history
        /// type then stays unchanged. Any other choice is converted and stored, the view reloads
        /// the history and the cancel state is refreshed.
        /// </summary>
        internal void UpdateAssignmentHistoryType(AssignmentHistoryType assignmentHistoryType)
        {
            if (assignmentHistoryType == AssignmentHistoryType.FullyAutomatic)
            {
                if (this.CurrentResourceItem.IsSecondaryTraceItem)
                {
                    this._messageService.ShowError("Secondary Measurement cannot be set up as Fully Automatic", "Error");
                    return;
                }

                if (!(_currentResourceItem.IsItem == true))
                {
                    if (this._standardDbContext.HasSelectAtTakeoffItemsWithNoDefaults(_currentResourceItem.ResourceId))
                    {
                        this._messageService.ShowError("Select at Takeoff Assemblies cannot be set up as Fully Automatic since they require manual input at takeoff time.", "Error");
                        return;
                    }
                }
            }

            this.SelectedAssignmentHistory.AssignmentHistoryType = assignmentHistoryType.ToTraceHistoryType();
            this.ViewCore.LoadAssignmentHistory();
            this.CancelCommand.RaiseCanExecuteChanged();
            this.CanCancel = this.HasChanges();
        }

        /// <summary>
        /// Colors each resource mapping and the takeoff variables that feed it. Sources named
        /// "&lt;various&gt;" are skipped. A source whose takeoff rows already have a color keeps
        /// it, so two targets fed by one source share it; otherwise the next palette color is used,
        /// wrapping after seven. With nine distinct sources, the eighth gets Blue again (index 7
        /// becomes 0) and the ninth Brown. A source with no takeoff row still uses up a palette
        /// slot, and its target row gets the color.
        /// </summary>
        public void UpdateResourceVariableMappingColorCodes(AssignmentHistory assignmentHistory)
        {
            Color[] colors = new Color[] { Colors.Blue, Colors.Brown, Colors.Green, Colors.Magenta, Colors.Orange, Colors.Purple, Colors.Red };

            // All colors are cleared first so rows whose mapping was removed lose their old color.
            foreach (var variable in this.ResourceVariableAssignmentCollection)
            {
                variable.Color = null;
            }

            foreach (var variable in this.TkoVariableCollection)
            {
                variable.Color = null;
            }

            List<VariableAssignment> assignList = assignmentHistory.AssignList.Where(a => a.FromVariableName != "<various>").ToList();
            if (assignList != null && assignList.Count != 0)
            {
                int colorIndex = 0;
                foreach (VariableAssignment item in assignList)
                {
                    string variableName = item.FromVariableName;
                    var tkoVariableCollection = this.TkoVariableCollection.Where(a => a.VariableName == variableName);
                    var tkoVariable = tkoVariableCollection.FirstOrDefault(a => !string.IsNullOrEmpty(a.Color));
                    string color;
                    if (tkoVariable != null)
                    {
                        color = tkoVariable.Color;
                    }
                    else
                    {
                        // Equivalent to taking colorIndex modulo the palette length; the color is
                        // stored as the Color's string form.
                        while (colorIndex >= colors.Count())
                        {
                            colorIndex -= colors.Count();
                        }

                        color = colors[colorIndex].ToString();
                        colorIndex++;
                    }

                    foreach (var mapping in tkoVariableCollection)
                    {
                        mapping.Color = color;
                    }

                    variableName = item.ToVariableName;
                    var variable = this.ResourceVariableAssignmentCollection.FirstOrDefault(a => a.ToVariableName == variableName);
                    if (variable != null)
                    {
                        variable.Color = color;
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme for item mappings, with its own palette index, so item colors are chosen
        /// independently of resource colors. Rows with an empty source get no color. The first row
        /// with a given source picks a color and paints every row sharing that source, so later
        /// rows with the same source reuse it. Each takeoff variable of that name receives it as
        /// ItemVariableMappingColor.
        /// </summary>
        public void UpdateItemVariableMappingColorCodes()
        {
            Color[] colors = new Color[] { Colors.Blue, Colors.Brown, Colors.Green, Colors.Magenta, Colors.Orange, Colors.Purple, Colors.Red };

            foreach (var variable in this.ItemVariableAssignmentCollection)
            {
                variable.Color = null;
            }

            foreach (var variable in this.TkoVariableCollection)
            {
                variable.ItemVariableMappingColor = null;
            }

            List<ItemVariableAssignment> assignList = this.ItemVariableAssignmentCollection.Where(a => a.FromVariableName != "<various>").ToList();
            if (assignList != null && assignList.Count != 0)
            {
                int colorIndex = 0;
                foreach (ItemVariableAssignment item in assignList)
                {
                    if (!string.IsNullOrEmpty(item.FromVariableName))
                    {
                        var mappings = this.ItemVariableAssignmentCollection.Where(a => a.FromVariableName == item.FromVariableName);
                        var mapping = mappings.FirstOrDefault(a => !string.IsNullOrEmpty(a.Color));
                        string color;
                        if (mapping != null)
                        {
                            color = mapping.Color;
                        }
                        else
                        {
                            while (colorIndex >= colors.Count())
                            {
                                colorIndex -= colors.Count();
                            }

                            color = colors[colorIndex].ToString();
                            colorIndex++;
                        }

                        foreach (var asuperMapping in mappings)
                        {
                            asuperMapping.Color = color;
                        }

                        foreach (var tkoVariable in this.TkoVariableCollection.Where(a => a.VariableName == item.FromVariableName))
                        {
                            tkoVariable.ItemVariableMappingColor = color;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when any shown takeoff variable is required or displays its status; false before
        /// any collection is loaded.
        /// </summary>
        internal bool CanClearRequiredStatus()
        {
            if (this.TkoVariableCollection != null)
            {
                return this.TkoVariableCollection.Any(a => a.IsRequired || a.DisplayVariableStatus);
            }

            return false;
        }

        /// <summary>
        /// Clears the required flag on history takeoff variables that are required or display their
        /// status. Only those backed by an extension variable of the same name lose it in the
        /// history, and that extension variable gets IsRequired false and the default "0". The
        /// bound row is cleared whenever it exists. DisplayVariableStatus itself stays unchanged.
        /// </summary>
        internal void ClearRequiredStatus()
        {
            if (this.TkoVariableCollection != null)
            {
                foreach (var tkoVariable in this.SelectedAssignmentHistory.TkoVariableCollection)
                {
                    if (tkoVariable.IsRequired || tkoVariable.DisplayVariableStatus)
                    {
                        ExtensionVariable extensionVariable = this.SelectedAssignmentHistory.ExtensionVariableCollection.FirstOrDefault(a => a.Name == tkoVariable.VariableName);
                        var historyTkoVariable = this.TkoVariableCollection.FirstOrDefault(a => a.VariableName == tkoVariable.VariableName);
                        if (extensionVariable != null)
                        {
                            tkoVariable.IsRequired = false;
                            extensionVariable.DefaultValue = "0";
                            extensionVariable.IsRequired = false;
                        }

                        if (historyTkoVariable != null)
                        {
                            historyTkoVariable.IsRequired = false;
                        }
                    }
                }
            }

            this.CancelCommand.RaiseCanExecuteChanged();
            this.CanCancel = this.HasChanges();
        }

        /// <summary>
        /// Maps an item variable to a takeoff variable, or removes the mapping when none is given.
        /// Blank targets are ignored, and so are takeoff variables already mapped to a secondary
        /// measurement. Item resources keep these mappings in ItemHeaderDropInfo and drop the same
        /// target from every EstItem list; other types use the first EstItem, created on demand.
        /// Any change clears auto-mapping and completion before the view reloads.
        /// </summary>
        public void UpdateItemVariableMapping(ItemVariableAssignment variableAssignment, HistoryTkoVariable historyTkoVariable)
        {
            if (string.IsNullOrEmpty(variableAssignment.ToVariableName?.Trim()))
            {
                return;
            }

            string newFromVariableName = string.Empty;

            if (historyTkoVariable != null)
            {
                newFromVariableName = historyTkoVariable.VariableName;
            }

            // A takeoff variable already linked to a secondary measurement cannot feed item
            // variables, so the call ends without any change.
            if (historyTkoVariable != null)
            {
                if (historyTkoVariable.MappedToSecondaryMeasurement)
                {
                    return;
                }
            }

            if (this.SelectedAssignmentHistory != null)
            {
                if (this.SelectedAssignmentHistory.EstResourceType == ResourceType.Item)
                {
                    VariableAssignment sourceMapping = this.SelectedAssignmentHistory.ItemHeaderDropInfo.FirstOrDefault(a => a.ToVariableName == variableAssignment.ToVariableName);
                    if (sourceMapping != null)
                    {
                        // Update mapping
                        if (string.IsNullOrEmpty(newFromVariableName))
                        {
                            this.SelectedAssignmentHistory.ItemHeaderDropInfo.Remove(sourceMapping);
                        }
                        else
                        {
                            // Mapping the Description item variable asks whether the value is
                            // appended. Only a confirmed dialog changes the existing assignment's
                            // append flag, and the source is updated either way.
                            if (variableAssignment.ToVariableName == "Description")
                            {
                                if (!string.IsNullOrEmpty(newFromVariableName))
                                {
                                    var viewModel = ServiceLocator.Current.GetInstance<SelectVariableMappingTypeViewModel>();
                                    viewModel.DefaultOptionUpdatedAsAppend = this.SelectedAssignmentHistory.AppendAssemblyDescription;
                                    viewModel.CanCancel = false;
                                    var view = viewModel.View as ISelectVariableMappingTypeView;
                                    view.SetResourceType(ResourceType.Item);
                                    ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog(view, viewModel, data =>
                                    {
                                        if (view.DialogResult.HasValue && view.DialogResult.Value)
                                        {
                                            sourceMapping.AppendVariableValue = viewModel.AppendOptionSelected;
                                        }
                                    });
                                }
                            }

                            sourceMapping.FromVariableName = newFromVariableName;
                        }
                    }
                    else
                    {
                        // Add
                        if (!string.IsNullOrEmpty(newFromVariableName))
                        {
                            // avv stays false unless a confirmed Description dialog has set it
                            // before the new assignment is built.
                            bool avv = false;
                            if (variableAssignment.ToVariableName == "Description")
                            {
                                var viewModel = ServiceLocator.Current.GetInstance<SelectVariableMappingTypeViewModel>();
                                viewModel.DefaultOptionUpdatedAsAppend = variableAssignment.AppendVariableValue;
                                viewModel.CanCancel = false;
                                var view = viewModel.View as ISelectVariableMappingTypeView;
                                view.SetResourceType(ResourceType.Item);
                                ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog(view, viewModel, data =>
                                {
                                    if (view.DialogResult.HasValue && view.DialogResult.Value)
                                    {
                                        avv = viewModel.AppendOptionSelected;
                                    }
                                });
                            }

                            this.SelectedAssignmentHistory.ItemHeaderDropInfo.Add(new VariableAssignment() { AppendVariableValue = avv, FromVariableName = newFromVariableName, ToVariableName = variableAssignment.ToVariableName, Index = variableAssignment.Order });
                        }
                    }

                    // Afterwards no EstItem list keeps an assignment for this target.
                    foreach (var item in this.SelectedAssignmentHistory.EstItemList)
                    {
                        item.VariableAssignmentList = new ObservableCollection<VariableAssignment>(item.VariableAssignmentList.Where(a => a.ToVariableName != variableAssignment.ToVariableName).ToList());
                    }
                }
                else
                {
                    // Non-Item resources keep their item mappings on the first EstItem; one is
                    // created from the history's resource id and description when the list is
                    // empty.
                    AssignmentEstItem assignmentEstItem = this.SelectedAssignmentHistory.EstItemList.FirstOrDefault();
                    if (assignmentEstItem == null)
                    {
                        assignmentEstItem = new AssignmentEstItem() { VariableAssignmentList = new ObservableCollection<VariableAssignment>(), EstItemId = this.SelectedAssignmentHistory.EstResourceId, Description = this.SelectedAssignmentHistory.EstResourceDesc };
                        this.SelectedAssignmentHistory.EstItemList.Add(assignmentEstItem);
                    }

                    if (string.IsNullOrEmpty(newFromVariableName))
                    {
                        // Remove
                        assignmentEstItem.VariableAssignmentList = new ObservableCollection<VariableAssignment>(assignmentEstItem.VariableAssignmentList.Where(a => a.ToVariableName != variableAssignment.ToVariableName).ToList());
                    }
                    else
                    {
                        // Update
                        VariableAssignment sourceMapping = assignmentEstItem.VariableAssignmentList.FirstOrDefault(a => a.ToVariableName == variableAssignment.ToVariableName);
                        // aO is true only when a confirmed Description dialog chose append. It is
                        // written to the assignment on every update, so updating any other target
                        // sets AppendVariableValue to false.
                        bool aO = false;
                        if (variableAssignment.ToVariableName == "Description")
                        {
                            var viewModel = ServiceLocator.Current.GetInstance<SelectVariableMappingTypeViewModel>();
                            viewModel.DefaultOptionUpdatedAsAppend = variableAssignment.AppendVariableValue;
                            viewModel.CanCancel = false;
                            var view = viewModel.View as ISelectVariableMappingTypeView;
                            view.SetResourceType(ResourceType.Item);
                            ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog(view, viewModel, data =>
                            {
                                if (view.DialogResult.HasValue && view.DialogResult.Value)
                                {
                                    aO = viewModel.AppendOptionSelected;
                                }
                            });
                        }

                        if (sourceMapping == null)
                        {
                            sourceMapping = new VariableAssignment() { FromVariableName = newFromVariableName, ToVariableName = variableAssignment.ToVariableName, Index = variableAssignment.Order, AppendVariableValue = aO };
                            assignmentEstItem.VariableAssignmentList.Add(sourceMapping);
                        }

                        sourceMapping.AppendVariableValue = aO;
                        sourceMapping.FromVariableName = newFromVariableName;
                    }
                }

                // Any manual mapping change clears auto-mapping and the completed status, so the
                // history has to be approved again.
                this._currentResourceItem.IsAutoMapped = false;
                this._currentResourceItem.UpdateAssignmentHistoryCompletedStatus(false);
                this.CancelCommand.RaiseCanExecuteChanged();
                this.CanCancel = this.HasChanges();
                this.LoadSelectedMappingDetails();
            }
        }

        /// <summary>
        /// Maps a resource variable to a takeoff variable, or clears it when none is given. The old
        /// assignment for the target is removed or reused, and the target is taken away from every
        /// secondary trace. The new source is written either to this history or, for a takeoff
        /// variable linked to a secondary measurement, to that secondary trace. Secondary traces
        /// left without assignments are announced as deleted. Any change clears auto-mapping and
        /// completion and reloads.
        /// </summary>
        public void UpdateResourceVariableMapping(ResourceVariableAssignment variableAssignment, HistoryTkoVariable historyTkoVariable)
        {
            if (string.IsNullOrEmpty(variableAssignment.ToVariableName?.Trim()))
            {
                return;
            }

            string newFromVariableName = string.Empty;

            if (historyTkoVariable != null)
            {
                newFromVariableName = historyTkoVariable.VariableName;
            }

            if (this.SelectedAssignmentHistory != null)
            {
                string resourceVariableName = variableAssignment.ToVariableName;
                bool appendAssemblyDescription = false;
                bool continueUpdate = true;

                // Mapping the assembly Description asks whether to append. The choice sets the
                // history's AppendAssemblyDescription, and a dialog that is not confirmed stops
                // the whole update.
                if (resourceVariableName == "#Description#")
                {
                    if (!string.IsNullOrEmpty(newFromVariableName))
                    {
                        var viewModel = ServiceLocator.Current.GetInstance<SelectVariableMappingTypeViewModel>();
                        viewModel.DefaultOptionUpdatedAsAppend = this.SelectedAssignmentHistory.AppendAssemblyDescription;
                        viewModel.CanCancel = false;
                        var view = viewModel.View as ISelectVariableMappingTypeView;
                        view.SetResourceType(ResourceType.Item);
                        ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog(view, viewModel, data =>
                        {
                            if (view.DialogResult.HasValue && view.DialogResult.Value)
                            {
                                if (!viewModel.AppendOptionSelected)
                                {
                                    appendAssemblyDescription = false;
                                }
                                else
                                {
                                    appendAssemblyDescription = true;
                                }

                                this.SelectedAssignmentHistory.AppendAssemblyDescription = appendAssemblyDescription;
                            }
                            else
                            {
                                continueUpdate = false;
                            }
                        });
                    }
                }

                // continueUpdate is read right after ShowDialog returns, so only a dialog callback
                // that has run by then can stop the update.
                if (!continueUpdate)
                {
                    return;
                }

                VariableAssignment sourceMapping = this.SelectedAssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == resourceVariableName);

                if (sourceMapping != null)
                {
                    // Update mapping
                    if (string.IsNullOrEmpty(newFromVariableName))
                    {
                        // Clearing removes the assignment. With the extension on, an extension
                        // variable whose Description equals the target's display name, and which
                        // was not the removed source, takes over the target. For example, clearing
                        // W1 to Width puts back ExtWidth to Width when ExtWidth is described as
                        // Width and is among the takeoff variables.
                        this.SelectedAssignmentHistory.AssignList.Remove(sourceMapping);
                        if (this._currentResourceItem.CreateExtension)
                        {
                            var extensionVariable = this.SelectedAssignmentHistory.ExtensionVariableCollection.FirstOrDefault(a => a.Description == sourceMapping.ToVariableDisplayName);
                            if (extensionVariable != null && extensionVariable.Name != sourceMapping.FromVariableName)
                            {
                                HistoryVariable variable = this.SelectedAssignmentHistory.TkoVariableCollection.FirstOrDefault(a => a.VariableName == extensionVariable.Name);
                                if (variable != null)
                                {
                                    this.SelectedAssignmentHistory.AssignList.Add(new VariableAssignment() { FromVariableName = extensionVariable.Name, ToVariableName = sourceMapping.ToVariableName, ToVariableDisplayName = sourceMapping.ToVariableDisplayName, Index = variable.Order });
                                }
                            }
                        }
                    }
                    else
                    {
                        // Choosing the current source again changes nothing; for Description a
                        // reload still shows the append choice just made.
                        if (sourceMapping.FromVariableName == newFromVariableName)
                        {
                            if (resourceVariableName == "#Description#")
                            {
                                if (!string.IsNullOrEmpty(newFromVariableName))
                                {
                                    this.LoadSelectedMappingDetails();
                                }
                            }

                            return;
                        }
                        else
                        {
                            // The check uses the row's shown source,
                            // variableAssignment.FromVariableName. If no other target uses it, the
                            // assignment is removed and a new one is added below; if it is shared,
                            // the existing assignment is kept and only its source is replaced.
                            if (!this.SelectedAssignmentHistory.AssignList.Any(a => a.FromVariableName == variableAssignment.FromVariableName && a.ToVariableName != resourceVariableName))
                            {
                                // Delete as <various> value assigned to multiple variables.
                                this.SelectedAssignmentHistory.AssignList.Remove(sourceMapping);
                                sourceMapping = null;
                            }
                        }
                    }
                }

                // Every secondary trace loses its assignment for this target before the new source
                // is written. Clearing a row fed by a secondary measurement therefore removes the
                // mapping from that trace as well.
                List<SecondaryTraceItemRequestParam> secondaryMeasurementCollection = this._appDataService.GetAllSecondaryTraceItems(this.CurrentResourceItem.Id).ToList();
                foreach (var secondaryMeasurement in secondaryMeasurementCollection)
                {
                    if (secondaryMeasurement.DimensionTraceInfo.AssignmentHistory != null)
                    {
                        var secondaryMeasurementSourceMapping = secondaryMeasurement.DimensionTraceInfo.AssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == resourceVariableName);
                        if (secondaryMeasurementSourceMapping != null)
                        {
                            secondaryMeasurement.DimensionTraceInfo.AssignmentHistory.AssignList.Remove(secondaryMeasurementSourceMapping);
                        }
                    }
                }

                if (historyTkoVariable != null)
                {
                    if (!string.IsNullOrEmpty(newFromVariableName))
                    {
                        // A takeoff variable of the item itself is written to this history; a
                        // newly added assignment also strips the target from the family's other
                        // traces through RemoveOtherDuplicateMapping.
                        if (!historyTkoVariable.MappedToSecondaryMeasurement)
                        {
                            if (sourceMapping == null)
                            {
                                sourceMapping = new VariableAssignment() { FromVariableName = newFromVariableName, ToVariableName = resourceVariableName };
                                this.SelectedAssignmentHistory.AssignList.Add(sourceMapping);

                                // Remove other matching variables
                                this.RemoveOtherDuplicateMapping(this.CurrentResourceItem, resourceVariableName);
                            }

                            sourceMapping.FromVariableName = newFromVariableName;
                        }
                        else
                        {
                            // A takeoff variable linked to a secondary measurement writes the
                            // target into that trace's history instead, using the secondary's own
                            // source name, and the service then updates that secondary assignment
                            // history.
                            DimensionTraceInfo secondaryTraceItem = this._appDataService.GetTraceItem(historyTkoVariable.SecondaryTraceItemId);

                            if (secondaryTraceItem != null)
                            {
                                if (secondaryTraceItem.AssignmentHistory != null)
                                {
                                    secondaryTraceItem.AssignmentHistory.AssignList.Add(new VariableAssignment() { ToVariableName = variableAssignment.ToVariableName, MappedToSecondaryMeasurement = true, FromVariableName = historyTkoVariable.MappedToSecondaryMeasurementFromVariableName });
                                    this._appDataService.UpdateSecondaryTraceItemAssignmentHistory(this._currentResourceItem, historyTkoVariable.MappedToSecondaryMeasurementToVariableName, secondaryTraceItem.AssignmentHistory);
                                }
                            }
                        }
                    }
                }

                // This collection was read before the edits above, so a trace whose last
                // assignment was just removed is announced as deleted here.
                foreach (var secondaryMeasurement in secondaryMeasurementCollection)
                {
                    if (secondaryMeasurement.DimensionTraceInfo.AssignmentHistory != null)
                    {
                        bool remove = false;
                        if (secondaryMeasurement.DimensionTraceInfo.AssignmentHistory.AssignList == null || secondaryMeasurement.DimensionTraceInfo.AssignmentHistory.AssignList.Count == 0)
                        {
                            remove = true;
                        }

                        if (remove)
                        {
                            _messageBusService.SendMessage("TraceItemDeleted", new NotificationEventArgs<DimensionTraceInfo>(secondaryMeasurement.DimensionTraceInfo));
                        }
                    }
                }

                this._currentResourceItem.IsAutoMapped = false;
                this._currentResourceItem.UpdateAssignmentHistoryCompletedStatus(false);
                this.CancelCommand.RaiseCanExecuteChanged();
                this.CanCancel = this.HasChanges();
                this.LoadSelectedMappingDetails();
            }
        }

        /// <summary>
        /// Extensions can be toggled only for a loaded primary trace item that has a formula.
        /// </summary>
        private bool CanCreateExtension()
        {
            if (this._currentResourceItem == null)
            {
                return false;
            }

            if (!this._currentResourceItem.HasFormula)
            {
                return false;
            }

            if (this._currentResourceItem.IsSecondaryTraceItem)
            {
                return false;
            }

            return true;
        }

        private bool CanCompleteHistory()
        {
            return this._currentResourceItem != null;
        }

        /// <summary>
        /// Toggles approval, and un-approving also clears approval on all secondary traces.
        /// Approving asks the service for an error code and ignores its return value: E001 refuses
        /// with a message, E002 asks for confirmation and refuses on No, and any other code
        /// approves. On approval the item, and every secondary trace with a history that passes
        /// CanCompleteAssignmentHistory, is marked complete and selected, with one
        /// TraceItemSelected message per item.
        /// </summary>
        private void CompleteHistory()
        {
            if (this._currentResourceItem.IsAssignmentHistoryCompleted)
            {
                this._currentResourceItem.UpdateAssignmentHistoryCompletedStatus(false);

                var secondaryTraceItems = this._appDataService.GetAllSecondaryTraceItems(this._currentResourceItem.Id).Select(a => a.DimensionTraceInfo).ToList();
                foreach (var secondaryTraceItem in secondaryTraceItems)
                {
                    secondaryTraceItem.UpdateAssignmentHistoryCompletedStatus(false);
                }
            }
            else
            {
                string errorCode = string.Empty;
                this._appDataService.CanCompleteAssignmentHistory(this._currentResourceItem, out errorCode);

                if (errorCode == Bridge.DimensionTraceUtility.Core.ErrorCode.E001)
                {
                    string messageBoxText = "You cannot mark this mapping as Approved until you have mapped at least One Dimension Quantity (Count, Length, Perimeter, Area).";
                    // With a custom dimension quantity, the message also names its data type when
                    // the service returns one for DimensionQuantityRefId.
                    if (this._currentResourceItem.UsesCustomDimensionQuantity)
                    {
                        string datatype1 = this._appDataService.GetDataType1((int)this._currentResourceItem.DimensionQuantityRefId);
                        if (!string.IsNullOrEmpty(datatype1))
                        {
                            messageBoxText = "You cannot mark this mapping as Approved until you have mapped at least One Dimension Quantity " + string.Format("(Count, Length, Perimeter, Area, {0}).", datatype1);
                        }
                    }

                    this._messageService.ShowError(this.View, messageBoxText, "Error", false, MessageBoxImage.Hand, MessageBoxButton.OK);
                    this._currentResourceItem.UpdateAssignmentHistoryCompletedStatus(false);
                    return;
                }
                else if (errorCode == Bridge.DimensionTraceUtility.Core.ErrorCode.E002)
                {
                    // Only an explicit No cancels; any other result of the question approves.
                    if (this._messageService.ShowYesNoQuestion(this.View, "You have set the History Type to 'Fully Automatic', but you are missing required information for Fully Automatic operation in Bridge. Fully Automatic operation requires an Extension with all variables appearing in Dimension takeoff, OR for those variables that you don’t want to appear in Dimension, valid default values for those variables need to be set in Sage. Ensure that you’ve added an Extension to this Trace or have set up default values for any Sage variables that aren’t being displayed in Dimension Takeoff." + string.Format("{0}{1}OKAY to continue?", Environment.NewLine, Environment.NewLine), "Error", false, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.No)
                    {
                        this._currentResourceItem.UpdateAssignmentHistoryCompletedStatus(true);
                        this._currentResourceItem.IsSelected = true;
                        this._messageBusService.SendMessage("TraceItemSelected", new NotificationEventArgs());

                        var secondaryTraceItems = this._appDataService.GetAllSecondaryTraceItems(this._currentResourceItem.Id).Select(a => a.DimensionTraceInfo).ToList();
                        foreach (var secondaryTraceItem in secondaryTraceItems)
                        {
                            if (secondaryTraceItem.AssignmentHistory != null)
                            {
                                if (this._appDataService.CanCompleteAssignmentHistory(secondaryTraceItem, out errorCode))
                                {
                                    secondaryTraceItem.UpdateAssignmentHistoryCompletedStatus(true);
                                    secondaryTraceItem.IsSelected = true;
                                    this._messageBusService.SendMessage("TraceItemSelected", new NotificationEventArgs());
                                }
                            }
                        }
                    }
                    else
                    {
                        this._currentResourceItem.UpdateAssignmentHistoryCompletedStatus(false);
                        return;
                    }
                }
                else
                {
                    this._currentResourceItem.UpdateAssignmentHistoryCompletedStatus(true);
                    this._currentResourceItem.IsSelected = true;
                    this._messageBusService.SendMessage("TraceItemSelected", new NotificationEventArgs());
                    var secondaryTraceItems = this._appDataService.GetAllSecondaryTraceItems(this._currentResourceItem.Id).Select(a => a.DimensionTraceInfo).ToList();
                    foreach (var secondaryTraceItem in secondaryTraceItems)
                    {
                        if (secondaryTraceItem.AssignmentHistory != null)
                        {
                            if (this._appDataService.CanCompleteAssignmentHistory(secondaryTraceItem, out errorCode))
                            {
                                secondaryTraceItem.UpdateAssignmentHistoryCompletedStatus(true);
                                secondaryTraceItem.IsSelected = true;
                                this._messageBusService.SendMessage("TraceItemSelected", new NotificationEventArgs());
                            }
                        }
                    }
                }
            }

            this.CancelCommand.RaiseCanExecuteChanged();
            this.CanCancel = this.HasChanges();
        }

        /// <summary>
        /// Turning extensions on first asks for a dimension takeoff unit if none is set and adds
        /// all extension variables. Each resource variable is then mapped to the extension variable
        /// described by its name, unless the item or one of its secondary traces already maps it.
        /// For example, resource variable Height with extension variable E_Height described as
        /// Height and no mapping anywhere gets E_Height to Height. Either way, the commands, cancel
        /// state and view are refreshed.
        /// </summary>
        private void ToggleExtensionVariables()
        {
            if (!this._currentResourceItem.CreateExtension)
            {
                if (string.IsNullOrEmpty(this._currentResourceItem.DimensionTakeoffUnit))
                {
                    // The unit comes from a dialog; its callback copies the view model's
                    // DimensionTakeoffUnit, and no dialog result is consulted.
                    var viewModel = ServiceLocator.Current.GetInstance<DimensionUnitSelectionViewModel>();
                    var view = viewModel.View as IDimensionUnitSelectionView;
                    ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog(view, viewModel, data =>
                    {
                        this._currentResourceItem.DimensionTakeoffUnit = viewModel.DimensionTakeoffUnit;
                    });
                }

                this._appDataService.AddAllExtensionVariables(this._currentResourceItem);
                ICollection<ExtensionVariable> extensionVariableCollection = this._currentResourceItem.AssignmentHistory.ExtensionVariableCollection;
                foreach (HistoryVariable resourceVariable in this._currentResourceItem.AssignmentHistory.ResourceVariableCollection)
                {
                    var extensionVariable = extensionVariableCollection.FirstOrDefault(a => a.Description == resourceVariable.VariableName);
                    if (extensionVariable != null)
                    {
                        VariableAssignment variableAssignment = this._currentResourceItem.AssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == resourceVariable.VariableName);
                        if (variableAssignment == null)
                        {
                            // A mapping held by any secondary trace counts as existing, so the
                            // extension does not take that target over.
                            List<SecondaryTraceItemRequestParam> secondaryMeasurementCollection = this._appDataService.GetAllSecondaryTraceItems(this._currentResourceItem.Id);
                            if (secondaryMeasurementCollection != null)
                            {
                                foreach (SecondaryTraceItemRequestParam secondaryMeasurement in secondaryMeasurementCollection)
                                {
                                    if (secondaryMeasurement.DimensionTraceInfo != null && secondaryMeasurement.DimensionTraceInfo.AssignmentHistory != null)
                                    {
                                        variableAssignment = secondaryMeasurement.DimensionTraceInfo.AssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == resourceVariable.VariableName);
                                        if (variableAssignment != null)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (variableAssignment == null)
                        {
                            // Adding an automatic mapping resets the completed status.
                            this._currentResourceItem.UpdateAssignmentHistoryCompletedStatus(false);
                            this._currentResourceItem.AssignmentHistory.AssignList.Add(new VariableAssignment() { FromVariableName = extensionVariable.Name, ToVariableName = resourceVariable.VariableName, Index = extensionVariable.Order });
                        }
                    }
                }

                this._currentResourceItem.CreateExtension = true;
            }
            else
            {
                // Turning extensions off removes every mapping whose source is an extension
                // variable, then removes the variables themselves. Item mappings are cleaned in
                // both the header drops and the EstItem lists, as either kind of resource can
                // hold them in either.
                var extensionVariables = this._currentResourceItem.AssignmentHistory.ExtensionVariableCollection.Select(a => a.Name);
                // extensionVariables is a deferred query over the extension variable names. It is
                // evaluated while each filtered list below is built, all before
                // RemoveExtensionVariables runs.
                this._currentResourceItem.AssignmentHistory.AssignList = new List<VariableAssignment>(this._currentResourceItem.AssignmentHistory.AssignList.Where(a => !extensionVariables.Contains(a.FromVariableName)));
                this._currentResourceItem.AssignmentHistory.ItemHeaderDropInfo = new List<VariableAssignment>(this._currentResourceItem.AssignmentHistory.ItemHeaderDropInfo.Where(a => !extensionVariables.Contains(a.FromVariableName)));
                if (this._currentResourceItem.AssignmentHistory.EstItemList != null)
                {
                    foreach (AssignmentEstItem item in this._currentResourceItem.AssignmentHistory.EstItemList)
                    {
                        item.VariableAssignmentList = new ObservableCollection<VariableAssignment>(item.VariableAssignmentList.Where(a => !extensionVariables.Contains(a.FromVariableName)));
                    }
                }

                // The extension is switched off only after the mappings using its variables are
                // gone; then completion is reset and the service removes the variables.
                this._currentResourceItem.CreateExtension = false;
                this._currentResourceItem.UpdateAssignmentHistoryCompletedStatus(false);
                this._appDataService.RemoveExtensionVariables(this._currentResourceItem);
            }

            this.ShowExtensionCommand.RaiseCanExecuteChanged();
            this.CancelCommand.RaiseCanExecuteChanged();
            this.CanCancel = this.HasChanges();
            this.LoadSelectedMappingDetails();
        }

        /// <summary>
        /// Handles multi-item selections; isMainTraceItemSelected means exactly one primary item is
        /// among them. Group edit is offered only when more than one item is selected, none is in
        /// error, and there are two or more primaries. A selection of only secondaries shows a
        /// message instead, and one primary with its secondaries hides the option. For example, two
        /// primaries and one secondary offer group edit, while one primary and two secondaries do
        /// not.
        /// </summary>
        private void ShowGroupEditActivateOption(object sender, NotificationEventArgs<IEnumerable<renlaVio.Bridge.DimensionTraceUtility.Core.Model.DimensionTraceInfo>> e)
        {
            var items = e.Data;
            bool isMainTraceItemSelected = items != null && items.Count(a => a.IsSecondaryTraceItem == false) == 1;
            if (items != null && items.Count() > 1 && !isMainTraceItemSelected)
            {
                // An item in error status hides both the details and the group edit option.
                if (items.Any(a => a.StatusId == (int)Status.Error))
                {
                    this.ViewCore.ShowMainView();
                    this.ViewCore.HideMappingDetails();
                    this.ViewCore.HideGroupEditActivateOption();
                }
                else
                {
                    if (items.All(a => a.IsSecondaryTraceItem))
                    {
                        this.ViewCore.ShowMainView();
                        this.ViewCore.HideMappingDetails("Bridge mapping cannot be displayed for secondary trace items");
                        this.ViewCore.HideGroupEditActivateOption();
                    }
                    else
                    {
                        this.ViewCore.ShowGroupEditActivateOption();
                    }
                }
            }
            else
            {
                // A single item, null, or exactly one primary among several items hides the
                // option.
                this.ViewCore.HideGroupEditActivateOption();
            }
        }

        private void SetCurrentResourceType(object sender, NotificationEventArgs<ResourceType> e)
        {
            ResourceType resourceType = e.Data;
            this._currentResourceType = resourceType;
        }

        /// <summary>
        /// Persists the current item before it is left. A secondary trace without assignments is
        /// announced as deleted instead of saved. Otherwise the trace item is always updated, and
        /// its history only when HasChanges still finds a difference. The snapshot is then dropped,
        /// so HasChanges reports no changes until the next Load.
        /// </summary>
        private void SaveHistoryMappingDetails()
        {
            if (this.CurrentResourceItem != null)
            {
                bool wasRemoved = false;
                if (this.CurrentResourceItem.IsSecondaryTraceItem)
                {
                    if (this.CurrentResourceItem.AssignmentHistory != null && this.CurrentResourceItem.AssignmentHistory.AssignList.Count == 0)
                    {
                        // Delete
                        wasRemoved = true;
                        this._messageBusService.SendMessage("TraceItemDeleted", new NotificationEventArgs<DimensionTraceInfo>(this.CurrentResourceItem));
                    }
                }

                if (!wasRemoved)
                {
                    this._appDataService.UpdateTraceItem(this.CurrentResourceItem);
                    if (this.CurrentResourceItem.AssignmentHistory != null)
                    {
                        if (this.HasChanges())
                        {
                            this._appDataService.UpdateAssignmentHistory(this.CurrentResourceItem);
                        }
                    }
                }

                this._oldAssignmentHistory = null;
            }
        }

        /// <summary>
        /// Unregisters first so no further load arrives during the final save, then saves the
        /// current item and clears it.
        /// </summary>
        internal void OnClose()
        {
            this._messageBusService.UnregisterToReceiveMessages<ResourceType>("CurrentResourceTypeChanged", SetCurrentResourceType);
            this._messageBusService.UnregisterToReceiveMessages<renlaVio.Bridge.DimensionTraceUtility.Core.Model.DimensionTraceInfo>("LoadHistoryMappingDetails", Load);
            this._messageBusService.UnregisterToReceiveMessages<IEnumerable<renlaVio.Bridge.DimensionTraceUtility.Core.Model.DimensionTraceInfo>>("LoadHistoryMultipleMappingDetails", ShowGroupEditActivateOption);

            if (this.CurrentResourceItem != null)
            {
                // Save changes.
                this.SaveHistoryMappingDetails();

                // Clear data
                this.CurrentResourceItem = null;
            }
        }

        /// <summary>
        /// Compares the live state with the snapshot and returns true at the first difference; with
        /// no item, no selection or no snapshot it returns false. It checks in turn the extension
        /// flag, the append flag, the completed flag, the history type, assignments, item mappings,
        /// the required state of overridable extension variables and each secondary trace's
        /// assignments. Lists are compared as sequences of target-plus-source strings sorted by
        /// target, so order, Index and append flags do not count.
        /// </summary>
        private bool HasChanges()
        {
            // result only carries the outcome of each list comparison; the path with no difference
            // ends at the final return false.
            bool result = true;
            if (this.CurrentResourceItem != null)
            {
                if (this.SelectedAssignmentHistory != null)
                {
                    if (this._oldAssignmentHistory != null)
                    {
                        if (this.CurrentResourceItem.CreateExtension != this._oldCreateExtension)
                        {
                            return true;
                        }

                        if (this.CurrentResourceItem.AssignmentHistory.AppendAssemblyDescription != this._oldAssignmentHistory.AppendAssemblyDescription)
                        {
                            return true;
                        }

                        if (this.CurrentResourceItem.IsAssignmentHistoryCompleted != this._oldAssignmentHistoryCompleted)
                        {
                            return true;
                        }

                        if (this.CurrentResourceItem.AssignmentHistory.AssignmentHistoryType != this._oldAssignmentHistory.AssignmentHistoryType)
                        {
                            return true;
                        }

                        result = !this.CurrentResourceItem.AssignmentHistory.AssignList.OrderBy(a => a.ToVariableName).Select(a => $"{a.ToVariableName}{a.FromVariableName}").SequenceEqual(this._oldAssignmentHistory.AssignList.OrderBy(a => a.ToVariableName).Select(a => $"{a.ToVariableName}{a.FromVariableName}"));
                        if (result)
                        {
                            return true;
                        }

                        // Item resources compare header drops, and others compare the first
                        // EstItem, a missing one counting as empty. Despite the names,
                        // newAssignmentEstItem comes from the snapshot and oldAssignmentEstItem
                        // from the live history.
                        if (this._currentResourceItem.AssignmentHistory.EstResourceType == ResourceType.Item)
                        {
                            result = !this._currentResourceItem.AssignmentHistory.ItemHeaderDropInfo.OrderBy(a => a.ToVariableName).Select(a => $"{a.ToVariableName}{a.FromVariableName}").SequenceEqual(this._oldAssignmentHistory.ItemHeaderDropInfo.OrderBy(a => a.ToVariableName).Select(a => $"{a.ToVariableName}{a.FromVariableName}"));
                        }
                        else
                        {
                            AssignmentEstItem newAssignmentEstItem = this._oldAssignmentHistory.EstItemList.FirstOrDefault();
                            AssignmentEstItem oldAssignmentEstItem = this._currentResourceItem.AssignmentHistory.EstItemList.FirstOrDefault();

                            if (oldAssignmentEstItem == null)
                            {
                                oldAssignmentEstItem = new AssignmentEstItem() { VariableAssignmentList = new ObservableCollection<VariableAssignment>(), EstItemId = this.CurrentResourceItem.AssignmentHistory.EstResourceId, Description = this.CurrentResourceItem.AssignmentHistory.EstResourceDesc };
                            }

                            if (newAssignmentEstItem == null)
                            {
                                newAssignmentEstItem = new AssignmentEstItem() { VariableAssignmentList = new ObservableCollection<VariableAssignment>(), EstItemId = this.CurrentResourceItem.AssignmentHistory.EstResourceId, Description = this.CurrentResourceItem.AssignmentHistory.EstResourceDesc };
                            }

                            result = !newAssignmentEstItem.VariableAssignmentList.OrderBy(a => a.ToVariableName).Select(a => $"{a.ToVariableName}{a.FromVariableName}").SequenceEqual(oldAssignmentEstItem.VariableAssignmentList.OrderBy(a => a.ToVariableName).Select(a => $"{a.ToVariableName}{a.FromVariableName}"));
                        }

                        if (result)
                        {
                            return true;
                        }

                        // Only extension variables that allow overriding and exist in the snapshot
                        // under the same name, ignoring case, are compared; a null IsRequired
                        // counts as false.
                        ICollection<ExtensionVariable> oldExtensionVariableCollection = this._oldAssignmentHistory.ExtensionVariableCollection;

                        foreach (ExtensionVariable variable in this.SelectedAssignmentHistory.ExtensionVariableCollection)
                        {
                            if (variable.AllowOverrideDefaultValue)
                            {
                                ExtensionVariable oldVariable = oldExtensionVariableCollection.FirstOrDefault(a => string.Equals(a.Name, variable.Name, StringComparison.InvariantCultureIgnoreCase));

                                if (oldVariable != null)
                                {
                                    bool oldIsRequired = false;
                                    if (oldVariable.IsRequired.HasValue)
                                    {
                                        oldIsRequired = oldVariable.IsRequired.Value;
                                    }

                                    bool newIsRequired = false;
                                    if (variable.IsRequired.HasValue)
                                    {
                                        newIsRequired = variable.IsRequired.Value;
                                    }

                                    if (oldIsRequired != newIsRequired)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }

                        // Verify secondary measurement
                        // Check if new secondary Measurement was added, modified or removed.
                        List<SecondaryTraceItemRequestParam> oldSecondaryTraceCollection = this._appDataService.GetAllSecondaryTraceItems(this.CurrentResourceItem.Id);
                        // The local oldSecondaryTraceCollection holds the current list. Secondary
                        // traces are matched by Id: any added or removed Id is a change, and for
                        // Ids in both lists the current assignments are compared with the clone
                        // taken at snapshot time.
                        var addedSecondaryMeasurement = oldSecondaryTraceCollection.Select(a => a.Id).Except(this._oldSecondaryTraceCollection.Select(a => a.Id));
                        var removedSecondaryMeasurement = this._oldSecondaryTraceCollection.Select(a => a.Id).Except(oldSecondaryTraceCollection.Select(a => a.Id));
                        var updatedSecondaryMeasurement = oldSecondaryTraceCollection.Select(a => a.Id).Intersect(this._oldSecondaryTraceCollection.Select(a => a.Id));

                        if (addedSecondaryMeasurement.Any() || removedSecondaryMeasurement.Any())
                        {
                            return true;
                        }

                        foreach (string a in updatedSecondaryMeasurement)
                        {
                            var oldSecondaryTrace = this._oldSecondaryTraceCollection.FirstOrDefault(b => b.Id == a);
                            var newSecondaryTrace = oldSecondaryTraceCollection.FirstOrDefault(b => b.Id == a);
                            if (oldSecondaryTrace != null)
                            {
                                if (oldSecondaryTrace.AssignmentHistoryClone != null)
                                {
                                    if (newSecondaryTrace != null)
                                    {
                                        if (newSecondaryTrace.DimensionTraceInfo != null)
                                        {
                                            if (newSecondaryTrace.DimensionTraceInfo.AssignmentHistory != null)
                                            {
                                                result = !newSecondaryTrace.DimensionTraceInfo.AssignmentHistory.AssignList.OrderBy(b => b.ToVariableName).Select(b => $"{b.ToVariableName}{b.FromVariableName}").SequenceEqual(oldSecondaryTrace.AssignmentHistoryClone.AssignList.OrderBy(b => b.ToVariableName).Select(b => $"{b.ToVariableName}{b.FromVariableName}"));
                                                if (result)
                                                {
                                                    return true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Restores the snapshot when HasChanges finds a difference, then takes a new snapshot and
        /// reloads either way. Changed lists are replaced by the snapshot's own lists, which stay
        /// shared until the snapshot is replaced by a fresh clone below. Secondary traces, matched
        /// here by VariableName, are undone: traces added since are announced deleted, removed ones
        /// are recreated, and changed ones get their saved history back.
        /// </summary>
        private void CancelChanges()
        {
            if (this.CurrentResourceItem != null && this.CurrentResourceItem.AssignmentHistory != null)
            {
                if (this.HasChanges())
                {
                    if (!this.CurrentResourceItem.AssignmentHistory.AssignList.OrderBy(a => a.ToVariableName).Select(a => $"{a.ToVariableName}{a.FromVariableName}").SequenceEqual(this._oldAssignmentHistory.AssignList.OrderBy(a => a.ToVariableName).Select(a => $"{a.ToVariableName}{a.FromVariableName}")))
                    {
                        this.CurrentResourceItem.AssignmentHistory.AssignList = this._oldAssignmentHistory.AssignList;
                    }

                    if (_currentResourceItem.AssignmentHistory.EstResourceType == ResourceType.Item)
                    {
                        if (!this._currentResourceItem.AssignmentHistory.ItemHeaderDropInfo.OrderBy(a => a.ToVariableName).Select(a => $"{a.ToVariableName}{a.FromVariableName}").SequenceEqual(this._oldAssignmentHistory.ItemHeaderDropInfo.OrderBy(a => a.ToVariableName).Select(a => $"{a.ToVariableName}{a.FromVariableName}")))
                        {
                            this.CurrentResourceItem.AssignmentHistory.ItemHeaderDropInfo = this._oldAssignmentHistory.ItemHeaderDropInfo;
                        }
                    }
                    else
                    {
                        AssignmentEstItem newAssignmentEstItem = this._currentResourceItem.AssignmentHistory.EstItemList.FirstOrDefault();
                        AssignmentEstItem oldAssignmentEstItem = this._oldAssignmentHistory.EstItemList.FirstOrDefault();

                        if (newAssignmentEstItem == null)
                        {
                            newAssignmentEstItem = new AssignmentEstItem() { VariableAssignmentList = new ObservableCollection<VariableAssignment>(), EstItemId = this.CurrentResourceItem.AssignmentHistory.EstResourceId, Description = this.CurrentResourceItem.AssignmentHistory.EstResourceDesc };
                        }

                        if (oldAssignmentEstItem == null)
                        {
                            oldAssignmentEstItem = new AssignmentEstItem() { VariableAssignmentList = new ObservableCollection<VariableAssignment>(), EstItemId = this.CurrentResourceItem.AssignmentHistory.EstResourceId, Description = this.CurrentResourceItem.AssignmentHistory.EstResourceDesc };
                        }

                        if (!newAssignmentEstItem.VariableAssignmentList.OrderBy(a => a.ToVariableName).Select(a => $"{a.ToVariableName}{a.FromVariableName}").SequenceEqual(oldAssignmentEstItem.VariableAssignmentList.OrderBy(a => a.ToVariableName).Select(a => $"{a.ToVariableName}{a.FromVariableName}")))
                        {
                            this.CurrentResourceItem.AssignmentHistory.EstItemList = this._oldAssignmentHistory.EstItemList;
                        }
                    }

                    this.CurrentResourceItem.AssignmentHistory.AppendAssemblyDescription = this._oldAppendAssemblyDescription;
                    this.CurrentResourceItem.AssignmentHistory.AssignmentHistoryType = this._oldAssignmentHistory.AssignmentHistoryType;
                    // If the extension flag differs, it is restored and the service adds or
                    // removes all extension variables. Otherwise only the required state and
                    // default of overridable extension variables, and of the history takeoff
                    // variables with the same name, are put back.
                    if (this.CurrentResourceItem.CreateExtension != this._oldCreateExtension)
                    {
                        this.CurrentResourceItem.CreateExtension = this._oldCreateExtension;

                        if (this.CurrentResourceItem.CreateExtension)
                        {
                            this._appDataService.AddAllExtensionVariables(this.CurrentResourceItem);
                        }
                        else
                        {
                            this._appDataService.RemoveExtensionVariables(this.CurrentResourceItem);
                        }
                    }
                    else
                    {
                        var oldExtensionVariableCollection = this._oldAssignmentHistory.ExtensionVariableCollection;

                        foreach (ExtensionVariable variable in this.SelectedAssignmentHistory.ExtensionVariableCollection)
                        {
                            if (variable.AllowOverrideDefaultValue)
                            {
                                ExtensionVariable oldVariable = oldExtensionVariableCollection.FirstOrDefault(a => string.Equals(a.Name, variable.Name, StringComparison.InvariantCultureIgnoreCase));

                                if (oldVariable != null)
                                {
                                    // Same rule as UpdateExtensionVariableRequiredStatus: required
                                    // gets an empty default, and optional or unknown gets the
                                    // default "0".
                                    variable.IsRequired = oldVariable.IsRequired;
                                    if (variable.IsRequired.HasValue)
                                    {
                                        if (variable.IsRequired.Value)
                                        {
                                            variable.DefaultValue = string.Empty;
                                        }
                                        else
                                        {
                                            variable.DefaultValue = "0";
                                        }
                                    }
                                    else
                                    {
                                        variable.DefaultValue = "0";
                                    }

                                    HistoryVariable historyVariable = this.CurrentResourceItem.AssignmentHistory.TkoVariableCollection.FirstOrDefault(a => string.Equals(a.VariableName, variable.Name, StringComparison.InvariantCultureIgnoreCase));
                                    if (historyVariable != null)
                                    {
                                        if (historyVariable.AllowOverrideDefaultValue)
                                        {
                                            historyVariable.IsRequired = variable.IsRequired.HasValue == false ? false : variable.IsRequired.Value;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    List<SecondaryTraceItemRequestParam> oldSecondaryTraceCollection = this._appDataService.GetAllSecondaryTraceItems(CurrentResourceItem.Id);
                    var addedSecondaryMeasurement = oldSecondaryTraceCollection.Select(a => a.VariableName).Except(this._oldSecondaryTraceCollection.Select(a => a.VariableName)).ToList();
                    var removedSecondaryMeasurement = this._oldSecondaryTraceCollection.Select(a => a.VariableName).Except(oldSecondaryTraceCollection.Select(a => a.VariableName)).ToList();
                    var updatedSecondaryMeasurement = oldSecondaryTraceCollection.Select(a => a.VariableName).Intersect(this._oldSecondaryTraceCollection.Select(a => a.VariableName)).ToList();

                    // Traces present now but not in the snapshot are removed through the
                    // TraceItemDeleted message.
                    if (addedSecondaryMeasurement.Any())
                    {
                        foreach (string variableName in addedSecondaryMeasurement)
                        {
                            var addedSecondaryMeasurementVariable = oldSecondaryTraceCollection.FirstOrDefault(a => a.VariableName == variableName);
                            if (addedSecondaryMeasurementVariable != null)
                            {
                                _messageBusService.SendMessage("TraceItemDeleted", new NotificationEventArgs<DimensionTraceInfo>(addedSecondaryMeasurementVariable.DimensionTraceInfo));
                            }
                        }
                    }

                    // A trace removed since the snapshot is recreated by sending
                    // AddSecondaryMeasurement with the first mapping of its saved history and the
                    // matching resource row. If a trace comes back, it receives a clone of that
                    // saved history, and the extension is turned on through
                    // ToggleExtensionVariables if it is off.
                    if (removedSecondaryMeasurement.Any())
                    {
                        foreach (string variableName in removedSecondaryMeasurement)
                        {
                            var removedSecondaryMeasurementVariable = this._oldSecondaryTraceCollection.FirstOrDefault(a => a.VariableName == variableName);
                            if (removedSecondaryMeasurementVariable != null)
                            {
                                if (removedSecondaryMeasurementVariable.AssignmentHistoryClone != null)
                                {
                                    var mapping = removedSecondaryMeasurementVariable.AssignmentHistoryClone.AssignList.FirstOrDefault();
                                    // Without a saved mapping or a resource row for its target,
                                    // the trace is not recreated.
                                    var resourceAssignment = mapping == null ? null : this.ResourceVariableAssignmentCollection.FirstOrDefault(a => a.ToVariableName == mapping.ToVariableName);
                                    if (mapping != null && resourceAssignment != null)
                                    {
                                        DimensionTraceInfo traceItem = null;
                                        _messageBusService.SendMessage("AddSecondaryMeasurement", new NotificationEventArgs<SecondaryTraceItemRequest, DimensionTraceInfo>("AddSecondaryMeasurement", new SecondaryTraceItemRequest() { FromVariableName = mapping.FromVariableName, ResourceVariableAssignment = resourceAssignment, CurrentTraceItem = this.CurrentResourceItem }, data =>
                                        {
                                            traceItem = data;
                                        }));
                                        if (traceItem != null)
                                        {
                                            AssignmentHistory clonedAssignmentHistory = this.CloneAssignmentHistory(removedSecondaryMeasurementVariable.AssignmentHistoryClone);
                                            traceItem.AssignmentHistory = clonedAssignmentHistory;
                                            if (!this._currentResourceItem.CreateExtension)
                                            {
                                                this.ToggleExtensionVariables();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Traces kept under the same variable name get a fresh clone of their saved
                    // history, so later edits to the live history do not reach the stored
                    // AssignmentHistoryClone.
                    if (updatedSecondaryMeasurement.Any())
                    {
                        foreach (string variableName in updatedSecondaryMeasurement)
                        {
                            var removedSecondaryMeasurementVariable = this._oldSecondaryTraceCollection.FirstOrDefault(a => a.VariableName == variableName);
                            var newSecondaryMeasurementVariable = oldSecondaryTraceCollection.FirstOrDefault(a => a.VariableName == variableName);
                            if (removedSecondaryMeasurementVariable != null)
                            {
                                if (removedSecondaryMeasurementVariable.AssignmentHistoryClone != null)
                                {
                                    AssignmentHistory clonedAssignmentHistory = this.CloneAssignmentHistory(removedSecondaryMeasurementVariable.AssignmentHistoryClone);
                                    newSecondaryMeasurementVariable.DimensionTraceInfo.AssignmentHistory = clonedAssignmentHistory;
                                }
                            }
                        }
                    }

                    // Completion and selection are both restored from the completed flag saved at
                    // snapshot time.
                    this.CurrentResourceItem.UpdateAssignmentHistoryCompletedStatus(this._oldAssignmentHistoryCompleted);
                    this.CurrentResourceItem.IsSelected = this._oldAssignmentHistoryCompleted;
                    this.CurrentResourceItem.AssignmentHistory.AssignmentHistoryType = this.SelectedAssignmentHistory.AssignmentHistoryType;
                    this.CurrentResourceItem.AssignmentHistory.AppendAssemblyDescription = this.SelectedAssignmentHistory.AppendAssemblyDescription;
                }

                // A new snapshot is taken whether or not anything was undone, so a later cancel
                // returns to this state.
                this._oldCreateExtension = this.CurrentResourceItem.CreateExtension;
                this._oldAssignmentHistoryCompleted = this.CurrentResourceItem.IsAssignmentHistoryCompleted;

                this._oldAssignmentHistory = this.CloneAssignmentHistory(this.CurrentResourceItem.AssignmentHistory);
                this._oldSecondaryTraceCollection = this._appDataService.GetAllSecondaryTraceItems(this.CurrentResourceItem.Id).ToList();

                foreach (var secondaryMeasurement in this._oldSecondaryTraceCollection)
                {
                    if (secondaryMeasurement.DimensionTraceInfo.AssignmentHistory != null)
                    {
                        secondaryMeasurement.AssignmentHistoryClone = this.CloneAssignmentHistory(secondaryMeasurement.DimensionTraceInfo.AssignmentHistory);
                    }
                }

                // The cancel state is computed before and after the reload, because
                // LoadSelectedMappingDetails can write the history type and assignment sources
                // that HasChanges compares.
                this.CancelCommand.RaiseCanExecuteChanged();
                this.CanCancel = this.HasChanges();

                this.ViewCore.LoadAssignmentHistory();
                this.LoadSelectedMappingDetails();
                this.CancelCommand.RaiseCanExecuteChanged();
                this.CanCancel = this.HasChanges();
            }
        }

        /// <summary>
        /// A secondary measurement can be added only from a primary item with a formula, and not
        /// onto blank, Quantity or #Description# targets.
        /// </summary>
        internal bool CanAddSecondaryMeasurement(ResourceVariableAssignment data)
        {
            if (this.CurrentResourceItem.IsSecondaryTraceItem)
            {
                return false;
            }

            if (!this.CurrentResourceItem.HasFormula)
            {
                return false;
            }

            if (string.IsNullOrEmpty(data.ToVariableName?.Trim()) || data.ToVariableName == "Quantity" || data.ToVariableName == "#Description#")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens the variable selection window at point, reusing an open one and its view model if
        /// there is one. On close, unless it was cancelled or already handled by the direct
        /// overload, the chosen variable is sent as an AddSecondaryMeasurement request. The
        /// receiver hands the new trace back through the callback; other traces' mappings to the
        /// same target are then removed and the view reloaded.
        /// </summary>
        internal void AddSecondaryMeasurement(ResourceVariableAssignment variable, System.Drawing.Point point)
        {
            // Reset here so the close callback adds the measurement unless the direct overload
            // runs in the meantime.
            this._ignoreSecondaryMeasurementUpdateUsingOK = false;
            IVariableSelectionView view = null;
            VariableSelectionViewModel viewModel = null;

            if (Application.Current.Windows.OfType<VariableSelectionView>().Any())
            {
                view = Application.Current.Windows.OfType<VariableSelectionView>().FirstOrDefault();
                viewModel = view.DataContext as VariableSelectionViewModel;
            }
            else
            {
                viewModel = ServiceLocator.Current.GetInstance<VariableSelectionViewModel>();
                view = viewModel.View as IVariableSelectionView;
            }

            view.SetPosition(point);
            ServiceLocatorHelper.Instance.ModalDialogService.Show(view, viewModel, args =>
            {
                if (viewModel.IsCancel)
                {
                    return;
                }

                if (this._ignoreSecondaryMeasurementUpdateUsingOK)
                {
                    return;
                }

                string fromVariableName = viewModel.SelectedVariable;

                DimensionTraceInfo traceItem = null;
                this._messageBusService.SendMessage("AddSecondaryMeasurement", new NotificationEventArgs<SecondaryTraceItemRequest, DimensionTraceInfo>("AddSecondaryMeasurement", new SecondaryTraceItemRequest() { FromVariableName = fromVariableName, ResourceVariableAssignment = variable, CurrentTraceItem = this.CurrentResourceItem }, data =>
                {
                    traceItem = data;
                }));

                // Nothing is removed or reloaded when no trace item comes back through the
                // callback.
                if (traceItem != null)
                {
                    this.RemoveOtherDuplicateMapping(traceItem, variable.ToVariableName);
                    LoadSelectedMappingDetails();
                }
            });
        }

        /// <summary>
        /// Adds a secondary measurement for a known source without a dialog, and sets the flag that
        /// makes an open selection window's callback skip its own add.
        /// </summary>
        internal void AddSecondaryMeasurement(ResourceVariableAssignment variable, string fromVariableName)
        {
            this._ignoreSecondaryMeasurementUpdateUsingOK = true;
            DimensionTraceInfo traceItem = null;
            this._messageBusService.SendMessage("AddSecondaryMeasurement", new NotificationEventArgs<SecondaryTraceItemRequest, DimensionTraceInfo>("AddSecondaryMeasurement", new SecondaryTraceItemRequest() { FromVariableName = fromVariableName, ResourceVariableAssignment = variable, CurrentTraceItem = this.CurrentResourceItem }, data =>
            {
                traceItem = data;
            }));

            if (traceItem != null)
            {
                this.RemoveOtherDuplicateMapping(traceItem, variable.ToVariableName);
                LoadSelectedMappingDetails();
            }
        }

        /// <summary>
        /// Removes the target from every other trace of the same family: the parent, found through
        /// ParentTraceId when traceItem is secondary, plus all its secondary traces. In each of
        /// them except traceItem, the first assignment to the target is removed and the trace loses
        /// auto-mapping and completed status. A null parent from GetTraceItem is skipped.
        /// </summary>
        public void RemoveOtherDuplicateMapping(DimensionTraceInfo traceItem, string toVariableName)
        {
            string parentDimensionTraceId = traceItem.Id;
            if (traceItem.IsSecondaryTraceItem)
            {
                parentDimensionTraceId = traceItem.ParentTraceId;
            }

            var parentDimensionTraceInfo = this._appDataService.GetTraceItem(parentDimensionTraceId);
            var dimensionTraceCollection = this._appDataService.GetAllSecondaryTraceItems(parentDimensionTraceId).Select(a => a.DimensionTraceInfo).ToList();
            dimensionTraceCollection.Add(parentDimensionTraceInfo);

            foreach (DimensionTraceInfo item in dimensionTraceCollection)
            {
                if (item != null)
                {
                    if (item.Id != traceItem.Id)
                    {
                        if (item.AssignmentHistory != null)
                        {
                            var assignment = item.AssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == toVariableName);
                            if (assignment != null)
                            {
                                item.IsAutoMapped = false;
                                item.UpdateAssignmentHistoryCompletedStatus(false);
                                item.AssignmentHistory.AssignList.Remove(assignment);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one row for each takeoff variable that is not hidden, in order. Non-extension
        /// variables always count as mapped; an extension variable counts as mapped when the
        /// history maps it, unless forceAllExtensionVariableToUnused is set. A row is visible when
        /// generic or mapped, and allows overriding its default only when mapped and the variable
        /// allows it. For example, an unmapped, non-generic extension variable gives a hidden row
        /// that cannot override.
        /// </summary>
        private void LoadTkoVariableCollection(AssignmentHistory assignmentHistory, ObservableCollection<HistoryTkoVariable> destTkoVariableCollection, bool forceAllExtensionVariableToUnused = false)
        {
            foreach (HistoryVariable item in assignmentHistory.TkoVariableCollection.OrderBy(a => a.Order))
            {
                int order = item.Order;
                // Same pinning as the resource rows: Description at -100 and Notes at -99.
                if (item.VariableName == "#Description#")
                {
                    order = -100;
                }
                else if (item.VariableName == "#Notes#")
                {
                    order = -99;
                }

                bool IsMapped = false;
                if (assignmentHistory.IsExtensionVariable(item))
                {
                    if (forceAllExtensionVariableToUnused)
                    {
                        IsMapped = false;
                    }
                    else
                    {
                        if (assignmentHistory.IsMapped(item.VariableName))
                        {
                            IsMapped = true;
                        }
                    }
                }
                else
                {
                    IsMapped = true;
                }

                if (!item.Hide)
                {
                    destTkoVariableCollection.Add(new HistoryTkoVariable() { Order = order, VariableName = item.VariableName, Color = null, IsFromGenericTrace = item.IsFromGenericTrace, IsDataType1 = item.IsDataType1, TkoVariableVisible = item.IsFromGenericTrace | IsMapped, AllowOverrideDefaultValue = IsMapped && item.AllowOverrideDefaultValue, IsRequired = item.IsRequired });
                }
            }
        }
    }
}
