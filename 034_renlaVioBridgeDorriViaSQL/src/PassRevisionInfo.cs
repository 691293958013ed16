namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// The pass revision info.
    /// </summary>
    internal class PassRevisionInfo
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the actual pass index.
        /// </summary>
        public int ActualPassIndex { get; set; }

        /// <summary>
        /// Gets or sets the new pass index.
        /// </summary>
        public int NewPassIndex { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is new.
        /// </summary>
        public bool IsNew { get; set; }

        /// <summary>
        /// Gets or sets the actual pass sequence id.
        /// </summary>
        public int ActualPassSequenceId { get; set; }
        
        #endregion
    }
}
