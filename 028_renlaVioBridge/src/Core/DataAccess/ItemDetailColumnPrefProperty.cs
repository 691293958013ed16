/*
 * Column preference property ids; Val is pinned to 2, so no member equals 1.
 */
namespace renlaVio.Bridge.Core.DataAccess
{
    internal enum ItemDetailColumnPrefProperty
    {
        Name = 0,
        Val = 2
    }
}
