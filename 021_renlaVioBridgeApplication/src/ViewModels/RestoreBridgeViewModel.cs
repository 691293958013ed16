/*
 * Init is called first with the DTOs read from the backup; it builds one editable row per bridge
 * and proposes a project name. The view then runs IsProjectDetailsValid and
 * IsSelectedProjectDetailsValid against those rows. RestoreProject runs last: it copies the edited
 * names onto the same DTO objects, sends them to the bridge controller and fills
 * BridgeProjectCollection with what came back. The rows and the DTOs are matched by BridgeId, so
 * each bridge in a backup is expected to have a distinct id. The page and button visibility flags
 * start on the backup-file page with only Next shown, and no method here changes them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Application.Controllers;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// The Restore Project wizard: the bridges read from a project backup are listed, the user
    /// names the project (and each bridge when there are several), and the bridges are restored
    /// through the bridge controller. The bridge to open afterwards is picked from the result.
    /// </summary>
    [Export(typeof(RestoreBridgeViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RestoreBridgeViewModel : ViewModelBase<IRestoreBridgeView>
    {
        /// <summary>
        /// Does the restore and returns the restored bridges; it is the only collaborator passed in
        /// through the MEF constructor besides the view.
        /// </summary>
        private readonly BridgeController _bridgeController;
        private readonly IBridgeDataService _bridgeDataService;
        private readonly IMessageService _messageService;
        /// <summary>
        /// The backup DTOs themselves; RestoreProject writes the new names into these objects
        /// before handing them to the controller.
        /// </summary>
        private List<BridgeExportDto> _backupDataCollection = new List<BridgeExportDto>();
        private ObservableCollection<LinkedBridgeProjectInfo> _linkedBridgeProjectInfoCollection = new ObservableCollection<LinkedBridgeProjectInfo>();
        private ObservableCollection<BridgeSummary> _bridgeProjectCollection = new ObservableCollection<BridgeSummary>();
        private string _projectName;
        /// <summary>
        /// Wizard page flags; only the backup file page is visible at start.
        /// </summary>
        private bool _backupFileVisible = true, _projectDetailsVisible, _addProjectScreenVisible, _projectSavedDialogVisible;
        /// <summary>
        /// Button flags; only Next is visible at start.
        /// </summary>
        private bool _nextActionVisible = true, _backActionVisible, _finishActionVisible;

        [ImportingConstructor]
        public RestoreBridgeViewModel(IRestoreBridgeView view, BridgeController bridgeController) : base(view)
        {
            _bridgeController = bridgeController;
            // The two services come from the service locator, not from the MEF import.
            _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            _messageService = ServiceLocatorHelper.Instance.MessageService;
        }

        /// <summary>
        /// Editable rows shown to the user; each row's BridgeId ties it back to its backup DTO.
        /// </summary>
        public ObservableCollection<LinkedBridgeProjectInfo> LinkedBridgeProjectInfoCollection
        {
            get { return _linkedBridgeProjectInfoCollection; }
            set { _linkedBridgeProjectInfoCollection = value; RaisePropertyChanged(() => LinkedBridgeProjectInfoCollection); }
        }

        /// <summary>The restored bridges, from which the one to open is chosen.</summary>
        public ObservableCollection<BridgeSummary> BridgeProjectCollection
        {
            get { return _bridgeProjectCollection; }
            set { _bridgeProjectCollection = value; RaisePropertyChanged(() => BridgeProjectCollection); }
        }

        public string ProjectName
        {
            get { return _projectName; }
            set { _projectName = value; RaisePropertyChanged(() => ProjectName); }
        }

        /// <summary>
        /// Plain auto-property with no change notification; the view or caller sets it.
        /// </summary>
        public string SelectedBridgeId { get; set; }

        /// <summary>
        /// True only while RestoreProject runs; it raises no change notification.
        /// </summary>
        public bool RestoreInProgress { get; private set; }

        /// <summary>
        /// Set only when a restore returns at least one bridge, and never reset.
        /// </summary>
        public bool ProjectRestoreCompleted { get; private set; }

        public bool BackupFileVisible { get { return _backupFileVisible; } set { _backupFileVisible = value; RaisePropertyChanged(() => BackupFileVisible); } }
        public bool ProjectDetailsVisible { get { return _projectDetailsVisible; } set { _projectDetailsVisible = value; RaisePropertyChanged(() => ProjectDetailsVisible); } }
        public bool AddProjectScreenVisible { get { return _addProjectScreenVisible; } set { _addProjectScreenVisible = value; RaisePropertyChanged(() => AddProjectScreenVisible); } }
        public bool ProjectSavedDialogVisible { get { return _projectSavedDialogVisible; } set { _projectSavedDialogVisible = value; RaisePropertyChanged(() => ProjectSavedDialogVisible); } }
        public bool NextActionVisible { get { return _nextActionVisible; } set { _nextActionVisible = value; RaisePropertyChanged(() => NextActionVisible); } }
        public bool BackActionVisible { get { return _backActionVisible; } set { _backActionVisible = value; RaisePropertyChanged(() => BackActionVisible); } }
        public bool FinishActionVisible { get { return _finishActionVisible; } set { _finishActionVisible = value; RaisePropertyChanged(() => FinishActionVisible); } }

        /// <summary>
        /// Lists the bridges of the backup, all selected, each under its own name, and proposes
        /// the project name stored in the backup.
        /// </summary>
        public void Init(List<BridgeExportDto> bridgeExportFileContentCollection)
        {
            // A null list is treated as empty: there are no rows, and ProjectName ends up null.
            _backupDataCollection = bridgeExportFileContentCollection ?? new List<BridgeExportDto>();
            LinkedBridgeProjectInfoCollection = new ObservableCollection<LinkedBridgeProjectInfo>(_backupDataCollection.Select(data => new LinkedBridgeProjectInfo
            {
                BridgeId = data.Bridge.BridgeId,
                BridgeName = data.Bridge.Name,
                NewBridgeName = data.Bridge.Name,
                IsSelected = true
            }));
            // Takes the first non-empty name in backup order, skipping null preferences; for
            // example [null, "", "East"] gives "East", and no name at all gives null.
            ProjectName = _backupDataCollection.Select(data => data.BridgeExportPreference?.ProjectName).FirstOrDefault(name => !string.IsNullOrEmpty(name));
        }

        /// <summary>
        /// A project name is required. With one bridge the bridge takes the project name; with
        /// several, a blank bridge name becomes "Project(n)".
        /// </summary>
        public bool IsProjectDetailsValid()
        {
            // A name of only spaces counts as missing.
            if (string.IsNullOrWhiteSpace(ProjectName))
            {
                _messageService.ShowError("Please enter Project Name");
                return false;
            }
            // A single bridge always takes the project name, replacing whatever was typed for it.
            if (LinkedBridgeProjectInfoCollection.Count == 1)
            {
                LinkedBridgeProjectInfoCollection[0].NewBridgeName = ProjectName;
                return true;
            }
            // The suffix is the row position among all rows, ticked or not; with "River" and the
            // second of three names blank, that row becomes "River(2)".
            for (var i = 0; i < LinkedBridgeProjectInfoCollection.Count; i++)
            {
                if (string.IsNullOrWhiteSpace(LinkedBridgeProjectInfoCollection[i].NewBridgeName))
                    LinkedBridgeProjectInfoCollection[i].NewBridgeName = string.Format("{0}({1})", ProjectName, i + 1);
            }
            return true;
        }

        /// <summary>
        /// At least one bridge is selected, and the selected bridges' new names are neither blank,
        /// repeated nor already in the database.
        /// </summary>
        public bool IsSelectedProjectDetailsValid()
        {
            // Only ticked rows are checked, so unticked rows may keep blank or clashing names.
            var selected = LinkedBridgeProjectInfoCollection.Where(info => info.IsSelected).ToList();
            if (!selected.Any())
            {
                _messageService.ShowError("Please select at least one bridge to restore.");
                return false;
            }
            // Names are compared with ordinary string equality, so "Deck" and "deck" are not
            // treated as repeats; the first repeated group found is reported.
            var repeated = selected.GroupBy(info => info.NewBridgeName).FirstOrDefault(group => group.Count() > 1);
            if (repeated != null)
            {
                _messageService.ShowError(string.Format("The Bridge Name {0} is already in use. Please specify a different project name.", repeated.Key));
                return false;
            }
            foreach (var info in selected)
            {
                if (string.IsNullOrWhiteSpace(info.NewBridgeName))
                {
                    _messageService.ShowError("Bridge name cannot be empty.");
                    return false;
                }
                // Runs one database lookup per selected row and stops at the first name that is
                // found.
                if (_bridgeDataService.GetBridgeByName(info.NewBridgeName) != null)
                {
                    _messageService.ShowError(string.Format("Bridge with the name '{0}' already exists in the database.", info.NewBridgeName) + "\nPlease specify a different name.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Restores the selected bridges under their new names, the estimate and takeoff project
        /// under the project name (suffixed when there are several). True when a bridge was
        /// restored; the restored bridges are then offered for opening.
        /// </summary>
        public async Task<bool> RestoreProject()
        {
            RestoreInProgress = true;
            try
            {
                // Keeps backup order, not row order, and includes only DTOs whose row is ticked.
                var selected = _backupDataCollection.Where(data => LinkedBridgeProjectInfoCollection.Any(info => info.IsSelected && info.BridgeId == data.Bridge.BridgeId)).ToList();
                for (var i = 0; i < selected.Count; i++)
                {
                    // Numbered over the selected bridges only: two selected with "River" become
                    // "River(1)" and "River(2)", and one selected stays "River".
                    var name = selected.Count > 1 ? string.Format("{0}({1})", ProjectName, i + 1) : ProjectName;
                    // The bridge name comes from the user's row, not from the project name.
                    selected[i].NewBridgeName = LinkedBridgeProjectInfoCollection.First(info => info.BridgeId == selected[i].Bridge.BridgeId).NewBridgeName;
                    selected[i].NewEstimateName = name;
                    selected[i].NewTkoProjectName = name;
                    // The stored preference name is overwritten on the DTO, so
                    // _backupDataCollection holds the new name afterwards.
                    if (selected[i].BridgeExportPreference != null)
                        selected[i].BridgeExportPreference.ProjectName = name;
                }
                // An exception from the controller propagates to the caller once the finally block
                // has run.
                var restored = await _bridgeController.RestoreProject(selected);
                // On a null or empty result the pick list and ProjectRestoreCompleted are left
                // unchanged.
                if (restored == null || !restored.Any())
                    return false;
                // Sorted by bridge name for the list of bridges to open.
                BridgeProjectCollection = new ObservableCollection<BridgeSummary>(restored.OrderBy(bridge => bridge.Name));
                ProjectRestoreCompleted = true;
                return true;
            }
            finally
            {
                // Cleared on success, on a false result and on an exception alike.
                RestoreInProgress = false;
            }
        }
    }
}
