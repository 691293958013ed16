/*
 * Estimate lock states; default(EstimateLockState) is Unlocked.
 */
namespace DorriVia.Data
{
  public enum EstimateLockState
  {
    Unlocked,
    Locked,
    LockedToPreventModification
  }
}
