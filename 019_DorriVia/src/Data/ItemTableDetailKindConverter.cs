namespace DorriVia.Data
{
    /// <summary>
    /// <see cref="ItemTableDetailKind"/> utility class
    /// </summary>
    internal static class ItemTableDetailKindConverter
    {
        private const string LegacyRowRep = "R";
        private const string LegacyColumnRep = "C";
        private const string LegacyValueRep = "V";

        /// <summary>
        /// Converts the given current <see cref="ItemTableDetailKind"/> to the legacy value
        /// </summary>
        /// <param name="newKind">new detail kind to convert to the legacy value</param>
        /// <returns>the converted, legacy <see cref="ItemTableDetailKind"/> value</returns>
        internal static string ConvertToLegacy(ItemTableDetailKind newKind)
        {
            // Any kind other than Row or Column, including an undefined value, is written as the
            // value code.
            switch (newKind)
            {
                case ItemTableDetailKind.Row:
                    return LegacyRowRep;
                case ItemTableDetailKind.Column:
                    return LegacyColumnRep;
                case ItemTableDetailKind.Value:
                default:
                    return LegacyValueRep;
            }
        }

        /// <summary>
        /// Converts the given legacy <see cref="ItemTableDetailKind"/> to the new value
        /// </summary>
        /// <param name="legacyKind">legacy detail kind to convert</param>
        /// <returns>the converted, current <see cref="ItemTableDetailKind"/> value</returns>
        internal static ItemTableDetailKind ConvertFromLegacy(string legacyKind)
        {
            // Unknown, null or empty codes all read back as Value, so reading never fails on odd
            // data.
            switch (legacyKind)
            {
                case LegacyRowRep:
                    return ItemTableDetailKind.Row;
                case LegacyColumnRep:
                    return ItemTableDetailKind.Column;
                case LegacyValueRep:
                default:
                    return ItemTableDetailKind.Value;
            }
        }
    }
}
