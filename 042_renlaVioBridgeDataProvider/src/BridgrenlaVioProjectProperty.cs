/*
 * Four project property names that take the values 0 through 3 from their declaration order.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum BridgrenlaVioProjectProperty
	{
		SId,
        Id,
        Name,
        Proj
	}
}
