/*
 * Defines a disposable database connection and hides it from editor browsing. It opens with
 * connection info and options, reports whether it is open, closes, flushes the takeoff cache and
 * builds a formula engine.
 */
using System;
using System.ComponentModel;

namespace DorriVia
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IDatabaseProxy : IDisposable
    {
        StandardDBConnectionInfo ConnectionInfo { get; }

        bool IsOpen { get; }

        void Open(StandardDBConnectionInfo connectionInfo, OpenDBOptions openOptions);

        void Close();

        void FlushTakeoffCache();

        Takeoff.ISdkFormulaEngine BuildSdkFormulaEngine();
    }
}
