using System.IO;

namespace DorriVia.ImportExport
{
  /// <summary>
  /// Contains information for exporting data from a serialized stream.
  /// </summary>
  public class ExportInfo
  {
    /// <summary>
    /// The description.
    /// </summary>
    private string description = string.Empty;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExportInfo"/> class.
    /// </summary>
    internal ExportInfo()
    {
    }

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    public string Description
    {
      get
      {
        return this.description;
      }

      set
      {
        // A null value is stored as an empty string, so Description is never null.
        this.description = value ?? string.Empty;
      }
    }

    /// <summary>
    /// Gets or sets the target stream to export to.
    /// </summary>
    public Stream Stream { get; set; }
  }
}
