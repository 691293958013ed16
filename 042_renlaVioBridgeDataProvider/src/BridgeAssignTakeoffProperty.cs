/*
 * Six takeoff property names valued 0 to 5, so inserting a member shifts every later value.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum BridgeAssignTakeoffProperty
	{
		SId,
        Proj,
        Id,
        Typ,
        RfId,
        Desc
	}
}
