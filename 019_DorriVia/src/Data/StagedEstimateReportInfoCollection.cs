/*
 * Ordered list of staged report infos that only this assembly can construct.
 */
using System.Collections.ObjectModel;

namespace DorriVia.Data
{

    public sealed class StagedEstimateReportInfoCollection : Collection<StagedEstimateReportInfo>
    {
        internal StagedEstimateReportInfoCollection()
        {
        }
    }
}
