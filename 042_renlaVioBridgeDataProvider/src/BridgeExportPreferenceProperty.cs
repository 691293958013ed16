/*
 * Twelve export preference property names, numbered 0 through 11 in the order they are declared.
 */
namespace renlaVio.Bridge.DataProvider
{
    public enum BridgeExportPreferenceProperty
    {
        InEs,
        EFn,
        EsI,
        Efc,
        Pid,
        BFn,
        TId,
        Tc,
        Nts,
        Ac,
        InTk,
        TFn
    }
}
