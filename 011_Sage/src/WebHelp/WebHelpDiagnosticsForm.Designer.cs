namespace Sage.WebHelp
{
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  public class WebHelpDiagnosticsForm : Form
  {
    internal MaskedTextBox TxtFormName;
    internal Label LblFormName;
    internal Label LblFormNameNote;
    internal Label LblApplicationNote;
    internal Label LblFileMarkerNote;

    #region Constructor, Destructor, and Design Generated Dispose Method

    /// <summary>
    /// Initializes a new instance of the <see cref="WebHelpDiagnosticsForm"/> class.
    /// Diagnostics Form used by Web Help
    /// </summary>
    public WebHelpDiagnosticsForm() 
      : base()
    {
      // This call is required by the designer.
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion

    /// <summary>
    /// Required method for web help diagnostics
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebHelpDiagnosticsForm));
      this.LblFormName = new System.Windows.Forms.Label();
      this.lblApplication = new System.Windows.Forms.Label();
      this.LblApplicationNote = new System.Windows.Forms.Label();
      this.lblFileMarker = new System.Windows.Forms.Label();
      this.LblFileMarkerNote = new System.Windows.Forms.Label();
      this.lblFilePath = new System.Windows.Forms.Label();
      this.TxtFormName = new System.Windows.Forms.MaskedTextBox();
      this.txtApplication = new System.Windows.Forms.MaskedTextBox();
      this.txtFileMarker = new System.Windows.Forms.MaskedTextBox();
      this.txtFilePath = new System.Windows.Forms.MaskedTextBox();
      this.btnClose = new System.Windows.Forms.Button();
      this.LblFormNameNote = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // LblFormName
      // 
      resources.ApplyResources(this.LblFormName, "lblFormName");
      this.LblFormName.Name = "lblFormName";
      // 
      // lblApplication
      // 
      resources.ApplyResources(this.lblApplication, "lblApplication");
      this.lblApplication.Name = "lblApplication";
      // 
      // LblApplicationNote
      // 
      resources.ApplyResources(this.LblApplicationNote, "lblApplicationNote");
      this.LblApplicationNote.Name = "lblApplicationNote";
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
      // txtApplication
      // 
      this.txtApplication.BackColor = System.Drawing.Color.Gainsboro;
      this.txtApplication.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtApplication.ForeColor = System.Drawing.SystemColors.WindowText;
      resources.ApplyResources(this.txtApplication, "txtApplication");
      this.txtApplication.Name = "txtApplication";
      this.txtApplication.ReadOnly = true;
      this.txtApplication.TabStop = false;
      // 
      // txtFileMarker
      // 
      this.txtFileMarker.BackColor = System.Drawing.Color.Gainsboro;
      this.txtFileMarker.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtFileMarker.ForeColor = System.Drawing.SystemColors.WindowText;
      resources.ApplyResources(this.txtFileMarker, "txtFileMarker");
      this.txtFileMarker.Name = "txtFileMarker";
      this.txtFileMarker.ReadOnly = true;
      this.txtFileMarker.TabStop = false;
      // 
      // txtFilePath
      // 
      this.txtFilePath.BackColor = System.Drawing.Color.Gainsboro;
      this.txtFilePath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtFilePath.ForeColor = System.Drawing.SystemColors.WindowText;
      resources.ApplyResources(this.txtFilePath, "txtFilePath");
      this.txtFilePath.Name = "txtFilePath";
      this.txtFilePath.ReadOnly = true;
      this.txtFilePath.TabStop = false;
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
      // WebHelpDiagnosticsForm
      // 
      this.AcceptButton = this.btnClose;
      resources.ApplyResources(this, "$this");
      this.CancelButton = this.btnClose;
      this.ControlBox = false;
      this.Controls.Add(this.LblFormNameNote);
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.txtFilePath);
      this.Controls.Add(this.txtFileMarker);
      this.Controls.Add(this.txtApplication);
      this.Controls.Add(this.TxtFormName);
      this.Controls.Add(this.lblFilePath);
      this.Controls.Add(this.LblFileMarkerNote);
      this.Controls.Add(this.lblFileMarker);
      this.Controls.Add(this.LblApplicationNote);
      this.Controls.Add(this.lblApplication);
      this.Controls.Add(this.LblFormName);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "WebHelpDiagForm";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #region Private fields for web help diagnostics form
    private Label lblApplication;
    private Label lblFileMarker;
    private Label lblFilePath;
    private MaskedTextBox txtApplication;
    private MaskedTextBox txtFileMarker;
    private MaskedTextBox txtFilePath;
    private Button btnClose;
    private readonly Container components;
    #endregion
  }
}
