using System.Diagnostics.CodeAnalysis;

namespace Sage.UserInteraction.Progress
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "InitializeComponent uses many UI elements.")]
    partial class SageMarqueeProgressTextCtrl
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "InitializeComponent uses many UI elements.")]
        private void InitializeComponent()
        {
            this.StatusLabel = new System.Windows.Forms.Label();
            this.sageMarqueeProgressCtrl1 = new Sage.UserInteraction.Progress.SageMarqueeProgressCtrl();
            this.SuspendLayout();

            //
            // StatusLabel
            //
            this.StatusLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.StatusLabel.Location = new System.Drawing.Point(10, 10);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(233, 38);
            this.StatusLabel.TabIndex = 5;
            this.StatusLabel.Text = "<Enter Message Here>";

            //
            // sageMarqueeProgressCtrl1
            //
            this.sageMarqueeProgressCtrl1.AutoIncrementFrequency = 100D;
            this.sageMarqueeProgressCtrl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.sageMarqueeProgressCtrl1.Location = new System.Drawing.Point(294, 10);
            this.sageMarqueeProgressCtrl1.Name = "sageMarqueeProgressCtrl1";
            this.sageMarqueeProgressCtrl1.Size = new System.Drawing.Size(38, 38);
            this.sageMarqueeProgressCtrl1.TabIndex = 4;
            this.sageMarqueeProgressCtrl1.TransitionSegment = 2;

            //
            // SageMarqueeProgressTextCtrl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.sageMarqueeProgressCtrl1);
            this.Name = "SageMarqueeProgressTextCtrl";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(342, 58);
            this.Load += new System.EventHandler(this.SageMarqueeProgressTextCtrl_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Label StatusLabel;
        private SageMarqueeProgressCtrl sageMarqueeProgressCtrl1;
    }
}
