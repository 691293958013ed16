using System;

/// <summary>
/// The Sage Marquee Progress Text Control class,
/// extends the functionality of the Sage Marquee Progress class to add a Label
/// </summary>
namespace Sage.UserInteraction.Progress
{
    using System.Windows.Forms;
    using Sage.UserInteraction.Progress.ComCallableWrappers;

    /// <summary>
    /// SageMarqueeProgressDlg has a message area and marquee that is useful for showing progress when the
    /// application has no idea how long a procedure will run.
    /// </summary>
    public partial class SageMarqueeProgressTextCtrl : UserControl
    {
        /// <summary>
        /// Created here so the constructor has a controller to subscribe to.
        /// </summary>
        private IMarqueeProgressController progressController = new MarqueeProgressController();

        /// <summary>
        /// Initializes a new instance of the <see cref="SageMarqueeProgressTextCtrl"/> class.
        /// </summary>
        public SageMarqueeProgressTextCtrl()
        {
            this.InitializeComponent();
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
                this.progressController = value;
                // A null value attaches nothing.
                this.SetupProgressController();
            }
        }

        /// <summary>
        /// Sets up progress controller starting progress if the controller is not null.
        /// </summary>
        private void SetupProgressController()
        {
            if (this.progressController != null)
            {
                this.progressController.ProgressStateChanged += this.SageMarqueeProgressTextCtrl_ProgressStateChanged;
                if (this.progressController.Writer != null)
                {
                    this.progressController.Writer.ProgressTextChanged += this.SageMarqueeProgressTextCtrl_ProgressTextChanged;
                    this.progressController.Writer.TitleChanged += this.SageMarqueeProgressTextCtrl_TitleChanged;
                }
            }
        }

        private void SageMarqueeProgressTextCtrl_TitleChanged(object sender, Sage.IO.StringWrittenEventArgs e)
        {
            // The title belongs to the hosting form. When the control is not on a form, the title
            // is dropped.
            if (this.ParentForm != null)
            {
                this.ParentForm.Text = e.Value;
            }
        }

        private void SageMarqueeProgressTextCtrl_ProgressTextChanged(object sender, Sage.IO.StringWrittenEventArgs e)
        {
            this.StatusLabel.Text = e.Value;
        }

        private void SageMarqueeProgressTextCtrl_ProgressStateChanged(object sender, EventArgs e)
        {
            // Only the marquee is toggled. The label stays enabled.
            if (this.ProgressController != null)
            {
                this.sageMarqueeProgressCtrl1.Enabled = this.ProgressController.IsRunning;
            }
        }

        private void SageMarqueeProgressTextCtrl_Load(object sender, EventArgs e)
        {
            // Stopping on load raises the state event, so the marquee starts disabled until Start
            // is called.
            if (this.ProgressController != null)
            {
                this.ProgressController.StopProgress();
            }
        }
    }
}
