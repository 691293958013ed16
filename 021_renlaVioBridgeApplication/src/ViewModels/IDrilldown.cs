/*
 * Declares an empty marker interface that has no members.
 */
namespace renlaVio.Bridge.Application.ViewModels
{
    public interface IDrilldown
    {

    }
}
