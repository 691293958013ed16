/*
 * Carries the id, name, staging time, state and data source id of one staged estimate report.
 */
using System;

namespace DorriVia.Data
{

    public sealed class StagedEstimateReportInfo
    {
        public int Id { get; internal set; }
        public string Name { get; internal set; } = default!;
        public DateTime StagedAt { get; internal set; } = default!;
        public StagedEstimateReportState StagedEstimateReportState { get; internal set; }
        public Guid GlobalDataSourceId { get; internal set; } = default!;

        /// <summary>
        /// Code outside this assembly can create one but cannot set its properties.
        /// </summary>
        public StagedEstimateReportInfo()
        {
            
        }
    }
}
