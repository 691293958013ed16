using System;

/// <summary>
/// The Marquee Progress Controller class used to control
/// the display of the marquee progress control when using the default
/// marquee progress dialogs.
/// </summary>
namespace Sage.UserInteraction.Progress.ComCallableWrappers
{
    /// <summary>
    /// The MarqueeProgresController is used to control the progress text
    /// and animation of a marquee progress dialog.
    /// </summary>
    public class MarqueeProgressController : IMarqueeProgressController
    {
        /// <summary>
        /// Never null after construction unless the Writer property is set to null.
        /// </summary>
        private IMarqueeProgressWriter progressWriter;
        private bool isRunning;

        /// <summary>
        /// Initializes a new instance of the <see cref="MarqueeProgressController"/> class.
        /// </summary>
        public MarqueeProgressController()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MarqueeProgressController"/> class.
        /// </summary>
        /// <param name="progressWriter">The progress writer.</param>
        public MarqueeProgressController(IMarqueeProgressWriter progressWriter)
        {
            this.progressWriter = progressWriter;

            // A null writer is replaced with a fresh one, so the parameterless constructor always
            // ends up with a writer.
            if (this.progressWriter == null)
            {
                this.progressWriter = MarqueeProgressWriter.Create();
            }
        }

        /// <summary>
        /// Occurs when the animations on the progress widget starts or stops.
        /// </summary>
        public event EventHandler ProgressStateChanged;

        /// <summary>
        /// Gets or sets the progress writer.
        /// </summary>
        /// <value>The progress writer.</value>
        IMarqueeProgressWriter IMarqueeProgressController.Writer
        {
            get
            {
                return this.progressWriter;
            }

            set
            {
                // Dialogs subscribe to the writer when they attach the controller. Replacing it
                // afterwards does not redirect their title and text updates.
                this.progressWriter = value;
            }
        }

        bool IMarqueeProgressController.IsRunning
        {
            get
            {
                return this.isRunning;
            }
        }

        /// <summary>
        /// Starts the progress animation.
        /// </summary>
        void IMarqueeProgressController.Start()
        {
            // Set before the event so handlers reading IsRunning see the new state. The event
            // fires even if the state did not change.
            this.isRunning = true;

            if (this.ProgressStateChanged != null)
            {
                this.ProgressStateChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stops the progress animation.
        /// </summary>
        void IMarqueeProgressController.StopProgress()
        {
            // Uses the same order as Start: the flag changes first, then the event is raised.
            this.isRunning = false;
            if (this.ProgressStateChanged != null)
            {
                this.ProgressStateChanged(this, EventArgs.Empty);
            }
        }
    }
}
