using System;

namespace renlaVio.Bridge.Core
{
    /// <summary>
    /// Runs work on the thread that owns the user interface.
    /// </summary>
    public interface IContext
    {
        void Invoke(Action action);
    }
}
