using Sage;
using System;
using System.Collections.Generic;

namespace DorriVia.Database
{
    /// <summary>
    /// Represents a range of database versions that cannot be reliably upgraded.
    /// </summary>
    internal sealed class NonupgradableDBVersionRange
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="minimumVersion"></param>
        /// <param name="maximumVersion"></param>
        internal NonupgradableDBVersionRange(DBVersion minimumVersion, DBVersion maximumVersion)
        {
            // The range bounds are checked in this order: null minimum, then null maximum, then
            // ordering. Both bounds must be set before the two can be compared.
            if (minimumVersion == null)
            {
                throw new ArgumentNullException(nameof(minimumVersion));
            }

            if (maximumVersion == null)
            {
                throw new ArgumentNullException(nameof(maximumVersion));
            }

            // Equal bounds are allowed and make a one-version range, such as the 17.13.00.00001
            // entries. Only a reversed pair is rejected.
            if (minimumVersion > maximumVersion)
            {
                throw new ArgumentException($"{nameof(minimumVersion)} must be less than or equal to {nameof(maximumVersion)}.");
            }

            MinimumVersion = minimumVersion;
            MaximumVersion = maximumVersion;
        }

        /// <summary>
        /// The minimum version in the range.
        /// </summary>
        internal DBVersion MinimumVersion { get; }

        /// <summary>
        /// The maximum version in the range.
        /// </summary>
        internal DBVersion MaximumVersion { get; }

        /// <summary>
        /// Indicates whether the database version is known to be unsuitable for upgrading.
        /// </summary>
        /// <param name="schemaType">The database schema type.</param>
        /// <param name="version">The database version.</param>
        /// <returns>true if known to be unsuitable for upgrading, false otherwise.</returns>
        internal static bool IsNonupgradeableDBVersion(EstimatingDBKind schemaType, DBVersion version)
        {
            // Kinds with no entry in the table, such as ExternalReport, are never blocked. This
            // lookup comes before the null check, so even a null or empty version returns false
            // for those kinds.
            if (!NonupgradableVersions.TryGetValue(schemaType, out IList<NonupgradableDBVersionRange> nonupgradableVersionsForSchemaType))
            {
                return false;
            }

            // For a kind that has ranges, an unreadable version is blocked without looking at any
            // range.
            if (version == null || DBVersion.Empty.Equals(version))
            {
                // Just treat anything we don't recognize version information for also as bad.
                // Lets us control the range easier.
                return true;
            }

            // Both bounds are inclusive, so 15.12.00.00043 itself is blocked for Estimate. Any
            // single matching range blocks the version, and overlapping ranges do no harm.
            foreach (NonupgradableDBVersionRange versionRange in nonupgradableVersionsForSchemaType)
            {
                if (version >= versionRange.MinimumVersion && version <= versionRange.MaximumVersion)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Both conditions must hold: the variable is "TRUE" in any case or "1", and the domain
        /// check passes. An unset variable gives null, which matches neither value, so the result
        /// is false.
        /// </summary>
        internal static bool SkipNonupgradeableDBVersionCheck()
        {
            const string Environment = "DORRIVIA_SKIP_UPGRADABLE_TEST";
            string environmentVariable = System.Environment.GetEnvironmentVariable(Environment);
            if ((string.Compare(environmentVariable, "TRUE", StringComparison.OrdinalIgnoreCase) == 0 ||
                 string.Compare(environmentVariable, "1", StringComparison.OrdinalIgnoreCase) == 0) &&
                DomainHelper.IsOnSageDomain())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each list is per kind, and each kind's bounds differ. Edit the list for the kind the
        /// data problem affects.
        /// </summary>
        private static Dictionary<EstimatingDBKind, IList<NonupgradableDBVersionRange>> CreateNonupgradableVersions()
        {
            // These constructors run during type initialization. A reversed pair here throws a
            // TypeInitializationException on first use of this type, which breaks every member,
            // not just the lookup.
            return new Dictionary<EstimatingDBKind, IList<NonupgradableDBVersionRange>>
            {
                {
                    EstimatingDBKind.Estimate,
                    new List<NonupgradableDBVersionRange>()
                    {
                        // CET DRF #46356 - CosmicObject table may contain old/invalid entries which are incompatible with SDM Intellisense and Square One, resulting in TFS bug 360415.
                        //                  There was no delete statement in the original script so it was assumed that the table was prepopulated with only valid entries and
                        //                  that an update statement would update between versions for new quick sends.
                        //FB 53059: To solve this, a delete was added in the 17.11.00 and above.  Roll back on old versions of estimates db.
                        new NonupgradableDBVersionRange(new DBVersion("15.12.00.00000"), new DBVersion("15.12.00.00043")),
                        new NonupgradableDBVersionRange(new DBVersion("16.11.00.00000"), new DBVersion("16.11.00.00066")),
                        new NonupgradableDBVersionRange(new DBVersion("16.12.00.00000"), new DBVersion("17.11.00.00026")),

                        // FB 26981 - Bonded and Performance Labor/Equip. have incorrect GAEB Category types. If not addressed prior, there are also TFS bug 315784 realted to reports.
                        new NonupgradableDBVersionRange(new DBVersion("17.12.00.00000"), new DBVersion("17.12.00.00066")),
                        new NonupgradableDBVersionRange(new DBVersion("17.13.00.00001"), new DBVersion("17.13.00.00001")),

                        // FB 55460 - Some percent based labor and equipment items have XLB and Report1 fields populated incorrectly, resulting in TFS bug 347104.
                        new NonupgradableDBVersionRange(new DBVersion("18.11.00.00001"), new DBVersion("18.11.00.00048")),
                        new NonupgradableDBVersionRange(new DBVersion("18.12.00.00001"), new DBVersion("18.12.00.00009")),
                        new NonupgradableDBVersionRange(new DBVersion("19.11.00.00001"), new DBVersion("19.11.00.00043")),
                        new NonupgradableDBVersionRange(new DBVersion("20.01.00.00001"), new DBVersion("20.01.00.00028")),
                        new NonupgradableDBVersionRange(new DBVersion("20.02.00.00001"), new DBVersion("21.01.00.00001")),
                    }
                },
                {
                    EstimatingDBKind.Standard,
                    new List<NonupgradableDBVersionRange>()
                    {
                         // CET DRF #46356 - CosmicObject table may contain old/invalid entries which are incompatible with SDM Intellisense and Square One, resulting in TFS bug 360415.
                         //                  There was no delete statement in the original script so it was assumed that the table was prepopulated with only valid entries and
                         //                  that an update statement would update between versions for new quick sends.
                        new NonupgradableDBVersionRange(new DBVersion("15.12.00.00000"), new DBVersion("15.12.00.00038")),
                        new NonupgradableDBVersionRange(new DBVersion("16.11.00.00000"), new DBVersion("16.11.00.00056")),
                        new NonupgradableDBVersionRange(new DBVersion("16.12.00.00000"), new DBVersion("17.11.00.00003")),

                        // FB 26981 - Bonded and Performance Labor/Equip. have incorrect GAEB Category types. If not addressed prior, there are also TFS bug 315784 realted to reports.
                        new NonupgradableDBVersionRange(new DBVersion("17.12.00.00000"), new DBVersion("17.12.00.00036")),
                        new NonupgradableDBVersionRange(new DBVersion("17.13.00.00001"), new DBVersion("17.13.00.00001")),

                        // FB 55460 - Some percent based labor and equipment items have XLB and Report1 fields populated incorrectly, resulting in TFS bug 347104.
                        new NonupgradableDBVersionRange(new DBVersion("18.11.00.00001"), new DBVersion("18.11.00.00028")),
                        new NonupgradableDBVersionRange(new DBVersion("18.12.00.00001"), new DBVersion("18.12.00.00005")),
                        new NonupgradableDBVersionRange(new DBVersion("19.11.00.00001"), new DBVersion("19.11.00.00041")),
                        new NonupgradableDBVersionRange(new DBVersion("20.01.00.00001"), new DBVersion("20.01.00.00013")),
                        new NonupgradableDBVersionRange(new DBVersion("20.02.00.00001"), new DBVersion("21.01.00.00002")),
                    }
                },
                {
                    EstimatingDBKind.AddressBook,
                    new List<NonupgradableDBVersionRange>()
                    {
                        new NonupgradableDBVersionRange(new DBVersion("15.12.00.00000"), new DBVersion("15.12.00.00002")),
                        new NonupgradableDBVersionRange(new DBVersion("16.11.00.00000"), new DBVersion("16.11.00.00007")),
                        new NonupgradableDBVersionRange(new DBVersion("16.12.00.00000"), new DBVersion("16.12.00.00010")),
                        new NonupgradableDBVersionRange(new DBVersion("17.12.00.00000"), new DBVersion("17.12.00.00009")),
                        new NonupgradableDBVersionRange(new DBVersion("18.11.00.00001"), new DBVersion("18.11.00.00008")),
                        new NonupgradableDBVersionRange(new DBVersion("19.11.00.00001"), new DBVersion("19.11.00.00038")),
                        new NonupgradableDBVersionRange(new DBVersion("20.01.00.00001"), new DBVersion("20.01.00.00013"))
                    }
                },
                {
                    EstimatingDBKind.ReportDesign,
                    new List<NonupgradableDBVersionRange>()
                    {
                        // FB52277 - All existing old rule 14 behavior has been revalidated by our developers and there have been many fixes done to the existing rule 14 behavior since.
                        //           We should block upgrading all existing reportdesign dbs as a part of this DRF. Those reportdesign databases which are blocked due to this DRF, will be rolled back.
                        new NonupgradableDBVersionRange(new DBVersion("16.11.00.00000"), new DBVersion("16.11.00.00048")),
                        new NonupgradableDBVersionRange(new DBVersion("16.12.00.00000"), new DBVersion("17.11.00.00012")),
                        new NonupgradableDBVersionRange(new DBVersion("17.12.00.00000"), new DBVersion("17.12.00.00019")),
                        new NonupgradableDBVersionRange(new DBVersion("18.11.00.00001"), new DBVersion("18.11.00.00003")),
                        new NonupgradableDBVersionRange(new DBVersion("19.11.00.00001"), new DBVersion("19.11.00.00031")),
                        new NonupgradableDBVersionRange(new DBVersion("20.01.00.00001"), new DBVersion("20.01.00.00012")),
                    }
                }
            };
        }

        /// <summary>
        /// Built once, on first use of the type, and shared by every caller afterwards.
        /// </summary>
        internal static Dictionary<EstimatingDBKind, IList<NonupgradableDBVersionRange>> NonupgradableVersions { get; } = CreateNonupgradableVersions();
    }
}
