namespace DorriVia.Database.Catalog
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>Represents an exception thrown when a <see cref="SqlCatalog"/> Exception occurs.</summary>
    [Serializable]
    public class SqlCatalogUserSettingsException : Exception
    {
        /// <summary>Initializes a new instance of the <see cref="SqlCatalogUserSettingsException" /> class.</summary>
        public SqlCatalogUserSettingsException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCatalogUserSettingsException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public SqlCatalogUserSettingsException(string message)
            : this(message, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCatalogUserSettingsException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public SqlCatalogUserSettingsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCatalogUserSettingsException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected SqlCatalogUserSettingsException(SerializationInfo info, StreamingContext context)
           : base(info, context)
        {
        }
    }
}
