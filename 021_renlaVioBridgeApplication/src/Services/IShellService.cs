using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using System.ComponentModel;
using System.Windows.Input;
using System.Collections.Generic;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.EstimatingInterface;
using System.Waf.Applications;
using renlaVio.Bridge.Infrastructure.Settings;
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.Application.Services
{
    /// <summary>
    /// This interface provides navigation with the other view models which are using 
    /// the ShellView as its container.
    /// </summary>
    public interface IShellService : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts a search.
        /// </summary>
        ICommand SearchResourceCommand { get; set; }

        /// <summary>
        /// Exits the application.
        /// </summary>
        ICommand ExitCommand { get; set; }

        /// <summary>
        /// Checks whether a newer release of the application is available.
        /// </summary>
        ICommand CheckForUpdatesCommand { get; set; }

        /// <summary>
        /// Starts a new bridge workspace.
        /// </summary>
        ICommand NewCommand { get; set; }

        /// <summary>
        /// Edits the current workspace preferences.
        /// </summary>
        ICommand EditCommand { get; set; }

        /// <summary>
        /// Opens an existing bridge workspace.
        /// </summary>
        ICommand OpenCommand { get; set; }

        /// <summary>
        /// Closes the currently loaded project without exiting the application.
        /// </summary>
        ICommand CloseProjectCommand { get; set; }

        /// <summary>
        /// Closes the current bridge and then opens the linked estimate.
        /// </summary>
        ICommand CloseBridgeAndOpenEstimateCommand { get; set; }

        /// <summary>
        /// Switches the resource listing to show estimating items.
        /// </summary>
        ICommand DisplayItemsCommand { get; set; }

        /// <summary>
        /// Switches the resource listing to show estimating assemblies.
        /// </summary>
        ICommand DisplayAssembliesCommand { get; set; }

        /// <summary>
        /// Loads the shell layout used for manual assignment.
        /// </summary>
        ICommand LoadManualAssignmentLayoutCommand { get; set; }

        /// <summary>
        /// Loads the shell layout used for automatic assignment.
        /// </summary>
        ICommand LoadAutomaticAssignmentLayoutCommand { get; set; }

        /// <summary>
        /// Loads the shell layout used for reviewing existing assignments.
        /// </summary>
        ICommand LoadAssignmentReviewLayoutCommand { get; set; }
        
        /// <summary>
        /// Drills down into the selected resource.
        /// </summary>
        ICommand DrillDownCommand { get; set; }

        /// <summary>
        /// Creates a backup of the whole bridge workspace.
        /// </summary>
        ICommand BackupBridgeCommand { get; set; }

        /// <summary>
        /// Restores a backup file.
        /// </summary>
        ICommand RestoreBridgeCommand { get; set; }

        /// <summary>
        /// Archives the current bridge project to the specified location.
        /// </summary>
        ICommand BackupProjectCommand { get; set; }

        /// <summary>
        /// Copies linked projects to another location.
        /// </summary>
        ICommand CopyProjectCommand { get; set; }

        /// <summary>
        /// Restores a previously archived bridge project.
        /// </summary>
        ICommand RestoreProjectCommand { get; set; }

        /// <summary>
        /// Export Assignment History as a flat file.
        /// </summary>
        ICommand ExportAssignmentHistoryCommand { get; set; }

        /// <summary>
        /// Import Assignment History to Tko project as historical data.
        /// </summary>
        ICommand ImportAssignmentHistoryCommand { get; set; }

        /// <summary>
        /// Installs a single software license.
        /// </summary>
        ICommand InstallSoftwareLicenseCommand { get; set; }

        /// <summary>
        /// Enables the multi sign in functionality of the application.
        /// </summary>
        ICommand InstallMultipleLicenseCommand { get; set; }

        /// <summary>
        /// Enables enters the signed in user id for query.
        /// </summary>
        ICommand UpdateCurrentUserIdCommand { get; set; }

        /// <summary>
        /// Checks out the license currently in use.
        /// </summary>
        ICommand CheckOutCurrentLicenseCommand { get; set; }

        /// <summary>
        /// Edits the user preferences.
        /// </summary>
        ICommand EditUserPreferencesCommand { get; set; }

        /// <summary>
        /// Opens a bridge chosen from the recent list.
        /// </summary>
        ICommand OpenRecentBridgeCommand { get; set; }

        /// <summary>
        /// Removes an entry from the recent bridge list without deleting the bridge itself.
        /// </summary>
        ICommand RemoveRecentBridgeCommand { get; set; }

        /// <summary>
        /// Opens a help file.
        /// </summary>
        ICommand HelpCommand { get; set; }

        /// <summary>
        /// Clears the stored takeoff assignment counts.
        /// </summary>
        ICommand ClearAssignmentCountCommand { get; set; }

        /// <summary>
        /// Recalculates the takeoff assignment counts.
        /// </summary>
        ICommand RefreshAssignmentCountCommand { get; set; }

        /// <summary>
        /// Displays the online help.
        /// </summary>
        ICommand DisplayOnlineHelpCommand { get; set; }

        /// <summary>
        /// Displays the essential help for the bridge.
        /// </summary>
        ICommand DisplayBridgeEssentialHelpCommand { get; set; }

        /// <summary>
        /// Displays usage tips for the bridge.
        /// </summary>
        ICommand DisplayBridgeTipsCommand { get; set; }

        /// <summary>
        /// Opens the dialog to view detailed information about whats new in the software.
        /// </summary>
        ICommand NotificationCommand { get; set; }

        /// <summary>
        /// Opens the about screen.
        /// </summary>
        ICommand AboutApplicationCommand { get; set; }

        /// <summary>
        /// Protects sensitive bridge data
        /// </summary>
        ICommand ProtectBridgeDataCommand { get; set; }

        ///<summary>
        ///Flag to determine if an assignment request is currently busy
        ///</summary>
        bool IsAssignmentBusy { get; set; }

        /// <summary>
        /// Flag to determine if assignment request is currently being autoassigned
        /// before opening ItemDetailView
        /// </summary>
        bool LoadingAutoAssignmentRequest { get; set; }

        /// <summary>
        /// Flag to determine if the processing job is being carried out in auto mode
        /// </summary>
        bool IsProcessingInAutoMode { get; set; }

        /// <summary>
        /// Represents the text to be displayed in the status bar center
        /// </summary>
        string StatusbarCenterText { get; set; }

        /// <summary>
        /// Represents the current operational mode in the assignment view
        /// </summary>
        AssignmentViewOperationMode AssignmentViewOperationMode { get; set; }

        /// <summary>
        /// Represents the current operational mode in the assignment view
        /// </summary>
        RootAssignmentViewOperationMode RootAssignmentViewOperationMode { get; set; }

        /// <summary>
        /// Resource type, item or assembly, shown while in manual assignment mode.
        /// </summary>
        ResourceType ResourceTypeInManualMode { get; set; }

        /// <summary>
        /// Resource type shown while in custom mode; prefer SetResourceTypeInCustomMode so the tree
        /// refresh can be suppressed.
        /// </summary>
        ResourceType ResourceTypeInCustomMode { get; set; }

        /// <summary>
        /// Title shown on the main window.
        /// </summary>
        string ApplicationTitle { get; set; }

        /// <summary>
        /// True while a bridge project is open; commands that need a project depend on this.
        /// </summary>
        bool IsProjectLoaded { get; set; }

        /// <summary>
        /// True while an assignment is being edited, as distinct from being reviewed.
        /// </summary>
        bool IsAssignmentInProgress { get; set; }

        /// <summary>
        /// Identifier of the assembly resource currently being assigned.
        /// </summary>
        string CurrentAssemblyResourceId { get; set; }

        /// <summary>
        /// True while assignments are being reviewed.
        /// </summary>
        bool IsAssignmentReviewInProgress { get; set; }

        /// <summary>
        /// View currently hosted in the shell's main region.
        /// </summary>
        IView CurrentView { get; set; }

        IView ItemDetailsView { get; set; }

        IView ResourceListingView { get; set; }

        IView ReviewItemListingView { get; set; }

        /// <summary>
        /// Overall busy flag for the shell, separate from IsAssignmentBusy.
        /// </summary>
        bool IsBusy { get; set; }

        /// <summary>
        /// Read-only list of recent bridges; change it only through the recent bridge commands.
        /// </summary>
        ReadOnlyObservableCollection<RecentBridge> RecentBridgeCollection { get; set; }

        /// <summary>
        /// Layout options offered in the assignment listing.
        /// </summary>
        ObservableCollection<AssignmentListingConfiguration> AssignmentListingViewOptionCollection { get; set; }

        /// <summary>
        /// Hierarchy used to group review items.
        /// </summary>
        ResourcrenlaVioDisplayHierarchy ReviewItemDisplayHierarchy { get; set; }

        /// <summary>
        /// Name of the assignment listing option currently selected.
        /// </summary>
        string SelectedAssignmentListingViewOption { get; set; }
        
        /// <summary>
        /// When true, selecting a takeoff object here also selects it in the source takeoff
        /// application.
        /// </summary>
        bool SyncSelectedTakeoffObjectInSource { get; set; }

        /// <summary>
        /// Enables or disables the main window, for example while a modal operation runs.
        /// </summary>
        bool IsMainWindowEnabled { get; set; }

        /// <summary>
        /// Filters applied to the history screen; the list is changed in place because there is no
        /// setter.
        /// </summary>
        List<CatalogFilter> HistoryScreenFilter { get; }

        /// <summary>
        /// Resource tree node that currently has focus.
        /// </summary>
        ResourceItemTreeRecord FocussedResourceItemNode { get; set; }

        /// <summary>
        /// Shows or hides the secondary measurements panel.
        /// </summary>
        bool ShowSecondaryMeasurements { get; set; }

        /// <summary>
        /// Review node whose secondary measurements are on display.
        /// </summary>
        ReviewItemNodeDto CurrentSecondaryMeasurementReviewItemNode { get; set; }

        /// <summary>
        /// Kind of assignment history currently selected.
        /// </summary>
        Common.AssignmentHistoryType SelectedAssignmentHistoryType { get; set; }
        /// <summary>
        /// Resets the shell state after a bridge project is closed.
        /// </summary>
        void OnBridgeProjectClosed();

        /// <summary>
        /// Brings the currently used assignment view to focus
        /// </summary>
        void ActivateAssignmentView();

        /// <summary>
        /// Closes the assignment view; returns false when the close does not happen. onlyIfUnsaved
        /// restricts the close to views with unsaved changes, and forceClose skips the checks.
        /// </summary>
        bool CloseAssignmentView(bool onlyIfUnsaved = false, bool forceClose = false, bool isAssignmentCancelled = true);

        /// <summary>
        /// Closes the current view; returns false when it stays open. hideAll also hides every
        /// other window.
        /// </summary>
        bool CloseCurrentView(bool onlyIfUnsaved = false, bool forceClose = false, bool hideAll = false);

        /// <summary>
        /// Closes all active windows
        /// </summary>
        void HideAllWindows();

        /// <summary>
        /// Exits the application
        /// </summary>
        void OnExit();

        /// <summary>
        /// Sets the custom-mode resource type; pass suppressTreeRefresh to avoid reloading the tree
        /// when several changes are batched.
        /// </summary>
        void SetResourceTypeInCustomMode(ResourceType value, bool suppressTreeRefresh = false);
        /// <summary>
        /// Sets the root operation mode, with an optional suppression of the tree refresh as above.
        /// </summary>
        void SetRootAssignmentViewOperationMode(RootAssignmentViewOperationMode value, bool suppressTreeRefresh = false);
        /// <summary>
        /// Hides the navigation pane of the shell.
        /// </summary>
        void HideNavigationPane();
        /// <summary>
        /// Shows the navigation pane of the shell.
        /// </summary>
        void ShowNavigationPane();
    }
}
