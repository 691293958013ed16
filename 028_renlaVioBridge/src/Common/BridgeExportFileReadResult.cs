/*
 * Bridge export file read outcomes, Success being the zero default, plus interface registration
 * and licensing failures.
 */
namespace renlaVio.Bridge.Common
{
    public enum BridgeExportFileReadResult
    {
        Success,
        DuplicateExists,
        InvalidFile,
        Fail,
        EstimateInterfaceNotRegistered,
        TakeoffInterfaceNotRegistered,
        TakeoffInterfaceNotLicensed
    }
}
