/*
 * Numbers three table fields: GuidField is 0, TypeField 1 and RecIdField 2.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum GuidTable
	{
		GuidField = 0,
        TypeField = 1,
        RecIdField = 2
	}
}
