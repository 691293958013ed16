/*
 * Writes a set of dimension traces into a user-chosen .tsx text file, together with their WBS
 * codes, layers, bid codes and extension definitions. For sources other than a .tsx file, it also
 * writes a companion .bpx file of assignment-history mappings whenever any primary trace
 * qualifies. ExportTsxFile drives the whole process: it decides which traces need their own
 * extension, writes the blocks in a fixed order on a background task, and then writes the .bpx
 * file from cloned and filtered assignment histories. The stream helpers build each block of text,
 * mostly through RStringWriter's paired ObjectBegin and ObjectEnd calls, while each trace becomes
 * a positional comma-separated Text(...) record. Per-export state lives in _exportParameter and
 * _layerIdCollection, so the helpers that read them only give meaningful output after
 * ExportTsxFile has set them.
 */
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Domain;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Waf.Applications.Services;
using System.Waf.Presentation.Services;
using System.Windows.Media;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Services
{
    /// <summary>
    /// MEF shares one instance, so the per-export fields below hold whatever the most recent export
    /// left there. Two exports running at once on this instance would overwrite each other's layer
    /// numbering and parameters.
    /// </summary>
    [Export(typeof(ITsxFileService)), PartCreationPolicy(CreationPolicy.Shared)]
    public class TsxFileService : ITsxFileService
    {
        private readonly IFileDialogService _fileDialogService;
        private readonly ISageEstimateDbContext _standardDbContext;
        private readonly IReferenceDataService _referenceDataService;
        private readonly IAppDataService _appDataService;
        /// <summary>
        /// Set at the start of each export and read later by GetResourceExtensionStream and
        /// GetResourceTraceStream, which take their source-dependent branches from it.
        /// </summary>
        private ExportParameter _exportParameter;
        /// <summary>
        /// Maps a layer id from reference data, held as text, to the short sequential number
        /// written into Layer blocks and trace records.
        /// </summary>
        private Dictionary<string, string> _layerIdCollection;
        private readonly ILogger _logger;

        /// <summary>
        /// Dependencies are resolved through the service locator when the object is constructed,
        /// not through MEF imports, so each one must already be registered when this part is first
        /// created.
        /// </summary>
        public TsxFileService()
        {
            _logger = renlaVio.Bridge.Core.Services.ServiceLocatorHelper.Instance.Logger;
            _fileDialogService = ServiceLocator.Current.GetInstance<IFileDialogService>(); 
            _standardDbContext = ServiceLocator.Current.GetInstance<ISageEstimateDbContext>();
            _referenceDataService = ServiceLocator.Current.GetInstance<IReferenceDataService>();
            _appDataService = ServiceLocator.Current.GetInstance<IAppDataService>();
            _layerIdCollection = new Dictionary<string, string>();
        }
        /// <summary>
        /// Returns null when the save dialog is cancelled; otherwise returns an ExportResult with
        /// file names, folder and per-kind counts. An exception while writing propagates out of the
        /// awaited task. The progress window is still closed by the finally block, but no result is
        /// returned.
        /// </summary>
        public async Task<ExportResult> ExportTsxFile(IEnumerable<DimensionTraceInfo> selectedItems, IEnumerable<WbsCode> wbsCodeCollection, IEnumerable<DimensionExtension> extensionCollection, IEnumerable<StdExt> genericExtensionCollection, ExportParameter exportParameter)
        {
            var exportResult = new ExportResult();
            // Reset on every call so layer numbers start again at 1 for each file.
            _layerIdCollection = new Dictionary<string, string>();
            // The current standard database value is passed to the dialog together with the .tsx
            // file type. The chosen path is reused later to place the .bpx file.
            var result = _fileDialogService.ShowSaveFileDialog(new FileType("Standards Export", ".tsx"), _standardDbContext.CurrentStandardDatabase);

            if (!result.IsValid)
            {
                // Cancelling returns before any trace is changed and before the progress dialog is
                // opened.
                return null;
            }
            // Only the bare name is reported: a chosen path ending in Walls.tsx gives Walls.tsx.
            // The folder is reported separately at the end.
            exportResult.TsxFileName = string.Format("{0}.tsx", Path.GetFileNameWithoutExtension(result.FileName));
            
            // OrderBy on a bool puts false before true, so assembly traces (IsItem false) come
            // before item traces, each group keeping its relative order. The result is a deferred
            // query, so every later loop re-sorts the same objects. Property changes made on those
            // objects persist because the objects themselves are shared.
            selectedItems = selectedItems.OrderBy(a => a.IsItem);
            foreach (var dimension in selectedItems)
            {
                // The flag and the extension number are cleared first so that no value left from
                // an earlier export can decide whether an extension is written or which one a
                // trace refers to.
                dimension.CreateExtensionCurrentValue = false;
                dimension.SequenceId = null;

                var createExtension = dimension.CreateExtension && dimension.HasFormula;
                // Whether a trace gets its own extension is settled by the first of three tests
                // that comes out true: an extension variable used in its mapping; a custom
                // dimension quantity; or, for a primary trace only, a secondary measurement used
                // in its mapping.
                createExtension = dimension.ExtensionVariableUsedInMapping();
                if (!createExtension)
                {
                    createExtension = dimension.UsesCustomDimensionQuantity;
                }
                if (!createExtension)
                {
                    createExtension = !dimension.IsSecondaryTraceItem && dimension.SecondaryMeasurementUsedInMapping();
                }
                if (createExtension)
                {
                    dimension.CreateExtensionCurrentValue = true;
                }
            }
            // One progress step per trace plus one per trace that will write an extension. For
            // example, 10 traces of which 3 need extensions give a maximum of 13.
            var maximumProgress = selectedItems.Count() + selectedItems.Count(a => a.CreateExtensionCurrentValue);
            IProgressManager progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();

            try
            {
                progressManager.SetMaximumProgress(maximumProgress);
                // The caller's ExportParameter object is stored and then changed in place. The
                // forced flags below are therefore also seen through the exportParameter argument
                // used further down.
                _exportParameter = exportParameter;

                // For any source other than a .tsx file, bid codes, layers and extensions are
                // always exported and only resource extensions are selected, whatever the caller
                // chose.
                if (_exportParameter.DatabaseSource != DatabaseSource.Tsx)
                {
                    _exportParameter.ExportBidCodes = true;
                    _exportParameter.ExportLayers = true;
                    _exportParameter.ExportExtensions = true;
                    _exportParameter.SelectResourceExtensionsOnly = true;
                }
                var secondaryTraceItemRegister = _appDataService.GetSecondaryTraceItemRegister();
                progressManager.BeginWaiting(false, false, "Writing .tsx File . . .", 0, "Stop");
                // Workaround to support windows-1252 charset: http://stackoverflow.com/questions/31332389/streamwriter-ignoring-net-4-5-and-attempting-to-use-windows-1252-instead-of-utf
                var encoding = Encoding.GetEncoding(1252);
                // The file is written on a thread-pool thread so the waiting dialog stays
                // responsive. Progress is reported from that thread.
                await Task.Run(() =>
                {
                    // This counter is shared by the extension loops and the trace loop below, so
                    // trace progress continues from where extension progress stopped.
                    int progressCount = 0;

                    // The file is overwritten, not appended to, and is written in the code page
                    // 1252 encoding obtained above.
                    using (var writer = new StreamWriter(result.FileName, false, encoding))
                    {
                        // Assignment histories are loaded only for the Sage source, and only where
                        // one is missing. A failure is logged and the item keeps a null history,
                        // which the .bpx step later skips.
                        if (_exportParameter.DatabaseSource == DatabaseSource.Sage)
                        {
                            foreach (var item in selectedItems)
                            {
                                try
                                {
                                    if (item.AssignmentHistory == null)
                                    {
                                        _appDataService.LoadAssignmentHistory(item);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    _logger.LogError(ex);
                                }
                            }
                        }

                        // WBS category blocks come first in the file for every source, one block
                        // per supplied code, each counted once.
                        if (exportParameter.ExportWbsCodes)
                        {
                            foreach (var wbsCode in wbsCodeCollection)
                            {
                                string wbsCodeStream = GetWbsCodeStream(wbsCode);
                                writer.WriteLine(wbsCodeStream);
                                exportResult.WbsExportCount++;
                            }
                        }
                        // A .tsx source re-exports the layers, bid codes and extensions held in
                        // the parameter's own collections. Other sources derive them from the
                        // selected traces in the else branch.
                        if (_exportParameter.DatabaseSource == DatabaseSource.Tsx)
                        {
                            if (_exportParameter.ExportLayers)
                            {
                                foreach (var layer in _exportParameter.TsxFileLayerCollection)
                                {
                                    string layerStream = GetLayerStream(layer);
                                    writer.WriteLine(layerStream);
                                    exportResult.LayerExportCount++;
                                }
                            }
                            if (_exportParameter.ExportBidCodes)
                            {
                                foreach (var bidCode in _exportParameter.TsxFileBidCodeCollection)
                                {
                                    string bidCodeStream = GetBidCodeStream(bidCode);
                                    // A null bid code yields a null block, which is not written
                                    // but is still added to BidCodeExportCount.
                                    if (!(string.IsNullOrEmpty(bidCodeStream)))
                                    {
                                        writer.WriteLine(bidCodeStream);
                                    }
                                    exportResult.BidCodeExportCount++;
                                }
                            }
                            if (exportParameter.ExportExtensions)
                            {
                                // Sequence ids run across both collections: dimension extensions
                                // are numbered first and generic ones continue the count. For
                                // example, 3 dimension extensions and 2 generic ones get 1, 2, 3
                                // and then 4, 5. Trace records later look these ids up by name.
                                int sequenceId = 1;

                                foreach (var extension in extensionCollection)
                                {
                                    extension.SequenceId = sequenceId.ToString();
                                    sequenceId++;
                                }
                                foreach (var ext in genericExtensionCollection)
                                {
                                    ext.SequenceId = sequenceId.ToString();
                                    sequenceId++;
                                }
                                // Holds the names of extensions already written, compared with
                                // case-sensitive string equality, so each extension appears once
                                // even when several traces use it.
                                var extensionDisplayed = new List<string>();

                                // When SelectResourceExtensionsOnly is false, every dimension
                                // extension is written. When it is true, only those referenced by
                                // a selected trace in the loop below are written.
                                if (!exportParameter.SelectResourceExtensionsOnly)
                                {
                                    foreach (var extension in extensionCollection)
                                    {
                                        string extensionStream = GetResourceExtensionStream(extension.Description, extensionCollection, genericExtensionCollection);
                                        writer.WriteLine(extensionStream);
                                        exportResult.ExtensionExportCount++;
                                        extensionDisplayed.Add(extension.Description);
                                        progressCount++;
                                        progressManager.ReportProgress(progressCount);
                                    }
                                }

                                // Extensions that traces reference but that were not written above
                                // follow here, in the sorted trace order.
                                foreach (var item in selectedItems)
                                {
                                    if (!string.IsNullOrEmpty(item.ExtensionName) && !extensionDisplayed.Contains(item.ExtensionName))
                                    {
                                        // The last argument chooses the generic collection for
                                        // traces that use a custom dimension quantity linked to a
                                        // standard trace extension. Otherwise the dimension
                                        // extension collection is searched.
                                        string extensionStream = GetResourceExtensionStream(item.ExtensionName, extensionCollection, genericExtensionCollection, item.UsesCustomDimensionQuantity && item.LinkedToStandardTraceExtension);
                                        // A name with no matching extension gives null. Nothing is
                                        // then written or counted, but the name is still recorded
                                        // so it is not looked up again.
                                        if (!string.IsNullOrEmpty(extensionStream))
                                        {
                                            writer.WriteLine(extensionStream);
                                            exportResult.ExtensionExportCount++;
                                        }
                                        extensionDisplayed.Add(item.ExtensionName);
                                        progressCount++;
                                        progressManager.ReportProgress(progressCount);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (exportParameter.ExportBidCodes)
                            {
                                // Bid codes are gathered from the traces themselves, ignoring
                                // nulls and merging repeats by BidCode's own equality.
                                foreach (var bidCode in selectedItems.Where(a => a.BidCode != null).Select(a => a.BidCode).Distinct())
                                {
                                    string bidCodeStream = GetBidCodeStream(bidCode);
                                    if (!(string.IsNullOrEmpty(bidCodeStream)))
                                    {
                                        writer.WriteLine(bidCodeStream);
                                    }
                                    exportResult.BidCodeExportCount++;
                                }
                            }
                            // Distinct layer names become Layer blocks here without adding to
                            // LayerExportCount. GetLayerId assigns their numbers in first-seen
                            // order, and trace records reuse the same numbers.
                            foreach (var layer in selectedItems.Where(a => !string.IsNullOrEmpty(a.Layer)).Select(a => a.Layer).Distinct())
                            {
                                string layerStream = GetLayerStream(layer);
                                writer.WriteLine(layerStream);
                            }
                            // Only the traces flagged earlier are numbered, in sorted order. With
                            // traces A (flagged), B (not flagged) and C (flagged), A gets 1 and C
                            // gets 2, while B's trace record leaves its extension field empty.
                            int sequenceId = 1;
                            foreach (var item in selectedItems)
                            {
                                if (item.CreateExtensionCurrentValue)
                                {
                                    // An existing ExtensionId is kept. Only a missing one is
                                    // filled with a new upper-case GUID, which stays on the object
                                    // after the export.
                                    if (string.IsNullOrEmpty(item.ExtensionId))
                                    {
                                        item.ExtensionId = Guid.NewGuid().ToString().ToUpper();
                                    }
                                    // Must be set before GetResourceExtensionStream, which writes
                                    // it as the extension ID, and before the trace loop, which
                                    // writes it as the trace's extension reference.
                                    item.SequenceId = sequenceId.ToString();
                                    string extensionStream = GetResourceExtensionStream(item);
                                    writer.WriteLine(extensionStream);
                                    exportResult.ExtensionExportCount++;
                                    sequenceId++;
                                }
                                progressCount++;
                                progressManager.ReportProgress(progressCount);
                            }
                        }

                        // Each trace is wrapped in a TraceAll block holding its Text record and,
                        // where any default matches, its WBS lines. This loop must run after the
                        // extension blocks, because the trace records read the sequence ids
                        // assigned above.
                        foreach (var item in selectedItems)
                        {
                            writer.WriteLine("TraceAll {");
                            string traceAll = GetResourceTraceStream(item, item.IsItem ? exportParameter.ItemRootFolderName : exportParameter.AssemblyRootFolderName, extensionCollection, genericExtensionCollection);
                            writer.WriteLine(traceAll);
                            string wbsDefault = GetWbsDefaultStream(item, wbsCodeCollection);
                            if (!(string.IsNullOrEmpty(wbsDefault)))
                            {
                                writer.WriteLine(wbsDefault);
                            }
                            progressCount++;

                            // Progress is reported only when the count reaches a multiple of 100.
                            // With 250 traces and no extensions, reports are sent at 100 and 200
                            // only.
                            if (progressCount % 100 == 0)
                            {
                                progressManager.ReportProgress(progressCount);
                            }
                            writer.WriteLine("}");

                            // IsItem decides which counter a trace adds to, so assembly traces and
                            // item traces are tallied separately.
                            if (item.IsItem)
                            {
                                exportResult.ItemTraceExportCount++;
                            }
                            else
                            {
                                exportResult.AssemblyTraceExportCount++;
                            }
                        }
                        writer.Close();
                    }
                });

                // Export the *.bpx File . . .
                if (_exportParameter.DatabaseSource != DatabaseSource.Tsx)
                {
                    // Only primary traces whose status is not Unique get an assignment history
                    // mapping. Secondary traces are written inside their primary trace's mapping.
                    var primaryTraceItemHistoryCollection = selectedItems.Where(a => a.StatusId != (int)StatusId.Unique).Where(a => !a.IsSecondaryTraceItem);
                    if (primaryTraceItemHistoryCollection.Any())
                    {
                        // The progress maximum is reset for this second phase and counts every
                        // candidate, including ones skipped later for a null history.
                        maximumProgress = primaryTraceItemHistoryCollection.Count();
                        progressManager.SetMaximumProgress(maximumProgress);
                        progressManager.BeginWaiting(false, false, "Writing Assignment History Mapping . . .", 0, "Stop");

                        await Task.Run(() =>
                        {
                            int progressCount = 0;

                            var directory = Path.GetDirectoryName(result.FileName);
                            var fileName = Path.GetFileNameWithoutExtension(result.FileName);
                            // The .bpx file sits beside the .tsx file with the same base name: a
                            // chosen path ending in Walls.tsx gives Walls.bpx in the same folder.
                            // It is written with StreamWriter's default encoding, not code page
                            // 1252.
                            string bpsFileName = Path.Combine(directory, string.Format("{0}.bpx", fileName));
                            exportResult.BpxFileName = string.Format("{0}.bpx", fileName);

                            using (var sw = new StreamWriter(bpsFileName))
                            {
                                // Opens the outer AssignmentExport block, which the line written
                                // after the loop closes, and follows it with a fixed catalog
                                // header carrying its own Id and Name.
                                sw.WriteLine("AssignmentExport {");
                                sw.WriteLine("AssignmentHistoryCatalog {");
                                sw.WriteLine("Id (\"f08a8e4f-eb82-48a5-a8e8-ffa6def3007a\")");
                                sw.WriteLine("Name (\"Standard\")");
                                sw.WriteLine("}");
                                // One writer is reused for every history. ClearText runs before
                                // each item so earlier output is not repeated.
                                var rawStream = new RStringWriter();
                                foreach (var primaryTkoItem in primaryTraceItemHistoryCollection)
                                {
                                    progressCount++;
                                    // A null history, for example after a failed load, skips the
                                    // item, which still counts toward progress.
                                    if (primaryTkoItem.AssignmentHistory != null)
                                    {
                                        AssignmentHistory ah = null;
                                        try
                                        {
                                            // Works on a clone, so the filtering and rebuilding
                                            // below change the copy rather than the history the
                                            // trace holds.
                                            ah = CloneAssignmentHistory(primaryTkoItem.AssignmentHistory);

                                            // Filter/remove unused extension variables
                                            ah = RemoveUnusedExtensionVariables(primaryTkoItem, ah);
                                            var secondaryTkoItems = _appDataService.GetAllSecondaryTraceItems(primaryTkoItem.Id);
                                            // AssignmentHistory.TakeoffObjectType populates the Primary Tko Name
                                            ah.TakeoffObjectType = GetTraceName(primaryTkoItem);
                                            ah.TakeoffObjectType = ah.TakeoffObjectType;
                                            // The clone's TKO list is discarded and rebuilt: first
                                            // one primary TKO named after this trace, then one per
                                            // qualifying secondary trace.
                                            ah.TkoCollection = new System.Collections.ObjectModel.Collection<HistoryTko>();
                                            // The primary TKO's variables are copies, carrying
                                            // only name and order, of the variables that survived
                                            // RemoveUnusedExtensionVariables.
                                            var primaryHistoryTko = new HistoryTko();
                                            primaryHistoryTko.TakeoffObjectType = ah.TakeoffObjectType;

                                            ah.TkoVariableCollection?.ToList().ForEach(variable =>
                                            {
                                                var clonedVariable = new HistoryVariable();
                                                clonedVariable.VariableName = variable.VariableName;
                                                clonedVariable.Order = variable.Order;
                                                primaryHistoryTko.TkoVariableCollection.Add(clonedVariable);
                                            });
                                            ah.AddPrimaryTko(primaryHistoryTko);
                                            // Iterates over a ToList snapshot, so the loop is not
                                            // affected if the mapping calls alter AssignList.
                                            foreach (var variableAssignment in ah.AssignList.ToList())
                                            {
                                                // variableAssignment.TakeoffObjectType (object type) will be null if it is mapping the 'primary' measurement . . .
                                                if (!string.IsNullOrEmpty(variableAssignment.FromVariableName) && string.IsNullOrEmpty(variableAssignment.TakeoffObjectType))
                                                {
                                                    ah.AddPrimaryTkoVariableMapping(variableAssignment, primaryHistoryTko.TakeoffObjectType);
                                                }
                                            }
                                            // Secondary traces found for the primary's Id are
                                            // merged into this same history before it is streamed.
                                            AddSecondaryAssignmentHistoryMapping(secondaryTkoItems, ah, primaryTkoItem.Id);
                                            rawStream.ClearText();
                                            rawStream.ObjectBegin("AssignmentHistory");
                                            // The flag is set only around StreamOut and is reset
                                            // in the finally block even if streaming throws. Any
                                            // exception is not caught here and ends the whole .bpx
                                            // export.
                                            ah.SuppressExtVariableStream = true;
                                            ah.StreamOut(rawStream);
                                            rawStream.ObjectEnd();
                                            // Writes one AssignmentHistory block per primary
                                            // trace, each followed by a line break from WriteLine.
                                            sw.WriteLine(rawStream.GetText());

                                            if (progressCount % 100 == 0)
                                            {
                                                progressManager.ReportProgress(progressCount);
                                            }
                                            // Counted only for traces that had a history and
                                            // streamed without error.
                                            exportResult.MappingHistoryExportCount++;
                                        }
                                        finally
                                        {
                                            if (ah != null)
                                            {
                                                ah.SuppressExtVariableStream = false;
                                            }
                                        }                                        
                                    }
                                }
                                // Closes the AssignmentExport block opened before the loop.
                                sw.WriteLine("}");
                                sw.Close();
                            }
                        });
                    }
                }

                // Set only after both files are written. An early return or an exception leaves
                // IsSuccess unset.
                exportResult.FolderPath = Path.GetDirectoryName(result.FileName);
                exportResult.IsSuccess = true;
                return exportResult;
            }
            finally
            {
                // Runs on every path that reached the try block, so the waiting dialog is always
                // closed. The cancelled-dialog return happens before the try and never opened it.
                progressManager.EndWaiting();
            }
        }
        /// <summary>
        /// Returns one WBS("id,value") line per default whose description matches a supplied WBS
        /// code, compared case-insensitively under the current culture. Defaults with no match are
        /// dropped. For a default Floor = 2 and a code with Id 7 described as floor, the line is
        /// WBS("7,2"). Returns an empty string when the trace has no defaults.
        /// </summary>
        public string GetWbsDefaultStream(DimensionTraceInfo resourceItem, IEnumerable<WbsCode> wbsCodeCollection)
        {
            if (resourceItem.WbsDefaultCollection == null || !(resourceItem.WbsDefaultCollection.Any()))
            {
                return string.Empty;
            }
            var stringBuilder = new StringBuilder();

            foreach (var wbsItem in resourceItem.WbsDefaultCollection)
            {
                var wbsDescription = wbsCodeCollection.FirstOrDefault(a => string.Equals(a.Description, wbsItem.Description, StringComparison.CurrentCultureIgnoreCase));

                if (wbsDescription != null)
                {
                    stringBuilder.Append("WBS(\"");
                    stringBuilder.Append(string.Format("{0},{1}", wbsDescription.Id, wbsItem.Value));
                    stringBuilder.Append("\")");
                    // Each line ends with a newline, so when the caller writes the result with
                    // WriteLine the block ends with an empty line.
                    stringBuilder.Append(Environment.NewLine);
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns the same clone it was given, with its TKO variables reduced to those still
        /// needed and its extension variable list replaced. The used-variable test reads the
        /// trace's own history, not the clone, so mapping state is judged as it stood before
        /// cloning.
        /// </summary>
        private AssignmentHistory RemoveUnusedExtensionVariables(DimensionTraceInfo resourceItem, AssignmentHistory assignmentHistory)
        {

            // Filter out the unused extension variables first . . .
            var variableCollection = resourceItem.AssignmentHistory.ExtensionVariableCollection;
            // When the history carries no extension variables, the full list comes from the app
            // data service instead.
            if (variableCollection == null || variableCollection.Count == 0)
            {
                variableCollection = _appDataService.GetAllExtensionVariables(resourceItem);
            }
            var ignoredVariableCollection = new List<ExtensionVariable>();
            var usedExtensionVariableNameCollection = new List<string>();
            // A variable is kept when it comes from a generic trace or is mapped in the history.
            // Kept names are lower-cased so the check below ignores case.
            foreach (var variable in variableCollection)
            {
                if (variable.IsFromGenericTrace || resourceItem.AssignmentHistory.IsMapped(variable.Name))
                {
                    ignoredVariableCollection.Add(variable);
                    usedExtensionVariableNameCollection.Add(variable.Name.ToLower());
                }
            }
            var primaryTkoVariableCollection = new List<HistoryVariable>();
            // Non-extension variables are always kept; extension variables are kept only if their
            // name is in the used list. For example, with used names {width} and TKO variables
            // Length, Width and Depth, where Width and Depth are extension variables, the result
            // is Length and Width.
            assignmentHistory.TkoVariableCollection?.ToList().ForEach(variable =>
            {
                bool ignoreVariable = true;
                if (assignmentHistory.IsExtensionVariable(variable) && !(usedExtensionVariableNameCollection.Contains(variable.VariableName.ToLower())))
                {
                    ignoreVariable = false;
                }
                if (ignoreVariable)
                {
                    // Survivors are new objects carrying only name and order. Other properties of
                    // the clone's variables are not carried over.
                    var clonedVariable = new HistoryVariable();
                    clonedVariable.VariableName = variable.VariableName;
                    clonedVariable.Order = variable.Order;
                    primaryTkoVariableCollection.Add(clonedVariable);
                }
            });
            assignmentHistory.TkoVariableCollection = primaryTkoVariableCollection;
            // The clone's extension list now holds only the kept variables, each being the object
            // from the source list rather than a copy.
            assignmentHistory.ExtensionVariableCollection = ignoredVariableCollection;
            return assignmentHistory;
        }
        /// <summary>
        /// With no SageId, the description alone is used. Otherwise the SageId and description are
        /// joined by six spaces for secondary traces and three for primary ones, so SageId 100 and
        /// description Wall on a primary trace give "100   Wall". The result names the TKO in the
        /// .bpx mappings and is written into the trace record.
        /// </summary>
        private static string GetTraceName(DimensionTraceInfo item)
        {
            var objectType = String.IsNullOrEmpty(item.SageId) ? item.Description : item.IsSecondaryTraceItem ? string.Format("{0}{1}{2}{3}", item.SageId, "      ", item.Description, "") : string.Format("{0}{1}{2}{3}", item.SageId, "   ", item.Description, "");
            return objectType;
        }
        /// <summary>
        /// Adds each selected secondary trace whose status is not Unique as a secondary TKO of the
        /// primary history, together with its variable mappings. Secondary traces that are not
        /// selected are left out, even if they belong to this primary trace.
        /// </summary>
        private void AddSecondaryAssignmentHistoryMapping(List<SecondaryTraceItemRequestParam> secondaryMeasurements, AssignmentHistory primaryTkoHistory, string primaryTraceId)
        {
            var primaryHistory = primaryTkoHistory;

            foreach (var secondaryItem in secondaryMeasurements)
            {
                if (secondaryItem.DimensionTraceInfo.IsSelected && secondaryItem.DimensionTraceInfo.StatusId != (int)StatusId.Unique)
                {
                    // Cloned without extension variables, because only the secondary trace's TKO
                    // variables and assignments are needed.
                    var history = CloneAssignmentHistory(secondaryItem.DimensionTraceInfo.AssignmentHistory, true);
                    var secondaryHistoryTko = new HistoryTko();
                    history.TakeoffObjectType = GetTraceName(secondaryItem.DimensionTraceInfo);
                    secondaryHistoryTko.TakeoffObjectType = history.TakeoffObjectType;

                    history.TkoVariableCollection?.ToList().ForEach(variable =>
                    {
                        var clonedVariable = new HistoryVariable();
                        clonedVariable.VariableName = variable.VariableName;
                        clonedVariable.Order = variable.Order;
                        secondaryHistoryTko.TkoVariableCollection.Add(clonedVariable);
                    });
                    // History.AssignList should be all entries in the secondary takeoff item, being mapped or not, we will need all . . .
                    foreach (var variableAssignment in history.AssignList)
                    {
                        // variableAssignment.TakeoffObjectType (object type) will be null if it is mapping the secondary measurement . . .
                        if (!string.IsNullOrEmpty(variableAssignment.FromVariableName) && string.IsNullOrEmpty(variableAssignment.TakeoffObjectType))
                        {
                            // The mapping is recorded on the primary history under the secondary
                            // trace's name, so the streamed primary history carries every
                            // secondary mapping.
                            primaryHistory.AddSecondaryTkoVariableMapping(variableAssignment, history.TakeoffObjectType);
                        }
                    }
                    // The TKO is added after its mappings, once per qualifying secondary trace.
                    primaryHistory.AddSecondaryTko(secondaryHistoryTko);
                }
            }
        }
        /// <summary>
        /// Writes a Layer block for a layer object from the parameter collection. The folder comes
        /// from AdditionalProperties["Folder"] and is written empty when that key or the dictionary
        /// is missing.
        /// </summary>
        private string GetLayerStream(Layer layer)
        {
            var stringBuilder = new RStringWriter();
            stringBuilder.ObjectBegin("Layer");
            // The ID is the per-export sequential number, not the reference-data id.
            stringBuilder.WriteString("ID", GetLayerId(layer.Desc));
            stringBuilder.WriteString("Desc", layer.Desc);
            string folder = string.Empty;
            if (layer.AdditionalProperties != null && layer.AdditionalProperties.ContainsKey("Folder"))
            {
                folder = layer.AdditionalProperties["Folder"];
            }
            stringBuilder.WriteString("Folder", folder);
            stringBuilder.ObjectEnd();
            return stringBuilder.GetText();
        }
        /// <summary>
        /// Writes a Layer block for a bare layer name taken from the traces; the folder is always
        /// empty.
        /// </summary>
        private string GetLayerStream(string item)
        {
            var stringBuilder = new RStringWriter();
            stringBuilder.ObjectBegin("Layer");
            stringBuilder.WriteString("ID", GetLayerId(item));
            stringBuilder.WriteString("Desc", item);
            stringBuilder.WriteString("Folder", "");
            stringBuilder.ObjectEnd();
            return stringBuilder.GetText();
        }

        /// <summary>
        /// Turns the reference-data layer id into a number counted from 1 in first-seen order
        /// within this export. The first new id gets "1", the second "2", and a repeated id returns
        /// its earlier number. Two descriptions that resolve to the same reference id share one
        /// number.
        /// </summary>
        private string GetLayerId(string layerDescription)
        {
            var layerId = _referenceDataService.GetLayerId(layerDescription).ToString();
            if (!(_layerIdCollection.ContainsKey(layerId)))
            {
                _layerIdCollection.Add(layerId, (_layerIdCollection.Count + 1).ToString());
            }
            return _layerIdCollection[layerId];
        }
        /// <summary>
        /// Returns a BidCode block with code and description, or null for a null bid code, which
        /// callers skip writing.
        /// </summary>
        private string GetBidCodeStream(BidCode bidCode)
        {
            if (bidCode != null)
            {
                var code = bidCode.Desc;
                var stringBuilder = new RStringWriter();
                stringBuilder.ObjectBegin("BidCode");
                stringBuilder.WriteString("Code", bidCode.Code);
                stringBuilder.WriteString("Desc", bidCode.Desc);
                stringBuilder.ObjectEnd();
                return stringBuilder.GetText();
            }
            return null;
        }
        /// <summary>
        /// Writes a Brkdn block containing a Cat header and one Dflt line per value. The header
        /// flags start from fixed defaults (PLen 1, CaseSpec 1, Locked 0, NewProj 1, ProjLock 0,
        /// ProjUsed 1), and matching keys in AdditionalProperties override them.
        /// </summary>
        private string GetWbsCodeStream(WbsCode item)
        {
            var pLen = 1;
            var caseSpec = 1;
            var locked = 0;
            var newProj = 1;
            var projLock = 0;
            var projUsed = 1;
            if (item.AdditionalProperties != null)
            {
                foreach (var property in item.AdditionalProperties)
                {
                    var value = 0;
                    // A value that does not parse as an integer becomes 0 rather than keeping the
                    // default: Locked = "yes" writes Locked 0, while PLen = "3" writes 3. Keys
                    // match case-sensitively, and unknown keys are ignored.
                    int.TryParse(property.Value, out value);

                    switch (property.Key)
                    {
                        case "PLen":
                            pLen = value;
                            break;
                        case "CaseSpec":
                            caseSpec = value;
                            break;
                        case "Locked":
                            locked = value;
                            break;
                        case "NewProj":
                            newProj = value;
                            break;
                        case "ProjLock":
                            projLock = value;
                            break;
                        case "ProjUsed":
                            projUsed = value;
                            break;
                    }
                }
            }
            var stringBuilder = new RStringWriter();
            stringBuilder.ObjectBegin("Brkdn");
            stringBuilder.ObjectBegin("Cat");
            // The ID is omitted for codes that have none. The description is trimmed, so it must
            // not be null.
            if (!string.IsNullOrEmpty(item.Id))
            {
                stringBuilder.WriteString("ID", item.Id);
            }
            stringBuilder.WriteString("Desc", item.Description.Trim());
            stringBuilder.WriteInteger("MLen", item.MaxLength);
            stringBuilder.WriteInteger("PLen", pLen);
            stringBuilder.WriteInteger("CaseSpec", caseSpec);
            stringBuilder.WriteInteger("Locked", locked);
            stringBuilder.WriteInteger("NewProj", newProj);
            stringBuilder.WriteInteger("ProjLock", projLock);
            stringBuilder.WriteInteger("ProjUsed", projUsed);
            stringBuilder.ObjectEnd();
            // Each value becomes Dflt("name,description"), with a null or empty description
            // written as nothing after the comma.
            foreach (var value in item.Values)
            {
                var wbsDesc = string.Empty;
                if (!(string.IsNullOrEmpty(value.Description)))
                {
                    wbsDesc = value.Description;
                }
                stringBuilder.WriteString("Dflt", string.Format("{0},{1}", value.Name, wbsDesc));
            }
            stringBuilder.ObjectEnd();
            return stringBuilder.GetText();
        }

        /// <summary>
        /// Builds the StdExt block for one trace when the source is not a .tsx file. It uses the
        /// SequenceId set by ExportTsxFile as the ID, writes any linked generic trace's variables,
        /// and then writes one variable per mapped extension variable or secondary-measurement
        /// mapping. The trace must have a non-null AssignmentHistory.
        /// </summary>
        private string GetResourceExtensionStream(DimensionTraceInfo resourceItem)
        {
            var variableCollection = resourceItem.AssignmentHistory.ExtensionVariableCollection;
            if (variableCollection == null || variableCollection.Count == 0)
            {
                variableCollection = _appDataService.GetAllExtensionVariables(resourceItem);
            }
            // Collects the lower-cased names of extension variables that the history maps, so the
            // later check ignores case.
            var mappedToFilteredVariableTypeList = new List<string>();
            var secondaryTkoVariableInfoCollection = resourceItem.AssignmentHistory.SecondaryTkoVariableMapping;
            foreach (var extensionVariable in variableCollection)
            {
                if (resourceItem.AssignmentHistory.IsMapped(extensionVariable.Name))
                {
                    mappedToFilteredVariableTypeList.Add(extensionVariable.Name.ToLower());
                }
            }

            var stringBuilder = new RStringWriter();
            stringBuilder.ObjectBegin("StdExt");
            var baseStyle = "Fmla";
            var extensionDescription = resourceItem.ResourceFullDescription.Trim();
            var sequenceId = resourceItem.SequenceId;
            var uomInch = resourceItem.DimensionTakeoffUnit;
            var calcByGroup = false;
            StandardTrace genericLinkedExtension = null;
            // A custom dimension quantity loads the linked standard trace by
            // DimensionQuantityRefId, which must then have a value. Its base style replaces Fmla,
            // and its first variable set supplies CalcByGrp (1 means true) and the line unit.
            if (resourceItem.UsesCustomDimensionQuantity)
            {
                genericLinkedExtension = _referenceDataService.GetStandardTrace(resourceItem.DimensionQuantityRefId.Value);
                baseStyle = genericLinkedExtension.StdExt.Base;
                if (genericLinkedExtension.StdExt.StdExtVariableCollection != null && genericLinkedExtension.StdExt.StdExtVariableCollection.Any())
                {
                    calcByGroup = (genericLinkedExtension.StdExt.StdExtVariableCollection.First().CalcByGrp == 1);
                    uomInch = genericLinkedExtension.StdExt.StdExtVariableCollection.First().UomLn;
                }
            }
            stringBuilder.WriteString("Base", baseStyle);
            stringBuilder.WriteString("Desc", extensionDescription);
            stringBuilder.WriteString("ID", string.Format("{0}", sequenceId));
            stringBuilder.ObjectBegin("Var");
            stringBuilder.WriteString("UomLn", uomInch);
            stringBuilder.WriteBoolean("CalcByGrp", calcByGroup);

            // The linked standard trace's variable records are copied first, each as an object
            // named by its VariableType, so generic variables come before the trace's own.
            if (resourceItem.UsesCustomDimensionQuantity)
            {
                var genericExtension = genericLinkedExtension.StdExt;
                if (genericExtension.StdExtVariableCollection != null && genericExtension.StdExtVariableCollection.Any())
                {
                    foreach (var variable in genericExtension.StdExtVariableCollection.First().StdExtVariableRecordCollection)
                    {
                        stringBuilder.ObjectBegin(variable.VariableType);
                        stringBuilder.WriteString("Desc", variable.Desc);
                        stringBuilder.WriteString("Name", variable.Name);
                        // Hide is always written, as 0 when unset. The other numeric settings
                        // appear only when they have a value.
                        if (variable.Hide.HasValue)
                        {
                            stringBuilder.WriteInteger("Hide", variable.Hide.Value);
                        }
                        else
                        {
                            stringBuilder.WriteInteger("Hide", 0);
                        }
                        if (variable.HideUnused.HasValue)
                        {
                            stringBuilder.WriteInteger("HideUnused", variable.HideUnused.Value);
                        }
                        if (variable.ClrHide.HasValue)
                        {
                            stringBuilder.WriteInteger("ClrHide", variable.ClrHide.Value);
                        }
                        if (variable.QtyTxt.HasValue)
                        {
                            stringBuilder.WriteInteger("QtyTxt", variable.QtyTxt.Value);
                        }
                        if (variable.ProjDflt.HasValue)
                        {
                            stringBuilder.WriteInteger("ProjDflt", variable.ProjDflt.Value);
                        }
                        if (variable.LCol.HasValue)
                        {
                            stringBuilder.WriteInteger("LCol", variable.LCol.Value);
                        }
                        if (variable.LColTot.HasValue)
                        {
                            stringBuilder.WriteInteger("LColTot", variable.LColTot.Value);
                        }
                        if (variable.Dec.HasValue)
                        {
                            stringBuilder.WriteInteger("Dec", variable.Dec.Value);
                        }
                        stringBuilder.WriteBoolean("Req", variable.Req == 1);
                        stringBuilder.WriteString("Uom", variable.Uom);
                        stringBuilder.WriteString("MPTko", variable.MPTko);
                        stringBuilder.WriteString("Notes", variable.Notes);
                        stringBuilder.WriteString("Zone", variable.Zone);
                        // Incr is written only for a positive key; zero or negative keys are
                        // omitted.
                        if (variable.IncrementKey.HasValue)
                        {
                            if (variable.IncrementKey.Value > 0)
                            {
                                stringBuilder.WriteInteger("Incr", variable.IncrementKey.Value);
                            }

                        }
                        if (!string.IsNullOrEmpty(variable.Dflt))
                        {
                            stringBuilder.WriteString("Dflt", variable.Dflt);
                        }
                        // Only Fmla variables carry a formula, and only Cmb variables with rows
                        // carry Row entries. Other types carry neither.
                        if (variable.VariableType == "Fmla")
                        {
                            stringBuilder.WriteString("Fmla", variable.Fmla);
                        }
                        else if (variable.VariableType == "Cmb" && variable.CmbRowCollection != null && variable.CmbRowCollection.Any())
                        {
                            foreach (var item in variable.CmbRowCollection)
                            {
                                stringBuilder.ObjectBegin("Row");
                                stringBuilder.WriteString("Desc", item.Desc);
                                stringBuilder.WriteString("Val", item.Val);
                                stringBuilder.ObjectEnd();
                            }
                        }
                        stringBuilder.ObjectEnd();
                    }
                }
            }

            // Generic-trace variables were already written above from the standard trace, so only
            // the trace's own variables are handled here.
            foreach (var variable in variableCollection.Where(a => !a.IsFromGenericTrace))
            {
                if (mappedToFilteredVariableTypeList.Contains(variable.Name.ToLower()))
                {
                    // Mapped variables become Chk when yes/no and Num otherwise. They are always
                    // summed across TKOs, visible and not required.
                    stringBuilder.ObjectBegin(variable.IsYesNoType ? "Chk" : "Num");
                    stringBuilder.WriteString("MPTko", "Sum");
                    stringBuilder.WriteString("Desc", variable.Description);
                    stringBuilder.WriteString("Name", variable.Name);
                    stringBuilder.WriteString("Notes", variable.Notes);
                    stringBuilder.WriteBoolean("Hide", false);
                    stringBuilder.WriteBoolean("Req", false);
                    if (variable.IsYesNoType)
                    {
                        if (!string.IsNullOrEmpty(variable.DefaultValue))
                        {
                            // Convert.ToBoolean accepts only "True" or "False" in any case. Any
                            // other non-empty default throws FormatException, which ends the
                            // export.
                            stringBuilder.WriteBoolean("Dflt", Convert.ToBoolean(variable.DefaultValue));
                        }
                    }
                    else
                    {
                        stringBuilder.WriteString("Uom", variable.Uom);
                        // Numeric variables always get three decimals here, whatever the
                        // variable's own setting.
                        stringBuilder.WriteInteger("Dec", 3);
                        // A required variable gets an empty default even when it has a
                        // DefaultValue; that value is then not written.
                        if (variable.IsRequired.HasValue && variable.IsRequired.Value)
                        {
                            stringBuilder.WriteString("Dflt", string.Empty);
                        }
                        else if (!string.IsNullOrEmpty(variable.DefaultValue))
                        {
                            stringBuilder.WriteString("Dflt", variable.DefaultValue);
                        }
                        // Min and Max are written only when non-empty and not containing the digit
                        // run 1797693134. Values containing it are left out.
                        if (!string.IsNullOrEmpty(variable.MinValue) && !variable.MinValue.Contains("1797693134"))
                        {
                            stringBuilder.WriteString("Min", variable.MinValue);
                        }
                        if (!string.IsNullOrEmpty(variable.MaxValue) && !variable.MaxValue.Contains("1797693134"))
                        {
                            stringBuilder.WriteString("Max", variable.MaxValue);
                        }
                        if (variable.ClrHide.HasValue)
                        {
                            stringBuilder.WriteInteger("ClrHide", variable.ClrHide.Value);
                        }
                        if (variable.QtyTxt.HasValue)
                        {
                            stringBuilder.WriteInteger("QtyTxt", variable.QtyTxt.Value);
                        }
                        if (variable.ProjDflt.HasValue)
                        {
                            stringBuilder.WriteInteger("ProjDflt", variable.ProjDflt.Value);
                        }
                        if (variable.LCol.HasValue)
                        {
                            stringBuilder.WriteInteger("LCol", variable.LCol.Value);
                        }
                        if (variable.LColTot.HasValue)
                        {
                            stringBuilder.WriteInteger("LColTot", variable.LColTot.Value);
                        }
                        if (!string.IsNullOrEmpty(variable.Zone))
                        {
                            stringBuilder.WriteString("Zone", variable.Zone);
                        }
                        if (variable.IncrementKey.HasValue)
                        {
                            if (variable.IncrementKey.Value > 0)
                            {
                                stringBuilder.WriteInteger("Incr", variable.IncrementKey.Value);
                            }

                        }
                    }
                    stringBuilder.ObjectEnd();
                }
                else if (resourceItem.SecondaryMeasurementUsedInMapping())
                {
                    // The match compares ToVariableName with the variable's Description, not its
                    // Name, with exact case.
                    var secondaryMeasurementMapping = secondaryTkoVariableInfoCollection.FirstOrDefault(a => a.ToVariableName == variable.Description);
                    if (secondaryMeasurementMapping != null)
                    {
                        var secondaryMeasurementMappingDescription = secondaryMeasurementMapping.FormattedVariableName;

                        // Writes a one-row Cmb with MPTko Pg. Its name is the mapping's formatted
                        // name with a leading underscore, and it defaults to its only row,
                        // "Secondary Measurement", which has value 1.
                        stringBuilder.ObjectBegin("Cmb");
                        stringBuilder.WriteString("MPTko", "Pg");
                        stringBuilder.WriteString("Desc", secondaryMeasurementMappingDescription);
                        stringBuilder.WriteString("Name", string.Format("_{0}", secondaryMeasurementMappingDescription));
                        stringBuilder.WriteString("Notes", string.Format("Will use Secondary Trace '{0}'.", secondaryMeasurementMapping.DimensionTraceInfo.FullDescription) + Environment.NewLine + "Tag the Primary and Secondary Measurements with the same " + 
                                                                                                                                  Environment.NewLine + "Measurement Description or WBS code (see Bridge User Preferences). Bridge will automatically find the measurements that are identically tagged.");
                        stringBuilder.WriteBoolean("Hide", false);
                        stringBuilder.WriteBoolean("Req", false);
                        stringBuilder.WriteString("Dflt", "Secondary Measurement");
                        stringBuilder.ObjectBegin("Row");
                        stringBuilder.WriteString("Desc", "Secondary Measurement");
                        stringBuilder.WriteString("Val", "1");
                        stringBuilder.ObjectEnd();
                        stringBuilder.ObjectEnd();
                    }
                }
            }
            // Two closes: the first ends the Var object and the second ends the StdExt object.
            stringBuilder.ObjectEnd();
            stringBuilder.ObjectEnd();
            return stringBuilder.GetText();
        }
        /// <summary>
        /// Builds a StdExt block by extension name; this is the path used for a .tsx source. The
        /// name is looked up by exact match in the generic collection when
        /// isGenericStandardTraceExtension is true, and in the dimension extension collection
        /// otherwise; no match returns null. The ID is the SequenceId that ExportTsxFile assigns,
        /// so that numbering must run first.
        /// </summary>
        private string GetResourceExtensionStream(string extensionName, IEnumerable<DimensionExtension> extensionCollection, IEnumerable<StdExt> genericExtensionCollection, bool isGenericStandardTraceExtension = false)
        {
            var stringBuilder = new RStringWriter();
            stringBuilder.ObjectBegin("StdExt");
            var baseStyle = "Fmla";
            
            var extensionDescription = string.Empty;
            var sequenceId = string.Empty;
            var uomInch = string.Empty;
            var calcByGroup = false;
            StdExt genericTraceExtension = null;
            DimensionExtension dimensionExtension = null;
            if (isGenericStandardTraceExtension)
            {
                genericTraceExtension = genericExtensionCollection.FirstOrDefault(a => a.Desc == extensionName);
                if (genericTraceExtension == null)
                {
                    return null;
                }

                extensionDescription = genericTraceExtension.Desc.Trim();
                sequenceId = genericTraceExtension.SequenceId;
                baseStyle = genericTraceExtension.Base;

                if (genericTraceExtension.StdExtVariableCollection != null && genericTraceExtension.StdExtVariableCollection.Any())
                {
                    // From the first variable set, a CalcByGrp of 1 becomes true, and UomLn is
                    // taken as the line unit.
                    calcByGroup = (genericTraceExtension.StdExtVariableCollection.First().CalcByGrp == 1);
                    uomInch = genericTraceExtension.StdExtVariableCollection.First().UomLn;
                }
            }
            else
            {
                dimensionExtension = extensionCollection.FirstOrDefault(a => a.Description == extensionName);
                if (dimensionExtension == null)
                {
                    return null;
                }

                extensionDescription = dimensionExtension.Description.Trim();
                sequenceId = dimensionExtension.SequenceId;
                // CalcByGrp and the unit come from the first extension variable. When that leaves
                // the unit empty, it is derived from the extension's own Uom through
                // UnitConverter.
                if (dimensionExtension.ExtensionVariableCollection.Any())
                {
                    calcByGroup = (dimensionExtension.ExtensionVariableCollection.First().CalcByGrp == 1);

                    if (!string.IsNullOrEmpty(dimensionExtension.Uom))
                    {
                        uomInch = dimensionExtension.Uom;
                    }
                    uomInch = dimensionExtension.ExtensionVariableCollection.First().Uom;
                }
                if (string.IsNullOrEmpty(uomInch))
                {
                    uomInch = UnitConverter.GetExtensionVariableUnit(dimensionExtension.Uom);
                }
            }
            stringBuilder.WriteString("Base", baseStyle);
            stringBuilder.WriteString("Desc", extensionDescription);
            stringBuilder.WriteString("ID", string.Format("{0}", sequenceId));
            stringBuilder.ObjectBegin("Var");
            // For a .tsx source with a dimension extension, the header uses the extension's own
            // CalcByGrp, help settings and converted unit. The values computed above are used only
            // in the other case.
            if (_exportParameter.DatabaseSource == DatabaseSource.Tsx && !isGenericStandardTraceExtension)
            {
                stringBuilder.WriteBoolean("CalcByGrp", dimensionExtension.CalcByGrp);
                stringBuilder.WriteBoolean("HelpExt", dimensionExtension.HelpExt);
                stringBuilder.WriteString("HelpLink", dimensionExtension.HelpLink);
                stringBuilder.WriteString("UomLn", UnitConverter.GetExtensionVariableUnit(dimensionExtension.Uom));
            }
            else
            {
                stringBuilder.WriteBoolean("CalcByGrp", calcByGroup);
                stringBuilder.WriteString("UomLn", uomInch);
            }
            
            // Generic extensions copy their first variable set's records. Hide is written as 0
            // when unset, and MPTko is written only when present.
            if (isGenericStandardTraceExtension)
            {
                if (genericTraceExtension.StdExtVariableCollection != null && genericTraceExtension.StdExtVariableCollection.Any())
                {
                    foreach (var variable in genericTraceExtension.StdExtVariableCollection.First().StdExtVariableRecordCollection)
                    {
                        stringBuilder.ObjectBegin(variable.VariableType);
                        stringBuilder.WriteString("Desc", variable.Desc);
                        stringBuilder.WriteString("Name", variable.Name);
                        if (variable.Hide.HasValue)
                        {
                            stringBuilder.WriteInteger("Hide", variable.Hide.Value);
                        }
                        else
                        {
                            stringBuilder.WriteInteger("Hide", 0);
                        }
                        stringBuilder.WriteBoolean("Req", variable.Req == 1);
                        stringBuilder.WriteString("Uom", variable.Uom);
                        if (!(string.IsNullOrEmpty(variable.MPTko)))
                        {
                            stringBuilder.WriteString("MPTko", variable.MPTko);
                        }
                        if (variable.ClrHide.HasValue)
                        {
                            stringBuilder.WriteInteger("ClrHide", variable.ClrHide.Value);
                        }
                        if (variable.QtyTxt.HasValue)
                        {
                            stringBuilder.WriteInteger("QtyTxt", variable.QtyTxt.Value);
                        }
                        if (variable.ProjDflt.HasValue)
                        {
                            stringBuilder.WriteInteger("ProjDflt", variable.ProjDflt.Value);
                        }
                        if (variable.LCol.HasValue)
                        {
                            stringBuilder.WriteInteger("LCol", variable.LCol.Value);
                        }
                        if (variable.LColTot.HasValue)
                        {
                            stringBuilder.WriteInteger("LColTot", variable.LColTot.Value);
                        }
                        if (variable.Dec.HasValue)
                        {
                            stringBuilder.WriteInteger("Dec", variable.Dec.Value);
                        }
                        if (!string.IsNullOrEmpty(variable.Zone))
                        {
                            stringBuilder.WriteString("Zone", variable.Zone);
                        }
                        if (variable.IncrementKey.HasValue)
                        {
                            if (variable.IncrementKey.Value > 0)
                            {
                                stringBuilder.WriteInteger("Incr", variable.IncrementKey.Value);
                            }

                        }
                        if (variable.HideUnused.HasValue)
                        {
                            stringBuilder.WriteInteger("HideUnused", variable.HideUnused.Value);
                        }
                        stringBuilder.WriteString("Notes", variable.Notes);
                        if (!string.IsNullOrEmpty(variable.Dflt))
                        {
                            stringBuilder.WriteString("Dflt", variable.Dflt);
                        }
                        if (variable.VariableType == "Fmla")
                        {
                            stringBuilder.WriteString("Fmla", variable.Fmla);
                        }
                        else if (variable.VariableType == "Cmb" && variable.CmbRowCollection != null && variable.CmbRowCollection.Any())
                        {
                            foreach (var item in variable.CmbRowCollection)
                            {
                                stringBuilder.ObjectBegin("Row");
                                stringBuilder.WriteString("Desc", item.Desc);
                                stringBuilder.WriteString("Val", item.Val);
                                stringBuilder.ObjectEnd();
                            }
                        }
                        stringBuilder.ObjectEnd();
                    }
                }
            }
            else
            {
                // Variables are written in ascending Order. OrderBy keeps the collection order for
                // equal values.
                var orderedExtVariableCollection = dimensionExtension.ExtensionVariableCollection.OrderBy(a => a.Order).ToList();

                var ignoredVariables = new List<string>();
                foreach (var variable in orderedExtVariableCollection)
                {
                    ignoredVariables.Add(variable.Name.ToLower());
                }
                foreach (var variable in orderedExtVariableCollection)
                {
                    // Variables flagged IgnoreExtensionVariable are left out of the block.
                    if (variable.IgnoreExtensionVariable)
                    {
                        continue;
                    }
                    if (!ignoredVariables.Contains(variable.Name.ToLower()))
                    {
                        continue;
                    }
                    // The Type text, matched exactly and case-sensitively, picks the object kind:
                    // number gives Num, boolean gives Chk, text gives Txt, formula gives Fmla and
                    // dropdown gives Cmb.
                    if (variable.Type == "number")
                    {
                        stringBuilder.ObjectBegin("Num");
                    }
                    else if (variable.Type == "boolean")
                    {
                        stringBuilder.ObjectBegin("Chk");
                    }
                    else if (variable.Type == "text")
                    {
                        stringBuilder.ObjectBegin("Txt");
                    }
                    else if (variable.Type == "formula")
                    {
                        stringBuilder.ObjectBegin("Fmla");
                    }
                    else if (variable.Type == "dropdown")
                    {
                        stringBuilder.ObjectBegin("Cmb");
                    }
                    // An explicit MPTko wins. Otherwise formulas default to Pg and every other
                    // type to Sum.
                    if (!string.IsNullOrEmpty(variable.MPTko))
                    {
                        stringBuilder.WriteString("MPTko", variable.MPTko);
                    }
                    else if (variable.Type == "formula")
                    {
                        stringBuilder.WriteString("MPTko", "Pg");
                    }
                    else
                    {
                        stringBuilder.WriteString("MPTko", "Sum");
                    }
                    // An empty description falls back to the variable name.
                    var variableDescription = variable.Description;
                    if (string.IsNullOrEmpty(variableDescription))
                    {
                        variableDescription = variable.Name;
                    }
                    stringBuilder.WriteString("Desc", variableDescription);
                    stringBuilder.WriteString("Name", variable.Name);
                    stringBuilder.WriteString("Notes", variable.Notes);
                    // Hide, HideUnused and Req are always written as 0 or 1. An unset HideUnused
                    // or IsRequired counts as 0.
                    stringBuilder.WriteInteger("Hide", variable.Hide ? 1 : 0);
                    if (variable.HideUnused.HasValue)
                    {
                        stringBuilder.WriteInteger("HideUnused", variable.HideUnused.Value);
                    }
                    else
                    {
                        stringBuilder.WriteInteger("HideUnused", 0);
                    }
                    if (variable.IsRequired.HasValue)
                    {
                        if (variable.IsRequired.Value)
                        {
                            stringBuilder.WriteInteger("Req", 1);
                        }
                        else
                        {
                            stringBuilder.WriteInteger("Req", 0);
                        }
                    }
                    else
                    {
                        stringBuilder.WriteInteger("Req", 0);
                    }
                    // IsYesNoType is checked before Type, so a yes/no variable only ever gets its
                    // boolean default here, whatever its Type text says.
                    if (variable.IsYesNoType)
                    {
                        if (!string.IsNullOrEmpty(variable.DefaultValue))
                        {
                            stringBuilder.WriteBoolean("Dflt", Convert.ToBoolean(variable.DefaultValue));
                        }
                    }
                    else if (variable.Type == "dropdown")
                    {
                        // Dropdown variables write a converted unit, Dec (3 when unset), the
                        // default, and one Row per dropdown item.
                        stringBuilder.WriteString("Uom", UnitConverter.GetExtensionVariableUnit(variable.Uom));
                        if (variable.Dec.HasValue)
                        {
                            stringBuilder.WriteInteger("Dec", variable.Dec.Value);
                        }
                        else
                        {
                            stringBuilder.WriteInteger("Dec", 3);
                        }

                        if (!string.IsNullOrEmpty(variable.DefaultValue))
                        {
                            stringBuilder.WriteString("Dflt", variable.DefaultValue);
                        }
                        if (variable.DropdownItemCollection != null && variable.DropdownItemCollection.Any())
                        {
                            foreach (var item in variable.DropdownItemCollection)
                            {
                                stringBuilder.ObjectBegin("Row");
                                stringBuilder.WriteString("Desc", item.Description);
                                stringBuilder.WriteString("Val", item.Value);
                                stringBuilder.ObjectEnd();
                            }
                        }
                    }
                    else if (variable.Type == "formula")
                    {
                        // Formula variables write a converted unit, Dec (3 when unset) and the
                        // formula text.
                        stringBuilder.WriteString("Uom", UnitConverter.GetExtensionVariableUnit(variable.Uom));
                        if (variable.Dec.HasValue)
                        {
                            stringBuilder.WriteInteger("Dec", variable.Dec.Value);
                        }
                        else
                        {
                            stringBuilder.WriteInteger("Dec", 3);
                        }
                        stringBuilder.WriteString("Fmla", variable.Formula);
                    }
                    else if (variable.Type == "text")
                    {
                        // Text variables carry only an optional default.
                        if (!string.IsNullOrEmpty(variable.DefaultValue))
                        {
                            stringBuilder.WriteString("Dflt", variable.DefaultValue);
                        }
                    }
                    else
                    {
                        // The remaining kinds, such as number, write the unit, Dec (3 when unset),
                        // the default, and the Min and Max limits under the same 1797693134 rule
                        // used for per-trace extensions.
                        stringBuilder.WriteString("Uom", UnitConverter.GetExtensionVariableUnit(variable.Uom));
                        if (variable.Dec.HasValue)
                        {
                            stringBuilder.WriteInteger("Dec", variable.Dec.Value);
                        }
                        else
                        {
                            stringBuilder.WriteInteger("Dec", 3);
                        }

                        if (!string.IsNullOrEmpty(variable.DefaultValue))
                        {
                            stringBuilder.WriteString("Dflt", variable.DefaultValue);
                        }
                        if (!string.IsNullOrEmpty(variable.MinValue) && !variable.MinValue.Contains("1797693134"))
                        {
                            stringBuilder.WriteString("Min", variable.MinValue);
                        }
                        if (!string.IsNullOrEmpty(variable.MaxValue) && !variable.MaxValue.Contains("1797693134"))
                        {
                            stringBuilder.WriteString("Max", variable.MaxValue);
                        }
                    }
                    // These optional settings are written for every kind whenever they have a
                    // value.
                    if (variable.ClrHide.HasValue)
                    {
                        stringBuilder.WriteInteger("ClrHide", variable.ClrHide.Value);
                    }
                    if (variable.QtyTxt.HasValue)
                    {
                        stringBuilder.WriteInteger("QtyTxt", variable.QtyTxt.Value);
                    }
                    if (variable.ProjDflt.HasValue)
                    {
                        stringBuilder.WriteInteger("ProjDflt", variable.ProjDflt.Value);
                    }
                    if (variable.LCol.HasValue)
                    {
                        stringBuilder.WriteInteger("LCol", variable.LCol.Value);
                    }
                    if (variable.LColTot.HasValue)
                    {
                        stringBuilder.WriteInteger("LColTot", variable.LColTot.Value);
                    }
                    if (!string.IsNullOrEmpty(variable.Zone))
                    {
                        stringBuilder.WriteString("Zone", variable.Zone);
                    }
                    stringBuilder.ObjectEnd();
                }
            }
            // Closes Var and then StdExt.
            stringBuilder.ObjectEnd();
            stringBuilder.ObjectEnd();
            return stringBuilder.GetText();
        }
        /// <summary>
        /// Builds the Text("...") record for one trace as positional comma-separated fields, so the
        /// order of the appends is the file format. Some fields add an extra data-type field after
        /// them, so the field count varies from trace to trace. The method reads _exportParameter
        /// and the sequence ids set by ExportTsxFile, so it is only usable after an export has set
        /// them.
        /// </summary>
        public string GetResourceTraceStream(DimensionTraceInfo resourceItem, string rootFolder, IEnumerable<DimensionExtension> extensionCollection, IEnumerable<StdExt> genericExtensionCollection)
        {
            var stringBuilder = new StringBuilder();
            // An unset DataType is written as 0.
            var resourceTypeId = resourceItem.DataType ?? 0;
            var dataType2 = string.Empty;

            stringBuilder.Append("Text(\"");

            // A custom dimension quantity forces type 5 and inserts its data type as an extra
            // field. For example, a trace of type 2 with a custom quantity starts with 5 followed
            // by that data type, instead of 2.
            if (resourceItem.UsesCustomDimensionQuantity)
            {
                var dataType1 = _appDataService.GetDataType1(resourceItem.DimensionQuantityRefId.Value);
                resourceTypeId = 5;
                dataType2 = dataType1;
            }
            stringBuilder.Append(string.Format("{0},", resourceTypeId));
            if (!(string.IsNullOrEmpty(dataType2)))
            {
                stringBuilder.Append(string.Format("{0},", dataType2));
            }
            // Unset styles fall back to fixed ids: point style 0, line style 5 and fill style 0.
            if (resourceItem.PointStyle == null)
            {
                stringBuilder.Append("0,");
            }
            else
            {
                stringBuilder.Append(string.Format("{0},", resourceItem.PointStyle.Id));
            }
            // An unset point colour is written as dark blue, which GetHexColor renders as
            // 0x8B0000.
            stringBuilder.Append(string.Format("{0},", GetHexColor(resourceItem.PointColor ?? Colors.DarkBlue)));
            if (!string.IsNullOrEmpty(resourceItem.PointText))
            {
                stringBuilder.Append(string.Format("{0},", resourceItem.PointText));
            }
            else
            {
                stringBuilder.Append(",");
            }
            if (resourceItem.LineStyle == null)
            {
                stringBuilder.Append("5,");
            }
            else
            {
                stringBuilder.Append(string.Format("{0},", resourceItem.LineStyle.Id));
            }
            // A missing line width leaves the field empty rather than writing 0.
            if (resourceItem.LineWidth != null)
            {
                stringBuilder.Append(string.Format("{0},", resourceItem.LineWidth ?? 0));
            }
            else
            {
                stringBuilder.Append(",");
            }
            // An unset line or fill colour is written as white, 0xFFFFFF.
            stringBuilder.Append(string.Format("{0},", GetHexColor(resourceItem.LineColor)));
            if (resourceItem.LineClose)
            {
                stringBuilder.Append("1,");
            }
            else
            {
                stringBuilder.Append("0,");
            }
            if (resourceItem.FillStyle == null)
            {
                stringBuilder.Append("0,");
            }
            else
            {
                stringBuilder.Append(string.Format("{0},", resourceItem.FillStyle.Id));
            }
            // WY or WN records whether the negative area warning is shown.
            if (resourceItem.DisplayNegativeAreaWarning)
            {
                stringBuilder.Append(string.Format("{0},", "WY"));
            }
            else
            {
                stringBuilder.Append(string.Format("{0},", "WN"));
            }
            stringBuilder.Append(string.Format("{0},", GetHexColor(resourceItem.FillColor)));
            // The trace name goes through ParseString, so its commas, quotes and control
            // characters are written as escape sequences.
            stringBuilder.Append(string.Format("{0},", ParseString(GetTraceName(resourceItem))));
            if (!string.IsNullOrEmpty(resourceItem.Layer))
            {
                // The layer field holds the per-export layer number, the same one the Layer blocks
                // carry.
                stringBuilder.Append(string.Format("{0},", GetLayerId(resourceItem.Layer).Trim()));
            }
            else
            {
                stringBuilder.Append(",");
            }
            if (resourceItem.DescQuantity == null)
            {
                stringBuilder.Append("0,");
            }
            else
            {
                stringBuilder.Append(string.Format("{0},", resourceItem.DescQuantity.Id));
            }
            // The extension field depends on the source. For a .tsx source, the trace's
            // ExtensionName is looked up by exact name in the generic or dimension collection, and
            // that extension's SequenceId is both written and stored on the trace. For other
            // sources, the id assigned during the export is written only for traces that created
            // an extension.
            if (_exportParameter.DatabaseSource == DatabaseSource.Tsx)
            {
                if (!string.IsNullOrEmpty(resourceItem.ExtensionName))
                {
                    if (resourceItem.UsesCustomDimensionQuantity && resourceItem.LinkedToStandardTraceExtension)
                    {
                        var generixExtension = genericExtensionCollection.FirstOrDefault(a => string.Equals(a.Desc, resourceItem.ExtensionName));
                        if (generixExtension != null)
                        {
                            resourceItem.SequenceId = generixExtension.SequenceId;
                            stringBuilder.Append(string.Format("{0},", resourceItem.SequenceId));
                        }
                        else
                        {
                            stringBuilder.Append(",");
                        }
                    }
                    else
                    {
                        var extension = extensionCollection.FirstOrDefault(a => string.Equals(a.Description, resourceItem.ExtensionName));
                        if (extension != null)
                        {
                            resourceItem.SequenceId = extension.SequenceId;
                            stringBuilder.Append(string.Format("{0},", resourceItem.SequenceId));
                        }
                        else
                        {
                            stringBuilder.Append(",");
                        }
                    }
                }
                else
                {
                    stringBuilder.Append(",");
                }
            }
            else
            {
                if (resourceItem.CreateExtensionCurrentValue)
                {
                    stringBuilder.Append(string.Format("{0},", resourceItem.SequenceId));
                }
                else
                {
                    stringBuilder.Append(",");
                }
            }
            // The bid code field holds only the code, not the description.
            if (resourceItem.BidCode == null)
            {
                stringBuilder.Append(",");
            }
            else
            {
                stringBuilder.Append(string.Format("{0},", resourceItem.BidCode.Code));
            }
            // The folder path is the root folder, a pipe, and the escaped trace folder, with
            // slashes turned into pipes. Root Items with folder Walls/Interior gives
            // Items|Walls|Interior. Without a root only the folder is used, and a root with an
            // empty folder leaves a trailing pipe, as in Items|.
            var folderPath = string.Empty;
            if (!(string.IsNullOrEmpty(rootFolder)))
            {
                folderPath = rootFolder;
            }
            if (!(string.IsNullOrEmpty(folderPath)))
            {
                folderPath = folderPath + "|" + ParseString(resourceItem.Folder);
            }
            else
            {
                folderPath = ParseString(resourceItem.Folder);
            }
            if (!(string.IsNullOrEmpty(folderPath)))
            {
                folderPath = folderPath.Replace("/", "|");
            }
            stringBuilder.Append(string.Format("{0},", folderPath));
            // Each unset transparency is written as -1. A set percentage becomes a negative alpha
            // value through ConvertPercentageToAlphaValue.
            if (!resourceItem.FillTransparency.HasValue)
            {
                stringBuilder.Append("-1,");
            }
            else
            {
                stringBuilder.Append(string.Format("{0},", ConvertPercentageToAlphaValue(resourceItem.FillTransparency)));
            }
            if (!resourceItem.LineTransparency.HasValue)
            {
                stringBuilder.Append("-1,");
            }
            else
            {
                stringBuilder.Append(string.Format("{0},", ConvertPercentageToAlphaValue(resourceItem.LineTransparency)));
            }
            if (!resourceItem.PointTransparency.HasValue)
            {
                stringBuilder.Append("-1,");
            }
            else
            {
                stringBuilder.Append(string.Format("{0},", ConvertPercentageToAlphaValue(resourceItem.PointTransparency)));
            }
            // An unset point size writes 0, and an unset point text size writes 65.
            if (resourceItem.PointSize != null)
            {
                stringBuilder.Append(string.Format("{0},", resourceItem.PointSize ?? 0));
            }
            else
            {
                stringBuilder.Append("0,");
            }
            if (resourceItem.PointTextSize != null)
            {
                stringBuilder.Append(string.Format("{0},", resourceItem.PointTextSize ?? 0));
            }
            else
            {
                stringBuilder.Append("65,");
            }
            // Quantities 2 to 4 are written as their ids, or 0 when unset. An id above 5 is
            // written as 5 followed by its data type as an extra field, while ids 1 to 5 are
            // written unchanged.
            int? dimensionQuantity2DefinitionId = resourceItem.DimensionQuantityRefId2 ?? 0;
            var dataType3 = string.Empty;
            if (resourceItem.DimensionQuantityRefId2 != null)
            {
                if (resourceItem.DimensionQuantityRefId2 > 5)
                {
                    var dataType1 = _appDataService.GetDataType1(resourceItem.DimensionQuantityRefId2.Value);
                    dimensionQuantity2DefinitionId = 5;
                    dataType3 = dataType1;
                }
            }
            stringBuilder.Append(string.Format("{0},", dimensionQuantity2DefinitionId));
            if (!(string.IsNullOrEmpty(dataType3)))
            {
                stringBuilder.Append(string.Format("{0},", dataType3));
            }
            int? dimensionQuantity3DefinitionId = resourceItem.DimensionQuantityRefId3 ?? 0;
            var dataType4 = string.Empty;
            if (resourceItem.DimensionQuantityRefId3 != null)
            {
                if (resourceItem.DimensionQuantityRefId3 > 5)
                {
                    var dataType1 = _appDataService.GetDataType1(resourceItem.DimensionQuantityRefId3.Value);
                    dimensionQuantity3DefinitionId = 5;
                    dataType4 = dataType1;
                }
            }
            stringBuilder.Append(string.Format("{0},", dimensionQuantity3DefinitionId));
            if (!(string.IsNullOrEmpty(dataType4)))
            {
                stringBuilder.Append(string.Format("{0},", dataType4));
            }
            int? dimensionQuantity4DefinitionId = resourceItem.DimensionQuantityRefId4 ?? 0;
            var dataType5 = string.Empty;
            if (resourceItem.DimensionQuantityRefId4 != null)
            {
                if (resourceItem.DimensionQuantityRefId4 > 5)
                {
                    var dataType1 = _appDataService.GetDataType1(resourceItem.DimensionQuantityRefId4.Value);
                    dimensionQuantity4DefinitionId = 5;
                    dataType5 = dataType1;
                }
            }
            stringBuilder.Append(string.Format("{0},", dimensionQuantity4DefinitionId));
            if (!(string.IsNullOrEmpty(dataType5)))
            {
                stringBuilder.Append(string.Format("{0},", dataType5));
            }
            // A fixed 0 field.
            stringBuilder.Append("0,");
            // The curved-line setting is a 0/1 flag, and an unset leader size writes 0.
            if (resourceItem.CurvedLine)
            {
                stringBuilder.Append("1,");
            }
            else
            {
                stringBuilder.Append("0,");
            }
            if (resourceItem.LeaderSize != null)
            {
                stringBuilder.Append(string.Format("{0},", resourceItem.LeaderSize ?? 0));
            }
            else
            {
                stringBuilder.Append("0,");
            }
            // Without a point text colour, the line colour is used instead. A white line colour,
            // or no line colour at all, falls back to 0xff0000.
            if (resourceItem.PointTextColor != null)
            {
                stringBuilder.Append(string.Format("{0},", GetHexColor(resourceItem.PointTextColor)));
            }
            else
            {
                var geomColor = "0xff0000";
                if (resourceItem.LineColor != null)
                {
                    geomColor = GetHexColor(resourceItem.LineColor);
                }
                if (geomColor == "0xFFFFFF")
                {
                    geomColor = "0xff0000";
                }
                stringBuilder.Append(string.Format("{0},", geomColor));
            }
            // The point style id is written a second time, offset by 115; with no point style this
            // field is 115.
            if (resourceItem.PointStyle == null)
            {
                stringBuilder.Append("115,");
            }
            else
            {
                stringBuilder.Append(string.Format("{0},", resourceItem.PointStyle.Id + 115));
            }
            // Four 0/1 flags follow for Area, Count, Length and Perimeter, matched with exact case
            // in ShowQuantityOptions. Cast<string> requires every option to be a string.
            var quantityViewItems = new List<string>();
            if (resourceItem.ShowQuantityOptions != null && resourceItem.ShowQuantityOptions.Any())
            {
                quantityViewItems = resourceItem.ShowQuantityOptions.Cast<string>().ToList();
            }
            if (quantityViewItems.Contains("Area"))
            {
                stringBuilder.Append("1,");
            }
            else
            {
                stringBuilder.Append("0,");
            }
            if (quantityViewItems.Contains("Count"))
            {
                stringBuilder.Append("1,");
            }
            else
            {
                stringBuilder.Append("0,");
            }
            if (quantityViewItems.Contains("Length"))
            {
                stringBuilder.Append("1,");
            }
            else
            {
                stringBuilder.Append("0,");
            }
            if (quantityViewItems.Contains("Perimeter"))
            {
                stringBuilder.Append("1,");
            }
            else
            {
                stringBuilder.Append("0,");
            }
            // The segment-length flag is the last field and has no trailing comma.
            if (resourceItem.ShowSegmentLengths)
            {
                stringBuilder.Append("1");
            }
            else
            {
                stringBuilder.Append("0");
            }
            stringBuilder.Append("\")");
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Turns a percentage into a negative value from 0 to 255. For example, 50 gives 127.5,
        /// which rounds to even as 128, so "-128"; 100 gives "-255"; and 0 gives "-0". Null gives
        /// an empty string, though callers only pass set values.
        /// </summary>
        private string ConvertPercentageToAlphaValue(int? value)
        {
            if (!value.HasValue)
            {
                return string.Empty;
            }
            return string.Format("-{0}", Math.Round(value.Value / 100d * 255d).ToString());
        }

        /// <summary>
        /// Escapes a value before it goes into a Text record. Backspace, form feed, newline,
        /// carriage return and tab become backslash-letter pairs; a quote or apostrophe gets one
        /// backslash; a backslash becomes four backslashes; and a comma gets two backslashes before
        /// it. For example, A,B becomes A\\,B. Null or empty input gives an empty string.
        /// </summary>
        private string ParseString(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            foreach (char c in input)
            {
                switch (c)
                {
                    case '\b':
                        builder.Append("\\b");
                        continue;
                    case '\f':
                        builder.Append("\\f");
                        continue;
                    case '\n':
                        builder.Append("\\n");
                        continue;
                    case '\r':
                        builder.Append("\\r");
                        continue;
                    case '\t':
                        builder.Append("\\t");
                        continue;
                    case '\\':
                        builder.Append("\\\\\\\\");
                        continue;
                    case '"':
                        builder.Append("\\\"");
                        continue;
                    case '\'':
                        builder.Append("\\'");
                        continue;
                    case ',':
                        builder.Append("\\\\,");
                        continue;
                }
                builder.Append(c);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Converts a colour to the Win32 COLORREF form, with red in the low byte and blue in the
        /// high byte, written as upper-case hex with a 0x prefix and no leading zeros. Pure red
        /// gives 0xFF and pure blue gives 0xFF0000. Alpha is dropped, and null counts as white,
        /// 0xFFFFFF.
        /// </summary>
        private string GetHexColor(Color? color)
        {
            System.Drawing.Color sysColor = System.Drawing.Color.White;
            if (color.HasValue)
            {
                sysColor = System.Drawing.Color.FromArgb(color.Value.A, color.Value.R, color.Value.G, color.Value.B);
            }
            string hex = "0x" + System.Drawing.ColorTranslator.ToWin32(sysColor).ToString("X");
            return hex;
        }

        /// <summary>
        /// Copies an assignment history into new collections and new assignment objects, so the
        /// export can rebuild TKOs and mappings without touching the trace's own history. Hidden
        /// TKO variables and hidden extension variables are not copied, and
        /// ignoreExtensionVariables skips extension variables entirely.
        /// </summary>
        private AssignmentHistory CloneAssignmentHistory(AssignmentHistory assignmentHistory, bool ignoreExtensionVariables = false)
        {
            var ah = new AssignmentHistory();
            ah.AssignmentHistoryCatalogId = assignmentHistory.AssignmentHistoryCatalogId;
            ah.EstResourceType = assignmentHistory.EstResourceType;
            ah.TakeoffSystemId = assignmentHistory.TakeoffSystemId;
            ah.EstSystemId = assignmentHistory.EstSystemId;
            ah.TakeoffObjectType = assignmentHistory.TakeoffObjectType;
            ah.EstResourceId = assignmentHistory.EstResourceId;
            ah.EstResourceDesc = assignmentHistory.EstResourceDesc;
            ah.AssignmentHistoryType = assignmentHistory.AssignmentHistoryType;
            ah.AppendAssemblyDescription = assignmentHistory.AppendAssemblyDescription;
            ah.ResourceVariableCollection = assignmentHistory.ResourceVariableCollection;
            ah.ItemVariableCollection = assignmentHistory.ItemVariableCollection;
            ah.TkoCollection = new System.Collections.ObjectModel.Collection<HistoryTko>();

            foreach (var tko in assignmentHistory.TkoCollection)
            {
                // Each copied TKO keeps only its primary flag and object type.
                var primaryTko = new HistoryTko();
                primaryTko.IsPrimaryTko = tko.IsPrimaryTko;
                primaryTko.TakeoffObjectType = tko.TakeoffObjectType;

                foreach (var variable in tko.TkoVariableCollection)
                {
                    ah.TkoVariableCollection.Add(new HistoryVariable() { Order = variable.Order, VariableName = variable.VariableName, AllowOverrideDefaultValue = variable.AllowOverrideDefaultValue, IsRequired = variable.IsRequired, DisplayVariableStatus = variable.DisplayVariableStatus });
                }
                ah.TkoCollection.Add(primaryTko);
            }
            // Resource variables are rebuilt as new objects, including hidden ones.
            ah.ResourceVariableCollection = new System.Collections.ObjectModel.Collection<HistoryVariable>();
            foreach (var variable in assignmentHistory.ResourceVariableCollection)
            {
                ah.ResourceVariableCollection.Add(new HistoryVariable() { Order = variable.Order, VariableName = variable.VariableName, AllowOverrideDefaultValue = variable.AllowOverrideDefaultValue, IsRequired = variable.IsRequired, DisplayVariableStatus = variable.DisplayVariableStatus });
            }
            ah.TkoVariableCollection = new System.Collections.ObjectModel.Collection<HistoryVariable>();
            foreach (var variable in assignmentHistory.TkoVariableCollection)
            {
                if (!variable.Hide)
                {
                    ah.TkoVariableCollection.Add(new HistoryVariable() { Order = variable.Order, VariableName = variable.VariableName, AllowOverrideDefaultValue = variable.AllowOverrideDefaultValue, IsRequired = variable.IsRequired, DisplayVariableStatus = variable.DisplayVariableStatus });
                }
            }
            // Only visible extension variables are copied, and only when the caller does not ask
            // to ignore them.
            if (!ignoreExtensionVariables)
            {
                foreach (var variable in assignmentHistory.ExtensionVariableCollection)
                {
                    if (!variable.Hide)
                    {
                        ah.ExtensionVariableCollection.Add(new ExtensionVariable() { Name = variable.Name, AllowOverrideDefaultValue = variable.AllowOverrideDefaultValue, Description = variable.Description, IsRequired = variable.IsRequired, DisplayVariableStatus = variable.DisplayVariableStatus, OldIsRequired = variable.OldIsRequired, CurrentIsRequiredState = variable.CurrentIsRequiredState });
                    }
                }
            }
            // Assignments are copied field by field, so mapping changes on the clone never reach
            // the source entries.
            ah.AssignList = new System.Collections.ObjectModel.Collection<VariableAssignment>();
            foreach (var assignment in assignmentHistory.AssignList)
            {
                ah.AssignList.Add(new VariableAssignment() { FromVariableName = assignment.FromVariableName, ToVariableName = assignment.ToVariableName, Index = assignment.Index, MappedToPrimaryMeasurement = assignment.MappedToPrimaryMeasurement, MappedToSecondaryMeasurement = assignment.MappedToSecondaryMeasurement, TakeoffObjectType = assignment.TakeoffObjectType });
            }
            // Assemblies copy their item header drop info. Any other resource type copies only the
            // first estimate item, if there is one.
            if (assignmentHistory.EstResourceType == Bridge.Common.ResourceType.Assembly)
            {
                ah.ItemHeaderDropInfo = new System.Collections.ObjectModel.Collection<VariableAssignment>();
                foreach (var assignment in assignmentHistory.ItemHeaderDropInfo)
                {
                    ah.ItemHeaderDropInfo.Add(new VariableAssignment() {AppendVariableValue = assignment.AppendVariableValue, FromVariableName = assignment.FromVariableName, ToVariableName = assignment.ToVariableName, Index = assignment.Index, MappedToPrimaryMeasurement = assignment.MappedToPrimaryMeasurement, MappedToSecondaryMeasurement = assignment.MappedToSecondaryMeasurement, TakeoffObjectType = assignment.TakeoffObjectType });
                }
            }
            else
            {
                var sageItem = assignmentHistory.EstItemList.FirstOrDefault();
                if (sageItem != null)
                {
                    // The copied estimate item takes its id and description from the history's
                    // resource fields, not from the source item.
                    ah.EstItemList.Add(new AssignmentEstItem() { VariableAssignmentList = new System.Collections.ObjectModel.ObservableCollection<VariableAssignment>(), EstItemId = assignmentHistory.EstResourceId, Description = assignmentHistory.EstResourceDesc });
                    foreach (var assignment in sageItem.VariableAssignmentList)
                    {
                        ah.EstItemList.FirstOrDefault().VariableAssignmentList.Add(new VariableAssignment() { AppendVariableValue = assignment.AppendVariableValue, FromVariableName = assignment.FromVariableName, ToVariableName = assignment.ToVariableName, Index = assignment.Index, MappedToPrimaryMeasurement = assignment.MappedToPrimaryMeasurement, MappedToSecondaryMeasurement = assignment.MappedToSecondaryMeasurement, TakeoffObjectType = assignment.TakeoffObjectType });
                    }
                }
            }
            return ah;
        }
    }
}
