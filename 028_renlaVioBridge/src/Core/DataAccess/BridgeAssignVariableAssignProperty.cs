namespace renlaVio.Bridge.Core.DataAccess
{
    internal enum BridgeAssignVariableAssignProperty
    {
        /// <summary>
        /// Implicit ids from 0; member order fixes each id.
        /// </summary>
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
