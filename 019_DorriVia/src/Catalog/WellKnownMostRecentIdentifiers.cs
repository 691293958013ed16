/*
 * Fixed keys for the most-recent entries in the per-user settings: one for the last estimate and
 * one for the last branch of each branch type. GetIdByBranchType picks the branch key for a type,
 * so code that records or reads recent branches needs no switch of its own.
 */
using System;
using System.ComponentModel;

namespace DorriVia.Catalog
{
    /// <summary>
    /// The keys under which the most recently used items are kept in <see cref="CatalogInstanceUserSettings.MostRecentItems"/>.
    /// </summary>
    internal static class WellKnownMostRecentIdentifiers
    {
        internal static readonly Guid MostRecentEstimateId = new Guid("6a1d0c2e-1f4b-4c59-9a43-0d5c7e2b8f01");
        internal static readonly Guid MostRecentEstimateBranchId = new Guid("6a1d0c2e-1f4b-4c59-9a43-0d5c7e2b8f11");
        internal static readonly Guid MostRecentStandardDBBranchId = new Guid("6a1d0c2e-1f4b-4c59-9a43-0d5c7e2b8f12");
        internal static readonly Guid MostRecentReportBranchId = new Guid("6a1d0c2e-1f4b-4c59-9a43-0d5c7e2b8f13");
        internal static readonly Guid MostRecentExternalReportBranchId = new Guid("6a1d0c2e-1f4b-4c59-9a43-0d5c7e2b8f14");

        /// <summary>
        /// MostRecentEstimateId is never returned here; it keys the last estimate, not a branch.
        /// </summary>
        internal static Guid GetIdByBranchType(CatalogBranchType branchType)
        {
            switch (branchType)
            {
                case CatalogBranchType.Estimate:
                    return MostRecentEstimateBranchId;
                case CatalogBranchType.Standard:
                    return MostRecentStandardDBBranchId;
                case CatalogBranchType.Report:
                    return MostRecentReportBranchId;
                case CatalogBranchType.ExternalReport:
                    return MostRecentExternalReportBranchId;
                // Any value outside the four named types throws; for example (CatalogBranchType)2,
                // which the enum skips, gives an InvalidEnumArgumentException carrying the value
                // 2.
                default:
                    throw new InvalidEnumArgumentException(nameof(branchType), (int)branchType, typeof(CatalogBranchType));
            }
        }
    }
}
