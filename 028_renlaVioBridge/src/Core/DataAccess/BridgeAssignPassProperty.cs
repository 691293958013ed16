/*
 * Property identifiers valued 0 to 3 by declaration order; reordering changes them.
 */
namespace renlaVio.Bridge.Core.DataAccess
{
    internal enum BridgeAssignPassProperty
    {
        PTko,
        STko,
        Asn,
        Id,
    }
}
