/*
 * Holds the main window's state and commands for the dimension trace utility. It is exported
 * through MEF as one shared instance and is built with an IShellView. The constructor resolves its
 * services from the service locator and creates a DelegateCommand for each toolbar action. Each
 * command's CanExecute predicate checks IsBusy, IsProjectLoaded, DatabaseSource (Sage or Tsx) and
 * ResourceDisplayMode, so which actions are enabled follows the loaded source and the current
 * view. It then subscribes handlers to named message-bus notifications sent by other windows and
 * ends with IsBusy set to true. The command properties re-raise change notification only when a
 * command instance is replaced.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Windows;
using System.Waf.Applications;
using DevExpress.Xpf.Grid;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Common;
using CommonServiceLocator;
using Newtonsoft.Json;
using DevExpress.Xpf.Core;
using System.Threading;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(ShellViewModel))]
    public partial class ShellViewModel : ViewModelBase<IShellView>
    {
        #region Global Variables
        /// <summary>
        /// Identifier of the database currently in use; stored as a string.
        /// </summary>
        private string _currentDatabaseId;
        
        private ObservableCollection<DimensionTraceInfo> _resourceTreeItemCollection;
        private readonly IMessageService _messageService;
        private readonly IMessageBusService _messageBusService;
        private readonly ILogger _logger;
        private bool _isBusy;
        
        private ObservableCollection<DimensionTraceInfo> _currentResourceItemCollectionView;
        private ResourceSearchViewModel _searchViewModel;
        private DimensionTraceInfo _selectedTreeResourceItem;
        private readonly IModalDialogService _dialogService;
        private DelegateCommand _displayItemsCommand;
        private DelegateCommand _displayAssembliesCommand;
        private DelegateCommand _selectSageDatabaseCommand;
        private DelegateCommand _exportTsxFileCommand;
        private DelegateCommand _importTsxFileCommand;
        private DelegateCommand _searchResourceCommand;
        private DelegateCommand _toggleTreelistingCommand;
        private DelegateCommand _showHiddenItemsCommand;
        private DelegateCommand _showMappingCommand;
        private DelegateCommand _showTraceExtensionVariablesCommand;
        private DelegateCommand _showTraceDefaultWbsValuesCommand;
        private DelegateCommand _showUserPreferenceCommand;
        private DelegateCommand _aboutApplicationCommand;
        private DelegateCommand _selectColumnsCommand;

        private bool _isProjectLoaded;
        ITsxFileService _tsxFileService;
        private bool _displayOnlySelectedItems;
        private bool _showColumnsFilters;
        private DelegateCommand _clearFiltersCommand;
        private DelegateCommand _toggleSelectAllCommand;
        private bool _displayOnlyIncompleteItems;
        private bool _showHidden;
        private DimensionTraceInfo _currentResourceItem;
        private bool _showMapping;
        private ObservableCollection<Core.Model.Layer> _layerCollection;
        private bool _abortDefaultMapping;
        private Action<List<DimensionTraceInfo>> _applyDefaultMappingDebouncedAction;
        /// <summary>
        /// Context for the Sage estimate database, resolved once in the constructor; the assemblies
        /// command asks it on every CanExecute check whether assembly takeoff is supported.
        /// </summary>
        private readonly ISageEstimateDbContext _standardDbContext;
        private readonly IAppConfigService _applicationConfigService;
        private readonly IAppDataService _appDataService;
        private CancellationTokenSource _tokenSource;
        /// <summary>
        /// Nullable so "no token" can be told apart from a default CancellationToken.
        /// </summary>
        private CancellationToken? _token;
        private string _statusbarLeftText;
        
        
        private ObservableCollection<BidCode> _bidCodeCollection;
        private DelegateCommand _selectTsxFileCommand;
        
        private bool _wbsCodeExist;
        private DelegateCommand _displayWBSCodesCommand;
        private string _resourceHeader;
        /// <summary>
        /// Starts as Item, the same type that DisplayItemsCommand passes to RefreshTreelisting.
        /// </summary>
        private ResourceType _currentResourceType = ResourceType.Item;
        private ResourceDisplayMode _resourceDisplayMode;
        private bool _showTraceExtensionVariables;
        private DelegateCommand _displayExtensionsCommand;
        private DelegateCommand _collapseAllCommand;
        private DelegateCommand _expandAllCommand;
        private bool _showColumnFiltersEnabled;
        private bool _showDefaultWbsCode;
        private bool _showExtensionVariables;
        private DimensionTraceUtility.Core.DatabaseSource _databaseSource;
        private WbsCode _selectedWBSItem;
        private ObservableCollection<WbsCode> _wbsCollection;
        private DelegateCommand _showDefaultWbsCodesCommand;
        
        private bool _displayWbsDefaultsWindow;
        private bool _showDefaultWbsCodes;
        private DelegateCommand _displayBidCodesCommand;
        private DelegateCommand _displayLayersCommand;
        
        private ObservableCollection<DimensionExtension> _extensionCollection;
        private ObservableCollection<DimensionExtension> _extensionDropdownCollection;
        private ObservableCollection<ExtensionVariable> _currentExtensionVariableCollection;
        private DimensionExtension _selectedExtension;
        private bool _extensionExist;
        private bool _isTsxFileImport;
        private List<TraceModifiedInfo> _traceModifiedInfoCollection;
        private bool _displayTraceExtensionVariablesWindow;
        private bool _displayTraceDefaultWbsValuesWindow;
        private bool _showTraceDefaultWbsValues;
        private bool _hideLeftNavigationBar;
        /// <summary>
        /// Taken from the static TsxDbContext.Instance rather than the service locator, so every
        /// holder of Instance shares this context.
        /// </summary>
        private readonly TsxDbContext _tsxDbContext;
        private bool _isWbsDisplayMode;
        /// <summary>
        /// Read by the CanExecute predicate of ShowHiddenItemsCommand, which calls Any on it, so it
        /// has to be assigned before that predicate is first evaluated.
        /// </summary>
        private List<DimensionTraceInfo> _resourceCollectionCache;
        private bool _isResourceDisplayModeForTSXFile;
        private bool _isExtensionsDisplayModeForTSXFile;
        private bool _displayExtensionVariablesWindow;
        private DelegateCommand _showExtensionVariablesCommand;

        #endregion

        #region Constructors
        /// <summary>
        /// MEF supplies only the view; every other dependency is pulled from ServiceLocator.Current
        /// or ServiceLocatorHelper.Instance inside the body, so those services must be registered
        /// before this type is composed.
        /// </summary>
        [ImportingConstructor]
        public ShellViewModel(IShellView view) : base(view)
        {            
            _standardDbContext = ServiceLocator.Current.GetInstance<ISageEstimateDbContext>();
            _tsxDbContext = TsxDbContext.Instance;
            _resourceTreeItemCollection = new ObservableCollection<DimensionTraceInfo>();            
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _messageBusService = ServiceLocator.Current.GetInstance<IMessageBusService>();
            _tsxFileService = ServiceLocator.Current.GetInstance<ITsxFileService>();
            _dialogService = ServiceLocatorHelper.Instance.ModalDialogService;
            _logger = ServiceLocatorHelper.Instance.Logger;
            _currentResourceItemCollectionView = new ObservableCollection<DimensionTraceInfo>();
            _searchViewModel = new ResourceSearchViewModel();
            // Assigned through the property rather than the field, so any logic in that setter
            // runs here. The resource-only command predicates below test for this starting mode.
            ResourceDisplayMode = ResourceDisplayMode.Resources;

            // Enabled only when not busy, a project is loaded and the display mode is Resources;
            // the WbsCodes test is covered by the Resources test.
            _expandAllCommand = new DelegateCommand(() => ExpandAllResources(),
                () => !IsBusy && IsProjectLoaded  && ResourceDisplayMode != ResourceDisplayMode.WbsCodes && this.ResourceDisplayMode == ResourceDisplayMode.Resources
                );


            // Uses the same guard as the expand command, so the two are always enabled or disabled
            // together.
            _collapseAllCommand = new DelegateCommand(() => CollapseAllResources(),
                () => !IsBusy && IsProjectLoaded && ResourceDisplayMode != ResourceDisplayMode.WbsCodes && this.ResourceDisplayMode == ResourceDisplayMode.Resources
                );
            
            // Needs a Tsx source in Resources mode. The default-WBS-codes toggle below needs
            // WbsCodes mode instead, so at most one of the two WBS toggles is enabled at a time.
            _showTraceDefaultWbsValuesCommand = new DelegateCommand(() => ToggleTraceDefaultWbsValuesViewWindow(),
                () => 
                !IsBusy && 
                IsProjectLoaded &&
                DatabaseSource == DimensionTraceUtility.Core.DatabaseSource.Tsx &&
                this.ResourceDisplayMode == ResourceDisplayMode.Resources
                );

             // Tsx-only, and only while the WBS codes list is showing.
             _showDefaultWbsCodesCommand = new DelegateCommand(() => ToggleDefaultWbsCodesViewWindow(),
                () =>
                !IsBusy && 
                IsProjectLoaded &&
                DatabaseSource == DimensionTraceUtility.Core.DatabaseSource.Tsx && 
                ResourceDisplayMode == ResourceDisplayMode.WbsCodes
                );

            // Passes ResourceType.Item so RefreshTreelisting reloads the tree for items
            // specifically.
            _displayItemsCommand = new DelegateCommand(() => RefreshTreelisting(ResourceType.Item),
                () => !IsBusy && IsProjectLoaded
                );

            // Also asks the Sage context whether assembly takeoff is supported. Because that call
            // runs on each CanExecute re-query, a database that reports false keeps the button
            // disabled even after a project loads.
            _displayAssembliesCommand = new DelegateCommand(() => RefreshTreelisting(ResourceType.Assembly),
                () => !IsBusy && IsProjectLoaded && _standardDbContext.IsAssemblyTakeoffSupported()
            );

            // The WBS codes, bid codes, layers and extensions views share one guard: not busy,
            // project loaded and a Tsx source.
            _displayWBSCodesCommand = new DelegateCommand(() => DisplayWbsCodes(),
                () => !IsBusy && IsProjectLoaded && DatabaseSource == DimensionTraceUtility.Core.DatabaseSource.Tsx
                );

            _displayBidCodesCommand = new DelegateCommand(() => DisplayBidCodes(),
                () => !IsBusy && IsProjectLoaded && DatabaseSource == DimensionTraceUtility.Core.DatabaseSource.Tsx
                );

            _displayLayersCommand = new DelegateCommand(() => DisplayLayers(),
                () => !IsBusy && IsProjectLoaded && DatabaseSource == DimensionTraceUtility.Core.DatabaseSource.Tsx
                );

            _displayExtensionsCommand = new DelegateCommand(() => DisplayExtensions(),
                    () => !IsBusy && IsProjectLoaded && DatabaseSource == DimensionTraceUtility.Core.DatabaseSource.Tsx
                    );

            // The Sage-database, TSX-file selection and import commands test only IsBusy, not
            // IsProjectLoaded, so they stay available before any project has been loaded.
            _selectSageDatabaseCommand = new DelegateCommand(() => SelectSageDatabase(),
                () => !this.IsBusy
                );

            _selectTsxFileCommand = new DelegateCommand(() => SelectTsxFile(),
                () => !this.IsBusy
                );


            // Takes the CanExportTsxFile method group instead of a lambda. Its result is
            // re-queried whenever a TraceItemSelected message arrives.
            _exportTsxFileCommand = new DelegateCommand(() => ExportTsxFile(),
                CanExportTsxFile);

            _importTsxFileCommand = new DelegateCommand(() => ImportTsxFile(),
                () => !this.IsBusy
                );

            // Always enabled. It calls straight into the view captured by the constructor and
            // skips any view-model state.
            _searchResourceCommand = new DelegateCommand(() => view.OpenSearchPanel(),
                () => true
                );

            // Trace extension variables are offered in Resources mode, and plain extension
            // variables in Extensions mode. The mode therefore decides which of these two toggles
            // can run.
            _showTraceExtensionVariablesCommand = new DelegateCommand(() => ToggleTraceExtensionVariablesViewWindow(),
                () => IsProjectLoaded && 
                      !IsBusy && 
                      DatabaseSource == DimensionTraceUtility.Core.DatabaseSource.Tsx && 
                      ResourceDisplayMode == ResourceDisplayMode.Resources                      
                );

             _showExtensionVariablesCommand = new DelegateCommand(() => ToggleExtensionVariablesViewWindow(),
                () => !IsBusy &&
                      IsProjectLoaded &&
                      DatabaseSource == DimensionTraceUtility.Core.DatabaseSource.Tsx &&
                      ResourceDisplayMode == ResourceDisplayMode.Extensions
                );

            // Passes null instead of a ResourceType, unlike the items and assemblies commands,
            // which pass a specific type.
            _toggleTreelistingCommand = new DelegateCommand(() => RefreshTreelisting(null),
                () => !IsBusy && IsProjectLoaded && ResourceDisplayMode == ResourceDisplayMode.Resources
                );

            // Runs the same refresh as the toggle command, but is enabled only if the cache holds
            // a top-level (Level 0) entry marked hidden. Example: a cache whose only hidden entry
            // has Level 1 leaves this command disabled.
            _showHiddenItemsCommand = new DelegateCommand(() => RefreshTreelisting(null),
                () => !IsBusy && IsProjectLoaded && ResourceDisplayMode == ResourceDisplayMode.Resources 
                && _resourceCollectionCache.Any(a => (a.Level == 0 && a.IsHidden))
                );


            // Mapping history is Sage-only and needs a loaded project.
            _showMappingCommand = new DelegateCommand(() => ShowHistoryMappingWindow(),
                () =>
                !IsBusy &&
                DatabaseSource == DimensionTraceUtility.Core.DatabaseSource.Sage &&
                IsProjectLoaded
                );

            // User preferences are Sage-only but do not require a loaded project.
            _showUserPreferenceCommand = new DelegateCommand(() => ShowUserPreferenceWindow(),
                () =>
                !IsBusy &&
                DatabaseSource == DimensionTraceUtility.Core.DatabaseSource.Sage
                );

            // Column selection applies only to the resource grid, so it needs Resources mode.
            _selectColumnsCommand = new DelegateCommand(() => ShowSelectColumnsWindow(),
                () =>
                !IsBusy &&
                IsProjectLoaded &&
                ResourceDisplayMode == ResourceDisplayMode.Resources
                );

            // Always enabled, like the search command; neither predicate looks at IsBusy.
            _aboutApplicationCommand = new DelegateCommand(() => ShowAboutWindow(),
                () =>
                true
                );

            // Clearing filters needs column filters to be showing, in addition to the usual busy
            // and project-loaded checks.
            _clearFiltersCommand = new DelegateCommand(()=>ClearAllFilters(),
                () => !IsBusy && ShowColumnFilters && IsProjectLoaded);

            // These services are resolved after the commands are built, so the predicates above
            // must not read them at construction time.
            _applicationConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();
            _appDataService = ServiceLocator.Current.GetInstance<IAppDataService>();
            ReferenceDataService = ServiceLocator.Current.GetInstance<IReferenceDataService>();

            // Each registration binds a string key to a handler. The key must match the sender's
            // string exactly, or the notification is never delivered.
            _messageBusService.RegisterToReceiveMessages("TraceExtensionVariableWindowClosed", (object sender, NotificationEventArgs args) =>
            {
                OnTraceExtensionVariableWindowClosed();
            }
            );

            _messageBusService.RegisterToReceiveMessages("ExtensionVariableWindowClosed", (object sender, NotificationEventArgs args) =>
            {
                OnExtensionVariableWindowClosed();
            }
            );

            _messageBusService.RegisterToReceiveMessages("TraceWbsDefaultWindowClosed", (object sender, NotificationEventArgs args) =>
            {
                OnTraceWbsDefaultWindowClosed();
            }
            );

            _messageBusService.RegisterToReceiveMessages("WbsDefaultWindowClosed", (object sender, NotificationEventArgs args) =>
            {
                OnWbsDefaultWindowClosed();
            }
            );

            // Typed registration: the payload reaches the handler as args.Data with the
            // WbsCodeValueModifiedInfo type.
            _messageBusService.RegisterToReceiveMessages<WbsCodeValueModifiedInfo>("WbsDefaultValuesModified", (object sender, NotificationEventArgs<WbsCodeValueModifiedInfo> args) =>
            {
                OnWbsDefaultValueUpdated(args.Data);
            }
            );

            // Forwards the ExtensionVariableModifiedInfo payload; the key string contains a space
            // before the comma only in the source text, not in the key itself.
            _messageBusService.RegisterToReceiveMessages<ExtensionVariableModifiedInfo>("ExtensionVariableModified" , (object sender, NotificationEventArgs<ExtensionVariableModifiedInfo> args) =>
            {
                OnExtensionVariableNameUpdated(args.Data);
            }
            );

             // Only re-evaluates export availability, which makes export depend on the current
             // trace selection.
             _messageBusService.RegisterToReceiveMessages("TraceItemSelected", (object sender, NotificationEventArgs args) =>
            {
                this.ExportTsxFileCommand.RaiseCanExecuteChanged();
            }
            );

            // Carries no payload; the group edit works from the view model's own state.
            _messageBusService.RegisterToReceiveMessages("RequestGroupEdit", (object sender, NotificationEventArgs args) =>
            {
                RequestGroupEdit();
            }
            );

             // Request/response registration: the request arrives as SecondaryTraceItemRequest,
             // and the DimensionTraceInfo produced is returned to the sender through
             // args.Completed. If Completed is never called, the requester gets no result.
             _messageBusService.RegisterToReceiveMessages<SecondaryTraceItemRequest , DimensionTraceInfo>("AddSecondaryMeasurement", (object sender, NotificationEventArgs<SecondaryTraceItemRequest , DimensionTraceInfo> args) =>
            {
                var result = AddSecondaryMeasurement(args.Data);

                args.Completed(result);
            }
            );

             // Receives the DimensionTraceInfo to delete as the payload.
             _messageBusService.RegisterToReceiveMessages<DimensionTraceInfo>("TraceItemDeleted", (object sender, NotificationEventArgs<DimensionTraceInfo> args) =>
            {
                DeleteTraceItem(args.Data);
            }
            );

            _messageBusService.RegisterToReceiveMessages("ColumnCollectionChanged", (object sender, NotificationEventArgs args) =>
            {
                OnColumnCollectionChanged();
            }
            );
            
            // Every inline predicate above except those of the search and about commands requires
            // !IsBusy. Those commands start disabled until IsBusy is cleared.
            IsBusy = true;
        }
        #endregion

         /// <summary>
         /// Every command property follows the same pattern. The getter returns the backing field,
         /// and the setter compares references and raises PropertyChanged only when a different
         /// instance is assigned.
         /// </summary>
         public DelegateCommand AboutApplicationCommand
        {
            get
            {
                return this._aboutApplicationCommand;
            }
            set
            {
                // Reference comparison: assigning the same command again sends no notification.
                if (this._aboutApplicationCommand != value)
                {
                    this._aboutApplicationCommand = value;
                    // The expression form takes the property name from the lambda, so a rename
                    // keeps the notification matched to the property.
                    RaisePropertyChanged(() => AboutApplicationCommand);
                }
            }
        }

        /// <summary>
        /// Bound to the column chooser; its CanExecute requires Resources mode.
        /// </summary>
        public DelegateCommand SelectColumnsCommand
        {
            get
            {
                return this._selectColumnsCommand;
            }
            set
            {
                if (this._selectColumnsCommand != value)
                {
                    this._selectColumnsCommand = value;
                    RaisePropertyChanged(() => SelectColumnsCommand);
                }
            }
        }

        /// <summary>
        /// Replacing this instance makes bindings pick up the new command's CanExecute, since the
        /// UI re-reads the property on notification.
        /// </summary>
        public DelegateCommand ShowUserPreferenceCommand
        {
            get
            {
                return this._showUserPreferenceCommand;
            }
            set
            {
                if (this._showUserPreferenceCommand != value)
                {
                    this._showUserPreferenceCommand = value;
                    RaisePropertyChanged(() => ShowUserPreferenceCommand);
                }
            }
        }

        /// <summary>
        /// The constructor never assigns this backing field, so the getter returns null until the
        /// setter is called.
        /// </summary>
        public DelegateCommand ToggleSelectAllCommand
        {
            get
            {
                return this._toggleSelectAllCommand;
            }
            set
            {
                if (this._toggleSelectAllCommand != value)
                {
                    this._toggleSelectAllCommand = value;
                    RaisePropertyChanged(() => ToggleSelectAllCommand);
                }
            }
        }

        /// <summary>
        /// Exposes the Sage-only mapping history command.
        /// </summary>
        public DelegateCommand ShowMappingCommand
        {
            get
            {
                return this._showMappingCommand;
            }
            set
            {
                if (this._showMappingCommand != value)
                {
                    this._showMappingCommand = value;
                    RaisePropertyChanged(() => ShowMappingCommand);
                }
            }
        }

        /// <summary>
        /// Its enablement depends on the resource cache contents, so refreshing the UI state
        /// depends on a CanExecute re-query after the cache changes.
        /// </summary>
        public DelegateCommand ShowHiddenItemsCommand
        {
            get
            {
                return this._showHiddenItemsCommand;
            }
            set
            {
                if (this._showHiddenItemsCommand != value)
                {
                    this._showHiddenItemsCommand = value;
                    RaisePropertyChanged(() => ShowHiddenItemsCommand);
                }
            }
        }

        /// <summary>
        /// Shares its execute action, RefreshTreelisting(null), with ShowHiddenItemsCommand.
        /// </summary>
        public DelegateCommand ToggleTreelistingCommand
        {
            get
            {
                return this._toggleTreelistingCommand;
            }
            set
            {
                if (this._toggleTreelistingCommand != value)
                {
                    this._toggleTreelistingCommand = value;
                    RaisePropertyChanged(() => ToggleTreelistingCommand);
                }
            }
        }

        /// <summary>
        /// The search command never changes enablement, so binding to it needs no re-query.
        /// </summary>
        public DelegateCommand SearchResourceCommand
        {
            get
            {
                return this._searchResourceCommand;
            }
            set
            {
                if (this._searchResourceCommand != value)
                {
                    this._searchResourceCommand = value;
                    RaisePropertyChanged(() => SearchResourceCommand);
                }
            }
        }

        /// <summary>
        /// Available whenever the view model is not busy.
        /// </summary>
        public DelegateCommand SelectTsxFileCommand
        {
            get
            {
                return this._selectTsxFileCommand;
            }
            set
            {
                if (this._selectTsxFileCommand != value)
                {
                    this._selectTsxFileCommand = value;
                    RaisePropertyChanged(() => SelectTsxFileCommand);
                }
            }
        }

        /// <summary>
        /// Available whenever the view model is not busy, including before any project is loaded.
        /// </summary>
        public DelegateCommand SelectSageDatabaseCommand
        {
            get
            {
                return this._selectSageDatabaseCommand;
            }
            set
            {
                if (this._selectSageDatabaseCommand != value)
                {
                    this._selectSageDatabaseCommand = value;
                    RaisePropertyChanged(() => SelectSageDatabaseCommand);
                }
            }
        }

        /// <summary>
        /// Exposes the items refresh that passes ResourceType.Item.
        /// </summary>
        public DelegateCommand DisplayItemsCommand
        {
            get
            {
                return this._displayItemsCommand;
            }
            set
            {
                if (this._displayItemsCommand != value)
                {
                    this._displayItemsCommand = value;
                    RaisePropertyChanged(() => DisplayItemsCommand);
                }
            }
        }

        /// <summary>
        /// Tsx-only WBS codes view command.
        /// </summary>
        public DelegateCommand DisplayWBSCodesCommand
        {
            get
            {
                return this._displayWBSCodesCommand;
            }
            set
            {
                if (this._displayWBSCodesCommand != value)
                {
                    this._displayWBSCodesCommand = value;
                    RaisePropertyChanged(() => DisplayWBSCodesCommand);
                }
            }
        }


        /// <summary>
        /// Tsx-only bid codes view command.
        /// </summary>
        public DelegateCommand DisplayBidCodesCommand
        {
            get
            {
                return this._displayBidCodesCommand;
            }
            set
            {
                if (this._displayBidCodesCommand != value)
                {
                    this._displayBidCodesCommand = value;
                    RaisePropertyChanged(() => DisplayBidCodesCommand);
                }
            }
        }

        

        /// <summary>
        /// Tsx-only layers view command.
        /// </summary>
        public DelegateCommand DisplayLayersCommand
        {
            get
            {
                return this._displayLayersCommand;
            }
            set
            {
                if (this._displayLayersCommand != value)
                {
                    this._displayLayersCommand = value;
                    RaisePropertyChanged(() => DisplayLayersCommand);
                }
            }
        }

        /// <summary>
        /// Tsx-only extensions view command.
        /// </summary>
        public DelegateCommand DisplayExtensionsCommand
        {
            get
            {
                return this._displayExtensionsCommand;
            }
            set
            {
                if (this._displayExtensionsCommand != value)
                {
                    this._displayExtensionsCommand = value;
                    RaisePropertyChanged(() => DisplayExtensionsCommand);
                }
            }
        }

        /// <summary>
        /// Guarded only by IsBusy, like the two selection commands.
        /// </summary>
        public DelegateCommand ImportTsxFileCommand
        {
            get
            {
                return this._importTsxFileCommand;
            }
            set
            {
                if (this._importTsxFileCommand != value)
                {
                    this._importTsxFileCommand = value;
                    RaisePropertyChanged(() => ImportTsxFileCommand);
                }
            }
        }

        /// <summary>
        /// The TraceItemSelected handler calls RaiseCanExecuteChanged on the instance returned
        /// here, so replacing it reroutes those re-queries to the new command.
        /// </summary>
        public DelegateCommand ExportTsxFileCommand
        {
            get
            {
                return this._exportTsxFileCommand;
            }
            set
            {
                if (this._exportTsxFileCommand != value)
                {
                    this._exportTsxFileCommand = value;
                    // Notifies bindings so the export button attaches to the replacement command.
                    RaisePropertyChanged(() => ExportTsxFileCommand);
                }
            }
        }
    }
}
