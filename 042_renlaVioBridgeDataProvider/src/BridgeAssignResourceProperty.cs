/*
 * Five resource property names numbered 0 to 4 by declaration order, so reordering them changes
 * their values.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum BridgeAssignResourceProperty
	{
		Id,
        Typ,
        Desc,
        Apd,
        Fd
	}
}
