using System;
using System.Windows.Forms;

/// <summary>
/// The Sage Marquee Progress Dialog class, hosting a Marquee Progress Control
/// </summary>
namespace Sage.UserInteraction.Progress
{
    using Sage.UserInteraction.Progress.ComCallableWrappers;

    /// <summary>
    /// SageMarqueeProgressDlg has a marquee that is useful for showing progress when the
    /// application has no idea how long a procedure will run.
    /// </summary>
    public partial class SageMarqueeProgressDlg : Form
    {
        /// <summary>
        /// Extra pixels added to measured text widths so the text is not clipped by the form border
        /// or the label edge.
        /// </summary>
        private const int Padding = 30;
        /// <summary>
        /// Null when the dialog is driven directly. When set, controller events are routed through
        /// it instead of changing the form here.
        /// </summary>
        private readonly ThreadedProgressHelper threadedProgressHelper;
        private readonly bool autoExpandWidth;
        private IMarqueeProgressController progressController;

        /// <summary>
        /// Initializes a new instance of the <see cref="SageMarqueeProgressDlg"/> class.
        /// </summary>
        public SageMarqueeProgressDlg()
            : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SageMarqueeProgressDlg"/> class.
        /// </summary>
        /// <param name="autoExpandWidth">if set to <c>true</c>, the dialog will expand in width when necessary.</param>
        public SageMarqueeProgressDlg(bool autoExpandWidth)
            : this(autoExpandWidth, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SageMarqueeProgressDlg"/> class.
        /// </summary>
        /// <param name="autoExpandWidth">if set to <c>true</c>, the dialog will expand in width when necessary.</param>
        /// <param name="progressController">The progress controller</param>
        public SageMarqueeProgressDlg(bool autoExpandWidth, IMarqueeProgressController progressController)
            : this(null, autoExpandWidth, progressController)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SageMarqueeProgressDlg"/> class.
        /// </summary>
        internal SageMarqueeProgressDlg(ThreadedProgressHelper invoker)
            : this(invoker, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SageMarqueeProgressDlg"/> class.
        /// </summary>
        /// <param name="invoker">The background thread actions invoker.</param>
        /// <param name="autoExpandWidth">if set to <c>true</c>, the dialog will expand in width when necessary.</param>
        internal SageMarqueeProgressDlg(ThreadedProgressHelper invoker, bool autoExpandWidth)
            : this(invoker, autoExpandWidth, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SageMarqueeProgressDlg"/> class.
        /// </summary>
        /// <param name="invoker">The background thread actions invoker.</param>
        /// <param name="autoExpandWidth">if set to <c>true</c>, the dialog will expand in width when necessary.</param>
        /// <param name="progressController">The progress controller</param>
        internal SageMarqueeProgressDlg(ThreadedProgressHelper invoker, bool autoExpandWidth, IMarqueeProgressController progressController)
        {
            this.InitializeComponent();

            this.threadedProgressHelper = invoker;
            this.autoExpandWidth = autoExpandWidth;
            this.progressController = progressController;

            // Runs after the fields are assigned, so a null controller is replaced with a default
            // one and this dialog subscribes to its events.
            this.SetupProgressController();
        }

        /// <summary>
        /// Gets ProgressController.
        /// </summary>
        public IMarqueeProgressController ProgressController
        {
            get
            {
                return this.progressController;
            }

            set
            {
                // Detach from the old controller before replacing it. Otherwise its state, text
                // and title events would keep updating this dialog.
                if (this.progressController != null)
                {
                    this.progressController.ProgressStateChanged -= this.SageMarqueeProgressDlg_ProgressStateChanged;
                    if (this.progressController.Writer != null)
                    {
                        this.progressController.Writer.ProgressTextChanged -= this.SageMarqueeProgressDlg_ProgressTextChanged;
                        this.progressController.Writer.TitleChanged -= this.SageMarqueeProgressDlg_TitleChanged;
                    }
                }

                this.progressController = value;
                // Setting null leaves the dialog with no controller and no subscriptions. Unlike
                // the constructor, no default controller is created here.
                if (this.progressController != null)
                {
                    this.SetupProgressController();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Progress Dialog Title.
        /// </summary>
        /// <value>The text shown for the progress dialog title.</value>
        public string ProgressTitle
        {
            get
            {
                return this.Text;
            }

            set
            {
                this.Text = value;    // set the title bar
                // Before the form is shown, Load does the sizing, so a hidden dialog is not
                // measured on every change.
                if (this.Visible == true)
                {
                    this.ResizeDialog();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Progress Text.
        /// </summary>
        /// <value>The new text that will be placed inside the Marquee Control inside this file.</value>
        public string ProgressText
        {
            get
            {
                return this.StatusLabel.Text;
            }

            set
            {
                this.StatusLabel.Text = value;
                if (this.Visible == true)
                {
                    this.ResizeDialog();
                }
            }
        }

        /// <summary>
        /// Sets the shutdown timer.  If called, the dialog will close itself if it
        /// is still visible after a certain amount of time has passed.
        /// </summary>
        /// <param name="numMilliseconds">The number of milliseconds to show the progress dialog.</param>
        public void SetShutdownTimer(int numMilliseconds)
        {
            // Zero or negative values leave the timer off, so the dialog stays open until it is
            // closed some other way.
            if (numMilliseconds > 0)
            {
                this.ShutdownTimer.Interval = numMilliseconds;
                this.ShutdownTimer.Enabled = true;
                this.ShutdownTimer.Start();
            }
        }

        /// <summary>
        /// Handles the Load event of the SageMarqueeProgressDlg control.  It sizes the control
        /// appropriately.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SageMarqueeProgressDlg_Load(object sender, EventArgs e)
        {
            // Replaces the designer's AutoSize value, so auto sizing applies only when width
            // expansion was requested.
            this.AutoSize = this.autoExpandWidth;
            this.ResizeDialog();
        }

        /// <summary>
        /// Resizes the dialog so that the text fits.
        /// </summary>
        private void ResizeDialog()
        {
            // Measuring needs a Graphics created on the form's own thread. Invoke blocks the
            // caller until the resize is done.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.ResizeDialog));
                return;
            }

            using (var gfx = this.CreateGraphics())
            {
                gfx.PageUnit = System.Drawing.GraphicsUnit.Pixel;

                // determine if we need to resize the form based on size
                var sz = gfx.MeasureString(this.ProgressTitle, this.Font);
                // Example: a title measuring 184.6 pixels gives 184 + 30 = 214 as the width needed
                // to show it.
                var maxWidth = (int)sz.Width + Padding;

                // With no status text the label is hidden and the form is sized to the title
                // alone, even if that makes it narrower.
                this.StatusLabel.Visible = !string.IsNullOrEmpty(this.ProgressText);
                if (string.IsNullOrEmpty(this.ProgressText))
                {
                    this.StatusLabel.Visible = false;
                    this.Width = maxWidth;
                    // Centres the marquee control in the new width, since it no longer sits beside
                    // a visible label.
                    var location = new System.Drawing.Point((this.Width / 2) - (this.sageMarqueeProgressCtrl1.Width / 2), this.sageMarqueeProgressCtrl1.Location.Y);
                    this.sageMarqueeProgressCtrl1.Location = location;
                }
                else if (maxWidth > this.Width)
                {
                    // With status text the form only grows to fit the title and never shrinks.
                    this.Width = maxWidth;
                }

                // if auto expand is enabled, make sure we auto expand if the width of the
                // text is greater than the labels current bounds

                if (this.autoExpandWidth)
                {
                    // do we need to resize to fit the text
                    var labelWidth = gfx.MeasureString(this.StatusLabel.Text, this.StatusLabel.Font).Width;
                    // The label and the form both grow by the overflow plus padding. Example: text
                    // 300.4 wide in a 233 label gives 67 + 30 = 97, so the label becomes 330 wide
                    // and the form 97 wider.
                    if (labelWidth > this.StatusLabel.Width)
                    {
                        var resizeWidth = Convert.ToInt32(labelWidth - this.StatusLabel.Width) + Padding;
                        this.StatusLabel.Width += resizeWidth;
                        this.Width += resizeWidth;
                    }
                }
            }
        }

        /// <summary>
        /// Sets up progress controller starting progress if the controller is not null.
        /// </summary>
        private void SetupProgressController()
        {
            // After construction the dialog always has a controller. The property can only become
            // null when it is set to null later.
            if (this.progressController == null)
            {
                this.progressController = new MarqueeProgressController();
            }

            this.progressController.ProgressStateChanged += this.SageMarqueeProgressDlg_ProgressStateChanged;
            // Only the title and text events depend on the writer. The state event is wired even
            // when there is no writer.
            if (this.progressController.Writer != null)
            {
                this.progressController.Writer.ProgressTextChanged += this.SageMarqueeProgressDlg_ProgressTextChanged;
                this.progressController.Writer.TitleChanged += this.SageMarqueeProgressDlg_TitleChanged;
            }
        }

        private void SageMarqueeProgressDlg_TitleChanged(object sender, Sage.IO.StringWrittenEventArgs e)
        {
            // With a helper, updates go through it. It marshals them onto the form's thread and
            // skips them once the form is unavailable.
            if (this.threadedProgressHelper != null)
            {
                this.threadedProgressHelper.SetProgressTitle(e.Value);
            }
            else
            {
                this.ProgressTitle = e.Value;
            }
        }

        private void SageMarqueeProgressDlg_ProgressTextChanged(object sender, Sage.IO.StringWrittenEventArgs e)
        {
            if (this.threadedProgressHelper != null)
            {
                this.threadedProgressHelper.SetProgressText(e.Value);
            }
            else
            {
                this.ProgressText = e.Value;
            }
        }

        private void SageMarqueeProgressDlg_ProgressStateChanged(object sender, EventArgs e)
        {
            if (this.threadedProgressHelper != null)
            {
                // The form is enabled only while the controller reports that it is running.
                this.threadedProgressHelper.SetProgressState(this.ProgressController.IsRunning);
            }
            else
            {
                this.Enabled = this.ProgressController.IsRunning;
            }
        }

        /// <summary>
        /// Handles the Tick event of the ShutdownTimer control. It
        ///        closes out the timer and then closes the parent container
        ///        that this user control resides within.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ShutdownTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so the timer fires only once.
            this.ShutdownTimer.Enabled = false;
            this.ShutdownTimer.Stop();

            if (this.threadedProgressHelper != null)
            {
                this.threadedProgressHelper.Close();
            }
            else
            {
                // The close is queued with BeginInvoke, so it runs after this tick handler has
                // returned.
                this.BeginInvoke(new System.Action(() => this.Close()));
            }
        }
    }
}
