/*
 * Backs a preferences dialog in which the user maps TKO variables onto item-detail schema
 * variables and onto a set of resource rows, and picks the auto-mapping and extension-variable
 * format settings. The constructor takes baseline copies of the stored mappings. Init builds the
 * editable rows from the schema and the stored config and colors them, and the view then edits
 * rows through the Update, Clear and Delete methods, which recolor rows and re-query the commands.
 * CanSave and Save compare the edited rows with the baselines by exact From/To pair. Save fills
 * the public Removed/New lists, writes the config, and sets the UpdateAllTracesNow,
 * UpdateOnlyForNewTraces and UpdateExtensionVariableFormat flags for the caller. It then closes
 * the view unless a confirmation is declined or nothing changed, and ApplyNow runs the same Save
 * path but treats every current mapping as new.
 */
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Waf.Applications;
using System.Waf.Applications.Services;


namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    /// <summary>
    /// NonShared makes MEF create a new instance for each import, so the baselines and delta lists
    /// start fresh each time the dialog is built.
    /// </summary>
    [Export(typeof(UserPreferenceViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class UserPreferenceViewModel : ViewModelBase<IUserPreferenceView>
    {
        #region Member Variables

        private IMessageService _messageService;
        private readonly IAppConfigService _appConfigService;
        private readonly IAppDataService _appDataService;
        private readonly ISageEstimateDbContext _standardDbContext;
        /// <summary>
        /// Baseline of the stored resource mappings; Save and CanSave compare the current rows
        /// against it by exact From/To pair.
        /// </summary>
        private List<ResourceVariableAssignment> _oldAutoResourceVariableMappingCollection;
        /// <summary>
        /// Baseline of the stored item mappings; the constructor fills it with copies, but Init
        /// replaces it with the objects returned by a second config read.
        /// </summary>
        private List<ItemVariableAssignment> _oldAutoItemVariableMappingCollection;
        private bool _isResourceVariableAssignmentVisible;
        private ObservableCollection<string> _estimateItemDetailVariableCollection;
        private ObservableCollection<HistoryTkoVariable> _tkoVariableCollection;
        private ObservableCollection<ItemVariableAssignment> _itemVariableAssignmentCollection;
        private ObservableCollection<ResourceVariableAssignment> _resourceVariableCollection;
        /// <summary>
        /// _deleteSpaces and _useUnderscores are the two sides of one choice; Init sets them
        /// opposite, and only the view keeps them that way afterwards.
        /// </summary>
        private bool _deleteSpaces;
        /// <summary>
        /// Auto-mapping setting as read in Init; any difference from it enables Save, and switching
        /// it from off to on makes Save treat every mapping as new.
        /// </summary>
        private bool _oldAutoMappingActiveValue;
        private bool _useUnderscores;
        private bool _autoMappingActive;
        /// <summary>
        /// Kept apart from _autoMappingActive: only Init sets it to the opposite value, and neither
        /// setter touches the other field.
        /// </summary>
        private bool _autoMappingInActive;
        /// <summary>
        /// Stored append flag of the #Description# row; a difference enables Save and adds that row
        /// to NewAutoResourceVariableMapping.
        /// </summary>
        private bool _oldAppendAssemblyDescriptionValue;
        /// <summary>
        /// Set by a confirmed ApplyNow; makes Save treat all mappings as new, skip the confirmation
        /// dialog and set UpdateAllTracesNow.
        /// </summary>
        private bool _applyNowRequestReceived;

        #endregion Member Variables

        #region  Constructor and MEF imports

        /// <summary>
        /// MEF supplies the view and the two app services; the message service and the estimate db
        /// context come from service locators instead.
        /// </summary>
        [ImportingConstructor]
        public UserPreferenceViewModel(IUserPreferenceView view, IAppDataService appDataService, IAppConfigService appConfigService)
            : base(view)
        {
            _messageService = ServiceLocatorHelper.Instance.MessageService;

            _estimateItemDetailVariableCollection = new ObservableCollection<string>();
            _tkoVariableCollection = new ObservableCollection<HistoryTkoVariable>();
            _appConfigService = appConfigService;
            _appDataService = appDataService;
            _standardDbContext = ServiceLocator.Current.GetInstance<ISageEstimateDbContext>();

            List<ItemVariableAssignment> itemMappingCollection = _appConfigService.GetAutoItemVariableMappingCollection();
            _oldAutoItemVariableMappingCollection = new List<ItemVariableAssignment>();

            // The commands must exist before Init runs, because Init sets AutoMappingActive and
            // its setter calls RaiseCanExecuteChanged on both commands.
            SaveCommand = new DelegateCommand(() => Save(), CanSave);
            ApplyNowCommand = new DelegateCommand(() => ApplyNow(), CanApplyNow);

            // Only From and To are copied into new objects, so this baseline holds no other fields
            // of the stored mappings.
            foreach (ItemVariableAssignment item in itemMappingCollection)
            {
                _oldAutoItemVariableMappingCollection.Add(new ItemVariableAssignment
                {
                    FromVariableName = item.FromVariableName,
                    ToVariableName = item.ToVariableName
                });
            }

            // The resource baseline is copied the same way; Init does not rebuild it, so it keeps
            // From and To but not AppendAssemblyDescription.
            List<ResourceVariableAssignment> resourceMappingCollection = _appConfigService.GetAutoResourceVariableMappingCollection();
            _oldAutoResourceVariableMappingCollection = new List<ResourceVariableAssignment>();
            foreach (ResourceVariableAssignment item in resourceMappingCollection)
            {
                _oldAutoResourceVariableMappingCollection.Add(new ResourceVariableAssignment
                {
                    FromVariableName = item.FromVariableName,
                    ToVariableName = item.ToVariableName
                });
            }

            Init();
        }

        #endregion  Constructor and MEF imports

        #region Command implementaion 
        /// <summary>
        /// Apply Now needs auto mapping on and at least one row with a From value in either
        /// collection. Example: auto mapping on, every resource row empty and one item row mapped
        /// gives true; with both collections unmapped it gives false. All is true on an empty
        /// collection, so a collection with no rows counts as unmapped.
        /// </summary>
        private bool CanApplyNow()
        {
            if (AutoMappingActive == false)
            {
                return false;
            }
            else
            {
                if (ResourceVariableAssignmentCollection.All(a => String.IsNullOrEmpty(a.FromVariableName)))
                {
                    if (ItemVariableAssignmentCollection.All(a => String.IsNullOrEmpty(a.FromVariableName)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private void ApplyNow()
        {
            // Only a Yes answer proceeds; any other answer leaves the flag and the config
            // untouched.
            if (_messageService.ShowYesNoQuestion(null, "This will apply the current Bridge Auto-Mappings to ALL Item and Assembly traces. OK to continue?", "Apply DEFAULT Mapping", false, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                _applyNowRequestReceived = true;
                Save();
            }
        }
        #endregion Command implementaion 

        #region Other Methods 
        /// <summary>
        /// Builds the TKO list first, because both color methods write into TkoVariableCollection,
        /// then the item rows, the resource rows and finally the settings.
        /// </summary>
        private void Init()
        {
            foreach (var variable in _appDataService.GetAllTkoVariables())
            {
                int order = variable.Order;
                // Orders -100 and -99 sort #Description# and then #Notes# ahead of every variable
                // whose Order is above -99.
                if (variable.VariableName == "#Description#")
                {
                    order = -100;
                }
                else if (variable.VariableName == "#Notes#")
                {
                    order = -99;
                }
                // Color starts null; the color methods fill it and ItemVariableMappingColor later.
                TkoVariableCollection.Add(new HistoryTkoVariable
                {
                    Order = order,
                    VariableName = variable.VariableName,
                    Color = null,
                    TkoVariableVisible = true
                });
            }

            // OrderBy is stable, so variables with equal Order keep the service's order; assigning
            // through the property raises PropertyChanged for the new collection.
            TkoVariableCollection = new ObservableCollection<HistoryTkoVariable>(TkoVariableCollection.OrderBy(a => a.Order));

            // One item row per schema variable, with To and Order set and From left empty; the
            // stored mappings fill From below.
            Collection<HistoryVariable> itemSchemaCollection = _standardDbContext.ItemDetailSchema.GetItemVariableCollection();
            ItemVariableAssignmentCollection = new ObservableCollection<ItemVariableAssignment>();
            foreach (var item in itemSchemaCollection)
            {
                ItemVariableAssignmentCollection.Add(new ItemVariableAssignment
                {
                    ToVariableName = item.VariableName,
                    Order = item.Order
                });
            }

            _oldAutoItemVariableMappingCollection = new List<ItemVariableAssignment>();
            // A fresh config read; the objects it returns go into the baseline as they are,
            // replacing the copies the constructor made.
            var itemMappingCollection = new ObservableCollection<ItemVariableAssignment>(_appConfigService.GetAutoItemVariableMappingCollection());
            foreach (ItemVariableAssignment item in itemMappingCollection)
            {
                _oldAutoItemVariableMappingCollection.Add(item);
                // Update the current mapped value:
                var saveItem = ItemVariableAssignmentCollection.FirstOrDefault(a => a.ToVariableName == item.ToVariableName);
                // A stored mapping whose To matches no schema variable stays in the baseline but
                // gets no row, so Save reports it in RemovedAutoItemVariableMapping when it has a
                // From value.
                if (saveItem != null)
                {
                    saveItem.FromVariableName = item.FromVariableName;
                }
            }
            // Colors are computed only after the From values are filled.
            UpdateItemVariableMappingColorCodes();

            // Fixed rows come first with orders -1001, -1000 and -999; the #Description# row
            // exists only when the context reports assembly takeoff support.
            ResourceVariableAssignmentCollection = new ObservableCollection<ResourceVariableAssignment>();

            // For _appConfigService "#Description#" is labeled as 'Includes Assembly Description' on UI, so do not display when Estimate traces are not supported by SageAPi
            if (_standardDbContext.IsAssemblyTakeoffSupported())
            {
                ResourceVariableAssignmentCollection.Add(new ResourceVariableAssignment
                {
                    ToVariableName = "#Description#",
                    Order = -1001
                });
            }

            ResourceVariableAssignmentCollection.Add(new ResourceVariableAssignment
            {
                ToVariableName = "#Notes#",
                Order = -1000
            });
            ResourceVariableAssignmentCollection.Add(new ResourceVariableAssignment
            {
                ToVariableName = "Quantity",
                Order = -999
            });

            var resourceResourceMappingcollection = new ObservableCollection<ResourceVariableAssignment>(_appConfigService.GetAutoResourceVariableMappingCollection());
            foreach (ResourceVariableAssignment item in resourceResourceMappingcollection)
            {
                // A stored mapping fills the fixed row with the same To; otherwise it is appended
                // as a row of its own, so resource rows can go beyond the fixed ones, unlike item
                // rows.
                var saveItem = ResourceVariableAssignmentCollection.FirstOrDefault(a => a.ToVariableName == item.ToVariableName);
                if (saveItem != null)
                {
                    saveItem.FromVariableName = item.FromVariableName;
                    saveItem.AppendAssemblyDescription = item.AppendAssemblyDescription;
                    //only need to get old assemblyDescriptionValue from one property
                    if (saveItem.ToVariableName == "#Description#") { _oldAppendAssemblyDescriptionValue = item.AppendAssemblyDescription; }
                }
                else
                {
                    // The object from the config read is added itself, so edits to this row change
                    // that object.
                    ResourceVariableAssignmentCollection.Add(item);
                }
            }

            IsResourceVariableAssignmentVisible = true;
            UpdateResourceVariableMappingColorCodes();
         
            FormulaVariableCollection = _standardDbContext.GetAllResourceVariables();
            // The stored underscore setting drives both fields; delete-spaces is its complement.
            _useUnderscores = _appConfigService.GetUseUnderScoreForExtVarSetting();
            _deleteSpaces = !_useUnderscores;

            // This baseline is what CanSave and Save compare AutoMappingActive against.
            _oldAutoMappingActiveValue = _appConfigService.GetAutoMappingActiveSetting();
            AutoMappingActive = _oldAutoMappingActiveValue; // Assign to AutoMappingActive after Resource Variable List is created
            AutoMappingInActive = !AutoMappingActive;
        }

        internal void OnLoaded()
        {
        }

        public DelegateCommand ApplyNowCommand { get; set; }
        public DelegateCommand SaveCommand { get; set; }
        #endregion Other Methods 

        #region Properties 
        /// <summary>
        /// Re-queries both commands because CanSave compares this value with the baseline and
        /// CanApplyNow requires it to be true.
        /// </summary>
        public bool AutoMappingActive
        {
            get { return _autoMappingActive; }
            set
            {
                _autoMappingActive = value;
                RaisePropertyChanged(() => AutoMappingActive);
                SaveCommand.RaiseCanExecuteChanged();
                ApplyNowCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Setting this does not change AutoMappingActive; the two are kept opposite only by the
        /// view setting both.
        /// </summary>
        public bool AutoMappingInActive
        {
            get { return _autoMappingInActive; }
            set
            {
                _autoMappingInActive = value;
                RaisePropertyChanged(() => AutoMappingInActive);
                SaveCommand.RaiseCanExecuteChanged();
                ApplyNowCommand.RaiseCanExecuteChanged();
            }
        }


        /// <summary>
        /// Output flags for the caller; only Save sets them, depending on ApplyNow or the
        /// confirmation dialog's choice.
        /// </summary>
        public bool UpdateAllTracesNow { get; set; }
        public bool UpdateOnlyForNewTraces { get; set; }

        public bool IsResourceVariableAssignmentVisible
        {
            get
            {
                return _isResourceVariableAssignmentVisible;
            }
            set
            {
                _isResourceVariableAssignmentVisible = value;
                RaisePropertyChanged(() => IsResourceVariableAssignmentVisible);
            }
        }

        public ObservableCollection<ResourceVariableAssignment> ResourceVariableAssignmentCollection
        {
            get
            {
                return _resourceVariableCollection;
            }
            set
            {
                _resourceVariableCollection = value;
                RaisePropertyChanged(() => ResourceVariableAssignmentCollection);
            }
        }

        public ObservableCollection<ItemVariableAssignment> ItemVariableAssignmentCollection
        {
            get
            {
                return _itemVariableAssignmentCollection;
            }
            set
            {
                _itemVariableAssignmentCollection = value;
                RaisePropertyChanged(() => ItemVariableAssignmentCollection);
            }
        }

        /// <summary>
        /// While the context reports no loaded database, CanSave returns false, so nothing can be
        /// saved.
        /// </summary>
        public bool AllowEditingSettings => _standardDbContext.IsDatabaseLoaded;

        #endregion Properties 

        #region Mapping Methods

        /// <summary>
        /// Clears From and the append flag but keeps the row, so the fixed rows never disappear
        /// this way; the commands are not re-queried here.
        /// </summary>
        internal void ClearResourceVariableMapping(ResourceVariableAssignment data)
        {
            if (data != null)
            {
                data.FromVariableName = null;
                data.AppendAssemblyDescription = false;
                UpdateResourceVariableMappingColorCodes();
            }
        }

        /// <summary>
        /// Removes the row itself; for a row without From this changes only the row count, which
        /// Save's no-change path detects and writes.
        /// </summary>
        internal void DeleteResourceVariablMapping(ResourceVariableAssignment data)
        {
            if (data != null)
            {
                ResourceVariableAssignmentCollection.Remove(data);
                UpdateResourceVariableMappingColorCodes();
            }
        }

        /// <summary>
        /// Item rows are only cleared, never removed, so every schema variable keeps its row.
        /// </summary>
        internal void ClearItemVariablMapping(ItemVariableAssignment data)
        {
            if (data != null)
            {
                data.FromVariableName = null;
                UpdateItemVariableMappingColorCodes();
            }
        }

        public ObservableCollection<string> EstimateItemDetailVariableCollection
        {
            get
            {
                return _estimateItemDetailVariableCollection;
            }
            set
            {
                _estimateItemDetailVariableCollection = value;
                RaisePropertyChanged(() => EstimateItemDetailVariableCollection);
            }
        }

        public ObservableCollection<HistoryTkoVariable> TkoVariableCollection
        {
            get
            {
                return _tkoVariableCollection;
            }
            set
            {
                _tkoVariableCollection = value;
                RaisePropertyChanged(() => TkoVariableCollection);
            }
        }

        /// <summary>
        /// Delta lists filled by Save and read by the caller after the dialog; CanSave also
        /// replaces them with empty lists when it reaches its pair checks, so only the values Save
        /// leaves behind mean anything.
        /// </summary>
        public List<ItemVariableAssignment> RemovedAutoItemVariableMapping { get; private set; } = new List<ItemVariableAssignment>();

        public List<ItemVariableAssignment> NewAutoItemVariableMapping { get; private set; } = new List<ItemVariableAssignment>();

        public List<ResourceVariableAssignment> RemovedAutoResourceVariableMapping { get; private set; } = new List<ResourceVariableAssignment>();

        public List<ResourceVariableAssignment> NewAutoResourceVariableMapping { get; private set; } = new List<ResourceVariableAssignment>();

        /// <summary>
        /// Set true by Save when the underscore setting differs from the stored one; nothing here
        /// sets it back to false.
        /// </summary>
        public bool UpdateExtensionVariableFormat { get; set; }


        /// <summary>
        /// Both setters raise PropertyChanged for both properties, but neither changes the other's
        /// field. Save stores !DeleteSpaces while the change checks read _useUnderscores, so the
        /// view must keep the pair opposite for these to agree.
        /// </summary>
        public bool DeleteSpaces
        {
            get { return _deleteSpaces; }
            set
            {
                _deleteSpaces = value;
                RaisePropertyChanged(() => DeleteSpaces);
                RaisePropertyChanged(() => UseUnderscores);
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        public bool UseUnderscores
        {
            get { return _useUnderscores; }
            set
            {
                _useUnderscores = value;
                RaisePropertyChanged(() => UseUnderscores);
                RaisePropertyChanged(() => DeleteSpaces);
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Filled once in Init from the db context's resource variables.
        /// </summary>
        public List<string> FormulaVariableCollection { get; private set; } = new List<string>();

        #endregion Properities 

        #region Other Methods 
        /// <summary>
        /// Sets the row's From to tkoVariable. Mapping a non-empty value onto #Description# first
        /// shows a modal append-or-replace choice, whose answer sets AppendAssemblyDescription.
        /// </summary>
        public void UpdateResourceVariableMapping(ResourceVariableAssignment variableAssignment, string tkoVariable)
        {
            //shows the bool popup if the item clicked is the description:
            var toVariableName = variableAssignment.ToVariableName;
            bool appendAssemblyDescription = false;
            bool continueUpdate = true;

            if (toVariableName == "#Description#" && !string.IsNullOrEmpty(tkoVariable))
            {
                var modalDialogService = renlaVio.Bridge.Core.Services.ServiceLocatorHelper.Instance.ModalDialogService;

                var viewModel = ServiceLocator.Current.GetInstance<SelectVariableMappingTypeViewModel>();

                // The dialog starts from the row's current append flag and cannot be cancelled.
                viewModel.DefaultOptionUpdatedAsAppend = variableAssignment.AppendAssemblyDescription;
                viewModel.CanCancel = false;

                var view = viewModel.View as ISelectVariableMappingTypeView;

                view.SetResourceType(ResourceType.Item);

                // On a true DialogResult the chosen option is stored on the row; any other result
                // clears continueUpdate so the check below leaves From unchanged once the callback
                // has run.
                modalDialogService.ShowDialog(view, viewModel, data =>
                {
                    if (view.DialogResult.HasValue && view.DialogResult.Value)
                    {
                        if (viewModel.AppendOptionSelected)
                        {
                            appendAssemblyDescription = true;
                        }
                        else
                        {
                            appendAssemblyDescription = false;
                        }
                        variableAssignment.AppendAssemblyDescription = appendAssemblyDescription;
                        RefreshSaveCommand();
                    }
                    else
                    {
                        continueUpdate = false;
                    }
                });
            }

            if (!continueUpdate)
            {
                return;
            }

            // An empty or null tkoVariable skips the dialog and clears the mapping here, leaving
            // the append flag as it was.
            variableAssignment.FromVariableName = tkoVariable;
            UpdateResourceVariableMappingColorCodes();
            SaveCommand.RaiseCanExecuteChanged();
            ApplyNowCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Item rows have no dialog: From is set, colors are recomputed and both commands
        /// re-queried.
        /// </summary>
        internal void UpdateItemVariableMapping(ItemVariableAssignment variableAssignment, string value)
        {
            variableAssignment.FromVariableName = value;
            UpdateItemVariableMappingColorCodes();
            SaveCommand.RaiseCanExecuteChanged();
            ApplyNowCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Gives each distinct From value among the item rows one palette color, shared by every
        /// row with that From and by the TKO variables of that name. Example: rows A←X, B←Y, C←X
        /// give Blue to A and C (count 0→1) and Brown to B; on reaching C the color is found on A
        /// and reused.
        /// </summary>
        public void UpdateItemVariableMappingColorCodes()
        {
            Color[] colors = new Color[] { Colors.Blue, Colors.Brown, Colors.Green, Colors.Magenta, Colors.Orange, Colors.Purple, Colors.Red };
            foreach (ItemVariableAssignment item in ItemVariableAssignmentCollection)
            {
                item.Color = null;
            }
            foreach (HistoryTkoVariable tkoItem in TkoVariableCollection)
            {
                tkoItem.ItemVariableMappingColor = null;
            }

            // A copy of the rows to loop over while rows are recolored.
            var mappedItemKeys = ItemVariableAssignmentCollection.ToList();
            int count = 0;
            if (mappedItemKeys != null && mappedItemKeys.Count != 0)
            {
                string color;
                foreach (ItemVariableAssignment item in mappedItemKeys)
                {
                    // Unmapped rows stay uncolored and do not use up a palette slot.
                    if (String.IsNullOrEmpty(item.FromVariableName)) { continue; }
                    var similarItems = ItemVariableAssignmentCollection.Where(a => a.FromVariableName == item.FromVariableName);
                    // A row already colored for the same From means this From was handled earlier,
                    // so its color is reused.
                    var mappedItem = similarItems.FirstOrDefault(a => !String.IsNullOrEmpty(a.Color));
                    if (mappedItem != null)
                    {
                        color = mappedItem.Color;
                    }
                    else
                    {
                        // Wraps count into the seven-entry palette, so the eighth distinct From
                        // value gets Blue again.
                        while (count >= colors.Count())
                        {
                            count = count - colors.Count();
                        }
                        color = colors[count].ToString();
                        count = count + 1;
                    }

                    foreach (ItemVariableAssignment sameItem in similarItems)
                    {
                        sameItem.Color = color;
                    }

                    // Item mapping writes ItemVariableMappingColor, separate from the Color used
                    // by resource mapping, so one TKO variable can show both.
                    var tkoItem = TkoVariableCollection.Where(a => a.VariableName == item.FromVariableName);
                    foreach (HistoryTkoVariable samItem in tkoItem)
                    {
                        samItem.ItemVariableMappingColor = color;
                    }
                }
            }

        }

        /// <summary>
        /// Resource version of the coloring: colors go to TKO variables through Color and to each
        /// resource row, and the reuse check looks at TKO variables rather than at other rows.
        /// </summary>
        public void UpdateResourceVariableMappingColorCodes()
        {
            Color[] colors = new Color[] { Colors.Blue, Colors.Brown, Colors.Green, Colors.Magenta, Colors.Orange, Colors.Purple, Colors.Red };
            foreach (ResourceVariableAssignment item in ResourceVariableAssignmentCollection)
            {
                item.Color = null;
            }
            foreach (HistoryTkoVariable tkoItem in TkoVariableCollection)
            {
                tkoItem.Color = null;
            }
            var mappedItemKeys = ResourceVariableAssignmentCollection.ToList();
            int count = 0;
            if (mappedItemKeys != null && mappedItemKeys.Count != 0)
            {
                string color;
                foreach (ResourceVariableAssignment item in mappedItemKeys)
                {
                    // Rows without From are not skipped. Unless a TKO variable has that name, no
                    // colored match exists, so they take a fresh palette color. Example:
                    // #Description# unmapped gets Blue; #Notes#←Width gets Brown and colors Width;
                    // Quantity←Width then finds Width colored and reuses Brown.
                    var variableName = item.FromVariableName;
                    var similarTkoVars = TkoVariableCollection.Where(a => a.VariableName == variableName);
                    var mappedItem = similarTkoVars.FirstOrDefault(a => !String.IsNullOrEmpty(a.Color));
                    if (mappedItem != null)
                    {
                        color = mappedItem.Color;
                    }
                    else
                    {
                        while (count >= colors.Count())
                        {
                            count = count - colors.Count();
                        }
                        color = colors[count].ToString();
                        count = count + 1;
                    }

                    foreach (var variable in similarTkoVars)
                    {
                        variable.Color = color;
                    }


                    variableName = item.ToVariableName;
                    // Colors the first row with this To, which is item itself unless an earlier
                    // row shares its To; the lookup always finds a row.
                    ResourceVariableAssignmentCollection.FirstOrDefault(a => a.ToVariableName == variableName).Color = color;

                }
            }
        }
        #endregion Other Methods 

        #region Private Methods 
        /// <summary>
        /// Builds the four delta lists, returns early when nothing changed, otherwise writes the
        /// config, possibly after a confirmation dialog, and closes the view.
        /// </summary>
        internal void Save()
        {
            bool result = true;

            //if the 'autoMapping for all job' is being turned on  (was off before), it should update all traces
            bool updateAllItemMappings = false;
            // ApplyNow, or switching auto mapping from off to on, makes every current mapping
            // count as new, not only the changed ones.
            if (_applyNowRequestReceived || (_oldAutoMappingActiveValue != AutoMappingActive && AutoMappingActive == true))
            {
                updateAllItemMappings = true;
            }

            // Removed means a baseline pair with both names set for which no current row has the
            // same From and To. Example: stored Width→Length edited to Height→Length puts
            // Width→Length here and Height→Length in the new list.
            RemovedAutoItemVariableMapping = new List<ItemVariableAssignment>();
            foreach (ItemVariableAssignment item in _oldAutoItemVariableMappingCollection)
            {
                if (String.IsNullOrEmpty(item.FromVariableName) || String.IsNullOrEmpty(item.ToVariableName)) { continue; }
                var mappedItem = ItemVariableAssignmentCollection.FirstOrDefault(a => a.FromVariableName == item.FromVariableName && a.ToVariableName == item.ToVariableName);
                if (mappedItem == null)
                {
                    RemovedAutoItemVariableMapping.Add(item);
                    continue;
                }
            }


            NewAutoItemVariableMapping = new List<ItemVariableAssignment>();

            foreach (ItemVariableAssignment item in ItemVariableAssignmentCollection)
            {
                if (String.IsNullOrEmpty(item.FromVariableName) || String.IsNullOrEmpty(item.ToVariableName)) { continue; }
                if (!updateAllItemMappings)
                {
                    // Without the full-update case, a pair already in the baseline is not new.
                    var mappedItem = _oldAutoItemVariableMappingCollection.FirstOrDefault(a => a.FromVariableName == item.FromVariableName && a.ToVariableName == item.ToVariableName);
                    if (mappedItem != null) { continue; }
                }
                NewAutoItemVariableMapping.Add(item);
            }

            RemovedAutoResourceVariableMapping = new List<ResourceVariableAssignment>();
            foreach (ResourceVariableAssignment item in _oldAutoResourceVariableMappingCollection)
            {
                if (String.IsNullOrEmpty(item.FromVariableName) || String.IsNullOrEmpty(item.ToVariableName)) { continue; }
                var mappedItem = ResourceVariableAssignmentCollection.FirstOrDefault(a => a.FromVariableName == item.FromVariableName && a.ToVariableName == item.ToVariableName);
                if (mappedItem == null)
                {
                    RemovedAutoResourceVariableMapping.Add(item);
                    continue;
                }
            }

            NewAutoResourceVariableMapping = new List<ResourceVariableAssignment>();
            foreach (ResourceVariableAssignment item in ResourceVariableAssignmentCollection)
            {
                if (String.IsNullOrEmpty(item.FromVariableName) || String.IsNullOrEmpty(item.ToVariableName)) { continue; }
                if (!updateAllItemMappings)
                {
                    var mappedItem = _oldAutoResourceVariableMappingCollection.FirstOrDefault(a => a.FromVariableName == item.FromVariableName && a.ToVariableName == item.ToVariableName);
                    if (mappedItem != null) { continue; }
                }
                NewAutoResourceVariableMapping.Add(item);
            }

            //get newDescriptionVariable
            var descriptionVariable = ResourceVariableAssignmentCollection.FirstOrDefault(a => a.ToVariableName == "#Description#");

            // A changed append flag adds the description row even when its pair is unchanged; if
            // the pair is also new, the row appears twice.
            if ((descriptionVariable != null) && (descriptionVariable.AppendAssemblyDescription != _oldAppendAssemblyDescriptionValue))
            {
                //add description assignment
                NewAutoResourceVariableMapping.Add(descriptionVariable);
            }

            // The empty branches only route control: the early return below runs when all four
            // lists are empty and both the auto-mapping flag and the underscore setting match
            // their stored values.
            if (RemovedAutoItemVariableMapping.Any())
            {
            }
            else if (NewAutoItemVariableMapping.Any())
            {
            }
            else if (RemovedAutoResourceVariableMapping.Any())
            {
            }
            else if (NewAutoResourceVariableMapping.Any())
            {
            }
            else if (_oldAutoMappingActiveValue == AutoMappingActive
                && _useUnderscores == _appConfigService.GetUseUnderScoreForExtVarSetting())
            {
                // In that case only a change in resource row count, such as deleting an unmapped
                // row, is written. Every row with a To is saved, even without From, and the method
                // returns without closing the view.
                if (_oldAutoResourceVariableMappingCollection.Count != ResourceVariableAssignmentCollection.Count)
                {
                    var appData = ResourceVariableAssignmentCollection.Where(a => !String.IsNullOrEmpty(a.ToVariableName)).ToList();
                    _appConfigService.SaveAutoResourceVariableMappingCollection(appData);
                }
                return;
            }

            // Runs after the mode is decided. It removes the deleted item pairs, saves the fully
            // mapped item and resource rows, and then stores the format and auto-mapping settings.
            Action saveAllMappings = () =>
            {
                var itemMappings = ItemVariableAssignmentCollection.Where(a => !String.IsNullOrEmpty(a.FromVariableName) && !String.IsNullOrEmpty(a.ToVariableName)).ToList();
                foreach (ItemVariableAssignment item in RemovedAutoItemVariableMapping)
                {
                    _appConfigService.RemoveAutoItemVariableMappingCollection(item);
                }
                _appConfigService.SaveAutoItemVariableMappingCollection(itemMappings);
                var resourceMappings = ResourceVariableAssignmentCollection.Where(a => !String.IsNullOrEmpty(a.FromVariableName) && !String.IsNullOrEmpty(a.ToVariableName)).ToList();
                _appConfigService.SaveAutoResourceVariableMappingCollection(resourceMappings);

                //update assemblyDescriptionValue
                if (descriptionVariable != null)
                {
                    // The stored append flag becomes the new baseline, so a later CanSave no
                    // longer counts the same change.
                    _oldAppendAssemblyDescriptionValue = descriptionVariable.AppendAssemblyDescription;
                }

                //update extension variable format setting:
                if (_useUnderscores != _appConfigService.GetUseUnderScoreForExtVarSetting())
                {
                    // This comparison must run before the setting is saved on the next line, or
                    // the two values would always be equal.
                    UpdateExtensionVariableFormat = true;
                }
                _appConfigService.SaveUseUnderScoreForExtVarSetting(!DeleteSpaces);

                // With auto mapping off, the config is still written, but the caller receives
                // empty delta lists.
                _appConfigService.SaveAutoMappingActiveSetting(AutoMappingActive);

                if (!AutoMappingActive)
                {
                    RemovedAutoItemVariableMapping.Clear();
                    NewAutoItemVariableMapping.Clear();
                    RemovedAutoResourceVariableMapping.Clear();
                    NewAutoResourceVariableMapping.Clear();
                }

            };

            // ApplyNow skips the confirmation and asks the caller to update all traces.
            if (_applyNowRequestReceived)
            {
                saveAllMappings();
                UpdateAllTracesNow = true;
            }
            else if (AutoMappingActive || _useUnderscores != _appConfigService.GetUseUnderScoreForExtVarSetting())
            {
                // When auto mapping is on or the format setting changed, the user chooses between
                // updating all traces and only new ones before anything is written.
                var viewModel = ServiceLocator.Current.GetInstance<ConfirmSettingsOptionViewModel>();
                var view = viewModel.View as IConfirmSettingsOption;
                ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog(view, viewModel, data =>
                {
                    if (view.DialogResult.HasValue && view.DialogResult.Value)
                    {
                        saveAllMappings();
                        this.UpdateAllTracesNow = viewModel.UpdateAllTracesNow;
                        this.UpdateOnlyForNewTraces = !viewModel.UpdateAllTracesNow;
                    }
                    else
                    {
                        // A declined dialog writes nothing and keeps the view open.
                        result = false;
                    }
                });
            }
            else
            {
                // With auto mapping off and the format unchanged, the config is written without
                // asking.
                saveAllMappings();
            }

            if (result) { this.ViewCore.Close(result); }
        }

        /// <summary>
        /// The config service's CancelVariableMappingChanges does the cancel handling; this class
        /// resets nothing itself.
        /// </summary>
        internal void OnCancel()
        {
            _appConfigService.CancelVariableMappingChanges();
        }

        /// <summary>
        /// Lets the view re-query both commands after changes made outside the Update methods, as
        /// the #Description# dialog callback does.
        /// </summary>
        public void RefreshSaveCommand()
        {
            this.SaveCommand.RaiseCanExecuteChanged();
            ApplyNowCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Cheapest checks first: no loaded database, then a changed format setting, then a toggled
        /// auto-mapping flag. After that come the same From/To pair comparisons as Save, returning
        /// true at the first difference.
        /// </summary>
        private bool CanSave()
        {
            if (!AllowEditingSettings)
            {
                return false;
            }
            else if (_useUnderscores != _appConfigService.GetUseUnderScoreForExtVarSetting())
            {
                return true;
            }
            else if (_oldAutoMappingActiveValue != AutoMappingActive)
            {
                return true;
            }            
            else
            {
                //unmapped items that should be remove from TkoResourceCollection
                RemovedAutoItemVariableMapping = new List<ItemVariableAssignment>();
                // Returns true on the first baseline pair with no exact current match; rows
                // missing From or To are ignored on both sides.
                foreach (ItemVariableAssignment item in _oldAutoItemVariableMappingCollection)
                {
                    if (String.IsNullOrEmpty(item.FromVariableName) || String.IsNullOrEmpty(item.ToVariableName)) { continue; }
                    var mappedItem = ItemVariableAssignmentCollection.FirstOrDefault(a => a.FromVariableName == item.FromVariableName && a.ToVariableName == item.ToVariableName);
                    if (mappedItem == null)
                    {
                        return true;
                    }
                }

                //item mapping that should be added to the mapping collection
                NewAutoItemVariableMapping = new List<ItemVariableAssignment>();
                foreach (ItemVariableAssignment item in ItemVariableAssignmentCollection)
                {
                    if (String.IsNullOrEmpty(item.FromVariableName) || String.IsNullOrEmpty(item.ToVariableName)) { continue; }
                    var mappedItem = _oldAutoItemVariableMappingCollection.FirstOrDefault(a => a.FromVariableName == item.FromVariableName && a.ToVariableName == item.ToVariableName);
                    if (mappedItem != null) { continue; }
                    return true;
                }

                //unmapped items that should be remove from TkoResourceCollection
                RemovedAutoResourceVariableMapping = new List<ResourceVariableAssignment>();
                foreach (ResourceVariableAssignment item in _oldAutoResourceVariableMappingCollection)
                {
                    if (String.IsNullOrEmpty(item.FromVariableName) || String.IsNullOrEmpty(item.ToVariableName)) { continue; }
                    var mappedItem = ResourceVariableAssignmentCollection.FirstOrDefault(a => a.FromVariableName == item.FromVariableName && a.ToVariableName == item.ToVariableName);
                    if (mappedItem == null)
                    {
                        return true;
                    }
                }

                //item mapping that should be added to the mapping collection
                NewAutoResourceVariableMapping = new List<ResourceVariableAssignment>();
                foreach (ResourceVariableAssignment item in ResourceVariableAssignmentCollection)
                {
                    if (String.IsNullOrEmpty(item.FromVariableName) || String.IsNullOrEmpty(item.ToVariableName)) { continue; }
                    var mappedItem = _oldAutoResourceVariableMappingCollection.FirstOrDefault(a => a.FromVariableName == item.FromVariableName && a.ToVariableName == item.ToVariableName);
                    if (mappedItem != null) { continue; }
                    return true;
                }

                //find if description(assemblyVariable) has been changed
                var descriptionVariable = ResourceVariableAssignmentCollection.FirstOrDefault(a => a.ToVariableName == "#Description#");
                // An append-flag change alone is enough to enable Save.
                if ((descriptionVariable != null) && (descriptionVariable.AppendAssemblyDescription != _oldAppendAssemblyDescriptionValue))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Reads the last selected tab name from the config service's settings object.
        /// </summary>
        internal string GetLastUsedUserPrefTab()
        {
            return _appConfigService.Settings.UISetings.LastUsedUserPrefTab;
        }
        /// <summary>
        /// Only sets the value on the settings object; this method does not write it out.
        /// </summary>
        internal void SaveLastUsedUserPrefTab(string value)
        {
            _appConfigService.Settings.UISetings.LastUsedUserPrefTab = value;
        }
        #endregion
    }
}
