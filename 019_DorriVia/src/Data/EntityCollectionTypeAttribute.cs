using System;

namespace DorriVia.Data
{
  /// <summary>
  /// Associates a class with an entity type or custom collection type.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public sealed class EntityCollectionTypeAttribute : Attribute
  {
    /// <summary>
    /// Creates an instance of this class.
    /// </summary>
    /// <param name="collectionOrEntityType">The CLR type representing the entity type or custom collection type.</param>
    /// <exception cref="ArgumentNullException"><paramref name="collectionOrEntityType"/> is <see langword="null"/>.</exception>
    public EntityCollectionTypeAttribute(Type collectionOrEntityType)
    {
      // A null type is rejected here, so CollectionOrEntityType is never null for readers of the
      // attribute. AllowMultiple is true, so one class may carry several of these, each naming a
      // different type.
      CollectionOrEntityType = collectionOrEntityType ??
        throw new ArgumentNullException(nameof(collectionOrEntityType));
    }

    /// <summary>
    /// Gets the CLR type representing the entity type or custom collection type.
    /// </summary>
    public Type CollectionOrEntityType { get; }
  }
}
