/*
 * How much takeoff audit detail is kept: none, detail or summary.
 */
namespace DorriVia.Data
{
	internal enum TakeoffAuditDetailLevel : int
	{
		None = 0, 
		Detail = 1, 
		Summary = 2
	}
}
