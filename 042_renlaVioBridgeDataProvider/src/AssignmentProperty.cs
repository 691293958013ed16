/*
 * Ten assignment property identifiers valued 0 to 9 by declaration order.
 */
namespace renlaVio.Bridge.DataProvider
{
    public enum AssignmentProperty
    {
        TSId,
        ESId,
        TTyp,
        RId,
        RTyp,
        RDes,
        Asgn,
        Item,
        Type,
        ItmH,
    }
}
