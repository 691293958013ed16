/*
 * Shared string constants whose values match their own member names.
 */
namespace renlaVio.Bridge.DorriVia
{
    public class Constants
    {
        public const string EstimationFile = "EstimationFile";
        public Constants() { }

        public static string InitialEstimateFilePath = "InitialEstimateFilePath";
    }
}
