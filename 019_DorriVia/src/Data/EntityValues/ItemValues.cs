using System;

namespace DorriVia.Data.EntityValues
{
    /// <summary>
    /// The columns that estimate items and Standard DB items share; <see cref="EstimateItemValues"/>
    /// and <see cref="StandardDBItemValues"/> add their own and the five cost categories.
    /// </summary>
    internal abstract class ItemValues
    {
        /// <summary>The number of WBS columns, Wbs01 to Wbs40.</summary>
        internal const int WbsCount = 40;

        protected ItemValues()
        {
            for (int i = 0; i < Wbs.Length; i++)
            {
                Wbs[i] = string.Empty;
            }
        }

        internal int Id;

        internal string PhaseCode = string.Empty;

        internal string ItemCode = string.Empty;

        internal string Description = string.Empty;

        internal string TakeoffUnitName = string.Empty;

        internal string Formula = string.Empty;

        internal int WastePercent;

        internal string CategoryCodes = string.Empty;

        internal string BomClass = string.Empty;

        internal int BomPosition;

        internal string BomDescription = string.Empty;

        internal string PriceUpdateCode = string.Empty;

        /// <summary>Wbs01 to Wbs40, at indexes 0 to 39.</summary>
        internal string[] Wbs = new string[WbsCount];

        internal string GroupPhase = string.Empty;

        internal string Note = string.Empty;

        internal int CrewId;

        internal string LinkedUri = string.Empty;
    }
}
