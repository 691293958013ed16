/*
 * Creates or reuses a secondary trace item that measures one quantity (count, area, perimeter or
 * length) of a parent trace item against one resource variable, and places it in the cached and
 * displayed resource lists. AddSecondaryMeasurement registers the pair through the app data
 * service, gives the item a data type, an assignment history taken from the parent's and drawing
 * styles, then saves it and records the link back to the parent. The other members delete trace
 * items from the cache, the store and the view, open a column-picker dialog, pick and load a .tsx
 * file, and switch between the Tsx and Sage import views. Those switches set DatabaseSource, which
 * AddSecondaryMeasurement reads to choose the trace class it builds and the column dialog reads to
 * set itself up.
 */
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DimensionTraceUtility.Core;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using renlaVio.Bridge.Infrastructure.Logging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using System.Windows.Forms;
using AssignmentHistoryType = renlaVio.Bridge.DimensionTraceUtility.Core.Model.AssignmentHistoryType;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellViewModel : ViewModelBase<IShellView>
    {

        /// <summary>
        /// Returns null only when registration yields no response. When the out flag from
        /// registration is true, the item carried in the response is set up or updated in place.
        /// When it is false, a new trace object is built from the response and the parent and
        /// inserted into the lists. Both paths then share the same finishing and saving steps.
        /// </summary>
        private DimensionTraceInfo AddSecondaryMeasurement(SecondaryTraceItemRequest data)
        {
            var fromVariableName = data.FromVariableName;
            var variable = data.ResourceVariableAssignment;
            var traceItem = data.CurrentTraceItem; 
            var assignmentHistory = data.CurrentTraceItem.AssignmentHistory;

            // Overwritten by the out argument on the next call, so the initial value is never
            // read.
            bool isNew = false;

            // The variable name is trimmed here and again in the final UpdateSecondaryTraceItem
            // call, so both calls use the same key.
            var svmResponse = _appDataService.RegisterSecondaryTraceItem(traceItem, variable.ToVariableName.Trim(), out isNew);
            if (svmResponse == null) { return null; } 

            // Used only on the flag-true path; the other path replaces it with a newly built
            // object.
            var secondaryTraceItem = svmResponse.DimensionTraceInfo; 

            if (isNew)
            {
                // A null DataType marks an item that has never been set up. It must be read before
                // the assignments below, or it would always be false.
                bool firstTimeProcessed = secondaryTraceItem.DataType == null;

                // The match is exact and case-sensitive; any other name, including null or "area",
                // falls through to Length. For example, "Volume" gives Length.
                if (fromVariableName == "Count")
                {
                    secondaryTraceItem.DataType = (int)DimensionQuantityType.Count;
                }
                else if (fromVariableName == "Area")
                {
                    secondaryTraceItem.DataType = (int)DimensionQuantityType.Area;
                }
                else if (fromVariableName == "Perimeter")
                {
                    secondaryTraceItem.DataType = (int)DimensionQuantityType.Perimeter; 
                }
                else
                {
                    secondaryTraceItem.DataType = (int)DimensionQuantityType.Length;
                }
                
                // Saves the new DataType before deciding whether a full first-time setup is
                // needed.
                _appDataService.UpdateTraceAttributes(secondaryTraceItem);

                if (firstTimeProcessed)
                {
                    // Takes the parent's estimate resource fields and its resource and item
                    // variable collections as they are, while the Tko variables are rebuilt entry
                    // by entry below.
                    var secondaryAssignmentHistory = new AssignmentHistory
                    {
                        TakeoffSystemId = "renlaVio",
                        EstSystemId = "SAGESQL",
                        AssignmentHistoryType = AssignmentHistoryType.SecondaryTrace,
                        TakeoffObjectType = secondaryTraceItem.FullDescription,
                        EstResourceType = assignmentHistory.EstResourceType,
                        EstResourceId = assignmentHistory.EstResourceId,
                        EstResourceDesc = assignmentHistory.EstResourceDesc,
                        AppendAssemblyDescription = false,
                        ResourceVariableCollection = assignmentHistory.ResourceVariableCollection,
                        ItemVariableCollection = assignmentHistory.ItemVariableCollection,
                        TkoVariableCollection = new Collection<HistoryVariable>(),
                    };

                    // Copies five fields of every parent Tko variable. Unlike the other branch,
                    // extension variables are not filtered out here.
                    foreach (var historyVariable in assignmentHistory.TkoVariableCollection)
                    {
                        secondaryAssignmentHistory.TkoVariableCollection.Add(new HistoryVariable
                        {
                            Order = historyVariable.Order,
                            VariableName = historyVariable.VariableName,
                            AllowOverrideDefaultValue = historyVariable.AllowOverrideDefaultValue,
                            IsRequired = historyVariable.IsRequired,
                            DisplayVariableStatus = historyVariable.DisplayVariableStatus,
                        }); 

                    }

                    // The new history starts with a single assignment at Index 1, flagged as
                    // mapped to a secondary measurement.
                    secondaryAssignmentHistory.AssignList = new Collection<VariableAssignment>();
                    secondaryAssignmentHistory.AssignList.Add(
                        new VariableAssignment 
                                    {
                                    FromVariableName = fromVariableName,
                                    ToVariableName = variable.ToVariableName, Index = 1,
                                    MappedToSecondaryMeasurement = true,
                                    });

                    secondaryTraceItem.AssignmentHistory = secondaryAssignmentHistory;

                    // FirstOrDefault gives null if no solid-line entry exists, and that null is
                    // passed on to InitTraceItem as is. Point and fill styles are drawn at random,
                    // so repeated setups can look different.
                    var lineStyleItem = ReferenceDataService.LineStyleItemCollection.FirstOrDefault(a => a.Id == (int)LineStyle.SolidLine);
                    var pointStyleItem = ReferenceDataService.GetRandomPointStyle();
                    var fillStyleItem = ReferenceDataService.GetRandomFillStyle();

                    var descQuantityStyleItem = ReferenceDataService.GetDefaultDescQuantityStyle();

                    InitTraceItem(secondaryTraceItem, lineStyleItem, pointStyleItem, fillStyleItem, descQuantityStyleItem, true);
                }

                
                // Runs on every flag-true call. Right after first-time setup it finds the entry
                // just added, so only its FromVariableName is rewritten with the same value. The
                // comparison uses the untrimmed name.
                var assignment = secondaryTraceItem.AssignmentHistory.AssignList.FirstOrDefault(a => a.ToVariableName == variable.ToVariableName);

                if (assignment == null)
                {
                    // Reached for an item set up earlier whose list lacks this variable. The entry
                    // added here is not flagged MappedToSecondaryMeasurement.
                    secondaryTraceItem.AssignmentHistory.AssignList.Add(new VariableAssignment
                    {
                        FromVariableName = fromVariableName,
                        ToVariableName = variable.ToVariableName, Index = 1,
                    });

                }
                else
                {
                    // Points an existing mapping at the new source quantity, for example from Area
                    // to Perimeter; the DataType was already reset to match above.
                    assignment.FromVariableName = fromVariableName;
                }
                  
            }            

            else
            { 
                // Code and variable name are separated by six spaces, or by five when the suffix
                // is exactly two characters long. For example, code " 0100 " and variable "Labor "
                // give "0100      Labor".
                var fullDescription = string.Format("{0}      {1}", svmResponse.Code.Trim(), variable.ToVariableName.Trim());

                if (svmResponse.Suffix.Length == 2)
                {
                    fullDescription = string.Format("{0}     {1}", svmResponse.Code.Trim(), variable.ToVariableName.Trim());
                }
                // The two initializers are identical; only the class differs. Hierarchy fields
                // (parent, folder, group, level, units) are copied from the parent, and
                // ParentTraceId is set to the parent's Id.
                if (DatabaseSource == DatabaseSource.Tsx)
                {
                    secondaryTraceItem = new TsxTraceInfo(traceItem.DatabaseId, fullDescription, null)
                    {
                        ResourceId = svmResponse.ResourceId,
                        Id = svmResponse.Id,
                        IsItem = traceItem.IsItem,
                        Code = svmResponse.Code,
                        SageId = svmResponse.SageId,
                        ParentId = traceItem.ParentId,
                        ParentTraceId = traceItem.Id,
                        ParentFolder = traceItem.ParentFolder,
                        GroupId = traceItem.GroupId,
                        Level = traceItem.Level,
                        HasFormula = false,
                        SagrenlaVioUnit = traceItem.SagrenlaVioUnit,
                        DimensionTakeoffUnit = traceItem.DimensionTakeoffUnit,
                        Folder = traceItem.Folder,
                        Description = variable.ToVariableName,
                        FullDescription = fullDescription,
                        ResourceFullDescription = fullDescription,
                        ResourceDescription = variable.ToVariableName,
                        IsSelected = traceItem.IsSelected,
                    };
                }
                else
                {
                    secondaryTraceItem = new DimensionTraceInfo(traceItem.DatabaseId, fullDescription, null)
                    {
                        ResourceId = svmResponse.ResourceId,
                        Id = svmResponse.Id,
                        IsItem = traceItem.IsItem,
                        Code = svmResponse.Code,
                        SageId = svmResponse.SageId,
                        ParentId = traceItem.ParentId,
                        ParentTraceId = traceItem.Id,
                        ParentFolder = traceItem.ParentFolder,
                        GroupId = traceItem.GroupId,
                        Level = traceItem.Level,
                        HasFormula = false,
                        SagrenlaVioUnit = traceItem.SagrenlaVioUnit,
                        DimensionTakeoffUnit = traceItem.DimensionTakeoffUnit,
                        Folder = traceItem.Folder,
                        Description = variable.ToVariableName,
                        FullDescription = fullDescription,
                        ResourceFullDescription = fullDescription,
                        ResourceDescription = variable.ToVariableName,
                        IsSelected = traceItem.IsSelected,
                    };
                }

                // Same mapping as in the other branch: unknown names become Length.
                if (fromVariableName == "Count")
                {
                    secondaryTraceItem.DataType = (int)DimensionQuantityType.Count;
                }
                else if (fromVariableName == "Area")
                {
                    secondaryTraceItem.DataType = (int)DimensionQuantityType.Area;
                }
                else if (fromVariableName == "Perimeter")
                {
                    secondaryTraceItem.DataType = (int)DimensionQuantityType.Perimeter;
                }
                else
                {
                    secondaryTraceItem.DataType = (int)DimensionQuantityType.Length;
                }

                // Built the same way as the first-time history above, apart from the
                // extension-variable filter below.
                var secondaryAssignmentHistory = new AssignmentHistory
                {
                    TakeoffSystemId = "renlaVio",
                    EstSystemId = "SAGESQL",
                    TakeoffObjectType = secondaryTraceItem.FullDescription,
                    EstResourceType = assignmentHistory.EstResourceType,
                    EstResourceId = assignmentHistory.EstResourceId,
                    EstResourceDesc = assignmentHistory.EstResourceDesc,
                    AssignmentHistoryType = AssignmentHistoryType.SecondaryTrace,
                    AppendAssemblyDescription = false,
                    ResourceVariableCollection = assignmentHistory.ResourceVariableCollection,
                    ItemVariableCollection = assignmentHistory.ItemVariableCollection,
                    TkoVariableCollection = new Collection<HistoryVariable>(),
                };

                foreach (var historyVariable in assignmentHistory.TkoVariableCollection)
                {
                    // Extension variables, as judged by the parent history, are left out of the
                    // new item's Tko variables.
                    if (!assignmentHistory.IsExtensionVariable(historyVariable))
                    {
                        secondaryAssignmentHistory.TkoVariableCollection.Add(new HistoryVariable
                        {
                            Order = historyVariable.Order,
                            VariableName = historyVariable.VariableName,
                            AllowOverrideDefaultValue = historyVariable.AllowOverrideDefaultValue,
                            IsRequired = historyVariable.IsRequired,
                            DisplayVariableStatus = historyVariable.DisplayVariableStatus,
                        }); 

                    }                    
                }       
 
                // As in the other branch, the list holds one secondary-measurement assignment at
                // Index 1.
                secondaryAssignmentHistory.AssignList = new Collection<VariableAssignment>();
                secondaryAssignmentHistory.AssignList.Add(
                    new VariableAssignment
                        {
                        FromVariableName = fromVariableName,
                        ToVariableName = variable.ToVariableName,
                        Index = 1,
                        MappedToSecondaryMeasurement = true,
                        
                        });

                secondaryTraceItem.AssignmentHistory = secondaryAssignmentHistory;

                {
                    var lineStyleItem = ReferenceDataService.LineStyleItemCollection.FirstOrDefault(a => a.Id == (int)LineStyle.SolidLine);
                    var pointStyleItem = ReferenceDataService.GetRandomPointStyle();
                    var fillStyleItem = ReferenceDataService.GetRandomFillStyle();
                    var descQuantityStyleItem = ReferenceDataService.GetDefaultDescQuantityStyle();

                    // Styles are applied on every pass through this branch, because the object is
                    // always new here.
                    InitTraceItem(secondaryTraceItem, lineStyleItem, pointStyleItem, fillStyleItem, descQuantityStyleItem, true);                                            
                }
            }

            // Both paths end with an unapproved, manually mapped item that is linked to its parent
            // and shares the parent's selection state. The history type is set again because a
            // reused item might carry another one.
            secondaryTraceItem.StatusId = (int)Status.UnApprovedMapping;
            secondaryTraceItem.AssignmentHistory.AssignmentHistoryType = AssignmentHistoryType.SecondaryTrace;
            secondaryTraceItem.IsAutoMapped = false;
            secondaryTraceItem.ParentTraceId = traceItem.Id;
            secondaryTraceItem.IsSelected = traceItem.IsSelected;

            secondaryTraceItem.UpdateAssignmentHistoryCompletedStatus(false);

            // Saved before being inserted into the lists and before the parent link is recorded.
            _appDataService.UpdateTraceItem(secondaryTraceItem); 

            if (!isNew)
            {
                // The item goes one slot past the parent's cache position plus the response's
                // Index. For example, a parent at 10 with Index 2 puts it at 13. If the parent is
                // not in the cache, IndexOf returns -1 and the item lands at Index itself.
                var index = _resourceCollectionCache.IndexOf(traceItem) + svmResponse.Index;
                _resourceCollectionCache.Insert(index + 1, secondaryTraceItem);
                // Worked out again from the view, because the parent's position there can differ
                // from its position in the cache. This index is passed without the +1 used for the
                // cache.
                index = CurrentResourceItemCollectionView.IndexOf(traceItem) + svmResponse.Index;
                LoadNewTraceItem(CurrentResourceItem, secondaryTraceItem, index);
            }            

            // Records the parent-to-secondary link under the trimmed variable name only after the
            // item has been saved.
            _appDataService.UpdateSecondaryTraceItem(traceItem, variable.ToVariableName.Trim(), secondaryTraceItem);
            
            return secondaryTraceItem;
        }

        /// <summary>
        /// Deletes items one at a time, so the view's property change is raised once for each item.
        /// </summary>
        public void DeleteTraceItemCollection(List<DimensionTraceInfo> collection)
        {
            foreach (var trace in collection)
            {
                DeleteTraceItem(trace); 
            }
        }

        /// <summary>
        /// Removes the item from the cache by reference and from the store. The view entry is found
        /// by Id, so a different instance with the same Id is removed as well. If none matches, the
        /// view is left as it is.
        /// </summary>
        public void DeleteTraceItem(DimensionTraceInfo trace)
        {
            _resourceCollectionCache.Remove(trace);
            _appDataService.DeleteTraceItem(trace);
            var itemToDelete = CurrentResourceItemCollectionView.FirstOrDefault(a => a.Id == trace.Id);
            if (itemToDelete != null)
            {
                CurrentResourceItemCollectionView.Remove(itemToDelete);

            }
            RaisePropertyChanged(() => CurrentResourceItemCollectionView);
        }

        /// <summary>
        /// Passes the reference id straight to the reference data service; null comes back when
        /// that service returns no type.
        /// </summary>
        internal int? GetDataType(int dimensionQuantityRefId)
        {
            return ReferenceDataService.GetDataType(dimensionQuantityRefId);
        }
        /// <summary>
        /// The dialog is set up for Tsx or Sage columns according to the current DatabaseSource.
        /// </summary>
        private void ShowSelectColumnsWindow()
        {
            var viewModel = ServiceLocator.Current.GetInstance<SelectColumnsViewModel>();
            viewModel.Init(DatabaseSource == DatabaseSource.Tsx);
            var view = viewModel.View as ISelectColumnsView;
            _dialogService.ShowDialog<SelectColumnsViewModel>(view,
            viewModel,
            data =>
            {
                if (view.DialogResult != null && view.DialogResult == true)
                {
                }
            });
        }

        /// <summary>
        /// Asks the view to rebuild its optional columns after the column set has changed.
        /// </summary>
        private void OnColumnCollectionChanged()
        {
            ViewCore.LoadOptionalColumnCollection(); 
        }

        /// <summary>
        /// The dialog opens in the last folder only if that folder still exists. The folder is
        /// saved before loading, so it is remembered even if loading fails. Any exception is logged
        /// and shown as an error message instead of being thrown.
        /// </summary>
        private void SelectTsxFile()
        {
            try
            {
                var appConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                if (Directory.Exists(appConfigService.Settings.LastOpendenedDatabaseFolder))
                {
                    openFileDialog.InitialDirectory = appConfigService.Settings.LastOpendenedDatabaseFolder;
                }

                openFileDialog.Title = "Open File";
                openFileDialog.Filter = "Files|*.tsx";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    appConfigService.Settings.LastOpendenedDatabaseFolder = Path.GetDirectoryName(openFileDialog.FileName.ToString());
                    appConfigService.Save();

                    LoadDatabase(openFileDialog.FileName.ToString(), DatabaseSource.Tsx);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex);
                _messageService.ShowError("An error occured when reading from the file" + Environment.NewLine + Environment.NewLine + ex.Message, "Error");
            }

        }

        /// <summary>
        /// Clears the configuration and data services and the current id before loading, so no
        /// earlier database state is mixed in. The context's load runs on a background task through
        /// Task.Factory.StartNew and is awaited. The current id is then read from the standard
        /// database context, not from the returned result.
        /// </summary>
        private async Task<DatabaseReadResult> LoadStandardDbFromTsxFile(string filePath, Action<string> updateProgress = null)
        {
            _applicationConfigService.Clear();
            _appDataService.Clear();
            _currentDatabaseId = string.Empty;
            var returnValue = await Task.Factory.StartNew<DatabaseReadResult>(() =>
            {
              return _tsxDbContext.LoadStandardDbFromTsxFile(filePath); 
            });

            _currentDatabaseId = _standardDbContext.CurrentStandardDatabase;

            // The Tsx view is activated only after the load has finished, which also sets
            // DatabaseSource to Tsx.
            ActivateTsxImportView(); 

            return returnValue;
        }

        /// <summary>
        /// Sets DatabaseSource to Tsx, which decides whether AddSecondaryMeasurement builds
        /// TsxTraceInfo objects.
        /// </summary>
        private void ActivateTsxImportView()
        {
            ViewCore.ActivateTsxImportView();
            DatabaseSource = DatabaseSource.Tsx;
        }

        /// <summary>
        /// Sets DatabaseSource to Sage, so later secondary items are built as plain
        /// DimensionTraceInfo.
        /// </summary>
        private void ActivateSageDbImportView()
        {
            ViewCore.ActivateSageDbImportView(); 
            DatabaseSource = DatabaseSource.Sage;
        }
    }
}
