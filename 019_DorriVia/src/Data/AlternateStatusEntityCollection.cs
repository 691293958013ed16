namespace DorriVia.Data
{
    /// <summary>
    /// AlternateStatus Entity Collection.
    /// </summary>
    [EntityCollectionType(typeof(AlternateStatusEntity))]
    public sealed class AlternateStatusEntityCollection : EntityCollection<AlternateStatusEntity>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AlternateStatusEntityCollection"/> class.
        /// </summary>
        public AlternateStatusEntityCollection()
        {
        }

        #endregion Constructors
    }
}
