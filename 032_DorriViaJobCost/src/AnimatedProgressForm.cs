using System;
using System.Windows.Forms;

namespace DorriVia.JobCost
{
    /// <summary>
    /// Modeless progress window shown while an export runs: a moving marquee bar under a status
    /// text that the job cost integration updates through <see cref="IStatusPresenter"/>.
    /// </summary>
    public class AnimatedProgressForm : Form, IStatusPresenter
    {
        private readonly Label statusLabel = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Top, Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 30 };

        public AnimatedProgressForm(string message)
        {
            Text = message;
            statusLabel.Text = message;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(360, 70);
            Padding = new Padding(8);
            Controls.Add(progressBar);
            Controls.Add(statusLabel);
        }

        /// <summary>
        /// Shows the integration's status text; calls from other threads are passed to the form's thread.
        /// </summary>
        public void UpdateStatus(string strText)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => statusLabel.Text = strText));
            }
            else
            {
                statusLabel.Text = strText;
            }
        }
    }
}
