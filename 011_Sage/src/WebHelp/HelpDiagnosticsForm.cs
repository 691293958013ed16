/*
 * Shows help diagnostics in a fixed dialog: four read-only, grey text boxes that cannot take tab
 * focus, each with a caption label and some with a note label. Layout and text come from the
 * form's resources. The internal text boxes and note labels are filled in by other code in the
 * assembly. The close button is both the accept and the cancel button and returns Cancel, so Enter
 * and Esc both close the form.
 */
using System.Windows.Forms;

namespace Sage.WebHelp
{
    /// <summary>
    /// Define a simple form for displaying help diagnostics.
    /// </summary>
    public class HelpDiagnosticsForm : Form
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public HelpDiagnosticsForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The component container is released only on an explicit Dispose, not during
            // finalization.
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpDiagnosticsForm));
            this.lblFormName = new System.Windows.Forms.Label();
            this.lblCHMFile = new System.Windows.Forms.Label();
            this.LblCHMFileNote = new System.Windows.Forms.Label();
            this.lblFileMarker = new System.Windows.Forms.Label();
            this.LblFileMarkerNote = new System.Windows.Forms.Label();
            this.lblFilePath = new System.Windows.Forms.Label();
            this.TxtFormName = new System.Windows.Forms.MaskedTextBox();
            this.TxtCHMFile = new System.Windows.Forms.MaskedTextBox();
            this.TxtFileMarker = new System.Windows.Forms.MaskedTextBox();
            this.TxtFilePath = new System.Windows.Forms.MaskedTextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.LblFormNameNote = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblFormName
            // 
            resources.ApplyResources(this.lblFormName, "lblFormName");
            this.lblFormName.Name = "lblFormName";
            // 
            // lblCHMFile
            // 
            resources.ApplyResources(this.lblCHMFile, "lblCHMFile");
            this.lblCHMFile.Name = "lblCHMFile";
            // 
            // LblCHMFileNote
            // 
            resources.ApplyResources(this.LblCHMFileNote, "lblCHMFileNote");
            this.LblCHMFileNote.Name = "lblCHMFileNote";
            // 
            // lblFileMarker
            // 
            resources.ApplyResources(this.lblFileMarker, "lblFileMarker");
            this.lblFileMarker.Name = "lblFileMarker";
            // 
            // LblFileMarkerNote
            // 
            resources.ApplyResources(this.LblFileMarkerNote, "lblFileMarkerNote");
            this.LblFileMarkerNote.Name = "lblFileMarkerNote";
            // 
            // lblFilePath
            // 
            resources.ApplyResources(this.lblFilePath, "lblFilePath");
            this.lblFilePath.Name = "lblFilePath";
            // 
            // TxtFormName
            // 
            this.TxtFormName.BackColor = System.Drawing.Color.Gainsboro;
            this.TxtFormName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtFormName.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.TxtFormName, "txtFormName");
            this.TxtFormName.Name = "txtFormName";
            this.TxtFormName.ReadOnly = true;
            this.TxtFormName.TabStop = false;
            // 
            // TxtCHMFile
            // 
            this.TxtCHMFile.BackColor = System.Drawing.Color.Gainsboro;
            this.TxtCHMFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtCHMFile.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.TxtCHMFile, "txtCHMFile");
            this.TxtCHMFile.Name = "txtCHMFile";
            this.TxtCHMFile.ReadOnly = true;
            this.TxtCHMFile.TabStop = false;
            // 
            // TxtFileMarker
            // 
            this.TxtFileMarker.BackColor = System.Drawing.Color.Gainsboro;
            this.TxtFileMarker.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtFileMarker.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.TxtFileMarker, "txtFileMarker");
            this.TxtFileMarker.Name = "txtFileMarker";
            this.TxtFileMarker.ReadOnly = true;
            this.TxtFileMarker.TabStop = false;
            // 
            // TxtFilePath
            // 
            this.TxtFilePath.BackColor = System.Drawing.Color.Gainsboro;
            this.TxtFilePath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtFilePath.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.TxtFilePath, "txtFilePath");
            this.TxtFilePath.Name = "txtFilePath";
            this.TxtFilePath.ReadOnly = true;
            this.TxtFilePath.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            // 
            // LblFormNameNote
            // 
            resources.ApplyResources(this.LblFormNameNote, "lblFormNameNote");
            this.LblFormNameNote.Name = "lblFormNameNote";
            // 
            // HelpDiagForm
            // 
            this.AcceptButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnClose;
            this.ControlBox = false;
            this.Controls.Add(this.LblFormNameNote);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.TxtFilePath);
            this.Controls.Add(this.TxtFileMarker);
            this.Controls.Add(this.TxtCHMFile);
            this.Controls.Add(this.TxtFormName);
            this.Controls.Add(this.lblFilePath);
            this.Controls.Add(this.LblFileMarkerNote);
            this.Controls.Add(this.lblFileMarker);
            this.Controls.Add(this.LblCHMFileNote);
            this.Controls.Add(this.lblCHMFile);
            this.Controls.Add(this.lblFormName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "HelpDiagForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Internal so other code in the assembly can set these notes and values before showing the
        /// form.
        /// </summary>
        internal System.Windows.Forms.Label LblCHMFileNote;
        internal System.Windows.Forms.Label LblFileMarkerNote;
        internal System.Windows.Forms.MaskedTextBox TxtFormName;
        internal System.Windows.Forms.MaskedTextBox TxtCHMFile;
        internal System.Windows.Forms.MaskedTextBox TxtFileMarker;
        internal System.Windows.Forms.MaskedTextBox TxtFilePath;
        internal System.Windows.Forms.Label LblFormNameNote;
        /// <summary>
        /// Private captions whose text comes only from the resources.
        /// </summary>
        private System.Windows.Forms.Label lblFormName;
        private System.Windows.Forms.Label lblCHMFile;
        private System.Windows.Forms.Label lblFileMarker;
        private System.Windows.Forms.Label lblFilePath;
        private System.Windows.Forms.Button btnClose;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private readonly System.ComponentModel.Container components = null;
        #endregion
    }
}
