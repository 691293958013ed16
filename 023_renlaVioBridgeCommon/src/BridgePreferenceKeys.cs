namespace renlaVio.Bridge.Common
{
    public static class BridgePreferenceKeys
    {
        public const string AssignmentViewSettings = "AVw";
        /// <summary>
        /// Format string; the placeholder takes an argument, so "ItmPrf-{0}" with 5 becomes
        /// "ItmPrf-5".
        /// </summary>
        public const string ItemDetailPref = "ItmPrf-{0}";
        public const string LastSelectedTkoSourceForAutoAssignment = "TkoSrc";
        public const string SecuritySetting = "Ss";

        /// <summary>
        /// Bridge id under which preferences shared by every bridge are stored.
        /// </summary>
        public const string CommonBridgeId = "-1";

        public const string CommonUserId = "428A13DB-DF67-40E8-A94B-475B2CBD1796";   // user id to store bridge preference which is common to all users
        public const string OldCommonBridgeId = "594F32AA-76C7-4ADE-B8E7-FD326FB1B550";
    }
}
