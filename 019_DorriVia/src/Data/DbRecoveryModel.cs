/*
 * Full, BulkLogged and Simple (1–3) match SQL Server's recovery_model numbers.
 */
namespace DorriVia.Data
{
  #region DBRecoveryModel enumeration

  public enum DBRecoveryModel
  {
    None,
    Full,
    BulkLogged,
    Simple
  }
  #endregion // DBRecoveryModel enumeration
}
