/*
 * Zero scan algorithms: incomplete, explicit zero, undefined, or included in another item.
 */
namespace DorriVia.Data
{
	public enum ZeroScanAlgorithm
	{
		IncompleteValue = 0,
		ExplicitZeroValue = 1,
		UndefinedValue = 2,
		ValueIncludedInAnotherItem = 3
	}
}
