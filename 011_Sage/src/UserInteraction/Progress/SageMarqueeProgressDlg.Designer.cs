using System.Diagnostics.CodeAnalysis;

namespace Sage.UserInteraction.Progress
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "InitializeComponent uses many UI elements.")]
    partial class SageMarqueeProgressDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "InitializeComponent uses many UI elements.")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.sageMarqueeProgressCtrl1 = new Sage.UserInteraction.Progress.SageMarqueeProgressCtrl();
            this.ShutdownTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();

            //
            // StatusLabel
            //
            this.StatusLabel.Location = new System.Drawing.Point(3, 8);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(233, 59);
            this.StatusLabel.TabIndex = 3;
            this.StatusLabel.Text = "<Enter Message Here>";

            //
            // sageMarqueeProgressCtrl1
            //
            this.sageMarqueeProgressCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sageMarqueeProgressCtrl1.AutoIncrementFrequency = 100D;
            this.sageMarqueeProgressCtrl1.Location = new System.Drawing.Point(242, 8);
            this.sageMarqueeProgressCtrl1.Name = "sageMarqueeProgressCtrl1";
            this.sageMarqueeProgressCtrl1.Size = new System.Drawing.Size(61, 61);
            this.sageMarqueeProgressCtrl1.TabIndex = 2;
            this.sageMarqueeProgressCtrl1.TransitionSegment = 2;

            //
            // ShutdownTimer
            //
            this.ShutdownTimer.Tick += new System.EventHandler(this.ShutdownTimer_Tick);

            //
            // SageMarqueeProgressDlg
            //
            this.AutoSize = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(314, 76);
            this.ControlBox = false;
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.sageMarqueeProgressCtrl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SageMarqueeProgressDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SageMarqueeProgressDlg";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.SageMarqueeProgressDlg_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label StatusLabel;
        private SageMarqueeProgressCtrl sageMarqueeProgressCtrl1;
        private System.Windows.Forms.Timer ShutdownTimer;
    }
}
