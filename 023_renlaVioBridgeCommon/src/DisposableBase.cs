/*
 * Standard dispose pattern base: Dispose() and the finalizer both call Dispose(bool), whose flag
 * makes the body run only once.
 */
using System;

namespace renlaVio.Bridge.Common
{
    public abstract class DisposableBase : IDisposable
    {
        private bool _disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;
            _disposed = true;
        }

        ~DisposableBase()
        {
            Dispose(false);
        }
    }
}
