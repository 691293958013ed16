/*
 * Holds a single item detail preference name, ClPref, explicitly valued 0.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum ItemDetailPrefProperty
	{
		ClPref = 0
	}
}
