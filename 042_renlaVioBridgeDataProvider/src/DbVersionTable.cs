/*
 * Holds a single table field, Version, fixed at the value 0.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum DbVersionTable
	{
		Version = 0
	}
}
