/*
 * Property identifiers valued 0 to 5 by declaration order; reordering changes them.
 */
namespace renlaVio.Bridge.Core.DataAccess
{
    internal enum BridgeAssignTakeoffProperty
    {
        SId,
        Proj,
        Id,
        Typ,
        RfId,
        Desc,
    }
}
