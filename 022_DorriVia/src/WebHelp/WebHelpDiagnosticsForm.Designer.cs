using System.Windows.Forms;

namespace DorriVia.WebHelp
{
    public partial class WebHelpDiagnosticsForm
    {
        private Label lblFormName;
        private Label lblApplication;
        private Label lblFileMarker;
        internal Label lblFileMarkerNote;
        private Label lblFilePath;
        internal MaskedTextBox txtFormName;
        internal MaskedTextBox txtApplication;
        internal MaskedTextBox txtFileMarker;
        internal MaskedTextBox txtFilePath;
        private Button btnClose;
        internal Label lblFormNameNote;
        internal Label lblApplicationNote;
        private readonly System.ComponentModel.Container components;
    }
}
