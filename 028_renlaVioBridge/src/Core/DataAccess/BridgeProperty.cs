/*
 * Twelve bridge property identifiers valued 0 to 11 by declaration order; reordering changes their
 * numbers.
 */
namespace renlaVio.Bridge.Core.DataAccess
{
    internal enum BridgeProperty
    {
        Id,
        BId,
        Est,
        TPrj,
        Name,
        BkPth,
        ABkOn,
        LAsn,
        BkDte,
        Nts,
        CrBy,
        CrOn
    }
}
