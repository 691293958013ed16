/*
 * Exposes the virtual screen width and height as doubles, plus a call that sets up cultures.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core.Services
{
    public interface IPresentationService
    {
        double VirtualScreenWidth { get; }
        double VirtualScreenHeight { get; }
        void InitializeCultures();
    }
}
