namespace DorriVia.Data
{
    /// <summary>
    /// Alternate Entity Collection.
    /// </summary>
    [EntityCollectionType(typeof(AlternateEntity))]
    public sealed class AlternateEntityCollection : EntityCollection<AlternateEntity>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AlternateEntityCollection"/> class.
        /// </summary>
        public AlternateEntityCollection()
        {
        }

        #endregion Constructors
    }
}
