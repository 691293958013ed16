namespace DorriVia.ImportExport
{
  /// <summary>
  /// Contains information for exporting estimates from a serialized stream.
  /// </summary>
  public sealed class ExportEstimatesInfo : ExportInfo
  {
    /// <summary>
    /// Gets a value indicating whether this instance is valid.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
    /// </value>
    public bool IsValid => this.Estimates.Count > 0 && this.Stream != null && this.Stream.CanSeek;

    /// <summary>
    /// Gets the estimates.
    /// </summary>
    public EstimateConnectionInfoCollection Estimates { get; } = new EstimateConnectionInfoCollection();
  }

  /// <summary>
  /// A list of estimate connection infos.
  /// </summary>
  public sealed class EstimateConnectionInfoCollection : System.Collections.ObjectModel.Collection<EstimateConnectionInfo>
  {
  }
}
