/*
 * Declares an internal enum with ten members, explicitly numbered consecutively from 0 through 9.
 */
namespace DorriVia
{
	internal enum GrandTotalDiscrepancy
	{
		TotalItems = 0,
		Labor = 1,
		Material = 2,
		Subcontractor = 3,
		Equipment = 4,
		Other = 5,
		LaborCrewHours = 6,
		LaborManHours = 7,
		EquipmentCrewHours = 8,
		EquipmentManHours = 9,
	}
}
