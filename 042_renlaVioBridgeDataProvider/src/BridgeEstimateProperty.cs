/*
 * Two estimate property names that take the values 0 and 1 from their order.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum BridgeEstimateProperty
	{
        SId,
        Est
	}
}
