/*
 * License product kinds: core, takeoff interface and estimating interface, valued 0 to 2.
 */
namespace renlaVio.Bridge.Common
{
    public enum SbProductType
    {
        CoreLicense,
        TkoInterfaceLicense,
        EstimatingInterfaceLicense
    }
}
