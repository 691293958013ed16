using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace DorriVia.Data
{
  /// <summary>
  /// Provides information about the items added to and removed from an entity collection.
  /// </summary>
  internal sealed class EntityCollectionItemsAddedRemovedEventArgs : EventArgs
  {
    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="addedItems">The items that were added to the entity collection.</param>
    /// <param name="removedItems">The items that were removed from the entity collection.</param>
    internal EntityCollectionItemsAddedRemovedEventArgs(System.Collections.Generic.IEnumerable<Entity> addedItems,
      System.Collections.Generic.IEnumerable<Entity> removedItems)
    {
      // A null sequence becomes an empty array, so handlers can enumerate AddedItems without a
      // null check; a non-null sequence is stored as given, not copied, so a lazy query is
      // re-evaluated on each enumeration.
      AddedItems = addedItems ?? Array.Empty<Entity>();
      // Same rule as AddedItems: null means nothing was removed and yields an empty sequence.
      RemovedItems = removedItems ?? Array.Empty<Entity>();
    }

    /// <summary>Gets the entities that were added to the entity collection.</summary>
    internal System.Collections.Generic.IEnumerable<Entity> AddedItems { get; }

    /// <summary>Gets the entities that were removed from the entity collection.</summary>
    internal System.Collections.Generic.IEnumerable<Entity> RemovedItems { get; }
  }
}
