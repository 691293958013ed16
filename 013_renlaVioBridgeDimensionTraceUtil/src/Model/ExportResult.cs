/*
 * Carries the outcome of an export: a success flag, two output file names, and how many records of
 * each kind were written. It holds no logic.
 */
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Domain;

namespace renlaVio.Bridge.DimensionTraceUtility.Model
{
    public class ExportResult
    {
        public bool IsSuccess { get; set; }
        public string TsxFileName { get; set; }
        public string BpxFileName { get; set; }
        public int WbsExportCount { get; set; }
        public int AssemblyTraceExportCount { get; set; }
        public int ItemTraceExportCount { get; set; }
        public int MappingHistoryExportCount { get; set; }
    }
}
