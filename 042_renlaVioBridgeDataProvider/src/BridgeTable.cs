/*
 * Numbers three bridge table fields: the identifier is 0, the last identifier 1 and the data field
 * 2.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum BridgeTable
	{
		BridgeIdField = 0,
        LastIdField = 1,
        DataField = 2
	}
}
