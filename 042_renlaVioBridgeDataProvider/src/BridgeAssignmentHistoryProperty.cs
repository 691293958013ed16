/*
 * Three history property names that take the values 0, 1 and 2 from their declaration order.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum BridgeAssignmentHistoryProperty
	{
		AsnId,
        BId,
        Hty
	}
}
