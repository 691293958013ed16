/*
 * Numbers seven table fields 0 through 6, with the data field last after the catalog, Est and Tko
 * fields.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum AssignmentHistoryTable
	{
		AssignmentHistoryCatalogIdField = 0,
        EstSystemIdField = 1,
        EstResourceTypeField = 2,
        EstResourceIdField = 3,
        TkoSystemIdField = 4,
        TkoObjectTypeField = 5,
        DataField = 6
	}
}
