/*
 * Fixed diagnostics dialog showing read-only, non-tab-stop boxes for form name, CHM file, file
 * marker and file path, with notes; Close is both accept and cancel and returns Cancel.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace DorriVia.WebHelp
{
    /// <summary>
    /// Summary description for HelpDiagnosticsForm.
    /// </summary>
    public partial class HelpDiagnosticsForm : Form
    {
        public HelpDiagnosticsForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HelpDiagnosticsForm));
            lblFormName = new Label();
            lblCHMFile = new Label();
            lblCHMFileNote = new Label();
            lblFileMarker = new Label();
            lblFileMarkerNote = new Label();
            lblFilePath = new Label();
            txtFormName = new MaskedTextBox();
            txtCHMFile = new MaskedTextBox();
            txtFileMarker = new MaskedTextBox();
            txtFilePath = new MaskedTextBox();
            btnClose = new Button();
            lblFormNameNote = new Label();
            SuspendLayout();
            // 
            // lblFormName
            // 
            resources.ApplyResources(lblFormName, "lblFormName");
            lblFormName.Name = "lblFormName";
            // 
            // lblCHMFile
            // 
            resources.ApplyResources(lblCHMFile, "lblCHMFile");
            lblCHMFile.Name = "lblCHMFile";
            // 
            // lblCHMFileNote
            // 
            resources.ApplyResources(lblCHMFileNote, "lblCHMFileNote");
            lblCHMFileNote.Name = "lblCHMFileNote";
            // 
            // lblFileMarker
            // 
            resources.ApplyResources(lblFileMarker, "lblFileMarker");
            lblFileMarker.Name = "lblFileMarker";
            // 
            // lblFileMarkerNote
            // 
            resources.ApplyResources(lblFileMarkerNote, "lblFileMarkerNote");
            lblFileMarkerNote.Name = "lblFileMarkerNote";
            // 
            // lblFilePath
            // 
            resources.ApplyResources(lblFilePath, "lblFilePath");
            lblFilePath.Name = "lblFilePath";
            // 
            // txtFormName
            // 
            txtFormName.BackColor = System.Drawing.Color.Gainsboro;
            txtFormName.BorderStyle = BorderStyle.FixedSingle;
            txtFormName.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(txtFormName, "txtFormName");
            txtFormName.Name = "txtFormName";
            txtFormName.ReadOnly = true;
            txtFormName.TabStop = false;
            // 
            // txtCHMFile
            // 
            txtCHMFile.BackColor = System.Drawing.Color.Gainsboro;
            txtCHMFile.BorderStyle = BorderStyle.FixedSingle;
            txtCHMFile.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(txtCHMFile, "txtCHMFile");
            txtCHMFile.Name = "txtCHMFile";
            txtCHMFile.ReadOnly = true;
            txtCHMFile.TabStop = false;
            // 
            // txtFileMarker
            // 
            txtFileMarker.BackColor = System.Drawing.Color.Gainsboro;
            txtFileMarker.BorderStyle = BorderStyle.FixedSingle;
            txtFileMarker.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(txtFileMarker, "txtFileMarker");
            txtFileMarker.Name = "txtFileMarker";
            txtFileMarker.ReadOnly = true;
            txtFileMarker.TabStop = false;
            // 
            // txtFilePath
            // 
            txtFilePath.BackColor = System.Drawing.Color.Gainsboro;
            txtFilePath.BorderStyle = BorderStyle.FixedSingle;
            txtFilePath.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(txtFilePath, "txtFilePath");
            txtFilePath.Name = "txtFilePath";
            txtFilePath.ReadOnly = true;
            txtFilePath.TabStop = false;
            // 
            // btnClose
            // 
            btnClose.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(btnClose, "btnClose");
            btnClose.Name = "btnClose";
            // 
            // lblFormNameNote
            // 
            resources.ApplyResources(lblFormNameNote, "lblFormNameNote");
            lblFormNameNote.Name = "lblFormNameNote";
            // 
            // HelpDiagForm
            // 
            AcceptButton = btnClose;
            resources.ApplyResources(this, "$this");
            CancelButton = btnClose;
            ControlBox = false;
            Controls.Add(lblFormNameNote);
            Controls.Add(btnClose);
            Controls.Add(txtFilePath);
            Controls.Add(txtFileMarker);
            Controls.Add(txtCHMFile);
            Controls.Add(txtFormName);
            Controls.Add(lblFilePath);
            Controls.Add(lblFileMarkerNote);
            Controls.Add(lblFileMarker);
            Controls.Add(lblCHMFileNote);
            Controls.Add(lblCHMFile);
            Controls.Add(lblFormName);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "HelpDiagForm";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
