/*
 * Gives three catalog property names the explicit integer values 0, 1 and 2.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum AssignmentHistoryCatalogProperty
	{
		Id = 0,
        Name = 1,
        Nts = 2
	}
}
