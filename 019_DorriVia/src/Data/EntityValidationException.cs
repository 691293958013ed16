using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace DorriVia.Data
{
    /// <summary>
    /// Exception thrown when validation of an <see cref="Entity"/> fails.
    /// </summary>
    [Serializable]
    public class EntityValidationException : Exception
    {
        /// <summary>
        /// The entity is not serialized; after deserialization InvalidEntity is null.
        /// </summary>
        [NonSerialized]
        private readonly Entity invalidEntity;

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityValidationException"/> class.
        /// </summary>
        public EntityValidationException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityValidationException"/> class.
        /// </summary>
        /// <param name="message">Exception message.</param>
        public EntityValidationException(string message)
            : this(message, null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityValidationException"/> class.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="innerException">
        /// <see cref="System.ComponentModel.DataAnnotations.ValidationException"/> that caused the error.
        /// </param>
        public EntityValidationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityValidationException"/> class.
        /// </summary>
        /// <param name="invalidEntity">Entity that failed validation.</param>
        /// <param name="message">Exception message.</param>
        /// <param name="innerException">
        /// <see cref="System.ComponentModel.DataAnnotations.ValidationException"/> that caused the error.
        /// </param>
        public EntityValidationException(Entity invalidEntity, string message, ValidationException innerException)
            : this(message, innerException)
        {
            this.invalidEntity = invalidEntity;
        }

        /// <inheritdoc/>
        protected EntityValidationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets the <see cref="Entity"/> that failed validation.
        /// </summary>
        /// <returns><see cref="Entity"/> that failed validation.</returns>
        public Entity InvalidEntity
        {
            get { return this.invalidEntity; }
        }

        /// <summary>
        /// Gets the <see cref="System.ComponentModel.DataAnnotations.ValidationException"/> that cause this error.
        /// </summary>
        /// <returns>
        /// <see cref="System.ComponentModel.DataAnnotations.ValidationException"/> that cause this error.
        /// </returns>
        public new System.ComponentModel.DataAnnotations.ValidationException InnerException
        {
            // Returns null when the inner exception is missing or is not a ValidationException, as
            // with the string-only constructors.
            get { return base.InnerException as ValidationException; }
        }
    }
}
