/*
 * Runs actions on a WPF dispatcher's thread, by default the current application's, and blocks the
 * caller until each action finishes. An exception thrown by the action is caught on the dispatcher
 * thread and rethrown on the calling thread.
 */
using System;
using System.Windows;

namespace renlaVio.Bridge.Core
{
    public class WpfContext : IContext
    {
        readonly System.Windows.Threading.Dispatcher _dispatcher;

        /// <summary>
        /// Application.Current must exist when this constructor runs.
        /// </summary>
        public WpfContext()
            : this(Application.Current.Dispatcher)
        {
        }
        public WpfContext(System.Windows.Threading.Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }
        public void Invoke(Action action)
        {
            Exception error = null;

            // Dispatcher.Invoke is synchronous, so error is already set when the check below runs.
            _dispatcher.Invoke(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }

            });

            // Rethrow to calling thread
            if (error != null)
            {
                // The captured exception is thrown again here, so its stack trace restarts at this
                // method instead of inside the action.
                throw error;
            }
        }
    }
}
