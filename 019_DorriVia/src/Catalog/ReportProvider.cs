using System.ComponentModel;

namespace DorriVia.Catalog
{
  #region ReportProvider enumeration

  /// <summary>
  /// Unassigned is 0 and so is the default value.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)] // This is for internal use only
  public enum ReportProvider
  {
    Unassigned,
    Crystal,
    MicrosoftReportingServices,
    Custom
  }
  #endregion // ReportProvider enumeration
}
