/*
 * Adds file, date, job and crew-unit settings to ExportOptions. The two misc WBS indexes start at
 * -1 and everything else starts at its type default.
 */
using System;

using DorriVia.JobCost.Resources;

namespace DorriVia.JobCost
{
    public class ExportOptions2 : ExportOptions
    {
        public enum MiscWBSType
        {
            None = -2,
            Location = -1
        }

        public ExportOptions2()
        {
            // -1 is the numeric value of MiscWBSType.Location, not of None, which is -2.
            Misc1WBSIndex = -1;
            Misc2WBSIndex = -1;
        }

        public int Misc1WBSIndex { get; set; }
        public int Misc2WBSIndex { get; set; }
        public string TextFileName { get; set; }
        public DateTime? TransactionDate { get; set; }
        public string JobId { get; set; }
        public string ReportFileName { get; set; }
        public bool ConvertCrewUnits { get; set; }
    }
}
