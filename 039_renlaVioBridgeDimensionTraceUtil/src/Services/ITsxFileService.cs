/*
 * Declares one asynchronous export operation that takes selected dimension traces, WBS codes,
 * extension lists and export parameters, and yields an ExportResult when its task completes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Services
{
    public interface ITsxFileService
    {
        Task<ExportResult> ExportTsxFile(IEnumerable<DimensionTraceInfo> selectedItems, IEnumerable<WbsCode> wbsCodeCollection, IEnumerable<DimensionExtension> extensionCollection, IEnumerable<StdExt> genericExtensionCollection, ExportParameter exportParameter);
    }
}
