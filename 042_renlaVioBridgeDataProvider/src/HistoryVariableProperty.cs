/*
 * Two history variable property names, with Vnm valued 0 and OId valued 1.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum HistoryVariableProperty
	{
		Vnm = 0,
        OId = 1
	}
}
