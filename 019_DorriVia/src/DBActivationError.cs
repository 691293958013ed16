/*
 * Activation errors whose nonzero members run 20120–20129 from
 * NativeErrorInfo.OpenDBActivationStart. Each matches, by position, the DBActivation member of
 * NativeErrorStatus with the same number.
 */
using System.ComponentModel;

namespace DorriVia
{
  #region DBActivationError enumeration

  [EditorBrowsable(EditorBrowsableState.Never)]
  public enum DBActivationError
  {
    None = 0,
    Unauthorized = NativeErrorInfo.OpenDBActivationStart,
    InvalidRegistrationName,
    InvalidActivationCode,
    InvalidGlobalDataSourceId,
    DBNotActivated,
    InvalidChecksum,
    InvalidDBActivationInfo,
    UnsupportedVersion,
    CommunicationFailure,
    EnvironmentFailure
  }
  #endregion // DBActivationError enumeration
}
