using Sage.IO;

/// <summary>
/// The Marquee Progress Writer class used to control
/// the text written or appended to a marquee progress control.
/// </summary>
namespace Sage.UserInteraction.Progress.ComCallableWrappers
{
    /// <summary>
    /// The MarqueeProgresWriter is used to control the progress text of a marquee progress dialog.
    /// </summary>
    public class MarqueeProgressWriter : IMarqueeProgressWriter
    {
        /// <summary>
        /// The cached value of the dialog title.
        /// </summary>
        private string title;

        /// <summary>
        /// The cached value of the progress text.
        /// </summary>
        private string progressText;

        /// <summary>
        /// Occurs when the progress text has changed.
        /// </summary>
        public event StringWrittenHandler ProgressTextChanged;

        /// <summary>
        /// Occurs when the Title has changed.
        /// </summary>
        public event StringWrittenHandler TitleChanged;

        /// <summary>
        /// Creates the specified type of progress writer.
        /// </summary>
        /// <returns>Progress type</returns>
        public static IMarqueeProgressWriter Create()
        {
            return new MarqueeProgressWriter();
        }

        /// <summary>
        /// Sets the title to be displayed in the progress dialog.
        /// </summary>
        /// <param name="title">Title text.</param>
        void IMarqueeProgressWriter.SetTitle(string title)
        {
            // Caches the title and passes it on unchanged, including null.
            this.title = title;
            if (this.TitleChanged != null)
            {
                this.TitleChanged(this, new StringWrittenEventArgs(title));
            }
        }

        /// <summary>
        /// Appends text to the current progress text.
        /// </summary>
        /// <param name="text">Text to append.</param>
        void IMarqueeProgressWriter.AppendText(string text)
        {
            // A null current text concatenates as empty, so the first append just sets the text.
            // The event carries the whole text, not only the appended piece.
            this.progressText += text;
            this.DoProgressTextChanged();
        }

        /// <summary>
        /// Clears the progress text.
        /// </summary>
        void IMarqueeProgressWriter.ClearText()
        {
            // Raises the event with an empty string, which makes the dialog hide its status label.
            this.progressText = string.Empty;
            this.DoProgressTextChanged();
        }

        /// <summary>
        /// Gets current progress text.
        /// </summary>
        /// <returns>Progress text.</returns>
        string IMarqueeProgressWriter.GetText()
        {
            // Returns null until some text has been written or cleared.
            return this.progressText;
        }

        /// <summary>
        /// Writes specified value to the progress.
        /// </summary>
        /// <param name="text">Text to write.</param>
        void IMarqueeProgressWriter.WriteText(string text)
        {
            this.progressText = text;
            this.DoProgressTextChanged();
        }

        /// <summary>
        /// Updates the progress text if a subscriber is available.
        /// </summary>
        protected void DoProgressTextChanged()
        {
            // Protected so derived writers can raise the same event after changing the text. With
            // no subscriber, the change is only cached.
            if (this.ProgressTextChanged != null)
            {
                this.ProgressTextChanged(this, new StringWrittenEventArgs(this.progressText));
            }
        }
    }
}
