/*
 * Holds five settable integer values, one each for labor, material, subcontract, equipment and
 * other, with no logic of its own.
 */
namespace DorriVia .Data
{
    internal sealed class MaximumPriceLinks
    {
        internal int Labor { get; set; }
        internal int Material { get; set; }
        internal int Subcontract { get; set; }
        internal int Equipment { get; set; }
        internal int Other { get; set; }
    }
}
