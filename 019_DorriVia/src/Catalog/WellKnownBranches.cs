using System;
using System.Linq;
using DorriVia.Resources;

namespace DorriVia.Catalog
{
    /// <summary>
    /// The root branch of each branch type. They are not stored in the catalog: a path may begin
    /// with one, and that first token is not saved as a branch.
    /// </summary>
    internal static class WellKnownBranches
    {
        internal static CatalogBranchEntityCollection Branches => new CatalogBranchEntityCollection(new[]
        {
            Create(CatalogBranchType.Estimate, CatalogStrings.AllEstimatesBranchName),
            Create(CatalogBranchType.Standard, CatalogStrings.AllStandardDatabasesBranchName),
            Create(CatalogBranchType.Report, CatalogStrings.AllReportsBranchName),
            Create(CatalogBranchType.ExternalReport, CatalogStrings.AllExternalReportDBConfigurationsBranchName),
        });

        internal static bool IsWellKnownBranchName(string name)
        {
            return Branches.Any(b => string.Equals(b.Name, CatalogBranchEntity.NormalizeBranchPath(name), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The token at one-based <paramref name="index"/> of a path is saved unless it is a leading root name.</summary>
        internal static bool ShouldSaveBranchName(int index, string name)
        {
            return index != 1 || !IsWellKnownBranchName(name);
        }

        private static CatalogBranchEntity Create(CatalogBranchType branchType, string name)
        {
            var branch = new CatalogBranchEntity { Name = name, BranchType = branchType };
            branch.SetStateUnchanged();
            return branch;
        }
    }
}
