/*
 * Where an audited takeoff item came from.
 */
namespace DorriVia.Data
{
	internal enum TakeoffAuditItemSource
	{
		ManualItem = 0,
		AssemblyItem = 1,
		SelectAtTakeoffItem = 2,
		ItemTableItem = 3
	}
}
