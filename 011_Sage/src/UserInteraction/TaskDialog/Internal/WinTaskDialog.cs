/*
 * Form that emulates the native task dialog for one TaskDialogSetup. The constructor fires
 * Created. Load widens the form by the setup's width, registers it with the shared DetailsHandler,
 * fires DialogConstructed and lets ComponentBuilder add the controls, then sets the title, may
 * expand the details and may play the setup's sound. Closing unregisters from DetailsHandler and
 * fires Destroyed, and Ctrl+C copies the dialog through the setup.
 */
namespace Sage.UserInteraction.TaskDialog.Internal
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using global::Sage.UserInteraction.TaskDialog;
    using Sage.Diagnostics;
    using Sage.PInvoke;

    internal class WinTaskDialog : Form
    {
        private readonly TaskDialogSetup taskDialogSetup;
        private IContainer components;

        /// <summary>
        /// Runs once per type; any exception from enabling visual styles is swallowed so the form
        /// can still be created.
        /// </summary>
        static WinTaskDialog()
        {
            try
            {
                Application.EnableVisualStyles();
            }
            catch
            {
            }
        }

        public WinTaskDialog(TaskDialogSetup setup)
        {
            ArgumentValidator.ValidateNonNullReference(setup, "setup", "WinTaskDialog");
            this.taskDialogSetup = setup;
            // Fired before InitializeComponent, so no controls exist yet when the Created callback
            // runs.
            this.taskDialogSetup.FireCallback(CallbackAction.Created, null);
            this.InitializeComponent();
            this.Resize += new EventHandler(this.WinTaskDialog_Resize);
            if (setup.ParentWindow != null)
            {
                // With a parent the form centres on it; otherwise the designer's CenterScreen
                // applies.
                this.StartPosition = FormStartPosition.CenterParent;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void WinTaskDialog_Resize(object sender, EventArgs e)
        {
        }

        private void WinTaskDialog_Load(object sender, EventArgs e)
        {
            // Adds the setup's width to the current width, e.g. 370 + 100 = 470, and sets the
            // height to 0 before the controls are built.
            this.ClientSize = new Size(this.ClientSize.Width + this.taskDialogSetup.Width, 0);
            TaskDialogSetup.DetailsHandler.RegisterMainForm(this);
            this.taskDialogSetup.FireCallback(CallbackAction.DialogConstructed, null);
            this.SetupControls();

            if (string.IsNullOrEmpty(this.taskDialogSetup.WindowTitleText))
            {
                // With no title, the process name plus ".exe" is used.
                this.Text = string.Format("{0}.exe", Process.GetCurrentProcess().ProcessName);
            }
            else
            {
                this.Text = this.taskDialogSetup.WindowTitleText;
            }

            if (this.taskDialogSetup.GetFlagValue(TaskDialogFlags.ExpandedByDefault))
            {
                // Runs only after the form is registered and its controls exist, since
                // DetailsHandler acts on them.
                TaskDialogSetup.DetailsHandler.ShowDetails();
            }

            if (this.taskDialogSetup.ShouldPlaySound())
            {
                string filename = this.taskDialogSetup.GetSoundFilename();
                if (!string.IsNullOrEmpty(filename) && File.Exists(filename))
                {
                    // Played asynchronously, so Load does not wait, and only when the file exists.
                    Winmm.PlaySound(filename, IntPtr.Zero, SoundFlags.FileName | SoundFlags.Async);
                }
            }
        }

        private void SetupControls()
        {
            ComponentBuilder.BuildAndLayoutComponents(this.taskDialogSetup, this);

            if (this.taskDialogSetup.GetFlagValue(TaskDialogFlags.CanBeMinimized))
            {
                this.ControlBox = true;
                this.MinimizeBox = true;
            }
        }

        private void WinTaskDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            TaskDialogSetup.DetailsHandler.UnRegisterMainForm();
            this.taskDialogSetup.FireCallback(CallbackAction.Destroyed, null);
        }

        private void WinTaskDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview, set in the designer, lets the form see Ctrl+C before the focused control
            // does.
            if (e.Control && e.KeyCode == Keys.C)
            {
                this.taskDialogSetup.CopyToClipboard();
                e.Handled = true;
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WinTaskDialog));
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(370, 81);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WinTaskDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Estimating User Account Control  Error";
            this.FormClosing += new FormClosingEventHandler(this.WinTaskDialog_FormClosing);
            this.Load += new EventHandler(this.WinTaskDialog_Load);
            this.KeyDown += new KeyEventHandler(this.WinTaskDialog_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
