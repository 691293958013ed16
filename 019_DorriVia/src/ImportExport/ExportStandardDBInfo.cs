using System.IO;
using DorriVia.Data;

namespace DorriVia.ImportExport
{
  /// <summary>
  /// Contains information for exporting a standard database
  /// from a serialized stream.
  /// </summary>
  public sealed class ExportStandardDBInfo : ExportInfo
  {
    /// <summary>
    /// Gets or sets the standard database connection info.
    /// </summary>
    public StandardDBConnectionInfo StandardDBConnectionInfo { get; set; }

    /// <summary>
    /// Gets a value indicating whether this instance is valid.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
    /// </value>
    public bool IsValid =>
      StandardDBConnectionInfo != null &&
      StandardDBConnectionInfo.IsValid &&
      this.Stream != null &&
      this.Stream.CanSeek == true;
  }
}
