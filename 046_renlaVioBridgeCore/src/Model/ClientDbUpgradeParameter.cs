/*
 * Carries the old and new client database file names for an upgrade.
 */
#region "Using and enums region"


#endregion

namespace renlaVio.Bridge.Core.Model
{
    public class ClientDbUpgradeParameter
    {
        public string OldDbFileName
        {
            get; set;
        }

        public string NewDbFileName
        {
            get; set;
        }

    }
}
