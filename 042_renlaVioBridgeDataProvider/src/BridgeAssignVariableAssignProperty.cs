/*
 * Eight property identifiers valued 0 to 7 by declaration order; reordering changes them.
 */
namespace renlaVio.Bridge.DataProvider
{
    public enum BridgeAssignVariableAssignProperty
    {
        Tko,
        FVar,
        TVar,
        Val,
        FOVal,
        TOVal,
        DfVal,
        HasFV,
    }
}
