/*
 * Numbers two fields, giving SingleDummyField the value 0 and SingleLastIdField the value 1.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum FieldSingleTable
	{
		SingleDummyField = 0,
        SingleLastIdField = 1
	}
}
