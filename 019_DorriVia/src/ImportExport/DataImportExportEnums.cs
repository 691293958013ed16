
namespace DorriVia.ImportExport;

/// <summary>
/// Defines the kinds of data that can be exported.
/// </summary>
public enum ExportDataKind
{
  /// <summary>
  /// Export operation has not been started.
  /// </summary>
  None = 0,

  /// <summary>
  /// An Estimate database is being exported.
  /// </summary>
  Estimate = 1,

  /// <summary>
  /// A Standard Database is being exported.
  /// </summary>
  StandardDB = 2,
}

/// <summary>
/// Stages of an estimate import, listed in the order they run. The data goes through a temporary
/// database that is upgraded before the data reaches the destination.
/// </summary>
public enum ImportEstimatesOperation
{
  None = 0,
  ReadMetadata,  
  CreateTemporaryDB, 
  WriteEstimateDataToTemporaryDB,  
  UpgradeTemporaryDB,  
  ExportEstimateDataFromTemporaryDB,
  DeleteTemporaryDB,
  WriteEstimateDataToDestinationDB,
}
