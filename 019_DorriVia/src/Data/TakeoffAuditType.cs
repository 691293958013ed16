/*
 * Which kind of takeoff an audit describes: assembly, item or quick.
 */
namespace DorriVia.Data
{
	internal enum TakeoffAuditType
	{
		AssemblyTakeoff = 0,
		ItemTakeoff = 1,
		QuickTakeoff = 2
	}
}
