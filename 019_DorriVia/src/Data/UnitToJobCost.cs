/*
 * Which quantity goes to job cost: none, takeoff or order quantity.
 */
namespace DorriVia.Data
{
	public enum UnitToJobCost : int
	{
		None = 0, 
		TakeoffQuantity = 1, 
		OrderQuantity = 2
	}
}
