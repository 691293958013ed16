/*
 * Seventeen property names counting up from BId = 0, so the audit members CByCl through LOn take
 * the values 13 to 16.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum BridgeAssignmentProperty
	{
        BId = 0,
        AsnId,
        Tko,
        Res,
        ResourceType,
        Pass,
        Item,
        LTko,
        Id,
        ECxt,
        CDel,
        AH,
        Apd,

        // AUDIT COLUMNS
        CByCl,
        COn,
        LBy,
        LOn,
    }
}
