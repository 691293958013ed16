/*
 * Ten property identifiers valued 0 to 9 by declaration order; reordering changes them.
 */
namespace renlaVio.Bridge.Core.DataAccess
{
    internal enum BridgeAssignmentProperty
    {
        BId,
        AsnId,
        Tko,
        Res,
        ResourceType,
        Pass,
        Item,
        LTko,
        Id,
        ECxt
    }
}
