using System;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// The SageMarqueeProgress class used to expose
/// the Sage Marquee Progress Control to COM clients.
/// </summary>
namespace Sage.UserInteraction.Progress.ComCallableWrappers
{
    using System.Windows.Forms;
    using Sage.PlatformServices;

    /// <summary>
    /// The ISageMarqueeProgress interface is provided to allow
    /// approved COM components to use the PlatformServices marquee
    /// progress controls.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We don't care why it failed.")]
    [ComInteropServer(BuildAction = ComInteropServerBuild.Automatic)]
    [CallableFromCOM(ProgID = "UserInteraction.Progress.SageMarqueeProgress", InterfaceType = typeof(ISageMarqueeProgress), ComVisible = true, DefaultInterface = false)]
    public sealed class SageMarqueeProgress : ISageMarqueeProgress, IDisposable
    {
        /// <summary>
        /// Replaced on every ShowProgress call, so one instance drives at most one dialog at a
        /// time.
        /// </summary>
        private ThreadedProgressHelper invoker = new ThreadedProgressHelper();
        private IMarqueeProgressController progressController = new MarqueeProgressController();
        /// <summary>
        /// Kept until ShowProgress passes it to the dialog. Zero means no automatic close.
        /// </summary>
        private int numMilliseconds;
        private bool autoExpandWidth;
        private bool alwaysOnTop;
        private bool disposed;

        /// <summary>
        /// Gets or sets the marquee progress controller.
        /// </summary>
        /// <value>The marquee progress controller.</value>
        IMarqueeProgressController ISageMarqueeProgress.ProgressController
        {
            get
            {
                return this.progressController;
            }

            set
            {
                this.progressController = value;

                // sync updates to main form
                if (this.invoker != null && this.invoker.MainForm != null)
                {
                    this.invoker.MainForm.ProgressController = value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether ISageMarqueeProgress is showing progress.
        /// </summary>
        /// <value><c>true</c> if this Marquee Progress instance is currently showing; otherwise, <c>false</c>.</value>
        bool ISageMarqueeProgress.IsShowingProgress
        {
            get
            {
                // True while the helper's thread is running.
                return this.invoker != null && this.invoker.IsThreadRunning;
            }
        } 

        /// <summary>
        /// Shows the progress.
        /// </summary>
        /// <param name="title">The title of the progress dialog to show.</param>
        /// <param name="text">The text label to display in the marquee control.</param>
        /// <param name="hParent">The parent form or control where the progress is shown.</param>
        void ISageMarqueeProgress.ShowProgress(string title, string text, int hParent)
        {
            if (this.invoker != null)
            {
                // The previous helper is disposed before a new one replaces it.
                this.invoker.Dispose();
            }

            this.invoker = new ThreadedProgressHelper();
            this.disposed = false;

            // create the dialog
            var marqueeProgress = new SageMarqueeProgressDlg(this.invoker, this.autoExpandWidth, this.progressController);
            // The dialog is not visible yet, so these setters do not resize it. Load sizes it when
            // it is shown.
            marqueeProgress.ProgressTitle = title;
            marqueeProgress.ProgressText = text;
            marqueeProgress.TopMost = this.alwaysOnTop;
            // The timer, width and topmost settings are read at this point, so the matching Set
            // calls must come before ShowProgress.
            marqueeProgress.SetShutdownTimer(this.numMilliseconds);

            // create parent control if necessary
            Control parent = null;
            // A handle of 0 means no parent. Control.FromHandle also returns null for a handle
            // that is not a managed control.
            if (hParent != 0)
            {
                parent = Control.FromHandle(new IntPtr(hParent));
            }

            // show it on the main thread
            this.invoker.Show(marqueeProgress, parent);
        }

        /// <summary>
        /// Closes the progress.
        /// </summary>
        void ISageMarqueeProgress.CloseProgress()
        {
            // Closing is disposal. Once disposed, later calls to Dispose do nothing until ShowProgress is called again.
            this.Dispose();
        }

        /// <summary>
        /// Sets the shutdown timer.
        /// </summary>
        /// <param name="numMilliseconds">The number milliseconds.</param>
        void ISageMarqueeProgress.SetShutdownTimer(int numMilliseconds)
        {
            this.numMilliseconds = numMilliseconds;
        }

        /// <summary>
        /// Sets the auto expand width.
        /// </summary>
        void ISageMarqueeProgress.SetAutoExpandWidth()
        {
            this.autoExpandWidth = true;
        }

        /// <summary>
        /// Sets the always on top.
        /// </summary>
        void ISageMarqueeProgress.SetAlwaysOnTop()
        {
            this.alwaysOnTop = true;
        }

        /// <summary>
        /// Explicitly closes the thread and cleans up resources.
        /// </summary>
        public void Dispose()
        {
            if (!this.disposed)
            {
                this.invoker.Dispose();
                this.disposed = true;
            }
        }
    }
}
