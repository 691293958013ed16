/*
 * Footer strip of a task dialog that shows footnote text with an optional small icon. Setup picks
 * a hyperlink-capable or plain auto-size label provider based on the EnableHyperlinks flag, fills
 * in text and icon, and makes the strip visible. While the static DetailsHandler animates the
 * details area, the footer hides its contents and turns its background white. When the animation
 * completes, it restores them and repaints. While visible, it draws a white line along its top
 * edge.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.UserInteraction.TaskDialog.Resources;

namespace Sage.UserInteraction.TaskDialog.Internal
{
    internal class FootnoteAreaCtrl : UserControl, ITaskDlgComponent
    {
        private TaskDialogSetup taskDialogSetup;

        private IContainer components;

        private PictureBox IconPictureBox;

        private TaskDialogLabel taskDialogLabel1;

        /// <summary>
        /// Gates the top-edge line in the Paint handler; SetVisibility keeps it in step with the
        /// contents.
        /// </summary>
        private bool shouldPaint = true;

        public FootnoteAreaCtrl()
        {
            InitializeComponent();

            // Static, shared handler: these subscriptions stay until Dispose removes them.
            TaskDialogSetup.DetailsHandler.ShowHideStarted += TaskDialogDetailsFormHandler_ShowHideStarted;
            TaskDialogSetup.DetailsHandler.ShowHideCompleted += TaskDialogDetailsFormHandler_ShowHideCompleted;
        }

        public void Setup(TaskDialogSetup setup)
        {
            this.taskDialogSetup = setup;
            if (taskDialogSetup.GetFlagValue(TaskDialogFlags.EnableHyperlinks))
            {
                taskDialogLabel1.SetupConfig(taskDialogSetup, new HTMLLabelProvider(this.taskDialogLabel1));
            }
            else
            {
                this.taskDialogLabel1.SetupConfig(taskDialogSetup, new AutoSizeLabelProvider(this.taskDialogLabel1));
            }

            // With empty footer text, the label text and icon are left as designed, but the strip
            // is still made visible below.
            if (!string.IsNullOrEmpty(setup.FooterText))
            {
                this.taskDialogLabel1.Text = setup.FooterText;
                switch (setup.FooterIcon)
                {
                    case TaskDialogIcon.None:
                        // No icon: the label moves left into the icon's slot so no gap is left.
                        this.taskDialogLabel1.Location = new Point(this.IconPictureBox.Location.X, this.taskDialogLabel1.Location.Y);
                        this.IconPictureBox.Visible = false;
                        break;
                    case TaskDialogIcon.Stop:
                        this.IconPictureBox.Image = Sage.UserInteraction.TaskDialog.Resources.Images.Stop_Small;
                        break;
                    case TaskDialogIcon.Information:
                        this.IconPictureBox.Image = Sage.UserInteraction.TaskDialog.Resources.Images.Information_Small;
                        break;
                    case TaskDialogIcon.Warning:
                        this.IconPictureBox.Image = Sage.UserInteraction.TaskDialog.Resources.Images.Warning_Small;
                        break;
                    // All shield and security variants share one small shield image; values not
                    // listed here leave the image unset.
                    case TaskDialogIcon.Shield:
                    case TaskDialogIcon.ShieldBlue:
                    case TaskDialogIcon.ShieldGray:
                    case TaskDialogIcon.SecurityWarning:
                    case TaskDialogIcon.SecurityError:
                    case TaskDialogIcon.SecuritySuccess:
                        this.IconPictureBox.Image = Sage.UserInteraction.TaskDialog.Resources.Images.Shield_Small;
                        break;
                }
            }
            SetVisibility(true);
        }

        public void SetupSizeRequirement(Control owner, out int addedWidth, out int addedHeight)
        {
            // The strip's height follows the label's bottom plus an 8-pixel margin; with the
            // designer layout (label at Y 8, height 16) this gives 32. It reports no added width
            // and its whole height to the owner.
            this.Height = this.taskDialogLabel1.Bottom + 8;
            addedWidth = 0;
            addedHeight = this.Height;
        }

        public void DumpSize()
        { 
        }

        private void TaskDialogDetailsFormHandler_ShowHideStarted(object sender, ShowHideEventArgs e)
        {
            // The null check skips events that arrive before Setup, since SetVisibility reads
            // taskDialogSetup.
            if (this.taskDialogSetup != null && this.taskDialogSetup.ShouldShowFooter())
            {
                SetVisibility(false);
            }
        }

        private void TaskDialogDetailsFormHandler_ShowHideCompleted(object sender, ShowHideEventArgs e)
        {
            if (this.taskDialogSetup != null && this.taskDialogSetup.ShouldShowFooter())
            {
                SetVisibility(true);
                Refresh();
            }
        }

        private void SetVisibility(bool isVisible)
        {
            this.taskDialogLabel1.Visible = isVisible;
            // With no icon, the picture box stays hidden whatever isVisible is.
            if (this.taskDialogSetup.FooterIcon != TaskDialogIcon.None)
            {
                this.IconPictureBox.Visible = isVisible;
            }
            shouldPaint = isVisible;
            // White while hidden, the system control color while shown.
            BackColor = isVisible ? SystemColors.Control : Color.White;
        }

        private void FooterCtrl_Paint(object sender, PaintEventArgs e)
        {
            if (shouldPaint)
            {
                Point p1 = new Point(0, 0);
                Point p2 = new Point(ClientRectangle.Right, 0);
                e.Graphics.DrawLine(Pens.White, p1, p2);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                TaskDialogSetup.DetailsHandler.ShowHideStarted -= TaskDialogDetailsFormHandler_ShowHideStarted;
                TaskDialogSetup.DetailsHandler.ShowHideCompleted -= TaskDialogDetailsFormHandler_ShowHideCompleted;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.IconPictureBox = new System.Windows.Forms.PictureBox();
            this.taskDialogLabel1 = new Sage.UserInteraction.TaskDialog.Internal.TaskDialogLabel();
            ((System.ComponentModel.ISupportInitialize)(this.IconPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // IconPictureBox
            // 
            this.IconPictureBox.Location = new System.Drawing.Point(12, 8);
            this.IconPictureBox.Name = "IconPictureBox";
            this.IconPictureBox.Size = new System.Drawing.Size(16, 16);
            this.IconPictureBox.TabIndex = 3;
            this.IconPictureBox.TabStop = false;
            // 
            // taskDialogLabel1
            // 
            this.taskDialogLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.taskDialogLabel1.BackColor = System.Drawing.Color.Transparent;
            this.taskDialogLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskDialogLabel1.Location = new System.Drawing.Point(36, 8);
            this.taskDialogLabel1.Name = "taskDialogLabel1";
            this.taskDialogLabel1.Size = new System.Drawing.Size(332, 16);
            this.taskDialogLabel1.TabIndex = 4;
            // 
            // FootnoteAreaCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.taskDialogLabel1);
            this.Controls.Add(this.IconPictureBox);
            this.Name = "FootnoteAreaCtrl";
            this.Size = new System.Drawing.Size(377, 32);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FooterCtrl_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.IconPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
