/*
 * Declares an internal enum with eleven members, explicitly numbered consecutively from 0 through
 * 10.
 */
namespace DorriVia
{
	internal enum AddonGrandTotalDiscrepancy
	{
		EstimateTotal = 0,
		CalculatedTotal = 1,
		DisplayedTotal = 2,
		CurrentSubtotal = 3,
		AdjustedTotal = 4,
		PreviousSubtotal = 5,
		ContractAmount = 6,
		JobSize = 7,
		Duration = 8,
		ReportHours = 9,
		TotalAddons = 10,
	}
}
