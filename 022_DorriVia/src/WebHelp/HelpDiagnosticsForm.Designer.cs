using System.Windows.Forms;

namespace DorriVia.WebHelp
{
    public partial class HelpDiagnosticsForm
    {
        private Label lblFormName;
        private Label lblCHMFile;
        internal Label lblCHMFileNote;
        private Label lblFileMarker;
        internal Label lblFileMarkerNote;
        private Label lblFilePath;
        internal MaskedTextBox txtFormName;
        internal MaskedTextBox txtCHMFile;
        internal MaskedTextBox txtFileMarker;
        internal MaskedTextBox txtFilePath;
        private Button btnClose;
        internal Label lblFormNameNote;
        private readonly System.ComponentModel.Container components;
    }
}
