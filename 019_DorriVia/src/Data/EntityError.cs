namespace DorriVia.Data
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents an error associated with a particular entity.
    /// </summary>
    /// <typeparam name="TEntity">
    /// The entity type.
    /// </typeparam>
    /// <typeparam name="TError">
    /// The error type.
    /// </typeparam>
    public sealed class EntityError<TEntity, TError>
        where TEntity : Entity
    {
        /// <summary>
        /// The entity is required and null throws; the error may be any value, including null or
        /// default.
        /// </summary>
        internal EntityError(TEntity entity, TError error)
        {
            this.Entity = entity ?? throw new ArgumentNullException(nameof(entity));
            this.Error = error;
        }

        public TEntity Entity { get; }

        public TError Error { get; }
    }
}
