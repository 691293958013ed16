/*
 * Numbers four preference table fields 0 to 3, in the order bridge, user, key and data.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum BridgePreferenceTable
	{
		BridgeIdField = 0,
        UserIdField = 1,
        PreferenceKeyField = 2,
        PreferenceDataField = 3
	}
}
