/*
 * Pushes title, text, appended text and enabled state onto the marquee progress dialog held by the
 * inherited modal-form helper, from any thread. Each public setter first checks that the main form
 * is available. Off the form's thread it queues itself again through BeginInvoke and returns. On
 * the form's thread it rechecks availability and writes the property under SyncRoot.
 */
using System;

namespace Sage.UserInteraction.Progress
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;

    /// <summary>
    /// Sage background thread invoker class.
    /// </summary>
    internal class ThreadedProgressHelper : ThreadedModalFormHelper<SageMarqueeProgressDlg>
    {
        /// <summary>
        /// Clears the progress text.
        /// </summary>
        public void Clear()
        {
            // Clearing goes through SetProgressText, so it takes the same threading path. An empty
            // string is accepted there, unlike in AppendProgressText.
            this.SetProgressText(string.Empty);
        }

        /// <summary>
        /// Sets the progress text.
        /// </summary>
        /// <param name="text">Progress text.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This is generally occurring during an aggressive close.")]
        public void SetProgressText(string text)
        {
            // A null text is ignored, so the label keeps its previous text, while an empty string
            // still clears it.
            if (text != null && this.IsMainFormAvailable)
            {
                if (this.MainForm.InvokeRequired)
                {
                    // This returns at once. The update runs later on the form's thread by
                    // re-entering this method, which then takes the else branch.
                    this.BeginInvokeUnlessClosed(new Action<string>(this.SetProgressText), text);
                }
                else
                {
                    // Checked again because the form may have closed between queuing the call and
                    // running it.
                    if (this.IsMainFormAvailable)
                    {
                        lock (this.SyncRoot)
                        {
                            // Setting ProgressText on the dialog also resizes it when it is
                            // visible.
                            this.MainForm.ProgressText = text;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the progress state.
        /// </summary>
        /// <param name="isEnabled">Progress state.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This is generally occurring during an aggressive close.")]
        public void SetProgressState(bool isEnabled)
        {
            if (this.IsMainFormAvailable)
            {
                if (this.MainForm.InvokeRequired)
                {
                    this.BeginInvokeUnlessClosed(new Action<bool>(this.SetProgressState), isEnabled);
                }
                else
                {
                    if (this.IsMainFormAvailable)
                    {
                        lock (this.SyncRoot)
                        {
                            // The whole dialog is enabled or disabled, following the IsRunning
                            // value that the dialog's state handler passes in.
                            this.MainForm.Enabled = isEnabled;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the progress title.
        /// </summary>
        /// <param name="title">Progress title.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This is generally occurring during an aggressive close.")]
        public void SetProgressTitle(string title)
        {
            if (title != null && this.IsMainFormAvailable)
            {
                if (this.MainForm.InvokeRequired)
                {
                    this.BeginInvokeUnlessClosed(new Action<string>(this.SetProgressTitle), title);
                }
                else
                {
                    if (this.IsMainFormAvailable)
                    {
                        lock (this.SyncRoot)
                        {
                            this.MainForm.ProgressTitle = title;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends the progress text.
        /// </summary>
        /// <param name="text">Text to append.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "This is generally occurring during an aggressive close.")]
        public void AppendProgressText(string text)
        {
            // Unlike the setters, empty text is skipped too, since appending it would change
            // nothing yet still trigger a resize.
            if (!string.IsNullOrEmpty(text) && this.IsMainFormAvailable)
            {
                if (this.MainForm.InvokeRequired)
                {
                    this.BeginInvokeUnlessClosed(new Action<string>(this.AppendProgressText), text);
                }
                else
                {
                    if (this.IsMainFormAvailable)
                    {
                        lock (this.SyncRoot)
                        {
                            this.MainForm.ProgressText += text;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queues the call on the form's thread; when the form closed after the availability
        /// check, the update is dropped.
        /// </summary>
        private void BeginInvokeUnlessClosed(Delegate method, object argument)
        {
            try
            {
                // BeginInvoke throws InvalidOperationException when the form's window handle no
                // longer exists, for example after closing. That exception is swallowed and the
                // update is lost, while other exceptions still propagate.
                this.MainForm.BeginInvoke(method, argument);
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
