/*
 * Thirteen bridge property names numbered by declaration order, so the audit members CrBy and CrOn
 * are 10 and 11, and AhId is 12.
 */
namespace renlaVio.Bridge.DataProvider
{
	public enum BridgeProperty
	{
		Id,
        BId,
        Est,
        TPrj,
        Name,
        BkPth,
        ABkOn,
        LAsn,
        BkDte,
        Nts,

        // AUDIT COLUMNS
        CrBy,
        CrOn,

        AhId
	}
}
