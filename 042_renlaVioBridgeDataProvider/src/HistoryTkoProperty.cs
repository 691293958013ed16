/*
 * Gives three history property names the explicit values 0, 1 and 2.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum HistoryTkoProperty
	{
		TType = 0,
		TVar = 1,
		IsP = 2
	}
}
