/*
 * Estimating system kind; PECom is member 0 and so the default.
 */
namespace renlaVio.Bridge.Common
{
    public enum EstimatingSystemType
    {
        PECom,
        SageSQL,
        MockEst,
        BIMP,
    }
}
