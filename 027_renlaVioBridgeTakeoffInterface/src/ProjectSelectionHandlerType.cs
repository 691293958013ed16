/*
 * Enumerates two project selection handler kinds, SelectFromList and SelectCustom.
 */
namespace renlaVio.Bridge.TakeoffInterface
{
    public enum ProjectSelectionHandlerType
    {
        SelectFromList,
        SelectCustom,
    }
}
