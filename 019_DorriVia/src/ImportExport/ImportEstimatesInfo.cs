using System;
using System.IO;
using System.Threading;

using DorriVia.Data;

namespace DorriVia.ImportExport
{
  /// <summary>
  /// Contains information for importing estimates from a serialized stream.
  /// </summary>
  public sealed class ImportEstimatesInfo : ImportInfo
  {
    /// <summary>
    /// Gets or sets the estimate database connection info.
    /// </summary>
    public EstimateDBConnectionInfo EstimateDBConnectionInfo { get; set; }

    /// <summary>
    /// Gets the estimates.
    /// </summary>
    public ExportedEstimateMetadataCollection Estimates { get; } = new ExportedEstimateMetadataCollection();

    /// <summary>
    /// Gets a value indicating whether this instance is valid.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is valid; otherwise, <c>false</c>.
    /// </value>
    public bool IsValid =>
      Stream != null &&
      Stream.CanSeek &&
      EstimateDBConnectionInfo != null &&
      EstimateDBConnectionInfo.IsValid;

    /// <summary>
    /// Gets or sets a value indicating whether create a new branch
    /// at the root branch if it doesn't already exist.
    /// </summary>
    public bool CreateBranches { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether import estimates
    /// replacing any combination of estimate names
    /// and branches already existing in the estimate database.
    /// </summary>
    public bool ImportEstimatesIntoExistingBranches { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether skip auto add to external report configurations.
    /// </summary>
    public bool SkipAutoAddToExternalReportConfigurations { get; set; }

    /// <summary>
    /// Gets or sets an object that is used to report the import progress.
    /// </summary>
    /// <value>The progress object.</value>
    public IProgress<ImportEstimatesState> Progress { get; set; }

    /// <summary>
    /// Gets or sets a cancellation token to check for cancellation requests.
    /// </summary>
    /// <value>The cancellation token.</value>
    public CancellationToken CancellationToken { get; set; }
  }

  /// <summary>
  /// Provides data about a <see cref="ImportEstimatesInfo.Progress"/> event.
  /// </summary>
  public sealed class ImportEstimatesState
  {
    /// <summary>
    /// Gets the operation that provides progress data.
    /// </summary>
    public ImportEstimatesOperation Operation { get; internal set; }

    /// <summary>
    /// Gets a value indicating whether the progress notification is about a
    /// start of a new operation.
    /// </summary>
    public bool IsOperationStart { get; internal set; }

    /// <summary>
    /// Gets a value indicating whether the progress notification is about an
    /// end of an operation.
    /// </summary>
    public bool IsOperationEnd { get; internal set; }

    /// <summary>
    /// Gets the zero-based index of the current estimate being imported.
    /// </summary>
    public int EstimateIndex { get; internal set; } = -1;

    /// <summary>
    /// Gets the current estimate being imported.
    /// </summary>
    public ImportedEstimateInfo ImportedEstimateInfo { get; internal set; }
  }
}
