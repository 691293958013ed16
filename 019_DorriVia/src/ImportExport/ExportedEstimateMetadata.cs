using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DorriVia.ImportExport
{
  /// <summary>
  /// Represents a collection of estimate metadata.
  /// </summary>
  public sealed class ExportedEstimateMetadataCollection : Collection<ExportedEstimateMetadata>
  {
    /// <summary>
    /// Gets the underlying list of items.
    /// </summary>
    internal List<ExportedEstimateMetadata> ItemsList
    {
      get
      {
        // This cast relies on the default Collection constructor, which backs Items with a List.
        return (List<ExportedEstimateMetadata>)this.Items;
      }
    }

    /// <summary>
    /// Adds the non-null items of the specified collection.
    /// </summary>
    /// <param name="collection">The items to add.</param>
    public void AddRange(IEnumerable<ExportedEstimateMetadata> collection)
    {
      if (collection == null)
      {
        return;
      }

      // Adding a collection to itself while enumerating it would change the list mid-enumeration
      // and throw, so the items are copied into a snapshot first.
      if (ReferenceEquals(this, collection))
      {
        var copy = new List<ExportedEstimateMetadata>(collection);
        this.AddRange(copy);
        return;
      }

      foreach (ExportedEstimateMetadata item in collection)
      {
        // Null entries are skipped quietly, so the count can grow by less than the input size.
        if (item != null)
        {
          this.Add(item);
        }
      }
    }

    /// <summary>
    /// Removes the items of the specified collection.
    /// </summary>
    /// <param name="collection">The items to remove.</param>
    public void RemoveAll(IEnumerable<ExportedEstimateMetadata> collection)
    {
      if (collection == null)
      {
        return;
      }

      // Removing a collection from itself would change the list while it is being enumerated, and
      // the end result is always empty, so it just clears.
      if (ReferenceEquals(this, collection))
      {
        this.Clear();
        return;
      }

      foreach (ExportedEstimateMetadata item in collection)
      {
        // Only the first equal item is removed for each entry in the input. If an item appears
        // twice here but once in the input, one copy is left behind.
        int index = this.IndexOf(item);
        if (index != -1)
        {
          this.RemoveAt(index);
        }
      }
    }

    /// <summary>
    /// Searches for the first item matching the predicate.
    /// </summary>
    /// <param name="match">The predicate.</param>
    /// <returns>The zero-based index, or -1.</returns>
    public int FindIndex(Predicate<ExportedEstimateMetadata> match)
    {
      return this.ItemsList.FindIndex(match);
    }

    /// <summary>
    /// Searches for the first item matching the predicate from a start index.
    /// </summary>
    /// <param name="startIndex">The start index.</param>
    /// <param name="match">The predicate.</param>
    /// <returns>The zero-based index, or -1.</returns>
    public int FindIndex(int startIndex, Predicate<ExportedEstimateMetadata> match)
    {
      return this.ItemsList.FindIndex(startIndex, match);
    }

    /// <summary>
    /// Searches for the first item matching the predicate in a range.
    /// </summary>
    /// <param name="startIndex">The start index.</param>
    /// <param name="count">The number of items to search.</param>
    /// <param name="match">The predicate.</param>
    /// <returns>The zero-based index, or -1.</returns>
    public int FindIndex(int startIndex, int count, Predicate<ExportedEstimateMetadata> match)
    {
      return this.ItemsList.FindIndex(startIndex, count, match);
    }

    /// <summary>
    /// Searches for the last item matching the predicate.
    /// </summary>
    /// <param name="match">The predicate.</param>
    /// <returns>The zero-based index, or -1.</returns>
    public int FindLastIndex(Predicate<ExportedEstimateMetadata> match)
    {
      return this.ItemsList.FindLastIndex(match);
    }

    /// <summary>
    /// Searches backward for the last item matching the predicate from a start index.
    /// </summary>
    /// <param name="startIndex">The start index.</param>
    /// <param name="match">The predicate.</param>
    /// <returns>The zero-based index, or -1.</returns>
    public int FindLastIndex(int startIndex, Predicate<ExportedEstimateMetadata> match)
    {
      return this.ItemsList.FindLastIndex(startIndex, match);
    }

    /// <summary>
    /// Searches backward for the last item matching the predicate in a range.
    /// </summary>
    /// <param name="startIndex">The start index.</param>
    /// <param name="count">The number of items to search.</param>
    /// <param name="match">The predicate.</param>
    /// <returns>The zero-based index, or -1.</returns>
    public int FindLastIndex(int startIndex, int count, Predicate<ExportedEstimateMetadata> match)
    {
      return this.ItemsList.FindLastIndex(startIndex, count, match);
    }
  }

  /// <summary>
  /// Represents the metadata of a serialized estimate.
  /// </summary>
  public sealed class ExportedEstimateMetadata
  {
    /// <summary>
    /// Initializes a new instance of the
    /// <see cref="ExportedEstimateMetadata"/>
    /// class.
    /// </summary>
    /// <param name="value">
    /// The <see cref="ImportExportItemMetadata"/> value to copy from.
    /// </param>
    internal ExportedEstimateMetadata(ImportExportItemMetadata value)
      : this(
          value.ContentItemName,
          value.EstimateName,
          new Collection<string>(value.SerializeBranchNames)
          )
    {
    }

    /// <summary>
    /// Initializes a new instance of the
    /// <see cref="ExportedEstimateMetadata"/>
    /// class.
    /// </summary>
    /// <param name="id">The estimate id value.</param>
    /// <param name="name">The estimate name value.</param>
    /// <param name="branchNames">
    /// A collection of branch names for the estimate.
    /// </param>
    internal ExportedEstimateMetadata(
      object id,
      string name,
      Collection<string> branchNames
      )
    {
      this.Id = id;
      // Name and BranchNames are never null. Id, however, may be null.
      this.Name = name ?? string.Empty;
      this.BranchNames = branchNames ?? new Collection<string>();
    }

    /// <summary>
    /// Gets the estimate id.
    /// </summary>
    public object Id { get; }

    /// <summary>
    /// Gets the estimate name.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Gets the collection of branch names for the estimate.
    /// </summary>
    public Collection<string> BranchNames { get; }
  }
}
