/*
 * One production-rate line for export: a trimmed cost code with its description, a numeric
 * production unit and a unit description, plus a debug ToString.
 */
using System;
using System.Globalization;

namespace DorriVia.JobCost
{
    public sealed class JobCostExportProductionUnitDetail
    {
        /// <summary>
        /// Starts null, unlike the estimate detail fields that start empty.
        /// </summary>
        private string costCode;

        public string CostCode
        {
            get
            {
                return this.costCode;
            }

            set
            {
                this.costCode = value;
                if (this.costCode != null)
                {
                    this.costCode = this.costCode.Trim();
                }
            }
        }

        public string Description { get; set; }
        public double ProductionUnit { get; set; }
        public string UnitDescription { get; set; }

        public override string ToString()
        {
            // Uses InvariantCulture, so ProductionUnit 2.5 always prints as 2.5. Description is
            // not included.
            return
                    string.Format(CultureInfo.InvariantCulture,
                    "<JobCostExportProductionUnitDetail> CostCode='{0}', UnitDescription='{1}', ProductionUnit='{2}'",
                    this.CostCode, this.UnitDescription, this.ProductionUnit);
        }
    }
}
