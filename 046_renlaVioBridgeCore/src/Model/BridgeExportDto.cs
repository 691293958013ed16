/*
 * Carries an existing bridge together with new bridge, estimate and takeoff project names and an
 * export preference, which the constructor always creates.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class BridgeExportDto
    {
        public BridgeExportDto()
        {
            this.BridgeExportPreference = new BridgeExportPreference();
        }

        public string OldBridgeName { get; set; }

        public string NewBridgeName { get; set; }

        public string NewEstimateName { get; set; }

        public string NewTkoProjectName { get; set; }

        public Bridge Bridge { get; set; }

        public BridgeExportPreference BridgeExportPreference { get; set; }
    }
}
