using System.IO;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.ImportExport
{
    /// <summary>
    /// Info object used to configure a StandardDB Import process.
    /// </summary>
    public sealed class ImportStandardDBInfo : ImportInfo
    {
        /// <summary>
        /// Gets or sets the <see cref="EstimateDBConnectionInfo"/> used to define what Estimate database the import will be applied to.
        /// </summary>
        public EstimateDBConnectionInfo EstimateDBConnectionInfo { get; set; }

        /// <summary>
        /// Gets or sets the StandardDB name to import.
        /// </summary>
        public string StandardDBName
        {
            get { return standardDBName; }
            // Null is stored as empty so the getter never returns null and validation always has a
            // string to check.
            set { standardDBName = value ?? string.Empty; }
        }

        /// <summary>
        /// <para>
        /// NOTE: A Estimate database domain name is not required to be valid for the <see cref="ImportInfo"/> to be valid.
        /// Only the <see cref="EstimateDBConnectionInfo.DBConnectionInfo"/>'s domain must be valid, if defined.
        /// If it is not defined, the import process will resolve a default value.
        /// </para>
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Seekability is required because the stream is read more than once during import;
                // a non-seekable stream makes the info invalid.
                return Stream != null &&
                   Stream.CanSeek &&
                   EstimateDBConnectionInfo != null &&
                   EstimateDBConnectionInfo.IsValid &&
                   DBNameValidator.IsValid(StandardDBName);
            }
        }

        /// <summary>
        /// Starts empty, so a fresh instance is invalid until a name that passes validation is set.
        /// </summary>
        private string standardDBName = string.Empty;
    }
}
