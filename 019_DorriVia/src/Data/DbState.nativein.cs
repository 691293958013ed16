/*
 * Explicit values 0–6 follow SQL Server's sys.databases state numbering, so a state read from
 * there maps by a plain cast.
 */
namespace DorriVia.Data
{
  public enum DBState
  {
    Online                                  = 0,
    Restoring                               = 1,
    Recovering                              = 2,
    RecoveryPending                         = 3,
    Suspect                                 = 4,
    Emergency                               = 5,
    Offline                                 = 6
  }
}
