/*
 * Runs a stored action on Dispose so that a using block can do cleanup; a null action is a no-op.
 */
using System;

using DorriVia.Resources;

namespace DorriVia
{
    internal sealed class InvokeActionOnDispose : IDisposable
    {

        private readonly Action action;


        internal InvokeActionOnDispose(Action action)
        {
            this.action = action;
        }


        public void Dispose()
        {
            action?.Invoke();
        }
    }
}
