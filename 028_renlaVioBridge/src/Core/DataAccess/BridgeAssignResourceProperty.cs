/*
 * Property identifiers valued 0 to 2 by declaration order; reordering changes them.
 */
namespace renlaVio.Bridge.Core.DataAccess
{
    internal enum BridgeAssignResourceProperty
    {
        Id,
        Typ,
        Desc,
    }
}
