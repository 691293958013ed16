/*
 * Actions a takeoff audit records, covering passes, quantity and formula changes, item changes,
 * and regeneration.
 */
namespace DorriVia.Data
{
	internal enum TakeoffAuditActionType : int
	{
		AddPass = 0, 
		ChangeQuantity = 1, 
		ReplaceQuantity = 2, 
		AddItem = 3,
		DeleteItem = 4,
		SubstituteItem = 5,
		SkipItem = 6,
		IgnoreItem = 7,
		FormulaAddToQuantity = 8,
		FormulaReplaceQuantity = 9,
		ReloadItem = 10,
		RegeneratedPass = 11
	}
}
