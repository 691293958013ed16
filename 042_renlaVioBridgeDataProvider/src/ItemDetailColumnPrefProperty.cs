/*
 * Two column preference names whose values skip 1: Name is 0 and Val is 2.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum ItemDetailColumnPrefProperty
	{
		Name = 0,
        Val = 2
	}
}
