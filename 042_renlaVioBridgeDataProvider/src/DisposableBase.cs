/*
 * Base for disposable types: Dispose and the finalizer both route into the virtual Dispose(bool),
 * which records disposal once in a private flag.
 */
namespace renlaVio.Bridge.DataProvider
{
    using System;

    public abstract class DisposableBase : IDisposable
    {
        private bool _disposed;

        public void Dispose()
        {
            this.Dispose(true);
            // Disposal has already run, so the finalizer need not call Dispose(false).
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                this._disposed = true;
            }
        }

        ~DisposableBase()
        {
            this.Dispose(false);
        }

        protected DisposableBase()
        {
        }
    }
}
