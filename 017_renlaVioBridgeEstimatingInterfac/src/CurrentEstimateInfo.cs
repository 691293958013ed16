/*
 * Plain data holder pairing a database name with item and assembly counts.
 */
using renlaVio.Bridge.EstimatingInterface.Properties;

namespace renlaVio.Bridge.EstimatingInterface
{
    public class CurrentEstimateInfo
    {
        public string Database { get; set; }

        public int ItemCount { get; set; }

        public int AssemblyCount { get; set; }
    }
}
