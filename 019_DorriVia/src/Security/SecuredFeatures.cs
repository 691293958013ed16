using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace DorriVia.Security
{
    [GeneratedCode("RolesClassGeneratorInternalOnlyUtil", "1.0.0.1")]
    internal static class SecuredFeatures
    {
        /// <summary>
        /// A list of Feature Codes for all known roles for this core
        /// </summary>
        /// <remarks>
        /// All roles start as Unassigned (Not Assigned to any users)
        /// Permissions can be checked for
        /// assigned users using Sage.Platform.Security.SecurityUtil.UserIsInRole(Guid userId, string sFeatureCode)
        /// For the current user SecurityUtil.CurrentUserIsInRole(string sFeatureCode)
        /// </remarks>
        public static IList<string> FeatureCodes
        {
            get
            {
                return new List<string>
                { 
                    // List of all roles
                    RunManagementConsoleSecuredFeature.Code,
                    EditGlobalSettingsSecuredFeature.Code,
                    SetUpUsersAndRolesSecuredFeature.Code,
                    ChangeEstimateSecuritySecuredFeature.Code,
                    ManageSqlDatabasesSecuredFeature.Code,
                    EditStandardDatabaseSecuredFeature.Code,
                    EditStandardDatabaseSettingsSecuredFeature.Code,
                    AllowTakeoffSecuredFeature.Code,
                    CreateEstimateSecuredFeature.Code,
                    PermanentlyDeleteEstimateSecuredFeature.Code,
                    CreateReportSecuredFeature.Code,
                    ManageSharedSpreadsheetLayoutsSecuredFeature.Code,
                    EditSharedCatalogSecuredFeature.Code,
                    EditUserCatalogSecuredFeature.Code,
                };
            }
        }
    }
}
