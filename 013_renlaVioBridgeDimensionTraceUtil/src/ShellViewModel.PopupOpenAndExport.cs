/*
 * Runs two dialog-driven flows of the shell view model: loading a database picked in a popup, and
 * exporting project trace items to the standard database. Each flow shows a view through
 * _shellService.ShowView, then reads that view's DataContext and DialogResult after it closes.
 * Loading may ask the user before reloading the current database, and applies the default mapping
 * after a successful load. Export filters the current grid's items, rewrites their names with
 * override patterns, records which standard traces were modified, and awaits
 * _standardDbContext.ExportTraceToDb, reporting failures through _messageService.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Windows;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Properties;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using CommonServiceLocator;
using renlaVio.Bridge.Infrastructure;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellViewModel : ViewModelBase<IShellView>
    {
        #region OpenDatabase and Related

        /// <summary>
        /// The method ends without loading if the view is not a database selector, has no
        /// SelectDatabaseViewModel, was not confirmed, or has no database name chosen. The default
        /// mapping is applied only when LoadDatabase reports success and CanApplyDefaultMapping
        /// agrees.
        /// </summary>
        private async void OpenDatabaseForPopup(SelectDatabaseViewModel data)
        {
            var view = _shellService.ShowView(_openDatabaseController);
            if (view is ISelectDatabaseView)
            {
                var viewModel = view.DataContext as SelectDatabaseViewModel;
                if (viewModel == null)
                    return;
                // DialogResult is a nullable bool, so both null and false count as cancelling the
                // dialog.
                if (view.DialogResult != null && (bool)view.DialogResult)
                {
                    if (!string.IsNullOrEmpty(viewModel.SelectedDbNameItem))
                    {
                        // The reload warning appears only when the chosen name equals the current
                        // standard database. Because && short-circuits, choosing a different
                        // database never prompts, and answering No returns before any state is
                        // touched.
                        if (viewModel.SelectedDbNameItem == _standardDbContext.CurrentStandardDatabase && _messageService.ShowYesNoQuestion(null, "You are reloading the existing database. Your current changes will be lost. Okay to continue ?", "Warning") == MessageBoxResult.No)
                        {
                            return;
                        }
                        // History mapping details are reset before the await, so they are cleared
                        // even if the load later fails.
                        LoadHistoryMappingDetails(null);
                        var isSuccess =
                            await LoadDatabase(viewModel.SelectedDbNameItem, DatabaseSource.DanteShared);

                        if (isSuccess && CanApplyDefaultMapping())
                        {
                            ApplyDefaultMapping();
                        }
                    }
                }
            }
        }
        #endregion

        #region Export Related

        /// <summary>
        /// The export dialog must be confirmed; otherwise the method returns before building or
        /// sending an export model.
        /// </summary>
        private async void ExportForUploadToStd(ExportParametersViewModel data)
        {
            var view = _shellService.ShowView(_uploadToStdController) as IExportParametersView;
            if (view == null)
                return;
            var viewModel = view.DataContext as ExportParametersViewModel;
            if (viewModel == null)
                return;

            // Only top-level rows (Level 0) of the grid for the current _viewType that are not
            // secondary trace items and whose StatusId is not 1 are exported. This runs before the
            // dialog result is checked.
            var selectedItems =
                            _projectTraceGridViewModels[_viewType].Where(
                                p => p.Level == 0 && !p.IsSecondaryTraceItem && p.StatusId != 1).ToList();

            List<WbsCode> wbsCodeCollection = null;
            List<DimensionExtension> extensions = null;
            List<StdExt> genericExtensions = null;
            if (view.DialogResult != null && (bool) view.DialogResult)
            {
                var selection = new {_projectSelectedTraceItems = selectedItems};
                if (IsApplyModifications(
                    new
                    {
                        _standardSelectedTraceItems = _standardTraceGridViewModel.ViewModels.Where(p => p.IsItem).ToList()
                    },
                    new {_projectSelectedTraceItems = _projectSelectedTraceItems.ToList()},
                    new
                    {
                        _projectSelectedTracedViewModelsItems =
                            _projectSelectedTracedViewModelsItems.Where(p => p.IsItem).ToList()
                    },
                    selection))
                {
                    // When modifications apply, WBS codes from the standard grid's item rows are
                    // de-duplicated by description, so two items sharing a description contribute
                    // one entry.
                    wbsCodeCollection =
                        _standardTraceGridViewModel.ViewModels.Where(p => p.IsItem)
                            .Select(q => q.WbsCodeInfo)
                            .DistinctBy(p => p.WbsCodeDescription)
                            .ToList();
                    // Extension info is de-duplicated by Description after null entries are
                    // dropped.
                    extensions =
                        _standardTraceGridViewModel.ViewModels.Where(p => p.IsItem && p.ExtensionInfo != null)
                            .Select(q => q.ExtensionInfo)
                            .Where(q => q != null)
                            .DistinctBy(r => r.Description)
                            .ToList();
                }
            }
            else
            {
                return;
            }


            var exportParam = viewModel.GetExportModel();

            exportParam.BridgeTraceParamDetails = selectedItems;

            // ApplyOverridePattern changes the selected items in place and replaces the list with
            // a filtered one. For example, if three items are selected and one resolves to the
            // extension name "<None>", only two are exported.
            exportParam.BridgeTraceParamDetails =
                ApplyOverridePattern(exportParam.BridgeTraceParamDetails);
            exportParam.WbsCodeCollection = wbsCodeCollection;
            exportParam.Extensions = extensions;
            exportParam.GenericExtensions = genericExtensions;

            // Each exported item linked to a standard trace adds a modification record.
            // IsBridgeTraceCurrent is true when the item's own TraceId equals its StandardTraceId.
            // Each Is...Modifed flag is true when the matching override pattern is non-empty.
            foreach (var selectedItem in exportParam.BridgeTraceParamDetails.Where(p => p.StandardTraceId != null))
            {
                exportParam.ModifiedTracesList.AddUnique(new TraceModifiedInfo
                {
                    BaseTraceId = (Guid)selectedItem.StandardTraceId,
                    IsBridgeTraceCurrent = selectedItem.TraceId == selectedItem.StandardTraceId,
                    IsExtensionNameModifed = selectedItem.ExtNameOverRidePatternDescri.IsNotNullOrEmpty(),
                    IsExtensionVariableModifed = selectedItem.ExtOverRidePatternDescri.IsNotNullOrEmpty(),
                    IsTraceNameModifed = selectedItem.TraceNameOverRidePattern.IsNotNullOrEmpty()
                });
            }

            try
            {
                // A null result is reported as a generic error. Exceptions thrown by the export
                // are caught below and shown instead.
                ExportResult exportTask = await _standardDbContext.ExportTraceToDb(exportParam);
                if (exportTask == null)
                {
                    _messageService.ShowError(null, "There is an error while execute your command");
                }
            }
            catch (Exception e)
            {
                _messageService.ShowError(e, null);
            }
        }

        #endregion

        #region Modifications

        /// <summary>
        /// Level-0 items are rewritten first and get no parent. Other items are then rewritten with
        /// their parent, found by matching WorkingBreakDownParentId against TraceId within the same
        /// list; the parent is null when it is not in the list. Only the extension name call passes
        /// the item's Level.
        /// </summary>
        private List<DimensionTraceInfo> ApplyOverridePattern(List<DimensionTraceInfo> selectedItems)
        {
            foreach (var selectedItem in selectedItems.Where(p => p.Level == 0))
            {
                selectedItem.ExtensionName =
                    ApplyPattern(selectedItem.ExtNameOverRidePatternDescri, null,
                        selectedItem.ExtensionName,
                        selectedItem.ItemName,
                        selectedItem.Level);
                selectedItem.Description =
                    ApplyPattern(selectedItem.TraceNameOverRidePattern, null,
                        selectedItem.Description,
                        selectedItem.ItemName);
            }

            foreach (var selectedItem in selectedItems.Where(p => p.Level != 0))
            {
                selectedItem.ExtensionName =
                    ApplyPattern(selectedItem.ExtNameOverRidePatternDescri,
                        selectedItems.FirstOrDefault(
                            q => q.TraceId == selectedItem.WorkingBreakDownParentId), selectedItem.ExtensionName,
                        selectedItem.ItemName,
                        selectedItem.Level);
                selectedItem.Description =
                    ApplyPattern(selectedItem.TraceNameOverRidePattern,
                        selectedItems.FirstOrDefault(
                            q => q.TraceId == selectedItem.WorkingBreakDownParentId), selectedItem.Description,
                        selectedItem.ItemName);
            }
            // Items whose extension name ends up empty or equal to "<None>" are dropped from the
            // returned list.
            return
                selectedItems.Where(p => p.ExtensionName.IsNotNullOrEmpty() && p.ExtensionName != "<None>").ToList();
        }

        /// <summary>
        /// Each argument from the export flow is an anonymous object wrapping one list: standard
        /// items, selected project items, traced project items, and the export selection.
        /// </summary>
        private bool IsApplyModifications(object standardTraceData, object projectTraceData,
           object actualProjectTracedData, dynamic selection)
        {
            return false;
        }
        #endregion

    }
}
