/*
 * Maps conversion operators to and from the legacy one-letter codes "M" and "D". Other enum
 * values, None included, are written as a single space. Any string other than those two exact
 * upper-case codes, null included, reads back as None.
 */
namespace DorriVia.Data
{
    internal static class ConversionOperatorConverter
    {
        private const string LegacyMultiplyRep = "M";
        private const string LegacyDivideRep = "D";

        internal static string ConvertToLegacy(ConversionOperator newConversionOperator)
        {
            return newConversionOperator switch
            {
                ConversionOperator.Multiply => LegacyMultiplyRep,
                ConversionOperator.Divide => LegacyDivideRep,
                _ => " ",
            };
        }

        internal static ConversionOperator ConvertFromLegacy(string legacyConversionOperator)
        {
            return legacyConversionOperator switch
            {
                LegacyMultiplyRep => ConversionOperator.Multiply,
                LegacyDivideRep => ConversionOperator.Divide,
                _ => ConversionOperator.None,
            };
        }
    }
}
