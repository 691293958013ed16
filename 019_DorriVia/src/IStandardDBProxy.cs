/*
 * Disposable contract that opens a standard database with connection info and OpenDBOptions,
 * closes it, flushes its takeoff cache and builds a formula engine. IsOpen reports its state.
 */
using System;
using System.ComponentModel;
using DorriVia.Takeoff;

namespace DorriVia
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public interface IStandardDBProxy : IDisposable
  {
    #region Properties

    StandardDBConnectionInfo ConnectionInfo { get; }
    bool IsOpen { get; }
    #endregion // Properties

    #region Methods

    void Open(StandardDBConnectionInfo connectionInfo, OpenDBOptions openOptions);
    void Close();
    void FlushTakeoffCache();
    ISdkFormulaEngine BuildSdkFormulaEngine();
    #endregion // Methods
  }
}
