/*
 * Marks an amount as a percent or dollar value; zero means undefined.
 */
namespace DorriVia.Data
{
	public enum PercentOrDollar
	{
		Undefined = 0,
		Percent = 1,
		Dollar = 2
	}
}
