using DorriVia.Data;

namespace DorriVia.ImportExport
{
  /// <summary>
  /// Represents information of the exported standard database metadata.
  /// </summary>
  public sealed class ExportedStandardDBMetadata : ExportedMetadata
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ExportedStandardDBMetadata"/> class.
    /// </summary>
    internal ExportedStandardDBMetadata()
    {
    }
  }
}
