/*
 * Automation error codes, hidden from editor browsing.
 */
using System.ComponentModel;

namespace DorriVia
{
  #region AutomationError enumeration

  [EditorBrowsable(EditorBrowsableState.Never)] // the public client should not be aware of this error
  public enum AutomationError
  {
    /// <summary>
    /// Values are implicit from 0 upward, so inserting a member renumbers every later code.
    /// </summary>
    ExecutableNotFound,
    StartProcessFailed,
    AutomationClassObjectMaxTimeout,
    TerminateProcessFailed,
    ServerNotRegistered,
    GeneralCommunicationError,
    AppCannotRespond,
    InvalidArgument,
    InvalidConnection,
    EstimateDoesNotExist,
    DatabaseDoesNotExist,
    InvalidMethodServerNotRunning,
    TakeoffNotAuthorized,
    EstimateAccessDenied
  }
  #endregion // AutomationError enumeration
}
