/*
 * Defines sort keys as fixed integers; None is zero, so an unset field of this type means no
 * sorting.
 */
namespace DorriVia.Preferences
{
    public enum SortSequence
    {
        None = 0,

        PhaseItem = 1,

        Description = 2,

        MaterialClass = 3,

        PriceCode = 4,

        UserDefinedSequence1 = 5,

        UserDefinedSequence2 = 6,

        UserDefinedSequence3 = 7,

        UserDefinedSequence4 = 8
    }
}
