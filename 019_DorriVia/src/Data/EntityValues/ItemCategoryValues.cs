using System;

namespace DorriVia.Data.EntityValues
{
    /// <summary>
    /// The columns of one cost category (labor, material, subcontract, equipment, other) of an
    /// item that estimates and Standard DBs share.
    /// </summary>
    internal abstract class ItemCategoryValues
    {
        internal int PriceLink;

        internal bool UseWaste;

        internal string OrderUnitName = string.Empty;

        internal double ConversionFactor;

        internal string MultDiv = string.Empty;

        internal string RoundDirection = string.Empty;

        internal double RoundUnit;

        internal double Price;

        /// <summary>DateTime.MinValue when the price was never changed (NULL in the database).</summary>
        internal DateTime PriceChangedDate;

        internal int SubcategoryId;

        internal bool IsTaxable;

        internal string JcCostCode = string.Empty;

        internal string JcCategory = string.Empty;

        internal string UnitsToJc = string.Empty;
    }
}
