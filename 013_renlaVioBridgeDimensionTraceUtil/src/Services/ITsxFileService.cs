/*
 * Declares one asynchronous export that turns the chosen trace items and WBS codes, shaped by an
 * ExportParameter, into a Task of ExportResult.
 */
using renlaVio.Bridge.DimensionTraceUtility.Model;
using renlaVio.Bridge.DimensionTraceUtility.Sage;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace renlaVio.Bridge.DimensionTraceUtility.Services
{
    public interface ITsxFileService
    {
        Task<ExportResult> ExportTsxFile(
            IEnumerable<DimensionTraceInfo> selectedItems, IEnumerable<WbsCode> wbsCodeCollection, ExportParameter exportParameter);
    }
}
