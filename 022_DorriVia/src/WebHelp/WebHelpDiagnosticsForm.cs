/*
 * Fixed diagnostics dialog showing read-only, non-tab-stop boxes for form name, application, file
 * marker and file path, with notes; Close is both accept and cancel and returns Cancel.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace DorriVia.WebHelp
{
    /// <summary>
    /// Summary description for WebHelpDiagnosticsForm.
    /// </summary>
    public partial class WebHelpDiagnosticsForm : Form
    {
        public WebHelpDiagnosticsForm()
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WebHelpDiagnosticsForm));
            lblFormName = new Label();
            lblApplication = new Label();
            lblApplicationNote = new Label();
            lblFileMarker = new Label();
            lblFileMarkerNote = new Label();
            lblFilePath = new Label();
            txtFormName = new MaskedTextBox();
            txtApplication = new MaskedTextBox();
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
            // lblApplication
            // 
            resources.ApplyResources(lblApplication, "lblApplication");
            lblApplication.Name = "lblApplication";
            // 
            // lblApplicationNote
            // 
            resources.ApplyResources(lblApplicationNote, "lblApplicationNote");
            lblApplicationNote.Name = "lblApplicationNote";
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
            // txtApplication
            // 
            txtApplication.BackColor = System.Drawing.Color.Gainsboro;
            txtApplication.BorderStyle = BorderStyle.FixedSingle;
            txtApplication.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(txtApplication, "txtApplication");
            txtApplication.Name = "txtApplication";
            txtApplication.ReadOnly = true;
            txtApplication.TabStop = false;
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
            // WebHelpDiagForm
            // 
            AcceptButton = btnClose;
            resources.ApplyResources(this, "$this");
            CancelButton = btnClose;
            ControlBox = false;
            Controls.Add(lblFormNameNote);
            Controls.Add(btnClose);
            Controls.Add(txtFilePath);
            Controls.Add(txtFileMarker);
            Controls.Add(txtApplication);
            Controls.Add(txtFormName);
            Controls.Add(lblFilePath);
            Controls.Add(lblFileMarkerNote);
            Controls.Add(lblFileMarker);
            Controls.Add(lblApplicationNote);
            Controls.Add(lblApplication);
            Controls.Add(lblFormName);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "WebHelpDiagForm";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
