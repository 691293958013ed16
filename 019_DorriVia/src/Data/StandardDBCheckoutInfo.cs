using System;

namespace DorriVia.Data
{   
    /// <summary>
    /// Class that indicates check out progress database information.
    /// </summary>
    public sealed class StandardDBCheckoutInfo
    {
        /// <summary>
        /// Backing strings start empty and setters turn null into empty, so these properties never
        /// return null.
        /// </summary>
        private string originalDBName = string.Empty;

        public StandardDBConnectionInfo ConnectionInfo { get; internal set; }

        /// <summary>
        /// The original database name for the check out database's original database
        /// </summary>
        public string OriginalDBName
        {
            get { return this.originalDBName; }
            internal set { this.originalDBName = value ?? string.Empty; }
        }

        /// <summary>
        /// The original database Id for the check out database's original database
        /// </summary>
        public Guid OriginalDBGlobalDataSourceId { get; internal set; }

        private string checkedOutDBName = string.Empty;
        /// <summary>
        /// The checked out database name for the original database
        /// </summary>
        public string CheckedOutDBName
        {
            get { return this.checkedOutDBName; }
            internal set { this.checkedOutDBName = value ?? string.Empty; }
        }

        /// <summary>
        /// The checked out database Id for the Original data source (the *original* database the user checked out from)
        /// </summary>
        public Guid CheckedOutDBGlobalDataSourceId { get; internal set; }

        private string checkedOutByUserName = string.Empty;
        /// <summary>
        /// The user that checked out from the Original database.
        /// </summary>
        public string CheckedOutByUserName
        {
            get { return this.checkedOutByUserName; }
            internal set { this.checkedOutByUserName = value ?? string.Empty; }
        }
    }

    /// <summary>
    /// Describes one user editing a checked-out database; null names are stored as empty strings.
    /// </summary>
    public sealed class StandardDBCheckedOutUserEditInfo
    {
        internal StandardDBCheckedOutUserEditInfo(string userName, string hostName, string applicationName, Guid globalRowIdentifier)
        {
            this.UserName = userName ?? string.Empty;
            this.HostName = hostName ?? string.Empty;
            this.ApplicationName = applicationName ?? string.Empty;
            this.GlobalRowIdentifier = globalRowIdentifier;
        }       

        public string UserName { get; }

        public string HostName { get; }

        public string ApplicationName { get; }

        /// <summary>
        /// Kept internal; it identifies the row the edit info came from rather than anything shown
        /// to callers.
        /// </summary>
        internal Guid GlobalRowIdentifier { get; }

    }
}
