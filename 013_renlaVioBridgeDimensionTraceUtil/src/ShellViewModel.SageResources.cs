/*
 * Startup helpers for the shell view model: they reconcile saved default variable mappings with
 * the Sage database, and they load its assemblies and items as dimension trace items.
 * LoadDatabaseSettings seeds a default mapping for each WBS code not yet mapped or deliberately
 * removed. It then drops every mapping whose source variable no longer exists and warns the user
 * about them. LoadSageStandardDb opens a standard database and notifies the config and data
 * services. AddSageDbResources then walks the assembly and item hierarchies on background tasks
 * and sends each leaf row through InitTraceItem, which fills defaults, registers the item and sets
 * its status through UpdateStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using renlaVio.Bridge.Infrastructure.Logging;
using System.Collections.ObjectModel;
using System.Windows.Input;
using AssignmentHistoryType = renlaVio.Bridge.DimensionTraceUtility.Core.Model.AssignmentHistoryType;


namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellViewModel : ViewModelBase<IShellView>
    {
        #region Methods

        #region Startup
        
        /// <summary>
        /// Syncs the auto item and resource variable mappings in application config with the WBS
        /// codes and variables in the current database, saving only when something changed.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            // The list starts empty until defaults have been added once, so the first run builds
            // the item mappings purely from the WBS codes.
            var itemVariableCollection = new List<ItemVariableAssignment>();
            if (_applicationConfigService.IsDefaultMappingAdded())
                itemVariableCollection = _applicationConfigService.GetAutoItemVariableMappingCollection();

            #region WBS code        
            var wbsCollection = _appDataService.GetAlternateAndWbsCodes();
            if (wbsCollection != null)
            {
                var removedItemVariableCollection = _applicationConfigService.GetRemovedAutoItemVariableMappingCollection();
                var newWbs = false;
                foreach (var wbsItem in wbsCollection)
                {
                    
                    // Matching is by description against ToVariableName, ignoring case. A code
                    // whose name matches a removed mapping is skipped, so a default the user
                    // deleted is not re-created on the next start. For example, a removed mapping
                    // to "Concrete" suppresses a WBS code described as "concrete".
                    var activeMapping = itemVariableCollection.FirstOrDefault(a => String.Equals(a.ToVariableName, wbsItem.Description, StringComparison.InvariantCultureIgnoreCase));
                    var removedMapping = removedItemVariableCollection.FirstOrDefault(a => String.Equals(a.ToVariableName, wbsItem.Description, StringComparison.InvariantCultureIgnoreCase));
                    if (activeMapping == null && removedMapping == null)
                    {
                        newWbs = true;
                        itemVariableCollection.Add(new ItemVariableAssignment()
                        {
                            FromVariableName = wbsItem.Description,
                            ToVariableName = wbsItem.Description
                        });
                    }
                }
                // Config is written only when at least one new WBS mapping was appended.
                if (newWbs)
                    _applicationConfigService.SaveAutoItemVariableMappingCollection(itemVariableCollection);
            }
            #endregion
            // The flag is set even when no WBS codes came back, and the list is then re-read from
            // config so the checks below work on what is persisted.
            _applicationConfigService.UpdateDefaultMappingAdded(true);
            itemVariableCollection = _applicationConfigService.GetAutoItemVariableMappingCollection();
            var resourceVariableCollection = _applicationConfigService.GetAutoResourceVariableMappingCollection();
            var existingVariables = _appDataService.GetAllTkoVariables();
            var removedFromVariableCollection = new List<string>();

            #region Check variable existing in sage
            foreach (var item in itemVariableCollection)
            {
                // A mapping is kept only if its FromVariableName matches an existing variable
                // name, ignoring case.
                if (!existingVariables.Any(a => string.Equals(a.VariableName, item.FromVariableName, StringComparison.InvariantCultureIgnoreCase)))
                {
                    removedFromVariableCollection.Add(item.FromVariableName);
                }
            }
            foreach (var item in resourceVariableCollection)
            {
                if (!existingVariables.Any(a => string.Equals(a.VariableName, item.FromVariableName, StringComparison.InvariantCultureIgnoreCase)))
                {
                    removedFromVariableCollection.Add(item.FromVariableName);
                }
            }
            // The same source name can appear in both item and resource mappings, so duplicates
            // are collapsed before the warning is built. Distinct uses ordinal string equality, so
            // names that differ only in case stay separate.
            removedFromVariableCollection = removedFromVariableCollection.Distinct().ToList();
            if (removedFromVariableCollection.Any())
            {
                // The cursor override is cleared so the warning dialog shows a normal cursor. It
                // is set back to the wait cursor once the dialog is closed.
                Mouse.OverrideCursor = null;
                // Only the wording changes between one missing code and several. Both messages
                // join the names with commas inside bold markup.
                if (removedFromVariableCollection.Count == 1)
                {
                    _messageService.ShowWarning($"The WBS code <b>'{String.Join(",", removedFromVariableCollection)}'</b> is not found in the Sage database. The DEFAULT mappings using the missing WBS code will be removed.");
                }
                else
                {
                    _messageService.ShowWarning($"The following WBS codes <b>'{String.Join(",", removedFromVariableCollection)}'</b> are not found in the Sage database. The DEFAULT mappings using the missing WBS codes will be removed.");
                }                
                // The removed names were taken from these same mappings, so the exact,
                // case-sensitive Contains check still removes every affected mapping.
                resourceVariableCollection = resourceVariableCollection.Where(a => !removedFromVariableCollection.Contains(a.FromVariableName)).ToList();
                itemVariableCollection = itemVariableCollection.Where(a => !removedFromVariableCollection.Contains(a.FromVariableName)).ToList();
                Mouse.OverrideCursor = Cursors.Wait;
                _applicationConfigService.SaveAutoItemVariableMappingCollection(itemVariableCollection);
                _applicationConfigService.SaveAutoResourceVariableMappingCollection(resourceVariableCollection);
            }
            #endregion
        }
        

        /// <summary>
        /// Fills only the properties of a leaf trace item that are still unset, then hands it to
        /// the data service and sets its status. The style arguments are shared across callers, and
        /// secondaryTraceItem is passed through unchanged.
        /// </summary>
        private void InitTraceItem(DimensionTraceInfo traceItem,
            ImageItem lineStyle,
            ImageItem pointStyle,
            ImageItem fillStyle,
            ImageItem descQuantityStyle,
            bool secondaryTraceItem = false)
        {
            if (traceItem.DefaultPointStyle ==  null)
                traceItem.DefaultPointStyle = pointStyle;
            if (traceItem.DefaultLineStyle == null)
                traceItem.DefaultLineStyle = lineStyle;
            if (traceItem.DefaultFillStyle == null)
                traceItem.DefaultFillStyle = fillStyle;
            if (traceItem.DescQuantity == null)
                traceItem.DescQuantity = descQuantityStyle;
            // A color with all four channels at zero, which is the default value, counts as unset
            // and gets a random color. An explicit transparent black therefore cannot be kept.
            if (traceItem.DefaultPointColor.A == 0 && traceItem.DefaultPointColor.R == 0 &&
                traceItem.DefaultPointColor.G == 0 && traceItem.DefaultPointColor.B == 0)
                traceItem.DefaultPointColor = ReferenceDataService.GetRandomColor();
            if (traceItem.DefaultLineColor.A == 0 && traceItem.DefaultLineColor.R == 0 &&
                traceItem.DefaultLineColor.G == 0 && traceItem.DefaultLineColor.B == 0)
                traceItem.DefaultLineColor = ReferenceDataService.GetRandomColor();
            if (traceItem.DefaultFillColor.A == 0 && traceItem.DefaultFillColor.R == 0 &&
                traceItem.DefaultFillColor.G == 0 && traceItem.DefaultFillColor.B == 0)
                traceItem.DefaultFillColor = ReferenceDataService.GetRandomColor();
            // The data type list is rebuilt from the item's unit when it is null or empty.
            if (traceItem.DataTypeCollection == null || !traceItem.DataTypeCollection.Any())
                traceItem.DataTypeCollection = ReferenceDataService.GetDataTypeCollection(traceItem.SagrenlaVioUnit);

            // The data service initializes and stores the item before UpdateStatus runs, so the
            // status is computed on the registered item.
            _appDataService.InitTraceItem(traceItem, secondaryTraceItem);
            _appDataService.AddTraceItem(traceItem);
            UpdateStatus(traceItem);
        }

        /// <summary>
        /// For a Tsx source, validity alone decides the status and the selection. For other
        /// sources, only items that have no formula and already have a data type become
        /// auto-mapped. Every item is still passed to UpdateTraceItem, whatever its mapping state.
        /// </summary>
        private void UpdateStatus(DimensionTraceInfo traceItem)
        {
            
            if (DatabaseSource == DatabaseSource.Tsx)
            {
                if (traceItem.IsValid)
                {
                    traceItem.StatusId = (int)Status.Valid;
                    traceItem.IsSelected = true;
                }
                else
                {
                    traceItem.StatusId = (int)Status.Error;
                    traceItem.IsSelected = false;
                }
            }
            else
            {
                if (!traceItem.HasFormula)
                {
                    if (traceItem.DataType != null)
                    {
                        // Assignment history is loaded before its type is set to Modified, because
                        // that type is written onto the loaded history.
                        _appDataService.LoadAssignmentHistory(traceItem);
                        traceItem.StatusId = (int)Status.AutoMapped;
                        traceItem.AssignmentHistory.AssignmentHistoryType = AssignmentHistoryType.Modified;
                        traceItem.IsAutoMapped = true;
                        if (traceItem.IsValid && traceItem.StatusId == (int)Status.AutoMapped)
                            traceItem.IsSelected = true;
                    }
                }
                _appDataService.UpdateTraceItem(traceItem);
            }
        }

        /// <summary>
        /// The standard database is loaded first. The config and data services are notified only
        /// after it finishes, so they react to the new database.
        /// </summary>
        private async Task LoadSageStandardDb(string standardDbName, Action<string> updateProgress = null)
        {
            await _standardDbContext.LoadStandardDb(standardDbName);
            _applicationConfigService.OnDatabaseChanged();
            _appDataService.OnDatabaseChanged();
        }

        /// <summary>
        /// Builds trace items for the current database: first the assembly groups and assemblies
        /// (only when the database supports assembly takeoff), then the item groups, phases and
        /// items. Cancellation is only written to the console, and any other failure is logged and
        /// shown to the user.
        /// </summary>
        private async Task AddSageDbResources(Action<string> updateProgress = null)
        {
            try
            {
                // All items share the solid line style and the default quantity style. Point and
                // fill styles are re-randomized per assembly group and per item phase, so the
                // leaves under one group or phase look alike.
                var lineStyle = ReferenceDataService.LineStyleItemCollection.FirstOrDefault(a => a.Id == (int)LineStyle.SolidLine);
                var pointStyle = ReferenceDataService.GetRandomPointStyle();
                var fillStyle = ReferenceDataService.GetRandomFillStyle();
                var descQuantityStyle = ReferenceDataService.GetDefaultDescQuantityStyle();

                // Fresh empty collections replace any left from a previously loaded database.
                WBSCollection = new System.Collections.ObjectModel.ObservableCollection<WbsCode>();
                BidCodeCollection = new System.Collections.ObjectModel.ObservableCollection<BidCode>();

                WbsCodeExist = WBSCollection != null && WBSCollection.Any();
                if (_standardDbContext.IsAssemblyTakeoffSupported())
                {
                    if (updateProgress != null)
                        updateProgress("Loading Assembly resources. . .");

                    await Task.Run(() =>
                    {
                        var assemblyCount = _standardDbContext.GetTotalAssemblyCount();
                        var assemblyIndex = 0;
                        foreach (var estRowData in _standardDbContext.GetAssemblyGroups())
                        {
                            
                            // Group rows are added directly, without InitTraceItem. They therefore
                            // get no default styles, colors or status, unlike the assemblies
                            // beneath them.
                            var traceItem = _appDataService.GetDimensionTraceItem(estRowData, _currentDatabaseId);
                            traceItem.IsItem = false;
                            
                            _appDataService.AddTraceItem(traceItem);

                            pointStyle = ReferenceDataService.GetRandomPointStyle();
                            fillStyle = ReferenceDataService.GetRandomFillStyle();
                            foreach (var estRow in _standardDbContext.GetAssemblies(estRowData.SageId))
                            {
                                // The counter runs across all groups. For example, with 250
                                // assemblies, progress is reported at 100 and 200.
                                assemblyIndex = assemblyIndex + 1;
                                if (assemblyIndex > 0 && assemblyIndex % 100 == 0)
                                    updateProgress?.Invoke($"Processing {assemblyIndex} of {assemblyCount} Sage Database assemblies");

                                traceItem = _appDataService.GetDimensionTraceItem(estRow, _currentDatabaseId);
                                traceItem.IsItem = false;

                                InitTraceItem(traceItem, lineStyle, pointStyle, fillStyle, descQuantityStyle);
                            }
                        }
                    }, _token.Value);
                }


                if (updateProgress != null)
                    updateProgress("Loading Item resources. . .");
                await Task.Run(() =>
                {
                    var itemCount = _standardDbContext.GetTotalItemCount();
                    var itemIndex = 0;
                    // Items form three levels: group, then phase, then item. GetItems takes both
                    // the group and the phase to select the leaves.
                    foreach (var itemGroup in _standardDbContext.GetItemGroupPhases())
                    {
                        var traceItem = _appDataService.GetDimensionTraceItem(itemGroup, _currentDatabaseId);
                        traceItem.IsItem = true;
                            
                        _appDataService.AddTraceItem(traceItem);

                        foreach (var itemPhase in _standardDbContext.GetItemPhases(itemGroup.SageId))
                        {
                            // Phase rows, like group rows, are stored without defaults or status.
                            // Only leaf items go through InitTraceItem.
                            traceItem = _appDataService.GetDimensionTraceItem(itemPhase, _currentDatabaseId);
                            traceItem.IsItem = true;
                            _appDataService.AddTraceItem(traceItem);

                            pointStyle = ReferenceDataService.GetRandomPointStyle();
                            fillStyle = ReferenceDataService.GetRandomFillStyle();

                            foreach (var item in _standardDbContext.GetItems(itemGroup, itemPhase))
                            {
                                // As with assemblies, progress is reported on every hundredth
                                // item, counted across all groups and phases.
                                itemIndex = itemIndex + 1;
                                if (itemIndex > 0 && itemIndex % 100 == 0)
                                    updateProgress?.Invoke($"Processing {itemIndex} of {itemCount} Sage Database items");

                                traceItem = _appDataService.GetDimensionTraceItem(item, _currentDatabaseId);
                                traceItem.IsItem = true;
                                InitTraceItem(traceItem, lineStyle, pointStyle, fillStyle, descQuantityStyle);
                            }
                        }
                    }
                }, _token.Value);
            }
            catch (OperationCanceledException) { Console.WriteLine($"\n{nameof(OperationCanceledException)} thrown\n"); }

            catch (Exception e)
            {
                // The full exception text, including the stack trace, is both logged and shown in
                // the error dialog.
                _logger.LogError(e);
                _messageService.ShowError(e.ToString(), "Error");
            }
        }

        #endregion
        #endregion
    }
}
