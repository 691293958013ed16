/*
 * Two-state visibility flag for estimates, where the default value (0) is Visible.
 */
namespace DorriVia.Data
{
    public enum EstimateVisibility
    {
        Visible,
        NotVisible,
    }
}
