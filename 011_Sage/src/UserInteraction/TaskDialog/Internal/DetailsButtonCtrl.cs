/*
 * Toggle control that shows or hides a task dialog's expanded details, using a picture box as the
 * button and a label for the caption. A click flips isShowingDetails and updates the image and
 * caption. It then drives the shared static DetailsHandler to animate the change and fires the
 * matching callback on the TaskDialogSetup. The control also listens to
 * DetailsHandler.ShowHideStarted so it stays in step when details are toggled from elsewhere.
 * Setup must run before any toggle, because ShowDetails and HideDetails read the stored setup.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.UserInteraction.TaskDialog.Resources;

namespace Sage.UserInteraction.TaskDialog.Internal
{
    internal class DetailsButtonCtrl : UserControl
    {
        /// <summary>
        /// True while details are expanded; every image and caption choice branches on it.
        /// </summary>
        private bool isShowingDetails;

        private TaskDialogSetup taskDialogSetup;

        private IContainer components;

        private PictureBox DetailsButtonPictureBox;

        private Label label1;

        public DetailsButtonCtrl()
        {
            this.InitializeComponent();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            // The handler is static and shared, so this subscription outlives the control unless
            // Dispose removes it.
            TaskDialogSetup.DetailsHandler.ShowHideStarted += this.TaskDialogDetailsFormHandler_ShowHideStarted;
        }

        public void Setup(TaskDialogSetup setup)
        {
            this.taskDialogSetup = setup;
            // An empty collapsed text keeps the designer caption.
            if (!string.IsNullOrEmpty(setup.CollapsedControlText))
            {
                this.label1.Text = setup.CollapsedControlText;
            }
        }

        public void ShowDetails()
        {
            this.isShowingDetails = true;
            this.DetailsButtonPictureBox.Image = Sage.UserInteraction.TaskDialog.Resources.Images.Button_Selected;
            if (!string.IsNullOrEmpty(this.taskDialogSetup.ExpandedControlText))
            {
                this.label1.Text = this.taskDialogSetup.ExpandedControlText;
                return;
            }
            // Without a custom expanded text, the caption falls back to the resource string for
            // hiding details.
            this.label1.Text = Sage.UserInteraction.TaskDialog.Resources.Strings.HideDetails;
        }

        public void HideDetails()
        {
            this.isShowingDetails = false;
            this.DetailsButtonPictureBox.Image = Sage.UserInteraction.TaskDialog.Resources.Images.Button_Normal;
            if (!string.IsNullOrEmpty(this.taskDialogSetup.CollapsedControlText))
            {
                this.label1.Text = this.taskDialogSetup.CollapsedControlText;
                return;
            }
            this.label1.Text = Sage.UserInteraction.TaskDialog.Resources.Strings.ShowDetails;
        }

        private void TaskDialogDetailsFormHandler_ShowHideStarted(object sender, ShowHideEventArgs e)
        {
            // Flips the flag rather than reading e.CurrentState, so the result depends on the flag
            // already matching the handler's state.
            this.isShowingDetails = !this.isShowingDetails;
            if (this.isShowingDetails)
            {
                this.ShowDetails();
                return;
            }
            this.HideDetails();
        }

        private void DetailsButtonPictureBox_Click(object sender, EventArgs e)
        {
            this.isShowingDetails = !this.isShowingDetails;
            // Detached first because DetailsHandler.ShowDetails and HideDetails raise
            // ShowHideStarted; left attached, the handler would flip isShowingDetails back and
            // undo the change just made.
            TaskDialogSetup.DetailsHandler.ShowHideStarted -= this.TaskDialogDetailsFormHandler_ShowHideStarted;
            if (this.isShowingDetails)
            {
                this.ShowDetails();
                TaskDialogSetup.DetailsHandler.ShowDetails();
                this.taskDialogSetup.FireCallback(CallbackAction.ExpandedButtonClicked, null);
            }
            else
            {
                this.HideDetails();
                TaskDialogSetup.DetailsHandler.HideDetails();
                this.taskDialogSetup.FireCallback(CallbackAction.CollapsedButtonClicked, null);
            }
            // Re-attach only if the calls above did not dispose the control, so a disposed control
            // is not left subscribed to the static handler.
            if (!this.IsDisposed)
            {
                TaskDialogSetup.DetailsHandler.ShowHideStarted += this.TaskDialogDetailsFormHandler_ShowHideStarted;
            }
        }

        private void PictureBox1_MouseEnter(object sender, EventArgs e)
        {
            // Hover images follow the current state: the selected pair while expanded, the normal
            // pair while collapsed.
            if (this.isShowingDetails)
            {
                this.DetailsButtonPictureBox.Image = Sage.UserInteraction.TaskDialog.Resources.Images.Button_Selected_Enter;
                return;
            }
            this.DetailsButtonPictureBox.Image = Sage.UserInteraction.TaskDialog.Resources.Images.Button_Normal_Enter;
        }

        private void PictureBox1_MouseLeave(object sender, EventArgs e)
        {
            if (this.isShowingDetails)
            {
                this.DetailsButtonPictureBox.Image = Sage.UserInteraction.TaskDialog.Resources.Images.Button_Selected;
                return;
            }
            this.DetailsButtonPictureBox.Image = Sage.UserInteraction.TaskDialog.Resources.Images.Button_Normal;
        }

        private void DetailsButton_Load(object sender, EventArgs e)
        {
            this.DetailsButtonPictureBox.Image = Sage.UserInteraction.TaskDialog.Resources.Images.Button_Normal;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the static subscription made in the constructor so the shared handler no
                // longer references this control.
                TaskDialogSetup.DetailsHandler.ShowHideStarted -= this.TaskDialogDetailsFormHandler_ShowHideStarted;
            }
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.DetailsButtonPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)this.DetailsButtonPictureBox).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "See details";
            // 
            // DetailsButtonPictureBox
            // 
            this.DetailsButtonPictureBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.DetailsButtonPictureBox.Location = new System.Drawing.Point(0, 0);
            this.DetailsButtonPictureBox.Name = "DetailsButtonPictureBox";
            this.DetailsButtonPictureBox.Size = new System.Drawing.Size(19, 19);
            this.DetailsButtonPictureBox.TabIndex = 0;
            this.DetailsButtonPictureBox.TabStop = false;
            this.DetailsButtonPictureBox.MouseLeave += new System.EventHandler(this.PictureBox1_MouseLeave);
            this.DetailsButtonPictureBox.Click += new System.EventHandler(this.DetailsButtonPictureBox_Click);
            this.DetailsButtonPictureBox.MouseEnter += new System.EventHandler(this.PictureBox1_MouseEnter);
            // 
            // DetailsButtonCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DetailsButtonPictureBox);
            this.Name = "DetailsButton";
            this.Size = new System.Drawing.Size(200, 19);
            this.Load += new System.EventHandler(this.DetailsButton_Load);
            ((System.ComponentModel.ISupportInitialize)this.DetailsButtonPictureBox).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
