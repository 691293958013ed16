/*
 * The constructor takes a one-time snapshot of the current user's backup, warning and assignment
 * preferences. SaveSettings copies the snapshot back field by field and calls Save. Because the
 * snapshot is taken at construction, settings changed elsewhere afterwards are not seen. None of
 * the properties raise change notifications; only the WBS link flag calls back into the view.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Settings;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// The user preferences dialog edits copies of the current user's settings; SaveSettings (OK)
    /// writes them back and saves, so a cancelled dialog changes nothing.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(UserPreferencesViewModel))]
    public class UserPreferencesViewModel : ViewModelBase<IUserPreferencesView>
    {
        /// <summary>
        /// The shared settings from the service locator, used both for reading and for saving.
        /// </summary>
        private readonly IBridgeSettings _bridgeSettings;
        private bool _linkSecondaryMeasurementUsingWbsCode;

        [ImportingConstructor]
        public UserPreferencesViewModel(IUserPreferencesView view) : base(view)
        {
            // Assumes User, BackupPreference and AssignmentPreference are already set when the
            // dialog is created.
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
            var user = _bridgeSettings.User;
            BackupFolderPath = user.BackupPreference.BackupFolderPath;
            FixedPartOfFileName = user.BackupPreference.FixedPartOfFileName;
            SeperateFilesByDay = user.BackupPreference.SeperateFilesByDay;
            PromptForUserIdAtStartUp = user.PromptForUserIdAtStartUp;
            ShowWarningOnUnSavedBridgeAssignmentExit = user.ShowWarningOnUnSavedBridgeAssignmentExit;
            ShowWarningOnInvalidNodeSelection = user.ShowWarningOnInvalidNodeSelection;
            ShowWarningForUnSavedPass = user.ShowWarningForUnSavedPass;
            ShowWarningForSelectAtTakeoffDefaults = user.ShowWarningForSelectAtTakeoffDefaults;
            ShowWarningonClosingBridgewithRedCloseButton = user.ShowWarningonClosingBridgewithRedCloseButton;
            ShowWarningforItemDetailTruncationInFullAuto = user.ShowWarningforItemDetailTruncationInFullAuto;
            ShowWarningforItemDetailTruncationInManualMode = user.ShowWarningforItemDetailTruncationInManualMode;
            ShowWarningforDeletedPass = user.ShowWarningforDeletedPass;
            LinkSecondaryMeasurementUsingDesc = user.AssignmentPreference.LinkSecondaryMeasurementUsingDesc;
            // Assigns the field directly so the view is not called from the constructor.
            _linkSecondaryMeasurementUsingWbsCode = user.AssignmentPreference.LinkSecondaryMeasurementUsingWbsCode;
            WbsCodeForSecondaryMeasurementLink = user.AssignmentPreference.WbsCodeForSecondaryMeasurementLink;
        }

        public string BackupFolderPath { get; set; }

        public string FixedPartOfFileName { get; set; }

        public bool SeperateFilesByDay { get; set; }

        public bool PromptForUserIdAtStartUp { get; set; }

        public bool ShowWarningOnUnSavedBridgeAssignmentExit { get; set; }

        public bool ShowWarningOnInvalidNodeSelection { get; set; }

        public bool ShowWarningForUnSavedPass { get; set; }

        public bool ShowWarningForSelectAtTakeoffDefaults { get; set; }

        public bool ShowWarningonClosingBridgewithRedCloseButton { get; set; }

        public bool ShowWarningforItemDetailTruncationInFullAuto { get; set; }

        public bool ShowWarningforItemDetailTruncationInManualMode { get; set; }

        public bool ShowWarningforDeletedPass { get; set; }

        public bool LinkSecondaryMeasurementUsingDesc { get; set; }

        /// <summary>
        /// The WBS code box is enabled only while secondary measurements are linked by WBS code.
        /// </summary>
        public bool LinkSecondaryMeasurementUsingWbsCode
        {
            get => _linkSecondaryMeasurementUsingWbsCode;
            set
            {
                _linkSecondaryMeasurementUsingWbsCode = value;
                // Calls the view on every assignment, even when the value is unchanged, but raises
                // no change notification.
                ViewCore.UpdateSecondaryMeasurementConfigControls();
            }
        }

        public string WbsCodeForSecondaryMeasurementLink { get; set; }

        /// <summary>
        /// Writes the edited values back to the user settings and saves them.
        /// </summary>
        public void SaveSettings()
        {
            // User is read again here, so the values go to whatever user object the settings hold
            // at save time.
            var user = _bridgeSettings.User;
            user.BackupPreference.BackupFolderPath = BackupFolderPath;
            user.BackupPreference.FixedPartOfFileName = FixedPartOfFileName;
            user.BackupPreference.SeperateFilesByDay = SeperateFilesByDay;
            user.PromptForUserIdAtStartUp = PromptForUserIdAtStartUp;
            user.ShowWarningOnUnSavedBridgeAssignmentExit = ShowWarningOnUnSavedBridgeAssignmentExit;
            user.ShowWarningOnInvalidNodeSelection = ShowWarningOnInvalidNodeSelection;
            user.ShowWarningForUnSavedPass = ShowWarningForUnSavedPass;
            user.ShowWarningForSelectAtTakeoffDefaults = ShowWarningForSelectAtTakeoffDefaults;
            user.ShowWarningonClosingBridgewithRedCloseButton = ShowWarningonClosingBridgewithRedCloseButton;
            user.ShowWarningforItemDetailTruncationInFullAuto = ShowWarningforItemDetailTruncationInFullAuto;
            user.ShowWarningforItemDetailTruncationInManualMode = ShowWarningforItemDetailTruncationInManualMode;
            user.ShowWarningforDeletedPass = ShowWarningforDeletedPass;
            user.AssignmentPreference.LinkSecondaryMeasurementUsingDesc = LinkSecondaryMeasurementUsingDesc;
            user.AssignmentPreference.LinkSecondaryMeasurementUsingWbsCode = LinkSecondaryMeasurementUsingWbsCode;
            user.AssignmentPreference.WbsCodeForSecondaryMeasurementLink = WbsCodeForSecondaryMeasurementLink;
            // Persists all settings, not only the fields copied above.
            _bridgeSettings.Save();
        }
    }
}
