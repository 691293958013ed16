/*
 * Translates conversion factor adjustment kinds between the enum and the single-character codes
 * used in legacy storage, in both directions. The two methods are inverses for the thirteen named
 * kinds: each enum value maps to its own code, and that code maps back to the same value. Anything
 * outside that set falls back to a default. An unlisted enum value such as None is written as a
 * single space. Any unrecognised or null string reads back as None, so None survives a round trip.
 */
namespace DorriVia.Data
{
    internal static class ConversionFactorAdjustmentKindConverter
    {
        /// <summary>
        /// Codes are matched with C# string switch semantics, which are ordinal and case-sensitive.
        /// An upper-case letter therefore marks an amount adjustment and the same letter in lower
        /// case a productivity price adjustment; for example "S" reads as AmountSpread but "s"
        /// reads as ProductivityPriceSpread.
        /// </summary>
        private const string LegacyAmountPercentage = "P";
        private const string LegacyAmountAdd = "A";
        private const string LegacyAmountReplace = "R";
        private const string LegacyAmountSpread = "S";
        private const string LegacyAmountTotals = "T";
        private const string LegacyProductivityPricePercentage = "p";
        private const string LegacyProductivityPriceAdd = "a";
        private const string LegacyProductivityPriceReplace = "r";
        private const string LegacyProductivityPriceSpread = "s";
        private const string LegacyProductivityPriceTotals = "t";
        /// <summary>
        /// Factor adjustments use digits rather than letters and have only percentage, add and
        /// replace codes, with no spread or totals variant.
        /// </summary>
        private const string LegacyFactorPercentage = "1";
        private const string LegacyFactorAdd = "2";
        private const string LegacyFactorReplace = "3";

        /// <summary>
        /// Returns the legacy code for a kind. Every kind not listed below, including None and any
        /// value cast from an out-of-range integer, yields a single space instead of throwing.
        /// </summary>
        internal static string ConvertToLegacy(ConversionFactorAdjustmentKind newConversionFactorAdjustmentKind)
        {
            switch (newConversionFactorAdjustmentKind)
            {
                case ConversionFactorAdjustmentKind.AmountPercentage:
                    return LegacyAmountPercentage;
                case ConversionFactorAdjustmentKind.AmountAdd:
                    return LegacyAmountAdd;
                case ConversionFactorAdjustmentKind.AmountReplace:
                    return LegacyAmountReplace;
                case ConversionFactorAdjustmentKind.AmountSpread:
                    return LegacyAmountSpread;
                case ConversionFactorAdjustmentKind.AmountTotals:
                    return LegacyAmountTotals;
                case ConversionFactorAdjustmentKind.ProductivityPricePercentage:
                    return LegacyProductivityPricePercentage;
                case ConversionFactorAdjustmentKind.ProductivityPriceAdd:
                    return LegacyProductivityPriceAdd;
                case ConversionFactorAdjustmentKind.ProductivityPriceReplace:
                    return LegacyProductivityPriceReplace;
                case ConversionFactorAdjustmentKind.ProductivityPriceSpread:
                    return LegacyProductivityPriceSpread;
                case ConversionFactorAdjustmentKind.ProductivityPriceTotals:
                    return LegacyProductivityPriceTotals;
                case ConversionFactorAdjustmentKind.FactorPercentage:
                    return LegacyFactorPercentage;
                case ConversionFactorAdjustmentKind.FactorAdd:
                    return LegacyFactorAdd;
                case ConversionFactorAdjustmentKind.FactorReplace:
                    return LegacyFactorReplace;
                // A single space is not one of the recognised codes, so ConvertFromLegacy turns it
                // back into None.
                default:
                    return " ";
            }
        }

        /// <summary>
        /// Matches the exact stored string. Surrounding whitespace, longer strings and a null
        /// reference all fall to the default branch, because a null switch subject matches no
        /// constant case.
        /// </summary>
        internal static ConversionFactorAdjustmentKind ConvertFromLegacy(string legacyConversionFactorAdjustmentKind)
        {
            switch (legacyConversionFactorAdjustmentKind)
            {
                case LegacyAmountPercentage:
                    return ConversionFactorAdjustmentKind.AmountPercentage;
                case LegacyAmountAdd:
                    return ConversionFactorAdjustmentKind.AmountAdd;
                case LegacyAmountReplace:
                    return ConversionFactorAdjustmentKind.AmountReplace;
                case LegacyAmountSpread:
                    return ConversionFactorAdjustmentKind.AmountSpread;
                case LegacyAmountTotals:
                    return ConversionFactorAdjustmentKind.AmountTotals;
                case LegacyProductivityPricePercentage:
                    return ConversionFactorAdjustmentKind.ProductivityPricePercentage;
                case LegacyProductivityPriceAdd:
                    return ConversionFactorAdjustmentKind.ProductivityPriceAdd;
                case LegacyProductivityPriceReplace:
                    return ConversionFactorAdjustmentKind.ProductivityPriceReplace;
                case LegacyProductivityPriceSpread:
                    return ConversionFactorAdjustmentKind.ProductivityPriceSpread;
                case LegacyProductivityPriceTotals:
                    return ConversionFactorAdjustmentKind.ProductivityPriceTotals;
                case LegacyFactorPercentage:
                    return ConversionFactorAdjustmentKind.FactorPercentage;
                case LegacyFactorAdd:
                    return ConversionFactorAdjustmentKind.FactorAdd;
                case LegacyFactorReplace:
                    return ConversionFactorAdjustmentKind.FactorReplace;
                default:
                    return ConversionFactorAdjustmentKind.None;
            }
        }
    }
}
