/*
 * Builds the bottom strip of the emulated task dialog: a details toggle, a verification check box
 * and a right-to-left row of push buttons, all driven by the TaskDialogSetup given to Setup. Setup
 * hides whatever the setup does not ask for, shrinks or recentres the row, and creates buttons for
 * the chosen common buttons and custom buttons. A click reports the button id through the setup's
 * callback and closes the parent form with a matching DialogResult. While the shared
 * DetailsHandler shows or hides details, the strip hides its children and its border lines, then
 * restores them.
 */
namespace Sage.UserInteraction.TaskDialog.Internal
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Sage.Diagnostics;
    using Sage.UserInteraction.TaskDialog;

    internal class CommandAreaCtrl : UserControl, ITaskDlgComponent
    {
        private TaskDialogSetup taskDialogSetup;
        private IContainer components;
        private DetailsButtonCtrl detailsButtonCtrl1;

        /// <summary>
        /// When false, the Paint handler skips the two grey border lines. SetVisibility keeps it
        /// equal to the visibility of the child controls.
        /// </summary>
        private bool shouldPaint = true;
        private CheckBox VerificationCheckBox;
        private FlowLayoutPanel flowLayoutPanel1;

        public CommandAreaCtrl()
        {
            this.InitializeComponent();

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);

            // These handlers are attached to a static object, so Dispose must detach them or the
            // static events keep referencing this control.
            TaskDialogSetup.DetailsHandler.ShowHideStarted += new ShowHideClickEventHandler(this.TaskDialogDetailsFormHandler_ShowHideStarted);
            TaskDialogSetup.DetailsHandler.ShowHideCompleted += new ShowHideClickEventHandler(this.TaskDialogDetailsFormHandler_ShowHideCompleted);
        }

        public void Setup(TaskDialogSetup setup)
        {
            // Must be assigned first: SetVisibility, AddButton and the click handlers all read
            // taskDialogSetup.
            this.taskDialogSetup = setup;
            this.detailsButtonCtrl1.Setup(setup);

            bool requireResize = false;
            if (!this.taskDialogSetup.ShouldShowDetails())
            {
                // With no details toggle, the check box moves into the toggle's spot at (10, 9) so
                // the left side is not left empty.
                this.VerificationCheckBox.Location = this.detailsButtonCtrl1.Location;
                this.detailsButtonCtrl1.Visible = false;
                requireResize = true;
            }

            this.VerificationCheckBox.Text = setup.VerificationText;
            this.VerificationCheckBox.Checked = setup.GetFlagValue(TaskDialogFlags.VerificationFlagChecked);
            // Mirrored here because CheckedChanged fires only on a change, so an untouched box
            // would otherwise never update IsVerificationChecked.
            setup.IsVerificationChecked = this.VerificationCheckBox.Checked;

            if (!this.taskDialogSetup.ShouldShowVerification())
            {
                this.VerificationCheckBox.Visible = false;
                // The strip shrinks to the button row plus equal margins: with the designer Top of
                // 9 and Height of 26 it becomes 2*9 + 26 = 44 instead of 58.
                this.Height = (2 * this.flowLayoutPanel1.Top) + this.flowLayoutPanel1.Height;
                requireResize = true;
            }

            this.SetVisibility(true);

            Array btns = Enum.GetValues(typeof(TaskDialogCommonButtons));
            ArrayList buttonList = new ArrayList(btns);
            // Enum values come back sorted by value; reversing them adds higher values first, and
            // the right-to-left panel places the first button added at the far right.
            buttonList.Reverse();
            foreach (int btnEnum in buttonList)
            {
                TaskDialogCommonButtons btn = (TaskDialogCommonButtons)btnEnum;
                // A button is added only when all of its bits are set in CommonButtons; None is
                // excluded explicitly so it never becomes a button.
                if ((setup.CommonButtons & btn) == btn && btn != TaskDialogCommonButtons.None)
                {
                    this.AddButton((int)btn, btn.ToString());
                }
            }

            // Custom buttons become push buttons only when they are not shown as command links;
            // they follow, so they sit left of the common buttons.
            if (setup.Buttons != null && !setup.ShouldShowCommandLinks())
            {
                foreach (TaskDialogButton btn in setup.Buttons)
                {
                    this.AddButton(btn.ButtonId, btn.ButtonText);
                }
            }

            // If nothing was added and there are no command links, a Close button is added so the
            // dialog can still be dismissed.
            if (this.flowLayoutPanel1.Controls.Count == 0 && !setup.ShouldShowCommandLinks())
            {
                this.AddButton((int)TaskDialogCommonButtons.Close, TaskDialogCommonButtons.Close.ToString());
            }

            // The row is recentred only when the toggle or the check box was hidden.
            if (requireResize)
            {
                this.RepositionFlowLayout();
            }
        }

        /// <summary>
        /// Reports how far the right-to-left row spills past the left edge, e.g. a button at Left
        /// -30 gives addedWidth 30; with several negative buttons, the last one in the collection
        /// decides. The added height is the whole strip.
        /// </summary>
        public void SetupSizeRequirement(Control owner, out int addedWidth, out int addedHeight)
        {
            int extraWidth = 0;
            foreach (Control control in this.flowLayoutPanel1.Controls)
            {
                if (control.Left < 0)
                {
                    extraWidth = -control.Left;
                }
            }

            addedWidth = extraWidth;
            addedHeight = this.Height;
        }

        public void DumpSize()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate for the same target and method compares equal, so this removes
                // the one added in the constructor.
                TaskDialogSetup.DetailsHandler.ShowHideStarted -= new ShowHideClickEventHandler(this.TaskDialogDetailsFormHandler_ShowHideStarted);
                TaskDialogSetup.DetailsHandler.ShowHideCompleted -= new ShowHideClickEventHandler(this.TaskDialogDetailsFormHandler_ShowHideCompleted);
            }

            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void RepositionFlowLayout()
        {
            // Centres the row vertically using integer division: Height 44 and panel Height 26
            // give 22 - 13 = 9.
            int locY = (this.Height / 2) - (this.flowLayoutPanel1.Height / 2);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(this.flowLayoutPanel1.Location.X, locY);
        }

        private void AddButton(int buttonId, string text)
        {
            Button btn = new Button();
            btn.Click += new EventHandler(this.StandardButton_Click);
            System.Drawing.Graphics graphics = this.CreateGraphics();

            // The id is kept in Tag and read back in StandardButton_Click.
            btn.Tag = buttonId;
            int iSize = (int)graphics.MeasureString(text, btn.Font).Width;

            btn.Text = text;
            // Buttons narrower than their measured text are widened to text width plus 36; e.g.
            // text measuring 90 gives a width of 126.
            if (iSize > btn.Width)
            {
                btn.Size = new System.Drawing.Size(iSize + 36, btn.Height);
            }

            this.flowLayoutPanel1.Controls.Add(btn);
            if (this.taskDialogSetup.DefaultButton == buttonId)
            {
                btn.Focus();
            }
        }

        private void TaskDialogDetailsFormHandler_ShowHideStarted(object sender, ShowHideEventArgs e)
        {
            // The handlers are attached in the constructor, so an event can arrive before Setup
            // has set taskDialogSetup.
            if (this.taskDialogSetup != null)
            {
                if (this.taskDialogSetup.ShouldShowButtonsCtrl())
                {
                    this.SetVisibility(false);
                }
            }
        }

        private void TaskDialogDetailsFormHandler_ShowHideCompleted(object sender, ShowHideEventArgs e)
        {
            if (this.taskDialogSetup != null)
            {
                if (this.taskDialogSetup.ShouldShowButtonsCtrl())
                {
                    this.SetVisibility(true);
                }
            }
        }

        private void SetVisibility(bool isVisible)
        {
            // The toggle and check box are switched only when the setup asks for them, so parts
            // hidden in Setup stay hidden when visibility is restored.
            if (this.taskDialogSetup.ShouldShowDetails())
            {
                this.detailsButtonCtrl1.Visible = isVisible;
            }

            if (this.taskDialogSetup.ShouldShowVerification())
            {
                this.VerificationCheckBox.Visible = isVisible;
            }

            foreach (Control btn in this.flowLayoutPanel1.Controls)
            {
                btn.Visible = isVisible;
            }

            this.shouldPaint = isVisible;

            if (isVisible)
            {
                this.BackColor = System.Drawing.SystemColors.Control;
            }
            else
            {
                this.BackColor = Color.White;
            }
        }

        private void ButtonsCtrl_Paint(object sender, PaintEventArgs e)
        {
            if (this.shouldPaint)
            {
                Point topLeftPoint = new Point(0, 0);
                Point topRightPoint = new Point(this.ClientRectangle.Right, 0);
                Pen p = new Pen(Color.FromArgb(223, 223, 223));
                e.Graphics.DrawLine(p, topLeftPoint, topRightPoint);

                // Bottom is exclusive, so Bottom - 1 puts the lower line on the last visible pixel
                // row.
                topLeftPoint = new Point(0, this.ClientRectangle.Bottom - 1);
                topRightPoint = new Point(this.ClientRectangle.Right, this.ClientRectangle.Bottom - 1);
                e.Graphics.DrawLine(p, topLeftPoint, topRightPoint);
                p.Dispose();
            }
        }

        private void StandardButton_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;

            // With no Tag the id stays 0 and no callback fires.
            int buttonId = 0;
            if (btn.Tag != null)
            {
                buttonId = Convert.ToInt32(btn.Tag);
                this.taskDialogSetup.FireCallback(CallbackAction.CommonButtonClicked, buttonId);
            }

            if (this.ParentForm != null)
            {
                // The Help button leaves the dialog open; every other id becomes the form's
                // DialogResult and closes it.
                if (buttonId != MessageBoxIndirect.HelpButton.ButtonId)
                {
                    this.ParentForm.DialogResult = MessageBoxIndirect.ConvertDialogResult((TaskDialogResult)buttonId);
                    this.ParentForm.Close();
                }
            }
        }

        private void VerificationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the setup's flag and IsVerificationChecked in step with every change to the
            // box.
            this.taskDialogSetup.SetFlagValue(TaskDialogFlags.VerificationFlagChecked, this.VerificationCheckBox.Checked);
            this.taskDialogSetup.IsVerificationChecked = this.VerificationCheckBox.Checked;
        }

        private void InitializeComponent()
        {
            this.VerificationCheckBox = new CheckBox();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.detailsButtonCtrl1 = new DetailsButtonCtrl();
            this.SuspendLayout();

            this.VerificationCheckBox.AutoSize = true;
            this.VerificationCheckBox.Location = new Point(13, 35);
            this.VerificationCheckBox.Name = "VerificationCheckBox";
            this.VerificationCheckBox.Size = new Size(139, 17);
            this.VerificationCheckBox.TabIndex = 3;
            this.VerificationCheckBox.Text = "Don't ask me this again.";
            this.VerificationCheckBox.UseVisualStyleBackColor = true;
            this.VerificationCheckBox.CheckedChanged += new EventHandler(this.VerificationCheckBox_CheckedChanged);

            this.flowLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new Point(164, 9);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(249, 26);
            this.flowLayoutPanel1.TabIndex = 4;
            this.flowLayoutPanel1.WrapContents = false;

            this.detailsButtonCtrl1.Location = new Point(10, 9);
            this.detailsButtonCtrl1.Name = "detailsButton1";
            this.detailsButtonCtrl1.Size = new Size(148, 19);
            this.detailsButtonCtrl1.TabIndex = 3;

            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.VerificationCheckBox);
            this.Controls.Add(this.detailsButtonCtrl1);
            this.Name = "CommandAreaCtrl";
            this.Size = new Size(416, 58);
            this.Paint += new PaintEventHandler(this.ButtonsCtrl_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
