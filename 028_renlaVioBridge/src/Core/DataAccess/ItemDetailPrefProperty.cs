/*
 * A single preference property identifier, ClPref, which has the value 0.
 */
namespace renlaVio.Bridge.Core.DataAccess
{
    internal enum ItemDetailPrefProperty
    {
        ClPref
    }
}
