using System;
using System.Runtime.Serialization;

namespace DorriVia.Data
{
  /// <summary>
  /// The exception that is thrown when an <see cref="Entity"/> is not found or has been marked for deletion.
  /// </summary>
  /// <threadsafety static="true" instance="false" />
  [Serializable]
  public class EntityDeletedException : System.Data.Common.DbException
  {
    /// <summary>
    /// Creates a new instance of the <see cref="EntityDeletedException"/> class.
    /// </summary>
    public EntityDeletedException()
    {
    }

    /// <summary>
    /// Creates a new instance of the <see cref="EntityDeletedException"/> class.
    /// </summary>
    /// <param name="message">
    /// The value to be used to set the value of the <see cref="Exception.Message"/> property.
    /// </param>
    public EntityDeletedException(string message) :
      this(message, null)
    {
    }

    /// <summary>
    /// Creates a new instance of the <see cref="EntityDeletedException"/> class.
    /// </summary>
    /// <param name="message">
    /// The value to be used to set the value of the <see cref="Exception.Message"/> property.
    /// </param>
    /// <param name="innerException">
    /// The value to be used to set the value of the <see cref="Exception.InnerException"/> property.
    /// </param>
    public EntityDeletedException(string message, Exception innerException) :
      base(message, innerException)
    {
    }

    /// <summary>
    /// Creates a new instance of the <see cref="EntityDeletedException"/> class.
    /// </summary>
    /// <param name="deletedEntity">
    /// The value to be used to set the value of the <see cref="DeletedEntity"/> property.
    /// </param>
    /// <param name="message">
    /// The value to be used to set the value of the <see cref="Exception.Message"/> property.
    /// </param>
    public EntityDeletedException(Entity deletedEntity, string message) :
      this(message)
    {
      // Set after the chained constructors have run; message goes to the base class and
      // InnerException stays null.
      this.deletedEntity = deletedEntity;
    }

    /// <summary>
    /// Creates a new instance of the <see cref="EntityDeletedException"/> class.  This constructor is called during
    /// deserialization to reconstitute the exception object transmitted over a stream.
    /// </summary>
    /// <param name="info">
    /// The object holding the serialized object data.
    /// </param>
    /// <param name="context">
    /// Contextual information about the source or destination of the serialization.
    /// </param>
    protected EntityDeletedException(SerializationInfo info, StreamingContext context) :
      base(info, context)
    {
    }

    /// <summary>
    /// Gets the <see cref="Entity"/> object for which an operation failed due to the entity being deleted or marked
    /// for deletion.
    /// </summary>
    public Entity DeletedEntity
    {
      // Null when the exception came from a constructor that takes no entity, or after
      // deserialization.
      get
      {
        return deletedEntity;
      }
    }

    /// <summary>
    /// Marked NonSerialized so the entity is left out when the exception is serialized; the
    /// serialization constructor does not restore it, so a deserialized exception always reports
    /// DeletedEntity as null. Readonly, so only the entity-taking constructor can set it.
    /// </summary>
    [NonSerialized] private readonly Entity deletedEntity;
  }
}
