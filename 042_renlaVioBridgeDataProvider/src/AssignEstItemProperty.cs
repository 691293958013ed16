/*
 * Names four item property keys and gives them the fixed integer values 0 through 3.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum AssignEstItemProperty
	{
		Id = 0,
        Asgn = 1,
        ITb = 2,
        Des = 3
	}
}
