/*
 * Declares an internal enum with three members, explicitly numbered 0 through 2.
 */
namespace DorriVia
{
	internal enum AddonDiscrepancy
	{
		Amount = 0,
		AllocationBasis = 1,
		BasisAmount = 2,
	}
}
