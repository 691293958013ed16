/*
 * Wires the shell's import and export assignment-history commands to modal dialogs, and gives
 * other code two operations: deleting history records and checking full automatic mappings. The
 * constructor builds both commands, hands them to the shell service, and subscribes to the bridge
 * loaded and closed messages so that the commands' enabled state is checked again. Import first
 * asks for a file and passes its path to the import view model, while export opens its dialog
 * directly. Deletion and the mapping check both go through the estimate cache, which deletion
 * clears after the data service has written.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using CommonServiceLocator;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;

namespace renlaVio.Bridge.Application.Controllers
{
    /// <summary>
    /// Assignment history of the loaded bridge: the shell's import and export commands, deleting
    /// history records and the single-mapping check of full automatic submission.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AssignmentHistoryController : Controller
    {
        private readonly IShellService _shellService;
        private readonly IBridgeDataService _bridgeDataService;
        private readonly IEstimateCacheService _estimateCacheService;
        private readonly IMessageBusService _messageBusService;
        private readonly DelegateCommand _importAssignmentHistoryCommand;
        private readonly DelegateCommand _exportAssignmentHistoryCommand;

        [ImportingConstructor]
        public AssignmentHistoryController(IShellService shellService, IMessageBusService messageBusService)
        {
            _shellService = shellService;
            _messageBusService = messageBusService;
            _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            _estimateCacheService = ServiceLocatorHelper.Instance.EstimateCacheService;
            // Both commands are enabled only while a project is loaded and the shell is not busy;
            // they are stored on the shell service so the shell can expose them.
            _importAssignmentHistoryCommand = new DelegateCommand(ImportAssignmentHistory, () => _shellService.IsProjectLoaded && !_shellService.IsBusy);
            _exportAssignmentHistoryCommand = new DelegateCommand(ExportAssignmentHistory, () => _shellService.IsProjectLoaded && !_shellService.IsBusy);
            _shellService.ImportAssignmentHistoryCommand = _importAssignmentHistoryCommand;
            _shellService.ExportAssignmentHistoryCommand = _exportAssignmentHistoryCommand;
            // CanExecute reads shell state that raises no change on these commands, so loading or
            // closing a bridge must re-query it through RefreshCommands.
            _messageBusService.RegisterToReceiveMessages("BridgeLoaded", (sender, args) => RefreshCommands());
            _messageBusService.RegisterToReceiveMessages("BridgeClosed", (sender, args) => RefreshCommands());
        }

        /// <summary>
        /// Deletes the given history records of the current catalog and drops the cached history,
        /// so the next read sees the deletion.
        /// </summary>
        public void DeleteAssignmentHistory(IEnumerable<AssignmentHistory> assignmentHistoryCollection)
        {
            _bridgeDataService.DeleteAssignmentHistory(assignmentHistoryCollection);
            // The cache is cleared after the delete, so later reads through it load the records
            // again.
            _estimateCacheService.ClearAssignmentHistoryCache();
        }

        /// <summary>
        /// True when a takeoff type of the takeoff system is mapped by more than one full automatic
        /// history record, which a single-assignment full automatic run cannot submit. The message
        /// lists those takeoff types.
        /// </summary>
        public bool HasMultipleFullAutoMappings(string catalogId, string estSystemId, string tkoSystemId, out string errorMessage)
        {
            // A null result from the cache is treated as no records, which gives false and an
            // empty message.
            var records = _estimateCacheService.GetCurrentAssignmentHistoryRecords(catalogId, estSystemId, tkoSystemId) ?? new List<AssignmentHistorySummary>();
            // Example: full automatic records for the types Wall, Wall and Door group into Wall
            // twice and Door once, so only Wall is kept; records of other history types never
            // count.
            var types = records.Where(record => record.AssignmentHistoryType == Common.AssignmentHistoryType.FullyAutomatic)
                               .GroupBy(record => record.TakeoffObjectType)
                               .Where(group => group.Count() > 1)
                               .Select(group => group.Key)
                               .ToList();
            errorMessage = string.Join(", ", types);
            return types.Any();
        }

        private void ImportAssignmentHistory()
        {
            var fileDialogService = ServiceLocator.Current.GetInstance<IFileDialogService>();
            var result = fileDialogService.ShowOpenFileDialog(new FileType(Resources.AssignmentHistoryLabel, Constants.AssignmentHistoryFileExtension));
            // A cancelled or invalid file choice ends the import without opening the dialog.
            if (!result.IsValid)
                return;
            var viewModel = ServiceLocator.Current.GetInstance<ImportAssignmentHistoryViewModel>();
            viewModel.SetFilePath(result.FileName);
            // The import view model is disposed when its dialog closes.
            ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog(viewModel.View as IImportAssignmentHistoryView, viewModel, vm => vm.Dispose());
        }

        private void ExportAssignmentHistory()
        {
            var viewModel = ServiceLocator.Current.GetInstance<ExportAssignmentHistoryViewModel>();
            // The close callback does nothing here, unlike the import dialog's, which disposes its
            // view model.
            ServiceLocatorHelper.Instance.ModalDialogService.ShowDialog(viewModel.View as IExportAssignmentHistoryView, viewModel, vm => { });
        }

        private void RefreshCommands()
        {
            _importAssignmentHistoryCommand.RaiseCanExecuteChanged();
            _exportAssignmentHistoryCommand.RaiseCanExecuteChanged();
        }
    }
}
