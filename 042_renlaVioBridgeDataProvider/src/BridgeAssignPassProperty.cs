/*
 * Four pass property names that take the values 0 to 3 from their declaration order.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum BridgeAssignPassProperty
	{
        PTko,
        STko,
        Asn,
        Id
	}
}
