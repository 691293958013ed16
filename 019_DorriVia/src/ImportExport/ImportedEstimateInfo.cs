using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using DorriVia.Data;

namespace DorriVia.ImportExport
{
  /// <summary>
  /// Represents a collection of imported estimate info.
  /// </summary>
  public sealed class ImportedEstimateInfoCollection : Collection<ImportedEstimateInfo>
  {
    /// <summary>
    /// Gets the underlying list of items.
    /// </summary>
    internal List<ImportedEstimateInfo> ItemsList
    {
      get
      {
        return (List<ImportedEstimateInfo>)this.Items;
      }
    }

    /// <summary>
    /// Adds the non-null items of the specified collection.
    /// </summary>
    /// <param name="collection">The items to add.</param>
    public void AddRange(IEnumerable<ImportedEstimateInfo> collection)
    {
      if (collection == null)
      {
        return;
      }

      if (ReferenceEquals(this, collection))
      {
        var copy = new List<ImportedEstimateInfo>(collection);
        this.AddRange(copy);
        return;
      }

      foreach (ImportedEstimateInfo item in collection)
      {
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
    public void RemoveAll(IEnumerable<ImportedEstimateInfo> collection)
    {
      if (collection == null)
      {
        return;
      }

      if (ReferenceEquals(this, collection))
      {
        this.Clear();
        return;
      }

      foreach (ImportedEstimateInfo item in collection)
      {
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
    public int FindIndex(Predicate<ImportedEstimateInfo> match)
    {
      return this.ItemsList.FindIndex(match);
    }

    /// <summary>
    /// Searches for the first item matching the predicate from a start index.
    /// </summary>
    /// <param name="startIndex">The start index.</param>
    /// <param name="match">The predicate.</param>
    /// <returns>The zero-based index, or -1.</returns>
    public int FindIndex(int startIndex, Predicate<ImportedEstimateInfo> match)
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
    public int FindIndex(int startIndex, int count, Predicate<ImportedEstimateInfo> match)
    {
      return this.ItemsList.FindIndex(startIndex, count, match);
    }

    /// <summary>
    /// Searches for the last item matching the predicate.
    /// </summary>
    /// <param name="match">The predicate.</param>
    /// <returns>The zero-based index, or -1.</returns>
    public int FindLastIndex(Predicate<ImportedEstimateInfo> match)
    {
      return this.ItemsList.FindLastIndex(match);
    }

    /// <summary>
    /// Searches backward for the last item matching the predicate from a start index.
    /// </summary>
    /// <param name="startIndex">The start index.</param>
    /// <param name="match">The predicate.</param>
    /// <returns>The zero-based index, or -1.</returns>
    public int FindLastIndex(int startIndex, Predicate<ImportedEstimateInfo> match)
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
    public int FindLastIndex(int startIndex, int count, Predicate<ImportedEstimateInfo> match)
    {
      return this.ItemsList.FindLastIndex(startIndex, count, match);
    }
  }

  /// <summary>
  /// Represents an imported estimate.
  /// </summary>
  public sealed class ImportedEstimateInfo
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ImportedEstimateInfo"/> class.
    /// </summary>
    /// <param name="metadata">The exported estimate metadata.</param>
    /// <param name="connectionInfo">
    /// The estimate connection information.
    /// </param>
    /// <param name="branch">
    /// The branch where the estimate was imported into.
    /// </param>
    internal ImportedEstimateInfo(
      ExportedEstimateMetadata metadata,
      EstimateConnectionInfo connectionInfo,
      BranchEntity branch
      )
    {
      this.Metadata = metadata;
      this.ConnectionInfo = connectionInfo;
      this.Branch = branch;
    }

    /// <summary>
    /// Gets the associated exported estimate metadata.
    /// </summary>
    public ExportedEstimateMetadata Metadata { get; }

    /// <summary>
    /// Gets the estimate connection information.
    /// </summary>
    public EstimateConnectionInfo ConnectionInfo { get; }

    /// <summary>
    /// Gets the branch where the estimate was imported into.
    /// </summary>
    public BranchEntity Branch { get; }
  }
}
