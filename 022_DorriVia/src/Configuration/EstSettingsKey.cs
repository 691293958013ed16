/*
 * Numbers settings keys 0 to 5 in order, with AppGeneral set apart at 50.
 */
namespace DorriVia.Configuration
{
    public enum EstSettingsKey
    {
        UserGeneral,
        MeansIntegrator,
        Digitizer,
        Estimating,
        Tools,
        OnCenter,
        AppGeneral = 50
    }
}
