using System;
using System.Collections.Generic;
using System.Globalization;
using DorriVia.Data;

namespace DorriVia.Database
{
    /// <summary>
    /// Names for databases that are about to be created on an instance.
    /// </summary>
    internal static class DatabaseNameHelper
    {
        /// <summary>The names of the instance's databases, compared without case as SQL Server does.</summary>
        internal static ISet<string> GetDatabaseNames(InstanceConnectionInfo connectionInfo)
        {
            return new HashSet<string>(new DBService(connectionInfo).ReadDBNames(), StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The requested name, or the kind's name when none is given, with "_1", "_2", ... added
        /// when an existing database already has it; e.g. "Std" with "Std" and "Std_1" taken gives "Std_2".
        /// </summary>
        internal static string CreateValidName(string name, ICollection<string> existingNames, EstimatingDBKind databaseType)
        {
            string baseName = string.IsNullOrWhiteSpace(name) ? databaseType.ToString() : name.Trim();
            string candidate = baseName;
            for (int i = 1; existingNames.Contains(candidate); i++)
            {
                string suffix = "_" + i.ToString(CultureInfo.InvariantCulture);
                int length = Math.Min(baseName.Length, Sage.Database.SqlClient.SqlDBNameValidator.MaximumNameLength - suffix.Length);
                candidate = baseName.Substring(0, length) + suffix;
            }

            return candidate;
        }
    }
}
