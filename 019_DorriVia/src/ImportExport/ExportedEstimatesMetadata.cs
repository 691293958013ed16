using System.Collections.Generic;
using System.Linq;

namespace DorriVia.ImportExport
{
  /// <summary>
  /// Represents information of the exported estimates metadata.
  /// </summary>
  public sealed class ExportedEstimatesMetadata : ExportedMetadata
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ExportedEstimatesMetadata"/> class.
    /// </summary>
    /// <param name="items">
    /// The metadata collection of the exported estimates.
    /// </param>
    internal ExportedEstimatesMetadata(IEnumerable<ImportExportItemMetadata> items)
    {
      if (items == null)
      {
        throw new System.ArgumentNullException(nameof(items));
      }

      this.Estimates = new ExportedEstimateMetadataCollection();
      // The items are projected lazily, and any null items produce no entries. A null items
      // argument throws instead of giving an empty collection.
      this.Estimates.AddRange(items.Select(i => new ExportedEstimateMetadata(i)));
    }

    /// <summary>
    /// Gets the collection of associated exported estimates.
    /// </summary>
    /// <value>
    /// The collection of associated exported estimates
    /// available after a successful import.
    /// </value>
    public ExportedEstimateMetadataCollection Estimates { get; }
  }
}
