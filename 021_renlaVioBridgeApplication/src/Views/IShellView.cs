using renlaVio.Bridge.Common;
using System.ComponentModel;
using System.Waf.Applications;
using System.Windows;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Main window that hosts every other view.
    /// </summary>
    public interface IShellView : IView
    {
        /// <summary>
        /// Enables or disables user input on the main window.
        /// </summary>
        bool IsMainWindowEnabled { get; set; }

        event System.EventHandler Closed;

        /// <summary>
        /// Lets a handler cancel closing, for example when there are unsaved changes.
        /// </summary>
        event CancelEventHandler Closing;

        /// <summary>
        /// Window bounds and state can be saved and restored through these properties.
        /// </summary>
        double Left { get; set; }

        double Top { get; set; }

        double Width { get; set; }

        double Height { get; set; }

        bool IsMaximized { get; set; }

        /// <summary>
        /// Read-only; while minimized, saving the bounds would record the wrong size.
        /// </summary>
        bool IsMinimized { get; }

        /// <summary>
        /// Width of the navigation bar, kept with the layout.
        /// </summary>
        double NavBarWidth { get; set; }

        /// <summary>
        /// Height of the assignment history panel.
        /// </summary>
        double AssignmentHistoryLayoutHeight { get; set; }

        /// <summary>
        /// Shows or hides the assembly options in the shell.
        /// </summary>
        void SetAssemblyOptionVisibilityState(bool value);

        /// <summary>
        /// Implements the required changes to activate assignment controls
        /// </summary>
        void ActivateAssignmentControls();

        /// <summary>
        /// Implements the required changes to set the assignment mode in review mode
        /// </summary>
        void ActivateAssignmentReviewMode();

        /// <summary>
        /// Brings the currently used assignment view to focus
        /// </summary>
        void ActivateAssignmentView();

        /// <summary>
        /// Implements the required changes to activate Audit Assignment mode
        /// </summary>
        void ActivateAuditAssignmentMode();

        /// <summary>
        /// Implements the required changes to activate automatic assignment mode
        /// </summary>
        void ActivateAutomaticAssignmentMode();

        /// <summary>
        /// Implements the required changes to activate manual assignment mode
        /// </summary>
        void ActivateManualAssignmentMode();

        /// <summary>
        /// Implements the required changes to activate custom assignment mode
        /// </summary>
        void ActivateCustomAssignmentMode(bool isProjectLoaded);

        /// <summary>
        /// Implements the required changes to activate resource listing
        /// </summary>
        void ActivateResources();

        /// <summary>
        /// Close the shell
        /// </summary>
        void Close();

        /// <summary>
        /// Closes all active windows
        /// </summary>
        void HideAllWindows();

        /// <summary>
        /// Implements the required changes to deactivate all assignment mode
        /// </summary>
        void DeactivateAllAssignmentMode();

        /// <summary>
        /// Implements the required changes to hide assignment controls
        /// </summary>
        void HideAssignmentControls();

        /// <summary>
        /// Reloads the assignment screen
        /// </summary>
        void Reload();

        /// <summary>
        /// Saves the layout of the controls on the shell view
        /// </summary>
        void SaveLayout();

        /// <summary>
        /// Restores the layout of the controls on the shell view form their saved state
        /// </summary>
        void RestoreLayout();
        
        /// <summary>
        /// Sets the view to windowed mode
        /// </summary>
        void Show();

        /// <summary>
        /// Exits the applications
        /// </summary>
        void OnExit();

        /// <summary>
        /// Handles the re-rendering when the value of the ResourceTypeInManualMode variable is changed.
        /// </summary>
        void HandleManualModeResourceTypeChange(ResourceType value);

        /// <summary>
        /// Sets the busy state.
        /// </summary>
        /// <param name="isBusy"></param>
        void SetBusyState(bool isBusy);

        /// <summary>
        /// Sets the online help link
        /// </summary>
        void SetHelpKeyWord();

        /// <summary>
        /// Maximizes the user control on the secondary screen.
        /// </summary>
        void MaximizeOnSecondaryScreen(string screenDeviceName);

        /// <summary>
        /// Gets the screen name on which the window is open.
        /// </summary>
        /// <returns></returns>
        string GetCurrentScreenName();

        /// <summary>
        /// Closes the backstage view.
        /// </summary>
        void CloseBackStageView();

        /// <summary>
        /// Updates the display for the custom-mode resource type.
        /// </summary>
        void SetResourceTypeInCustomMode(ResourceType value);

        /// <summary>
        /// Updates the process status
        /// </summary>
        /// <param name="message">The message.</param>
        void UpdateProcessStatus(string message);

        /// <summary>
        /// Updates the process status
        /// </summary>
        /// <param name="statusText">The status text.</param>
        void UpdateProcessStatus(bool isBusy, string statusText, decimal progressValue);

        /// <summary>
        /// Shows the backstage view with the recent list of bridges.
        /// </summary>
        void ShowRecentBridges();

        /// <summary>
        /// Hides the navigation pane.
        /// </summary>
        void HideNavigationPane();

        /// <summary>
        /// Shows the navigation pane.
        /// </summary>
        void ShowNavigationPane();
    }
}
