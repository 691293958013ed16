/*
 * Native error codes grouped into numeric blocks anchored by NativeErrorInfo constants. Within
 * each block only the first member has an explicit value, and the rest count up by one.
 * DBActivationError reuses the activation block.
 */
using System.ComponentModel;

namespace DorriVia
{
  #region NativeErrorInfo

  internal static class NativeErrorInfo
  {
    /// <summary>
    /// Block anchors: 20000 custom, 20100 open-database, 20120 activation, 30500 takeoff and 30600
    /// formula engine. A block growing into the next anchor duplicates values silently.
    /// </summary>
    internal const int CustomErrorStart = 20000;
    internal const int OpenDBStart = 20100;
    internal const int OpenDBActivationStart = 20120;
    internal const int BusinessObjectsErrorStart = 30000;
    internal const int BusinessObjectsTakeoffStart = 30500;
    internal const int BusinessObjectsFormulaEngineStart = 30600;
  }
  #endregion // NativeErrorInfo

  #region NativeErrorStatus

  public enum NativeErrorStatus
  {
    None = 0,
    /// <summary>
    /// The custom block runs from 20000 to EditNotAuthorized at 20014.
    /// </summary>
    UserCancel = NativeErrorInfo.CustomErrorStart,
    MulticurrencyEstimate,
    ProviderInitializeDB,
    Connection,
    ConnectionParameters,
    FailedIterator,
    CursorAtStart,
    CursorAtEnd,
    CursorInvalid,
    CursorOk,
    CommandConnectivity,
    TransactionConnectivity,
    OpenRowSetConnectivity,
    InsertRefreshComputedColumns,
    EditNotAuthorized,
    /// <summary>
    /// The open-database block runs from 20100 to 20108, below the activation anchor.
    /// </summary>
    OpenDBConnectivity = NativeErrorInfo.OpenDBStart,
    OpenDBCompatibilityLevel,
    OpenDBVersionCheck,
    OpenDBCollation,
    OpenDBCouldNotRunChecks,
    OpenDBEstimateLocked,
    OpenDBEstimateFailedLock,
    OpenDBEstimateDoesNotExist,
    OpenDBEstimateAuthorizationReadFailed,
    /// <summary>
    /// The activation block runs from 20120 to 20129.
    /// </summary>
    DBActivationUnauthorized = NativeErrorInfo.OpenDBActivationStart,
    DBActivationInvalidRegistrationName,
    DBActivationInvalidActivationCode,
    DBActivationInvalidGuid,
    DBActivationNotActivated,
    DBActivationInvalidChecksum,
    DBActivationInvalidActivationInfo,
    DBActivationUnsupportedVersion,
    DBActivationCommunicationFailure,
    DBActivationEnvironment,
    TakeoffVariableNotFound = NativeErrorInfo.BusinessObjectsTakeoffStart,
    TakeoffVariableInvalidValue,
    TakeoffVariableMissing,
    TakeoffVariableExtra,
    TakeoffDatabaseItemNotFound,
    TakeoffCalculationsInvalid,
    TakeoffCalculateQuantity,
    TakeoffItemFieldsInvalid,
    TakeoffItemsValidation,
    TakeoffItemsException,
    TakeoffAssemblyValidation,
    TakeoffAssemblyException,
    TakeoffDatabaseAssemblyNotFound,
    TakeoffAssemblyInsertFailed,
    TakeoffAssemblyItemsMissingUnits,
    TakeoffAssemblyCalculateQuantities,
    TakeoffCopyCrew,
    TakeoffEstimateItemNotFound,
    /// <summary>
    /// TakeoffLast is a hidden member at 30518, one past the last visible takeoff code.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    TakeoffLast,
    FormulaEngineItemNotFound = NativeErrorInfo.BusinessObjectsFormulaEngineStart,
    FormulaEngineFormulaNotFound,
    FormulaEngineLoadFormulaFailed,
    FormulaEngineAssemblyNotFound,
    FormulaEngineVariableNotFound,
    /// <summary>
    /// FormulaEngineLast is a hidden member at 30605, one past the last visible formula engine
    /// code.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    FormulaEngineLast
  }
  #endregion // NativeErrorStatus
}
