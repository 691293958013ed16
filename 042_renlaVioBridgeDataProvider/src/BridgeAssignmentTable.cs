/*
 * Numbers three table fields: the bridge identifier is 0, the assignment identifier 1 and the data
 * field 2.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum BridgeAssignmentTable
	{
		BridgeIdField = 0,
        AssignmentIdField = 1,
        DataField = 2
	}
}
