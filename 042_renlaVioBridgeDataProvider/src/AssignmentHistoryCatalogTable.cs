/*
 * Numbers two table fields, putting the catalog identifier field at 0 and the data field at 1.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum AssignmentHistoryCatalogTable
	{
		AssignmentHistoryCatalogIdField = 0,
        DataField = 1
	}
}
