/*
 * Property identifiers valued 0 to 4 by declaration order; reordering changes them.
 */
namespace renlaVio.Bridge.Core.DataAccess
{
    internal enum BridgeAssignEstItemProperty
    {
        Id,
        Qty,
        Desc,
        Asn,
        Idx,
    }
}
