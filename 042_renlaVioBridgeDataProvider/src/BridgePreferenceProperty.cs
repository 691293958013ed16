/*
 * Four preference property names that take the values 0 to 3 from their declaration order.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum BridgePreferenceProperty
	{
        BId,
        Usr,
        Key,
        Val
	}
}
