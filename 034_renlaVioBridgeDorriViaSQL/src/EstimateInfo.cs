namespace renlaVio.Bridge.DorriVia.SQL
{
    using System.Windows;
    using global::DorriVia;
    using global::DorriVia.Data;

    /// <summary>
    /// The estimate info.
    /// </summary>
    public class EstimateInfo
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the full path.
        /// </summary>
        public string FullPath { get; set; }

        /// <summary>
        /// Gets or sets the parent id.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is folder.
        /// </summary>
        public bool IsFolder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is expanded.
        /// </summary>
        public bool IsExpanded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is dummy.
        /// </summary>
        public bool IsDummy
        {
            // Marks an entry that is not a real estimate or folder; nothing here sets it.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the branch entity.
        /// </summary>
        public BranchEntity BranchEntity
        {
            // Branch this estimate belongs to, if any.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the connection info.
        /// </summary>
        public EstimateConnectionInfo ConnectionInfo
        {
            // Connection details used to open this estimate.
            get;
            set;
        }

        #endregion
    }
}
