/*
 * Holds one estimate item's generated quantity, notes, index and one-time flag as plain settable
 * properties.
 */
using DorriVia.Takeoff;
using renlaVio.Bridge.DorriVia.SQL;
using renlaVio.Domain;

namespace renlaVio.Bridge.DorriVia.SQL
{
    public class SageEstItem
    {
        public double QuantityGenerated { get; set; }
        public string Notes { get; set; }
        public int EstItemIndex { get; set; }
        public bool IsOneTimeItem { get; set; }
    }
}
