/*
 * Exports the selected dimension trace records to a .tsx text file that the user picks in a save
 * dialog, and, when any record qualifies, a .bpx assignment-history file beside it. The .tsx is
 * written in a fixed order: layer definitions, optional WBS breakdowns, formula extensions, then
 * one TraceAll block per record. Text is built either with RStringWriter objects or, for the trace
 * line, as a positional comma-separated string. The layer-ID map is rebuilt at the start of each
 * export, so the IDs in layer headers match the IDs inside traces. The extension pass must run
 * before the trace pass, because traces read the SequenceId that the extension pass assigns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Waf.Applications.Services;
using System.Waf.Presentation.Services;
using System.Windows.Media;
using renlaVio.Bridge.DimensionTraceUtility.Model;
using renlaVio.Bridge.DimensionTraceUtility.Sage;
using renlaVio.Bridge.Infrastructure.Logging;
using Color = System.Windows.Media.Color;
using renlaVio.Bridge.Core.Services;
using CommonServiceLocator;
using renlaVio.Domain;

namespace renlaVio.Bridge.DimensionTraceUtility.Services
{
    /// <summary>
    /// With the Shared creation policy, MEF hands one instance to every importer in the container,
    /// so _layerIdCollection is shared by all callers.
    /// </summary>
    [Export(typeof(ITsxFileService)), PartCreationPolicy(CreationPolicy.Shared)]
    public class TsxFileService : ITsxFileService
    {
        private readonly IFileDialogService _fileDialogService;
        private readonly StandardDbContext _standardDbContext;
        private readonly IReferenceDataService _referenceDataService;
        private readonly IAppDataService _appDataService;

        private ExportParameter _exportParameter;
        /// <summary>
        /// Maps a reference-data layer ID, as a string, to a local ID numbered from 1 in first-seen
        /// order.
        /// </summary>
        private Dictionary<string, string> _layerIdCollection;
        private readonly ILogger _logger;

        /// <summary>
        /// Dependencies come from the service locator, so those services must be registered before
        /// this class is created.
        /// </summary>
        public TsxFileService()
        {
            _logger = ServiceLocatorHelper.Instance.Logger;
            _fileDialogService = ServiceLocator.Current.GetInstance<IFileDialogService>();
            _standardDbContext = StandardDbContext.Instance;
            _referenceDataService = ServiceLocator.Current.GetInstance<IReferenceDataService>();
            _appDataService = ServiceLocator.Current.GetInstance<IAppDataService>();
            _layerIdCollection = new Dictionary<string, string>();
        }

        /// <summary>
        /// Returns null if the dialog is cancelled. Otherwise it returns file names and per-section
        /// counts, with IsSuccess set only after both files are written. Exceptions propagate once
        /// the progress display has been closed.
        /// </summary>
        public async Task<ExportResult> ExportTsxFile(IEnumerable<DimensionTraceInfo> selectedItems, IEnumerable<WbsCode> wbsCodeCollection, ExportParameter exportParameter)
        {
            var exportResult = new ExportResult();
            // A fresh map for each export makes layer IDs start at 1 again.
            _layerIdCollection = new Dictionary<string, string>();
            var result = _fileDialogService.ShowSaveFileDialog(new FileType("Standards Export", ".tsx"), _standardDbContext.CurrentStandardDatabase);
            if (!result.IsValid)
            {
                // This return comes before the progress manager is fetched, so no EndWaiting call
                // is needed here.
                return null;
            }
            exportResult.TsxFileName = string.Format("{0}.tsx", Path.GetFileNameWithoutExtension(result.FileName));
            // The sort puts false before true, so assemblies come first and items after. The query
            // is lazy, and each later loop repeats the sort over the same source.
            selectedItems = selectedItems.OrderBy(a => a.IsItem);
            // Progress total is one unit per trace plus one per extension candidate: 10 records
            // with 3 candidates give 13.
            var totalFileActivity = selectedItems.Count() + selectedItems.Count(a => a.CreateExtension && a.HasFormula);
            var progressManager = ServiceLocator.Current.GetInstance<IProgressManager>();
            try
            {
                progressManager.SetMaximumProgress(totalFileActivity);
                _exportParameter = exportParameter;
                // This query is lazy, so it is checked after the .tsx pass has loaded histories.
                // Records with StatusId 2 are excluded.
                var historyCollection = selectedItems.Where(a => a.StatusId != 2);

                progressManager.BeginWaiting(false, false, "Writing .tsx File . . .", 0, "Stop");
                // The .tsx is written in Windows code page 1252.
                var encoding = Encoding.GetEncoding(1252);
                await Task.Run(() =>
                {
                    var count = 0;
                    using (var sw = new StreamWriter(result.FileName, false, encoding))
                    {
                        foreach (var item in selectedItems)
                        {
                            // Clearing the SequenceId stops an ID from an earlier export reaching
                            // the trace of a record that gets no extension this time.
                            item.SequenceId = null;
                            try
                            {
                                // A failed history load is only logged, and the record is still
                                // exported. Its history stays null, so the .bpx pass skips it.
                                if (item.AssignmentHistory == null)
                                    _appDataService.LoadAssignmentHistory(item);
                            }
                            catch (Exception ex)
                            {
                                _logger.LogError(ex);
                            }
                        }
                        // Layers are written once per distinct non-empty name. Writing them
                        // registers their local IDs before any trace asks for them.
                        foreach (var item in selectedItems.Where(a => !string.IsNullOrEmpty(a.Layer)).Select(a => a.Layer).Distinct())
                        {
                            var layerStream = GetLayerStream(item);
                            sw.WriteLine(layerStream);
                        }

                        if (exportParameter.ExportWbsCodes)
                        {
                            foreach (var item in wbsCodeCollection)
                            {
                                var wbsStream = GetWbsCodeStream(item);
                                sw.WriteLine(wbsStream);
                                exportResult.WbsExportCount++;
                            }
                        }

                        // The number advances only when an extension is written. If A is mapped, B
                        // is not and C is mapped, then A gets 1 and C gets 2, while B keeps a null
                        // SequenceId and its trace has an empty extension field.
                        var sequenceId = 1;
                        foreach (var item in selectedItems.Where(a => a.CreateExtension && a.HasFormula))
                        {
                            if (item.ExtensionVariableUsedInMapping())
                            {
                                // An existing ExtensionId is kept; otherwise an uppercase GUID is
                                // assigned.
                                if (string.IsNullOrEmpty(item.ExtensionId))
                                    item.ExtensionId = Guid.NewGuid().ToString().ToUpper();
                                item.SequenceId = sequenceId.ToString();
                                var resourceExtensionStream = GetResourceExtensionStream(item);
                                sw.WriteLine(resourceExtensionStream);
                                sequenceId++;
                            }
                            // The count advances for skipped candidates too, so it reaches the
                            // candidate part of totalFileActivity.
                            count++;
                            progressManager.ReportProgress(count);
                        }

                        foreach (var item in selectedItems)
                        {
                            sw.WriteLine("TraceAll {");
                            // The root folder is chosen by IsItem, so items and assemblies land
                            // under different top-level folders.
                            var trace = GetResourceTraceStream(item, item.IsItem ? exportParameter.ItemRootFolderName : exportParameter.AssemblyRootFolderName);
                            sw.WriteLine(trace);
                            count++;
                            // Progress is reported every 100 traces. The last partial batch is not
                            // reported; EndWaiting closes the display afterwards.
                            if (count % 100 == 0)
                                progressManager.ReportProgress(count);
                            sw.WriteLine("}");
                            if (item.IsItem)
                                exportResult.ItemTraceExportCount++;
                            else
                                exportResult.AssemblyTraceExportCount++;
                        }
                        sw.Close();
                    }
                });

                // The .bpx is produced only when at least one record has a StatusId other than 2.
                if (historyCollection.Any())
                {
                    totalFileActivity = historyCollection.Count();
                    progressManager.SetMaximumProgress(totalFileActivity);
                    progressManager.BeginWaiting(false, false, "Writing Assignment History Mapping . . .", 0, "Stop");
                    await Task.Run(() =>
                    {
                        var count = 0;
                        // Same directory and base name as the .tsx, with a .bpx extension. This
                        // writer uses the StreamWriter default encoding, not code page 1252.
                        var companyFile = Path.Combine(Path.GetDirectoryName(result.FileName), string.Format("{0}.bpx", Path.GetFileNameWithoutExtension(result.FileName)));
                        exportResult.BpxFileName = string.Format("{0}.bpx", Path.GetFileNameWithoutExtension(result.FileName));
                        using (var sw = new StreamWriter(companyFile))
                        {
                            sw.WriteLine("AssignmentExport {");
                            sw.WriteLine("AssignmentHistoryCatalog {");
                            // Fixed catalog header that comes before every history entry.
                            sw.WriteLine("Id (\"f08a8e4f-eb82-48a5-a8e8-ffa6def3007a\")");
                            sw.WriteLine("Name (\"Standard\")");
                            sw.WriteLine("}");
                            // One writer is reused and cleared for each record, so each WriteLine
                            // emits only that record's history object.
                            var tempWriter = new RStringWriter();
                            foreach (var item in historyCollection)
                            {
                                // The count includes records without a history, so progress still
                                // runs over the whole historyCollection.
                                count++;
                                if (item.AssignmentHistory != null)
                                {
                                    try
                                    {
                                        // The takeoff type is "SageId", three spaces, then
                                        // "Description", the same text the trace line carries
                                        // before escaping.
                                        item.AssignmentHistory.TakeoffObjectType = String.Format("{0}   {1}", item.SageId, item.Description);
                                        item.AssignmentHistory.TakeoffObjectType = item.AssignmentHistory.TakeoffObjectType;
                                        tempWriter.ClearText();
                                        tempWriter.ObjectBegin("AssignmentHistory");
                                        // Extension variables are left out of the .bpx entry. The
                                        // finally block clears the flag even if StreamOut throws,
                                        // so the history object is not left with it set.
                                        item.AssignmentHistory.SuppressExtVariableStream = true;
                                        item.AssignmentHistory.StreamOut(tempWriter);
                                        tempWriter.ObjectEnd();
                                        sw.WriteLine(tempWriter.GetText());
                                        if (count % 100 == 0)
                                            progressManager.ReportProgress(count);
                                        exportResult.MappingHistoryExportCount++;
                                    }
                                    finally
                                    {
                                        item.AssignmentHistory.SuppressExtVariableStream = false;
                                    }
                                }
                            }
                            sw.WriteLine("}");
                            sw.Close();
                        }
                    });
                }

                exportResult.IsSuccess = true;
                return exportResult;
            }
            finally
            {
                // Runs on success and on exceptions, so the waiting display is always closed.
                progressManager.EndWaiting();
            }
        }
           
        /// <summary>
        /// Emits a Layer object whose ID comes from the shared map and whose Desc is the layer
        /// name. Folder is always empty.
        /// </summary>
        private string GetLayerStream(string item)
        {
            var writer = new RStringWriter();
            writer.ObjectBegin("Layer");
            writer.WriteString("ID", GetLayerId(item));
            writer.WriteString("Desc", item);
            writer.WriteString("Folder", "");
            writer.ObjectEnd();
            return writer.GetText();

        }

        /// <summary>
        /// If layer "A" resolves to reference ID 17 and "B" to 42, they get "1" and "2", and a
        /// later "A" returns "1" again. Two names with the same reference ID share one local ID.
        /// </summary>
        private string GetLayerId(string item)
        {
            var layer = _referenceDataService.GetLayerId(item).ToString();
            if (!_layerIdCollection.ContainsKey(layer))
                _layerIdCollection.Add(layer, (_layerIdCollection.Count + 1).ToString());
            return _layerIdCollection[layer];
        }

        /// <summary>
        /// Emits a Brkdn object that holds a Cat category header followed by one Dflt entry per WBS
        /// value.
        /// </summary>
        private string GetWbsCodeStream(WbsCode item)
        {
            var writer = new RStringWriter();
            writer.ObjectBegin("Brkdn");
            writer.ObjectBegin("Cat");
            // The ID is written only when present; otherwise the object has no ID entry.
            if (!string.IsNullOrEmpty(item.Id))
                writer.WriteString("ID", item.Id);
            writer.WriteString("Desc", item.Description.Trim());
            writer.WriteInteger("MLen", item.MaxLength);
            writer.WriteInteger("PLen", 1);
            writer.WriteInteger("CaseSpec", 1);
            writer.WriteInteger("Locked", 0);
            writer.WriteInteger("NewProj", 1);
            writer.WriteInteger("ProjLock", 0);
            writer.WriteInteger("ProjUsed", 1);
            writer.ObjectEnd();
            // These entries are written after Cat is closed, so they sit directly inside Brkdn,
            // each as "Name,Description".
            foreach (var value in item.Values)
            {
                writer.WriteString("Dflt", string.Format("{0},{1}", value.Name, value.Description));
            }
            writer.ObjectEnd();
            return writer.GetText();
        }

        /// <summary>
        /// Emits a StdExt formula extension whose ID is the record's SequenceId. It holds a Var
        /// block with only the extension variables that the assignment history maps.
        /// </summary>
        private string GetResourceExtensionStream(DimensionTraceInfo resourceItem)
        {
            var allIntegerAndYesNoVariables = resourceItem.AssignmentHistory.ExtensionVariableCollection.Select(a => a.Name);
            var mappedVariablesToInclude = new List<string>();
            foreach (var variable in allIntegerAndYesNoVariables)
            {
                if (resourceItem.AssignmentHistory.IsMapped(variable))
                {
                    // Names are lowercased so the check below ignores case.
                    mappedVariablesToInclude.Add(variable.ToLower());
                }
            }
            var writer = new RStringWriter();
            writer.ObjectBegin("StdExt");
            writer.WriteString("Base", "Fmla");
            writer.WriteString("Desc", resourceItem.ResourceFullDescription.Trim());
            writer.WriteString("ID", string.Format("{0}", resourceItem.SequenceId));
            // Var is nested inside StdExt. The first ObjectEnd below closes Var and the second
            // closes StdExt.
            writer.ObjectBegin("Var");
            writer.WriteString("UomLn", "LFt");
            writer.WriteBoolean("CalcByGrp", false);

            foreach (var item in resourceItem.AssignmentHistory.ExtensionVariableCollection)
            {
                if (!mappedVariablesToInclude.Contains(item.Name.ToLower()))
                    continue;
                // Yes/no variables become Chk entries; all others become numeric Num entries.
                writer.ObjectBegin(item.IsYesNoType ? "Chk" : "Num");
                writer.WriteString("Desc", item.Description);
                writer.WriteString("Name", item.Name);
                writer.WriteString("Notes", item.Notes);
                writer.WriteBoolean("Hide", false);
                writer.WriteBoolean("Req", false);
                if (item.IsYesNoType)
                {
                    // Convert.ToBoolean on a string gives false for null, accepts "True"/"False"
                    // in any case, and throws FormatException for any other text.
                    writer.WriteBoolean("Dflt", Convert.ToBoolean(item.DefaultValue));
                }
                else
                {
                    writer.WriteString("Uom", item.Uom);
                    writer.WriteInteger("Dec", 3);
                    // A required variable gets an empty default even when a DefaultValue exists,
                    // so the value must be entered.
                    if (item.IsRequired.HasValue && item.IsRequired.Value)
                        writer.WriteString("Dflt", string.Empty);
                    else if (!string.IsNullOrEmpty(item.DefaultValue))
                        writer.WriteString("Dflt", item.DefaultValue);
                    // Limits that contain this digit sequence are omitted, so the output has no
                    // Min or Max for them.
                    if (!string.IsNullOrEmpty(item.MinValue) && !item.MinValue.Contains("1797693134"))
                        writer.WriteString("Min", item.MinValue);
                    if (!string.IsNullOrEmpty(item.MaxValue) && !item.MaxValue.Contains("1797693134"))
                        writer.WriteString("Max", item.MaxValue);
                }
                writer.ObjectEnd();
            }

            writer.ObjectEnd();

            writer.ObjectEnd();

            return writer.GetText();
        }

        /// <summary>
        /// Builds one Text("...") line of comma-separated fields whose meaning depends only on
        /// position. Adding or removing a field shifts every field after it. Public, so it also
        /// uses and extends the layer map left by the last export.
        /// </summary>
        public string GetResourceTraceStream(DimensionTraceInfo resourceItem, string rootFolder)
        {
            var sbResult = new StringBuilder();
            sbResult.Append("Text(\"");
            sbResult.AppendFormat("{0},", resourceItem.DataType);
            if (resourceItem.PointStyle == null)
                sbResult.AppendFormat("{0},", 0);
            else
                sbResult.AppendFormat("{0},", resourceItem.PointStyle.Id);
            // Point colour defaults to DarkBlue. The next Append adds an empty field.
            sbResult.AppendFormat("{0},", GetHexColor(resourceItem.PointColor ?? Colors.DarkBlue));
            sbResult.Append(",");

            // A missing line style gives 5. A missing width gives an empty field, and a null line
            // colour gives white through GetHexColor.
            if (resourceItem.LineStyle == null)
                sbResult.AppendFormat("{0},", 5);
            else
                sbResult.AppendFormat("{0},", resourceItem.LineStyle.Id);
            if (resourceItem.LineWidth.HasValue)
                sbResult.AppendFormat("{0},", resourceItem.LineWidth.Value);
            else
                sbResult.Append(",");
            sbResult.AppendFormat("{0},", GetHexColor(resourceItem.LineColor));
            if (resourceItem.LineClose)
                sbResult.Append("1,");
            else
                sbResult.Append("0,");

            if (resourceItem.FillStyle == null)
                sbResult.AppendFormat("{0},", 0);
            else
                sbResult.AppendFormat("{0},", resourceItem.FillStyle.Id);
            // The negative-area warning is written as the text "WY" or "WN", not as a 1/0 flag.
            if (resourceItem.DisplayNegativeAreaWarning)
                sbResult.Append("WY,");
            else
                sbResult.Append("WN,");
            sbResult.AppendFormat("{0},", GetHexColor(resourceItem.FillColor));
            // The label is escaped because commas and quotes in the Sage ID or description would
            // break the field list.
            sbResult.AppendFormat("{0},", ParseString(string.Format("{0}   {1}", resourceItem.SageId, resourceItem.Description)));
            // This branch ends the field with a comma and a space. The empty branch writes a bare
            // comma.
            if (!string.IsNullOrEmpty(resourceItem.Layer))
                sbResult.Append(string.Format("{0}, ", GetLayerId(resourceItem.Layer)));
            else
                sbResult.Append(",");
            sbResult.Append("0,");
            // A null SequenceId formats as an empty field.
            if (resourceItem.CreateExtension)
                sbResult.Append(string.Format("{0},", resourceItem.SequenceId));
            else
                sbResult.Append(",");
            sbResult.Append(",");
            var folderPath = string.Empty;
            // With root "Items" and folder "Doors" the path is "Items|Doors". Only the folder part
            // is escaped, and with no root the escaped folder is used alone.
            if (!string.IsNullOrEmpty(rootFolder))
                folderPath = rootFolder;
            if (!string.IsNullOrEmpty(folderPath))
                folderPath = string.Concat(folderPath, "|", ParseString(resourceItem.Folder));
            else
                folderPath = ParseString(resourceItem.Folder);
            sbResult.Append(string.Format("{0},", folderPath));
            // A missing transparency gives -1. Otherwise the value comes from
            // ConvertPercentageToAlphaValue, such as 50 giving -128.
            if (resourceItem.FillTransparency == null)
                sbResult.Append("-1,");
            else
                sbResult.Append(string.Format("{0},", ConvertPercentageToAlphaValue(resourceItem.FillTransparency)));
            if (resourceItem.LineTransparency == null)
                sbResult.Append("-1,");
            else
                sbResult.Append(string.Format("{0},", ConvertPercentageToAlphaValue(resourceItem.LineTransparency)));
            if (resourceItem.PointTransparency == null)
                sbResult.Append("-1,");
            else
                sbResult.Append(string.Format("{0},", ConvertPercentageToAlphaValue(resourceItem.PointTransparency)));
            if (resourceItem.PointSize != null)
                sbResult.Append(string.Format("{0},", resourceItem.PointSize.Value));
            else
                sbResult.Append("0,");
            // Fixed value followed by six fixed zero fields.
            sbResult.Append("65,");
            sbResult.Append("0,");
            sbResult.Append("0,");
            sbResult.Append("0,");
            sbResult.Append("0,");
            sbResult.Append("0,");
            sbResult.Append("0,");
            // The warning colour follows the line colour but falls back to red when the line
            // colour is null or converts to white.
            var negativeAreaWarningColor = "0xff0000";
            if (resourceItem.LineColor != null)
                negativeAreaWarningColor = GetHexColor(resourceItem.LineColor);
            if (negativeAreaWarningColor == "0xFFFFFF")
                negativeAreaWarningColor = "0xff0000";
            sbResult.Append(string.Format("{0},", negativeAreaWarningColor));
            // Point style IDs are offset by 115, so a missing style gives 115.
            if (resourceItem.PointStyle == null)
                sbResult.Append("115,");
            else
                sbResult.Append(string.Format("{0},", resourceItem.PointStyle.Id + 115));
            var show = new List<string>();
            // Each option is cast to string, and a non-string element throws InvalidCastException.
            if (resourceItem.ShowQuantityOptions != null && resourceItem.ShowQuantityOptions.Any())
            {
                show = resourceItem.ShowQuantityOptions.Cast<string>().ToList();
            }
            // The four flags are always written in this order: Area, Count, Length, Perimeter.
            if (show.Contains("Area"))
                sbResult.Append("1,");
            else
                sbResult.Append("0,");
            if (show.Contains("Count"))
                sbResult.Append("1,");
            else
                sbResult.Append("0,");
            if (show.Contains("Length"))
                sbResult.Append("1,");
            else
                sbResult.Append("0,");
            if (show.Contains("Perimeter"))
                sbResult.Append("1,");
            else
                sbResult.Append("0,");
            sbResult.Append("0");
            sbResult.Append("\")");
            return sbResult.ToString();
        }

        /// <summary>
        /// Null gives an empty string, but the trace builder checks for null before calling.
        /// </summary>
        private string ConvertPercentageToAlphaValue(int? value)
        {
            if (value == null)
                return string.Empty;
            // Computes 50/100*255 = 127.5, and Math.Round rounds halves to even, giving 128 and so
            // "-128". 100 gives "-255" and 0 gives "-0".
            return string.Format("-{0}", (Math.Round((value.Value / (double)100) * 255)).ToString());
        }

        /// <summary>
        /// Escapes text for the trace line. Null or empty input returns an empty string.
        /// </summary>
        private string ParseString(string input)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;
            var sb = new StringBuilder();
            foreach (var c in input)
                switch (c)
                {
                    case '\b':
                        sb.Append(@"\b");
                        break;
                    case '\f':
                        sb.Append(@"\f");
                        break;
                    case '\n':
                        sb.Append(@"\n");
                        break;
                    case '\r':
                        sb.Append(@"\r");
                        break;
                    case '\t':
                        sb.Append(@"\t");
                        break;
                    case '\\':
                        // The verbatim string is four backslashes, so one backslash in the input
                        // becomes four.
                        sb.Append(@"\\\\");
                        break;
                    case '"':
                        sb.Append(@"\""");
                        break;
                    case '\'':
                        sb.Append(@"\'");
                        break;
                    case ',':
                        // A comma becomes two backslashes and a comma: "A,B" is written as A\\,B.
                        sb.Append(@"\\,");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            return sb.ToString();
        }

        /// <summary>
        /// A null colour is treated as white, and alpha is dropped by the Win32 conversion.
        /// </summary>
        private string GetHexColor(Color? color)
        {
            var color1 = System.Drawing.Color.White;
            if (color != null)
                color1 = System.Drawing.Color.FromArgb(color.Value.A, color.Value.R, color.Value.G, color.Value.B);
            // ToWin32 packs red in the low byte and blue in the high byte. DarkBlue (R0, G0, B139)
            // becomes 0x8B0000, and pure red becomes "0xFF" because "X" drops leading zeros.
            var pxColor = ColorTranslator.ToWin32(color1); //This is the secret to getting the color right.
            return "0x" + pxColor.ToString("X");
        }
    }
}
