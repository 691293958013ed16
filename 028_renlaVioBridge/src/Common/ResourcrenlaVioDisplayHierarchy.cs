/*
 * Display order choice; ResourceFirst is member 0 and the default.
 */
namespace renlaVio.Bridge.Common
{
    public enum ResourcrenlaVioDisplayHierarchy
    {
        ResourceFirst,
        TakeoffObjectFirst
    }
}
