/*
 * How an audited item was removed. Its numbers differ from the matching TakeoffAuditActionType
 * members.
 */
namespace DorriVia.Data
{
	internal enum TakeoffAuditItemRemoveType
	{
		NotRemoved = 0,
		DeleteItem = 1,
		SkipItem = 2,
		IgnoreItem = 3
	}
}
