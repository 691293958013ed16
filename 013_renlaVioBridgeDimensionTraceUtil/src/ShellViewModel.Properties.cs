/*
 * Holds the bindable state of the shell view model: commands, display flags, collections and
 * selections, each raising a property-change notification when set. A few setters do more than
 * store a value. IsBusy, IsProjectLoaded, DatabaseSource and ResourceDisplayMode make the relevant
 * commands re-query CanExecute. The three item filters switch each other off. ResourceDisplayMode
 * hides the side windows of a TSX import when its mode is left and reopens them when the mode
 * returns. Turning ShowColumnFilters off clears every filter and then, on a deferred dispatcher
 * pass, reselects the item that was selected before.
 */
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using System;
using System.Linq;
using System.Waf.Applications;
using System.ComponentModel.Composition;
using System.Windows;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using Microsoft.Win32;
using System.Collections.ObjectModel;
using System.Windows.Interop;
using System.Windows.Threading;


namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellViewModel : ViewModelBase<IShellView>
    {       
        #region Commands
        
        /// <summary>
        /// Each command property ignores a reassignment of the command it already holds, so
        /// bindings are notified only when a different command instance is stored.
        /// </summary>
        public DelegateCommand DisplayAssembliesCommand
        {
            get
            {
                return _displayAssembliesCommand;
            }
            set
            {
                if (_displayAssembliesCommand == value) return;
                _displayAssembliesCommand = value;
                RaisePropertyChanged(() => DisplayAssembliesCommand);
            }
        }

        /// <summary>
        /// Its CanExecute is re-queried from the ShowColumnFilters, IsBusy and IsProjectLoaded
        /// setters, so whatever it checks can depend on those three values.
        /// </summary>
        public DelegateCommand ClearFiltersCommand
        {
            get
            {
                return _clearFiltersCommand;
            }
            set
            {
                if (_clearFiltersCommand == value) return;
                _clearFiltersCommand = value;
                RaisePropertyChanged(() => ClearFiltersCommand);
            }
        }

         /// <summary>
         /// Unlike the command properties, this and the other bool flags raise a notification on
         /// every set, even when the value is unchanged. The ResourceDisplayMode setter writes this
         /// flag to hide or restore the trace extension variables window.
         /// </summary>
         public bool ShowTraceExtensionVariables
         {
             get
             {
                 return _showTraceExtensionVariables;
             }
             set
             {
                 _showTraceExtensionVariables = value;
                 RaisePropertyChanged(() => ShowTraceExtensionVariables);
             }
         }

         public bool ShowExtensionVariables
         {
             get
             {
                 return _showExtensionVariables;
             }
             set
             {
                 _showExtensionVariables = value;
                 RaisePropertyChanged(() => ShowExtensionVariables);
             }
         }

         /// <summary>
         /// The ResourceDisplayMode setter manages this flag together with the WbsCodes display
         /// mode.
         /// </summary>
         public bool ShowDefaultWbsCode
         {
             get
             {
                 return _showDefaultWbsCode;
             }
             set
             {
                 _showDefaultWbsCode = value;
                 RaisePropertyChanged(() => ShowDefaultWbsCode);
             }
         }

         /// <summary>
         /// Besides driving its window, this flag is read in the deferred reselection in
         /// ShowColumnFilters to decide whether the default WBS values of the reselected item are
         /// reloaded.
         /// </summary>
         public bool ShowTraceDefaultWbsValues
         {
             get
             {
                 return _showTraceDefaultWbsValues;
             }
             set
             {
                 _showTraceDefaultWbsValues = value;
                 RaisePropertyChanged(() => ShowTraceDefaultWbsValues);
             }
         }

         public DelegateCommand ExpandAllCommand
         {
             get
             {
                 return _expandAllCommand;
             }
             set
             {
                 if (_expandAllCommand == value) return;
                 _expandAllCommand = value;
                 RaisePropertyChanged(() => ExpandAllCommand);
             }
         }

         public DelegateCommand CollapseAllCommand
         {
             get
             {
                 return _collapseAllCommand;
             }
             set
             {
                 if (_collapseAllCommand == value) return;
                 _collapseAllCommand = value;
                 RaisePropertyChanged(() => CollapseAllCommand);
             }
         }

         /// <summary>
         /// These four window-toggle commands are re-queried from DatabaseSource, IsBusy,
         /// IsProjectLoaded and ResourceDisplayMode, so their enablement can follow the data
         /// source, the busy state, the load state and the display mode.
         /// </summary>
         public DelegateCommand ShowTraceExtensionVariablesCommand
         {
             get
             {
                 return _showTraceExtensionVariablesCommand;
             }
             set
             {
                 if (_showTraceExtensionVariablesCommand == value) return;
                 _showTraceExtensionVariablesCommand = value;
                 RaisePropertyChanged(() => ShowTraceExtensionVariablesCommand);
             }
         }

         public DelegateCommand ShowExtensionVariablesCommand
         {
             get
             {
                 return _showExtensionVariablesCommand;
             }
             set
             {
                 if (_showExtensionVariablesCommand == value) return;
                 _showExtensionVariablesCommand = value;
                 RaisePropertyChanged(() => ShowExtensionVariablesCommand);
             }
         }

         public DelegateCommand ShowDefaultWbsCodesCommand
         {
             get
             {
                 return _showDefaultWbsCodesCommand;
             }
             set
             {
                 if (_showDefaultWbsCodesCommand == value) return;
                 _showDefaultWbsCodesCommand = value;
                 RaisePropertyChanged(() => ShowDefaultWbsCodesCommand);
             }
         }

         public DelegateCommand ShowTraceDefaultWbsValuesCommand
         {
             get
             {
                 return _showTraceDefaultWbsValuesCommand;
             }
             set
             {
                 if (_showTraceDefaultWbsValuesCommand == value) return;
                 _showTraceDefaultWbsValuesCommand = value;
                 RaisePropertyChanged(() => ShowTraceDefaultWbsValuesCommand);
             }
         }

         public bool HideLeftNavigationBar
        {
            get
            {
                return _hideLeftNavigationBar;
            }
            set
            {
                _hideLeftNavigationBar = value;
                RaisePropertyChanged(() => HideLeftNavigationBar);
            }
        }

         /// <summary>
         /// Written only by the DatabaseSource and ResourceDisplayMode setters. It is true only
         /// when the source is Tsx and the mode is Resources.
         /// </summary>
         public bool IsResourceDisplayModeForTSXFile
         {
             get
             {
                 return _isResourceDisplayModeForTSXFile;
             }
             set
             {
                 _isResourceDisplayModeForTSXFile = value;
                 RaisePropertyChanged(() => IsResourceDisplayModeForTSXFile);
             }
         }

         /// <summary>
         /// Stored in _isExtensionsDisplayModeForTSXFile. It is true for a Tsx source in any mode
         /// other than Resources, so the WbsCodes mode sets it as well as Extensions.
         /// </summary>
         public bool IsNotResourceDisplayModeForTSXFile
         {
             get
             {
                 return _isExtensionsDisplayModeForTSXFile;
             }
             set
             {
                 _isExtensionsDisplayModeForTSXFile = value;
                 RaisePropertyChanged(() => IsNotResourceDisplayModeForTSXFile);
             }
         }

         /// <summary>
         /// Derived from DatabaseSource in its setter. It is never computed on read, so it only
         /// changes when the source is assigned.
         /// </summary>
         public bool IsTsxFileImport
         {
             get
             {
                 return _isTsxFileImport;
             }
             set
             {
                 _isTsxFileImport = value;
                 RaisePropertyChanged(() => IsTsxFileImport);
             }
         }
        #endregion

        /// <summary>
        /// Assigning a source refreshes command enablement and recomputes the three TSX flags. No
        /// change notification is raised for this property itself.
        /// </summary>
        public DatabaseSource DatabaseSource
        {
            get
            {
                return _databaseSource;
            }
            set
            {
                // The field is stored before the commands are re-queried, so their CanExecute
                // checks already see the new source.
                _databaseSource = value;
                // These calls have no null checks, so every command listed here must be assigned
                // before DatabaseSource is first set.
                DisplayWBSCodesCommand.RaiseCanExecuteChanged();
                ShowTraceExtensionVariablesCommand.RaiseCanExecuteChanged();
                ShowExtensionVariablesCommand.RaiseCanExecuteChanged();
                ShowTraceDefaultWbsValuesCommand.RaiseCanExecuteChanged();
                ShowDefaultWbsCodesCommand.RaiseCanExecuteChanged();
                DisplayExtensionsCommand.RaiseCanExecuteChanged();
                DisplayBidCodesCommand.RaiseCanExecuteChanged();
                DisplayLayersCommand.RaiseCanExecuteChanged();
                // For example, Tsx with mode Resources gives IsTsxFileImport true,
                // IsResourceDisplayModeForTSXFile true and IsNotResourceDisplayModeForTSXFile
                // false. Tsx with Extensions gives true, false and true. Any other source gives
                // false for all three.
                IsTsxFileImport = _databaseSource == Core.DatabaseSource.Tsx;
                // Reads the IsTsxFileImport value just assigned above, so this line must stay
                // after it.
                IsResourceDisplayModeForTSXFile = ResourceDisplayMode == Core.ResourceDisplayMode.Resources && IsTsxFileImport;
                IsNotResourceDisplayModeForTSXFile = ResourceDisplayMode != Core.ResourceDisplayMode.Resources && IsTsxFileImport;
            }
        }
        
        /// <summary>
        /// Static, so its value is shared by every instance of this view model for the life of the
        /// process.
        /// </summary>
        public static bool ExtensionDeletedWarningMessageDisplayed {get;set;}

        public ObservableCollection<Layer> LayerCollection
        {
            get
            {
                return _layerCollection;
            }
            set
            {
                _layerCollection = value;
                RaisePropertyChanged(() => LayerCollection);
            }
        }

        public ObservableCollection<BidCode> BidCodeCollection
        {
            get
            {
                return _bidCodeCollection;
            }
            set
            {
                _bidCodeCollection = value;
                RaisePropertyChanged(() => BidCodeCollection);
            }
        }

        public DimensionExtension SelectedExtension
        {
            get
            {
                return _selectedExtension;
            }
            set
            {
                _selectedExtension = value;
                RaisePropertyChanged(() => SelectedExtension);
            }
        }

        public bool ExtensionExist
        {
            get
            {
                return _extensionExist;
            }
            set
            {
                _extensionExist = value;
                RaisePropertyChanged(() => ExtensionExist);
            }
        }

        public ObservableCollection<DimensionExtension> ExtensionCollection
        {
            get
            {
                return _extensionCollection;
            }
            set
            {
                _extensionCollection = value;
                RaisePropertyChanged(() => ExtensionCollection);
            }
        }

        public ObservableCollection<DimensionExtension> ExtensionDropdownCollection
        {
            get
            {
                return _extensionDropdownCollection;
            }
            set
            {
                _extensionDropdownCollection = value;
                RaisePropertyChanged(() => ExtensionDropdownCollection);
            }
        }

        public ObservableCollection<ExtensionVariable> CurrentExtensionVariableCollection
        {
            get
            {
                return _currentExtensionVariableCollection;
            }
            set
            {
                _currentExtensionVariableCollection = value;
                RaisePropertyChanged(() => CurrentExtensionVariableCollection);
            }
        }

        /// <summary>
        /// Created lazily on first read. That creation raises no change notification; only an
        /// explicit assignment notifies bindings.
        /// </summary>
        public ResourceSearchViewModel SearchViewModel
        {
            get
            {
                if (_searchViewModel == null)
                {
                    _searchViewModel = new ResourceSearchViewModel();                    
                }
                return _searchViewModel;
            }
            set
            {
                _searchViewModel = value;
                RaisePropertyChanged(() => SearchViewModel);                
            }
        }

        /// <summary>
        /// Turning filters off clears them and restores the previous selection. Turning them on
        /// only opens the search panel and keeps any existing filters.
        /// </summary>
        public bool ShowColumnFilters
        {
            get
            {
                return _showColumnsFilters;
            }
            set
            {
                _showColumnsFilters = value;
                RaisePropertyChanged(() => ShowColumnFilters);
                // Re-queried after the notification, so the clear-filters command sees the new
                // value.
                ClearFiltersCommand.RaiseCanExecuteChanged();
                if (!value)
                {
                    // The first selected item is captured before the filters are cleared, so it
                    // can be looked up again in the re-filtered view.
                    DimensionTraceInfo currentResourceItem = null;
                    var selectedResources = ViewCore.GetSelectedItems();
                    if (selectedResources != null && selectedResources.Any())
                    {
                        currentResourceItem = selectedResources.FirstOrDefault();
                    }                    
                    // Clears the view model's filters first, then the view's search filter. The
                    // true argument is passed through to the view unchanged.
                    ClearAllFilters();
                    ViewCore.ClearSearchFilter(true);
                    if (currentResourceItem != null)
                    {
                        // Queued on the current thread's dispatcher at ContextIdle, a priority
                        // below layout, render and data binding. The lookup therefore runs after
                        // the cleared filters have been applied to the view.
                        Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                        {
                            // Checked again inside the callback because the collection may be null
                            // or empty by the time the queued work runs.
                            if (currentResourceItem != null && CurrentResourceItemCollectionView != null && CurrentResourceItemCollectionView.Any())
                            {
                                // Matched by Id rather than by reference. The item is reselected
                                // only if an entry with the same Id is still present; otherwise
                                // nothing happens.
                                if (CurrentResourceItemCollectionView.FirstOrDefault(a => a.Id == currentResourceItem.Id) != null)
                                {
                                    ViewCore.SelectFirstTraceItem(currentResourceItem);
                                    if (ShowMapping)
                                    {
                                        // The selection is read again after SelectFirstTraceItem,
                                        // so the history mapping is loaded for what is now
                                        // selected, not for the list captured before the filters
                                        // were cleared.
                                        selectedResources = ViewCore.GetSelectedItems();
                                        if (selectedResources != null)
                                        {
                                            LoadHistoryMappingDetails(selectedResources); 
                                        }
                                    }
                                    if (ShowTraceDefaultWbsValues)
                                    {
                                        // Read once more for the same reason, because loading the
                                        // mapping details may itself change the selection.
                                        selectedResources = ViewCore.GetSelectedItems();
                                        if (selectedResources != null)
                                        {
                                            LoadTraceWbsDefaultValues(selectedResources);
                                        }
                                    }
                                    // Runs after both optional reloads, so the details view is
                                    // scrolled to the selected item.
                                    ViewCore.ScrollSelectedItemDetailsView();
                                }
                            }
                        }), DispatcherPriority.ContextIdle);
                    }                   
                }
                else
                {
                    ViewCore.OpenSearchPanel();
                }
            }
        }

        /// <summary>
        /// While busy state changes, every listed command re-queries CanExecute, so their
        /// enablement can follow the busy state. A new command that should be disabled during work
        /// needs to be added here.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                // Stored before the commands are notified, so their CanExecute checks read the new
                // value.
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
                DisplayAssembliesCommand.RaiseCanExecuteChanged();
                DisplayItemsCommand.RaiseCanExecuteChanged();
                SelectSageDatabaseCommand.RaiseCanExecuteChanged();
                SelectTsxFileCommand.RaiseCanExecuteChanged();
                ExportTsxFileCommand.RaiseCanExecuteChanged();
                SearchResourceCommand.RaiseCanExecuteChanged();
                ToggleTreelistingCommand.RaiseCanExecuteChanged();
                ClearFiltersCommand.RaiseCanExecuteChanged();
                ShowMappingCommand.RaiseCanExecuteChanged();
                ShowUserPreferenceCommand.RaiseCanExecuteChanged();
                DisplayWBSCodesCommand.RaiseCanExecuteChanged();
                DisplayExtensionsCommand.RaiseCanExecuteChanged();
                ExpandAllCommand.RaiseCanExecuteChanged();
                CollapseAllCommand.RaiseCanExecuteChanged();
                SelectColumnsCommand.RaiseCanExecuteChanged();
                ShowTraceDefaultWbsValuesCommand.RaiseCanExecuteChanged();
                DisplayBidCodesCommand.RaiseCanExecuteChanged();
                DisplayLayersCommand.RaiseCanExecuteChanged();
                ShowTraceExtensionVariablesCommand.RaiseCanExecuteChanged();
                ShowExtensionVariablesCommand.RaiseCanExecuteChanged();
                ShowTraceDefaultWbsValuesCommand.RaiseCanExecuteChanged();
                ShowDefaultWbsCodesCommand.RaiseCanExecuteChanged();
            }
        }
        public DimensionTraceInfo SelectedTreeResourceItem
        {
            get
            {
                return _selectedTreeResourceItem;
            }
            set
            {
                _selectedTreeResourceItem = value; 
                RaisePropertyChanged(() => SelectedTreeResourceItem);
            }
        }

        public ObservableCollection<DimensionTraceInfo> ResourceTreeItemCollection
        {
            get
            {
                return _resourceTreeItemCollection;
            }
            set
            {
                _resourceTreeItemCollection = value; 
                RaisePropertyChanged(() => ResourceTreeItemCollection);
            }
        }

        public ObservableCollection<DimensionTraceInfo> CurrentResourceItemCollectionView
        {
            get
            {
                return _currentResourceItemCollectionView;
            }
            set
            {
                _currentResourceItemCollectionView = value; 
                RaisePropertyChanged(() => CurrentResourceItemCollectionView);
            }
        }

        public DimensionTraceInfo CurrentResourceItem
        {
            get
            {
                return _currentResourceItem;
            }
            set
            {
                _currentResourceItem = value;
                RaisePropertyChanged(() => CurrentResourceItem);
            }
        }

        /// <summary>
        /// Every assignment, including one with the same value, sends a message and then raises the
        /// property notification.
        /// </summary>
        public ResourceType CurrentResourceType
        {
            get
            {
                return _currentResourceType;
            }
            set
            {
                _currentResourceType = value;
                // The message goes out before the property notification, so bus subscribers see
                // the new type before bindings update.
                _messageBusService.SendMessage("CurrentResourceTypeChanged",new NotificationEventArgs<ResourceType>(_currentResourceType));
                RaisePropertyChanged(() => CurrentResourceType);
            }
        }        

        public IReferenceDataService ReferenceDataService { get; set; }

        /// <summary>
        /// Besides refreshing command enablement, this re-derives ShowColumnFiltersEnabled.
        /// </summary>
        public bool IsProjectLoaded
        {
            get
            {
                return _isProjectLoaded;
            }
            set
            {
                _isProjectLoaded = value;
                RaisePropertyChanged(() => IsProjectLoaded);
                SearchResourceCommand.RaiseCanExecuteChanged();
                ToggleTreelistingCommand.RaiseCanExecuteChanged();
                ClearFiltersCommand.RaiseCanExecuteChanged();
                ShowTraceExtensionVariablesCommand.RaiseCanExecuteChanged();
                ShowExtensionVariablesCommand.RaiseCanExecuteChanged();
                ShowTraceDefaultWbsValuesCommand.RaiseCanExecuteChanged();
                ShowDefaultWbsCodesCommand.RaiseCanExecuteChanged();
                SelectColumnsCommand.RaiseCanExecuteChanged();
                // Here enablement follows only the display mode, not the loaded flag being
                // assigned. The ResourceDisplayMode setter also requires IsProjectLoaded.
                if (ResourceDisplayMode == Core.ResourceDisplayMode.Resources)
                {
                    ShowColumnFiltersEnabled = true;
                }else
                {
                    ShowColumnFiltersEnabled = false;
                }
            }
        }

        /// <summary>
        /// The three item filters are mutually exclusive. Setting any one to true sets the other
        /// two to false. Setting one to false changes nothing else, so the cascade stops after one
        /// level.
        /// </summary>
        public bool DisplayOnlySelectedItems
        {
            get
            {
                return _displayOnlySelectedItems;
            }
            set
            {
                _displayOnlySelectedItems = value;
                RaisePropertyChanged(() => DisplayOnlySelectedItems);
                // For example, setting this to true while ShowHidden is true sets ShowHidden to
                // false. That nested set does not react to false, so there is no recursion back
                // into this setter.
                if (value)
                {
                    DisplayOnlyIncompleteItems = false;
                    ShowHidden = false;
                }
                
            }
        }

        /// <summary>
        /// Enabling hidden items turns off both the only-incomplete and the only-selected filters.
        /// </summary>
        public bool ShowHidden
        {
            get
            {
                return _showHidden;
            }
            set
            {
                _showHidden = value;
                RaisePropertyChanged(() => ShowHidden);
                if (value)
                {
                    DisplayOnlyIncompleteItems = false;
                    DisplayOnlySelectedItems = false;
                }
            }
        }

        /// <summary>
        /// Read in the deferred reselection in ShowColumnFilters to decide whether the history
        /// mapping of the reselected item is reloaded.
        /// </summary>
        public bool ShowMapping
        {
            get
            {
                return _showMapping;
            }
            set
            {
                _showMapping = value;
                RaisePropertyChanged(() => ShowMapping);
            }
        }

        /// <summary>
        /// Enabling the only-incomplete filter turns off the only-selected and hidden filters.
        /// </summary>
        public bool DisplayOnlyIncompleteItems
        {
            get
            {
                return _displayOnlyIncompleteItems;
            }
            set
            {
                _displayOnlyIncompleteItems = value;
                RaisePropertyChanged(() => DisplayOnlyIncompleteItems);
                if (value)
                {
                    DisplayOnlySelectedItems = false;
                    ShowHidden = false;
                }
            }
        }

        /// <summary>
        /// Read-only. The service can only be supplied through the backing field.
        /// </summary>
        public IAppConfigService ApplicationConfigService
        {
            get
            {
                return _applicationConfigService;
            }
        }

        public bool DisableLoadingHistoryMappingDetails {get;set;}

        /// <summary>
        /// Unlike most setters here, this one skips both the store and the notification when the
        /// new text is equal to the current text.
        /// </summary>
        public string StatusbarLeftText
        {
            get
            {
                return _statusbarLeftText;
            }
            set
            {
                if (_statusbarLeftText != value)
                {
                    _statusbarLeftText = value;
                    RaisePropertyChanged(() => StatusbarLeftText);
                }                
            }
        }

        public string ResourceHeader
        {
            get
            {
                return _resourceHeader;
            }
            set
            {
                _resourceHeader = value;
                RaisePropertyChanged(() => ResourceHeader);
            }
        }

        /// <summary>
        /// Changing the display mode refreshes command enablement and the column-filter enablement.
        /// For a Tsx source it also hides the side windows that belong to the mode being left and
        /// reopens the ones remembered for the mode being entered.
        /// </summary>
        public ResourceDisplayMode ResourceDisplayMode
        {
            get
            {
                return _resourceDisplayMode;
            }
            set
            {
                // Stored and announced first. The checks below read ResourceDisplayMode as well as
                // value, so the field must already hold the new mode.
                _resourceDisplayMode = value;
                RaisePropertyChanged(() => ResourceDisplayMode);

                // Each command is null-checked, so this setter can run before the commands are
                // assigned without throwing.
                if (ShowTraceExtensionVariablesCommand != null)
                {
                    ShowTraceExtensionVariablesCommand.RaiseCanExecuteChanged();
                }

                if (ShowExtensionVariablesCommand != null)
                {
                    ShowExtensionVariablesCommand.RaiseCanExecuteChanged();
                }

                if (ShowTraceDefaultWbsValuesCommand != null)
                {
                    ShowTraceDefaultWbsValuesCommand.RaiseCanExecuteChanged();
                }

                if (ShowDefaultWbsCodesCommand != null)
                {
                    ShowDefaultWbsCodesCommand.RaiseCanExecuteChanged();
                }

                if (ExpandAllCommand != null)
                {
                    ExpandAllCommand.RaiseCanExecuteChanged();
                }

                if (CollapseAllCommand != null)
                {
                    CollapseAllCommand.RaiseCanExecuteChanged();
                }

                if (ToggleTreelistingCommand != null)
                {
                    ToggleTreelistingCommand.RaiseCanExecuteChanged();
                }

                if (ShowHiddenItemsCommand != null)
                {
                    ShowHiddenItemsCommand.RaiseCanExecuteChanged();
                }

                if (SelectColumnsCommand != null)
                {
                    SelectColumnsCommand.RaiseCanExecuteChanged();
                } 

                // Column filters are enabled only in Resources mode once a project is loaded.
                if (ResourceDisplayMode == Core.ResourceDisplayMode.Resources && IsProjectLoaded)
                {
                    ShowColumnFiltersEnabled = true;
                }else
                {
                    ShowColumnFiltersEnabled = false;
                }

                // For any source other than Tsx, all four side-window flags are cleared directly.
                // No toggle method is called and no window is remembered for later.
                if (_databaseSource != Core.DatabaseSource.Tsx)
                {
                    ShowTraceDefaultWbsValues = false;
                    ShowExtensionVariables = false;
                    ShowTraceExtensionVariables = false;
                    ShowDefaultWbsCode = false;
                    
                }
                else
                {
                    // Each window follows the same pattern. Leaving its mode while the window is
                    // shown clears the flag, toggles the window and records it in a remembered
                    // flag. Entering its mode with the remembered flag set sets the flag and
                    // toggles the window back. For example, going from Resources to Extensions
                    // with trace extension variables shown hides that window; returning to
                    // Resources shows it again.
                    if (value == Core.ResourceDisplayMode.Resources && _displayTraceExtensionVariablesWindow)
                    {                        
                        ShowTraceExtensionVariables = true;
                        // The flag is set before the toggle is called, so the toggle method sees
                        // the state the window should end up in.
                        ToggleTraceExtensionVariablesViewWindow();

                    }else if (value != Core.ResourceDisplayMode.Resources && ShowTraceExtensionVariables)
                    {
                        ShowTraceExtensionVariables = false;
                        ToggleTraceExtensionVariablesViewWindow();
                        _displayTraceExtensionVariablesWindow = true;
                    }
                    // Extension variables belong to the Extensions mode, while the trace windows
                    // belong to Resources.
                    if (value == Core.ResourceDisplayMode.Extensions && _displayExtensionVariablesWindow)
                    {
                        ShowExtensionVariables = true;
                        ToggleExtensionVariablesViewWindow();
                    }else if (value != Core.ResourceDisplayMode.Extensions && ShowExtensionVariables)
                    {
                        ShowExtensionVariables = false;
                        ToggleExtensionVariablesViewWindow();
                        _displayExtensionVariablesWindow = true;
                    }
                    // Trace default WBS values belong to the Resources mode.
                    if (value == Core.ResourceDisplayMode.Resources && _displayTraceDefaultWbsValuesWindow)
                    {
                        ShowTraceDefaultWbsValues = true;
                        ToggleTraceDefaultWbsValuesViewWindow();
                    }else if (value != Core.ResourceDisplayMode.Resources && ShowTraceDefaultWbsValues)
                    {
                        ShowTraceDefaultWbsValues = false;
                        ToggleTraceDefaultWbsValuesViewWindow();
                        _displayTraceDefaultWbsValuesWindow = true;
                    }
                    // Default WBS codes belong to the WbsCodes mode.
                    if (value == Core.ResourceDisplayMode.WbsCodes && _displayWbsDefaultsWindow)
                    {
                        ShowDefaultWbsCode = true;
                        ToggleDefaultWbsCodesViewWindow();
                    }else if (value != Core.ResourceDisplayMode.WbsCodes && ShowDefaultWbsCode)
                    {
                        ShowDefaultWbsCode = false;
                        ToggleDefaultWbsCodesViewWindow();
                        _displayWbsDefaultsWindow = true;
                    }
                }
                // Computed from value and the source field directly, giving the same result as the
                // DatabaseSource setter: true and false for Tsx with Resources, false and true for
                // Tsx with any other mode, and false for both with any other source.
                IsResourceDisplayModeForTSXFile = value == Core.ResourceDisplayMode.Resources && _databaseSource == Core.DatabaseSource.Tsx;
                IsNotResourceDisplayModeForTSXFile = value != Core.ResourceDisplayMode.Resources && _databaseSource == Core.DatabaseSource.Tsx;
            }
        }

        public bool ShowColumnFiltersEnabled
        {
            get
            {
                return _showColumnFiltersEnabled;
            }
            set
            {
                _showColumnFiltersEnabled = value;
                RaisePropertyChanged(() => ShowColumnFiltersEnabled);
            }
        }

        public WbsCode SelectedWBSItem
        {
            get
            {
                return _selectedWBSItem;
            }
            set
            {
                _selectedWBSItem = value;
                RaisePropertyChanged(() => SelectedWBSItem);
            }
        }        

        public ObservableCollection<WbsCode> WBSCollection
        {
            get
            {
                return _wbsCollection;
            }
            set
            {
                _wbsCollection = value;
                RaisePropertyChanged(() => WBSCollection);
            }
        }

        public bool WbsCodeExist
        {
            get
            {
                return _wbsCodeExist;
            }
            set
            {
                _wbsCodeExist = value;
                RaisePropertyChanged(() => WbsCodeExist);                
            }
        }
    }
}
