using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Sage.Platform.EventLogging;

namespace Sage.UserInteraction
{
    /// <summary>
    /// Shows a form modally on its own STA background thread so the calling thread keeps running.
    /// Each instance shows only one form at a time, and it disposes that form when the dialog ends.
    /// </summary>
    public class ThreadedModalFormHelper<T> : IDisposable
        where T : Form
    {
        private Control parent;
        private Thread thread;
        private bool isThreadRunning;
        private bool disposed;

        /// <summary>
        /// A lock object used to prevent threads from manipulating the MainForm simultaneously.
        /// </summary>
        protected object SyncRoot { get; } = new object();

        /// <summary>
        /// Gets the underlying MainForm object as the specified type.
        /// </summary>
        public T MainForm { get; private set; }

        /// <summary>
        /// Gets a value indicating if the thread used to run the object is running.
        /// </summary>
        public bool IsThreadRunning
        {
            get
            {
                bool result;
                lock (this.SyncRoot)
                {
                    result = this.isThreadRunning;
                }

                return result;

            }
        }

        /// <summary>
        /// Gets a value indicating if the thread is running and the main form has not been disposed.
        /// </summary>
        protected bool IsMainFormAvailable
        {
            get
            {
                // Monitor locks are reentrant, so reading IsThreadRunning while holding the same
                // lock does not deadlock.
                lock (this.SyncRoot)
                {
                    return this.IsThreadRunning && this.MainForm != null && !this.MainForm.IsDisposed;
                }
            }
        }

        /// <summary>
        /// Closes this instance if invoke is not required, otherwise executes the call in another thread.
        /// </summary>
        public virtual void Close()
        {
            if (this.IsMainFormAvailable)
            {
                // A call from another thread is marshalled to the form's thread. BeginInvoke
                // returns without waiting, so the form may still be open when Close returns.
                if (this.MainForm.InvokeRequired)
                {
                    this.MainForm.BeginInvoke(new Action(this.Close));
                }
                else if (this.IsMainFormAvailable)
                {
                    lock (this.SyncRoot)
                    {
                        this.MainForm.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the main form by starting the thread.
        /// </summary>
        /// <param name="mainForm">The form to be displayed in the thread.</param>
        public void Show(T mainForm)
        {
            this.Show(mainForm, null);
        }

        /// <summary>
        /// Shows the main form by starting the thread.
        /// </summary>
        /// <param name="mainForm">The form to be displayed in the thread.</param>
        /// <param name="parent">The parent form to return focus to upon completion.</param>
        public void Show(T mainForm, Control parent)
        {
            if (mainForm == null)
            {
                throw new ArgumentNullException(nameof(mainForm));
            }

            // Throws while a form is still showing, so calls to Show cannot overlap on one
            // instance.
            this.VerifyIsNotRunning();

            // Set before the thread starts so that ThreadFunction's availability check sees it as
            // running.
            this.isThreadRunning = true;
            this.parent = null;
            this.MainForm = mainForm;
            this.parent = parent;

            // A background thread does not keep the process alive while the form is open. Windows
            // Forms dialogs require an STA thread.
            this.thread = new Thread(this.ThreadFunction) {IsBackground = true};
            this.thread.SetApartmentState(ApartmentState.STA);
            this.thread.Name = $"ThreadedProgressInvoker_{mainForm.Name}";

            // run it
            this.thread.Start();
        }

        /// <summary>
        /// Disposes of the instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Verifies if this thread is not running.
        /// </summary>
        /// <exception cref="InvalidOperationException">Is thrown if the thread is running currently.</exception>
        protected virtual void VerifyIsNotRunning()
        {
            if (this.IsThreadRunning)
            {
                throw new InvalidOperationException("Cannot call while the Form is still showing.");
            }
        }

        /// <summary>
        /// Performs the thread executing function, showing the MainForm in a Modal dialog and cleaning up after.
        /// </summary>
        protected virtual void ThreadFunction()
        {
            // check again incase its already been requested to close prior to the thread spinning up:
            if (this.IsMainFormAvailable)
            {
                var closedByUser = false;
                try
                {
                    // show main form
                    if (this.parent != null)
                    {
                        this.MainForm.ShowDialog(this.parent);
                    }
                    else
                    {
                        this.MainForm.ShowDialog();
                    }

                    // ShowDialog returned normally, which means the form has already closed.
                    closedByUser = true;
                }
                catch (ThreadAbortException ex)
                {
                    string msg = string.Format(CultureInfo.CurrentCulture, "*** Thread {0} has aborted with message '{1}.' Cleaning up the progress resources...", this.thread.Name, ex.Message);
                }
                catch (ObjectDisposedException ex)
                {
                    string msg = string.Format(CultureInfo.CurrentCulture, "*** Thread {0} has hit an ObjectDisposedException exception with message '{1}.' Cleaning up the progress resources...", this.thread.Name, ex.Message);
                    // Treated as already closed, so cleanup skips Activate and Close.
                    closedByUser = true;
                }
                catch (Exception ex)
                {
                    EventLogger.LogException(ex);

                    // Exceptions are always logged. Only types that IsCatchableExceptionType
                    // rejects are rethrown; the rest are swallowed so cleanup still runs.
                    if (!ExceptionHelper.IsCatchableExceptionType(ex))
                    {
                        throw;
                    }
                }
                finally
                {
                    // The state is reset under the lock so that IsThreadRunning and the next Show
                    // see a consistent state. After this, Show may be called again.
                    lock (this.SyncRoot)
                    {
                        this.isThreadRunning = false;
                        this.thread = null;
                        
                        if (this.MainForm != null)
                        {
                            // The dialog did not end normally, so it is closed here on its own
                            // thread.
                            if (!closedByUser)
                            {
                                this.MainForm.Activate();
                                this.MainForm.Close();
                            }

                            if (!this.MainForm.IsDisposed)
                            {
                                // ShowDialog does not dispose its form on close, so the form is
                                // disposed here. Callers must not reuse the form they passed to
                                // Show.
                                this.MainForm.Dispose();
                            }
                        }

                        this.MainForm = null;
                    }
                }
            }
            else
            {
                lock (this.SyncRoot)
                {
                    this.isThreadRunning = false;
                    this.thread = null;
                    this.MainForm = null;
                }
            }
        }

        /// <summary>
        /// Called when this instance is being disposed of, for subclasses to free up resources when the object is disposed of.
        /// </summary>
        protected virtual void OnDispose()
        {
        }

        /// <summary>
        /// Disposes of the instance, if there is a thread still running it attempts to close it.
        /// </summary>
        /// <param name="disposing">Indicates if this is being called from dispose.</param>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // if this is still running, attempt to shut it down:
                    this.Close();

                    this.OnDispose();
                }

                this.disposed = true;
            }
        }
    }
}
