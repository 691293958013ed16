/*
 * Runs after the export dialog closes with OK: it filters the selected traces by the item/assembly
 * choices, passes them to the TSX file service, and reports the counts it returns. When asked to,
 * it then starts the Dimension executable with the exported TSX file and opens any BPX file in
 * Bridge. For .tsx sources with collected modification info, it narrows those changes to the
 * exported traces and extensions, writes them as JSON to a temporary .tsxdelta file and opens that
 * in Bridge. IsBusy and the wait cursor cover the whole run and are cleared in the finally block,
 * also on failure.
 */
namespace renlaVio.Bridge.DimensionTraceUtility {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization.Json;
    using System.Threading;
    using System.Waf.Applications;
    using System.Waf.Applications.Services;
    using System.Windows;
    using System.Windows.Input;

    using renlaVio.Bridge.DimensionTraceUtility.Core;
    using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
    using renlaVio.Bridge.Infrastructure.Settings;

    using CommonServiceLocator;

    public partial class ShellViewModel : ViewModelBase<IShellView> {
        #region Methods

        /// <summary>
        /// Being async void, callers cannot await this method or see its exceptions, so every
        /// failure inside is caught and shown to the user below.
        /// </summary>
        private async void ExportDimensionTrace(IModalView view, ViewModels.ExportParametersViewModel viewModel, IEnumerable<DimensionTraceInfo> selectedItems, List<WbsCode> wbsCodeCollection, List<DimensionExtension> extensions, List<StdExt> genericExtensions) {
            // A false or null DialogResult (dialog cancelled or closed) makes the method do
            // nothing.
            if (view.DialogResult.HasValue && view.DialogResult.Value) {
                try {
                    this.IsBusy = true;
                    Mouse.OverrideCursor = Cursors.Wait;
                    // Pumps pending window messages so the busy state and wait cursor are drawn
                    // before the export starts.
                    System.Windows.Forms.Application.DoEvents();

                    var exportParameter = viewModel.ExportParameter;

                    // The two filters are deferred LINQ queries and stack: with ExportAssemblies
                    // off only items remain, with ExportItems off only assemblies remain, and with
                    // both off the sequence is empty. The filtered sequence is enumerated again
                    // later when trace names are collected.
                    if (!exportParameter.ExportAssemblies) {
                        selectedItems = selectedItems.Where(a => a.IsItem);
                    }

                    if (!exportParameter.ExportItems) {
                        selectedItems = selectedItems.Where(a => !a.IsItem);
                    }

                    // Awaited from a WPF handler, so the code after it resumes on the UI thread
                    // once the service has written the files.
                    var exportResult
                        = await this._tsxFileService.ExportTsxFile(
                              selectedItems,
                              wbsCodeCollection,
                              extensions,
                              genericExtensions,
                              exportParameter);
                    // Busy state and cursor are cleared before any message box appears; the
                    // finally block clears them again, which has no further effect.
                    this.IsBusy = false;
                    Mouse.OverrideCursor = null;
                    // A null result or a result with IsSuccess false skips every message and every
                    // follow-up step below.
                    if (exportResult != null && exportResult.IsSuccess) {
                        string message = string.Empty;
                        // .tsx sources report layer, bid code and extension counts. Other
                        // sources report item and assembly traces separately, plus mapping history
                        // when a BPX file was written.
                        if (this.DatabaseSource == DatabaseSource.Tsx) {
                            // Each count goes on its own line after the saved file name, wrapped
                            // in bold tags.
                            message = string.Format("The file '{0}' saved successfully.", exportResult.TsxFileName)
                                      + string.Format(
                                          "\n  - <b>{0}</b> Trace(s) ",
                                          exportResult.ItemTraceExportCount) + string.Format(
                                          "\n  - <b>{0}</b> Extension(s) ",
                                          exportResult.ExtensionExportCount) + string.Format(
                                          "\n  - <b>{0}</b> Bidcode(s) ",
                                          exportResult.BidCodeExportCount) + string.Format(
                                          "\n  - <b>{0}</b> Layer(s) ",
                                          exportResult.LayerExportCount) + string.Format(
                                          "\n  - <b>{0}</b> WBS code(s) ",
                                          exportResult.WbsExportCount);
                        }
                        else {
                            // A non-empty BpxFileName selects the two-file message, which also
                            // reports the mapping history count.
                            if (!string.IsNullOrEmpty(exportResult.BpxFileName)) {
                                message = string.Format(
                                    "The file '{0}' and '{1}' saved successfully.",
                                    exportResult.TsxFileName,
                                    exportResult.BpxFileName)
                                          + string.Format(
                                              "\n  - <b>{0}</b> Item trace(s) ",
                                              exportResult.ItemTraceExportCount) + string.Format(
                                              "\n  - <b>{0}</b> Assembly trace(s) ",
                                              exportResult.AssemblyTraceExportCount) + string.Format(
                                              "\n  - <b>{0}</b> WBS code(s) ",
                                              exportResult.WbsExportCount) + string.Format(
                                              "\n  - <b>{0}</b> assignment history mapping(s)",
                                              exportResult.MappingHistoryExportCount);
                            }
                            else {
                                message = string.Format("The file '{0}' saved successfully.", exportResult.TsxFileName)
                                          + string.Format(
                                              "\n  - <b>{0}</b> Item trace(s) ",
                                              exportResult.ItemTraceExportCount) + string.Format(
                                              "\n  - <b>{0}</b> Assembly trace(s) ",
                                              exportResult.AssemblyTraceExportCount) + string.Format(
                                              "\n  - <b>{0}</b> WBS code(s) ",
                                              exportResult.WbsExportCount);
                            }
                        }

                        this._messageService.ShowInformation(
                            System.Windows.Application.Current.MainWindow,
                            message);
                        // Becomes true only when Dimension is already running; it then suppresses
                        // the later prompts that say the TSX file was sent, because in that case
                        // it was not.
                        bool shouldSkipMessageService = false;

                        if (exportParameter.OpenFileAfterExport) {
                            bool shouldOpenExportedBPXFile = true;
                            this._messageService.ShowInformation(
                                System.Windows.Application.Current.MainWindow,
                                "The utility will now open the exported files.");

                            if (!string.IsNullOrEmpty(exportResult.TsxFileName)) {
                                // The full path is built from the export folder and the file name
                                // returned by the service.
                                var tsxFilePath = Path.Combine(exportResult.FolderPath, exportResult.TsxFileName);
                                var bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();

                                // Looks for any running process with the Dimension executable's
                                // name; if one is found, the TSX file is not handed over and only
                                // a warning is shown.
                                if (Process.GetProcessesByName("renlaVio").Length > 0) {
                                    this._messageService.ShowWarning(
                                        "The Export cannot connect with the Dimension Import Dialog if Dimension is already running. Please terminate Dimension, then restart the Export.");
                                    shouldSkipMessageService = true;
                                }
                                else {
                                    // The install folder comes from a program data setting, and
                                    // the executable name is appended to it.
                                    string execPath
                                    = Path.Combine(
                                        bridgeSettings.GetProgramDataSetting("InstallParameters.DIMENSION_INSTALL_PATH"),
                                        "renlaVio.exe");
                                    if (!string.IsNullOrEmpty(execPath)) {
                                        using (var process = new Process()) {
                                            process.StartInfo.FileName = execPath;
                                            // The path is quoted so a folder containing spaces
                                            // stays a single argument after /ImportTsx.
                                            process.StartInfo.Arguments = string.Format(
                                                "/ImportTsx \"{0}\"",
                                                tsxFilePath);
                                            process.Start();
                                            // Polls once per second, at most 15 times (about 15
                                            // seconds), until the started program reports a main
                                            // window title. Refresh is needed because Process
                                            // caches properties such as MainWindowTitle. Disposing
                                            // the Process object at the end of the using block
                                            // does not end the started program.
                                            int count = 0;
                                            while (string.IsNullOrEmpty(process.MainWindowTitle) && count < 15) {
                                                count++;
                                                Thread.Sleep(1000);
                                                process.Refresh();
                                            }
                                        }
                                    }
                                }
                            }

                            // The BPX file is opened in Bridge even when Dimension was already
                            // running; only the information prompt is skipped in that case.
                            if (shouldOpenExportedBPXFile && !string.IsNullOrEmpty(exportResult.BpxFileName)) {
                                if (!shouldSkipMessageService) {
                                    this._messageService.ShowInformation(
                                        System.Windows.Application.Current.MainWindow,
                                        "The TSX file has been sent to Dimension application. Click OK to continue importing the Assignment history records in BRIDGE.");
                                }

                                // OpenBridgeApplication receives the full path of the BPX file in
                                // the export folder.
                                OpenBridgeApplication(Path.Combine(exportResult.FolderPath, exportResult.BpxFileName));
                            }
                        }

                        // Change tracking for mappings applies only to .tsx sources and only
                        // when modification info was collected.
                        if (this.DatabaseSource == DatabaseSource.Tsx
                            && this._traceModifiedInfoCollection != null) {
                            // First keeps only records with at least one of the three modification
                            // flags set.
                            var traceModifiedInfoCollection =
                                this._traceModifiedInfoCollection.Where(
                                    a =>
                                    a.IsExtensionNameModifed || a.IsExtensionVariableModifed || a.IsTraceNameModifed)
                                    .ToList();
                            // Trace names are collected only when items were exported; otherwise
                            // the list stays empty, so extension-name and trace-rename records
                            // cannot match.
                            var selectedTsxFileItemCollection = new List<DimensionTraceInfo>();
                            if (exportParameter.ExportItems) {
                                selectedTsxFileItemCollection = selectedItems.ToList();
                            }

                            var selectedExtensionCollection = new List<DimensionExtension>();
                            if (exportParameter.ExportExtensions) {
                                selectedExtensionCollection = extensions;
                                // Narrows the extensions to those whose Description equals the
                                // ExtensionName of an exported trace. For example, traces using
                                // "Ext A" with extensions "Ext A" and "Ext B" keep only "Ext A".
                                if (exportParameter.SelectResourceExtensionsOnly) {
                                    var extensionNameInUseCollection
                                        = selectedTsxFileItemCollection.Where(a => !string.IsNullOrEmpty(a.ExtensionName))
                                            .Select(b => b.ExtensionName);
                                    selectedExtensionCollection = (from a in selectedExtensionCollection
                                                                   where extensionNameInUseCollection.Contains(
                                                                       a.Description)
                                                                   select a).ToList();
                                }
                            }

                            // Extension Descriptions and trace Descriptions are the names that the
                            // modification records are matched against.
                            var selectedExtensionNameCollection = selectedExtensionCollection.Select(a => a.Description);
                            var selectedTraceNameCollection =
                                selectedTsxFileItemCollection.Select(a => a.Description);
                            // A record is kept when its extension name changed and its TraceName
                            // is an exported trace, when its extension variable changed and its
                            // ExtensionName is a selected extension, or when its trace was renamed
                            // and the new name (ModifedTraceName) is an exported trace. Because &&
                            // binds tighter than ||, each flag is paired only with its own check.
                            traceModifiedInfoCollection = (from a in traceModifiedInfoCollection
                                                           where a.IsExtensionNameModifed
                                                                   && selectedTraceNameCollection.Contains(a.TraceName)
                                                                 || a.IsExtensionVariableModifed
                                                                 && selectedExtensionNameCollection.Contains(
                                                                     a.ExtensionName)
                                                                 || a.IsTraceNameModifed
                                                                 && selectedTraceNameCollection.Contains(
                                                                     a.ModifedTraceName)
                                                           select a).ToList();

                            // When no relevant change remains, no delta file is written and Bridge
                            // is not opened a second time.
                            if (traceModifiedInfoCollection.Any()) {
                                // The wording also mentions the TSX hand-off only when Dimension
                                // was actually started above.
                                if (exportParameter.OpenFileAfterExport && !shouldSkipMessageService) {
                                    this._messageService.ShowInformation(
                                        System.Windows.Application.Current.MainWindow,
                                        "The TSX file has been sent to Dimension application. " + Environment.NewLine
                                        + Environment.NewLine
                                        + "One or more changes were made that may affect the Bridge Assignment History mappings. Bridge will now check if there is any update required. "
                                        + Environment.NewLine + Environment.NewLine + "Click OK to continue.");
                                }
                                else {
                                    this._messageService.ShowInformation(
                                        System.Windows.Application.Current.MainWindow,
                                        "One or more changes were made that may affect the Bridge Assignment History mappings. Bridge will now check if there is any update required. "
                                        + Environment.NewLine + Environment.NewLine + "Click OK to continue.");
                                }

                                // A new GUID gives each export its own temporary file, so repeated
                                // runs do not overwrite one another.
                                string traceModifiedContextFilePath
                                    = Path.Combine(
                                        Path.GetTempPath(),
                                        string.Format("{0}.tsxdelta", Guid.NewGuid().ToString()));
                                // The context carries the filtered records together with the
                                // export folder, so Bridge knows where the exported files are.
                                TraceModifiedInfoContext context
                                    = new TraceModifiedInfoContext
                                    {
                                        TraceModifiedInfoCollection =
                                              traceModifiedInfoCollection,
                                        ExportDirectoryPath = exportResult.FolderPath
                                    };
                                DataContractJsonSerializer jsonTraceModifiedInfoCollectionFile
                                    = new DataContractJsonSerializer(typeof(TraceModifiedInfoContext));
                                // FileMode.Create makes a new file or truncates an existing one;
                                // the stream is flushed and closed before Bridge is started, so
                                // the JSON is complete on disk when Bridge reads it.
                                using (
                                    FileStream traceModifiedInfoStream =
                                                   File.Open(
                                                       traceModifiedContextFilePath,
                                                       FileMode.Create)) {
                                    jsonTraceModifiedInfoCollectionFile.WriteObject(
                                        traceModifiedInfoStream,
                                        context);
                                    traceModifiedInfoStream.Flush();
                                    traceModifiedInfoStream.Close();
                                }

                                // Bridge receives the path of the delta file rather than an
                                // exported file.
                                OpenBridgeApplication(traceModifiedContextFilePath);
                            }
                        }
                    }

                    exportParameter = null;
                }
                catch (Exception ex) {
                    // Any exception, including failures to start a process or to write the delta
                    // file, is logged and its full text shown in an error box.
                    this._logger.LogError(ex);
                    this._messageService.ShowError(ex.ToString());
                }
                finally {
                    // Runs on success, on the early exit after a failed result, and after an
                    // exception, so the window never stays busy.
                    this.IsBusy = false;
                    Mouse.OverrideCursor = null;
                }
            }
        }

        #endregion
    }
}
