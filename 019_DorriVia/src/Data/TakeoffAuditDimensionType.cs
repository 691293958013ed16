/*
 * Takeoff audit dimension kinds: assembly factor, quantity multiplier or variable.
 */
namespace DorriVia.Data
{
	internal enum TakeoffAuditDimensionType : int
	{
		AssemblyFactor = 0, 
		QuantityMultiplier = 1, 
		Variable = 2
	}
}
