namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// A bridge listed with its takeoff projects; read from the bridge record like BridgeSummary.
    /// </summary>
    public class BridgrenlaVioProjectSummary : BridgeSummary
    {
    }
}
