/*
 * Carries the outcome of an export: a success flag, a folder path, two file names and one count
 * for each kind of data exported; every member is a plain auto-property with no logic.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class ExportResult
    {
        public bool IsSuccess { get; set; }

        public string FolderPath { get; set; }

        public string TsxFileName { get; set; }

        public string BpxFileName { get; set; }

        public int WbsExportCount { get; set; }

        public int AssemblyTraceExportCount { get; set; }

        public int ItemTraceExportCount { get; set; }

        public int MappingHistoryExportCount { get; set; }

        public int ExtensionExportCount { get; set; }

        public int BidCodeExportCount { get; set; }

        public int LayerExportCount { get; set; }
    }
}
