/*
 * Lists seven item property names without explicit values, so C# numbers them 0 through 6 in
 * order.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum BridgeAssignEstItemProperty
	{
        Id,
        Qty,
        Desc,
        Asn,
        Idx,
        Typ,
        Itb
	}
}
