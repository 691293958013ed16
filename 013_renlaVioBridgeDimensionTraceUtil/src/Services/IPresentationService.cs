/*
 * Exposes the virtual screen width and height and a call that initializes cultures.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Services
{
    public interface IPresentationService
    {
        double VirtualScreenWidth { get; }
        double VirtualScreenHeight { get; }
        void InitializeCultures();
    }
}
