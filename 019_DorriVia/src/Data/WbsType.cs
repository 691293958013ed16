/*
 * WBS types: detail, item or takeoff, with zero undefined. Takeoff is 4, not 3.
 */
namespace DorriVia.Data
{
	public enum WbsType : int
	{
		Undefined = 0, 
		Detail = 1, 
		Item = 2, 
		Takeoff = 4
	}
}
