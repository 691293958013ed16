/*
 * Builds a fixed-size modal dialog in code that shows a caller-supplied header and message with OK
 * and Cancel buttons. Each button carries a DialogResult, so clicking it closes the form and
 * ShowDialog returns OK or Cancel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace renlaVio.CYTEREL.Addin.Forms
{
    /// <summary>
    /// Shows the compare-models instructions; OK goes on to choose the new file, Cancel stops.
    /// </summary>
    public class CompareModelsInfoMessage : Form
    {
        public CompareModelsInfoMessage(string header, string text)
        {
            var label = new Label { Text = text, Location = new Point(12, 12), Size = new Size(330, 60) };
            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(186, 80) };
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(267, 80) };
            Controls.AddRange(new Control[] { label, buttonOk, buttonCancel });
            Text = header;
            ClientSize = new Size(354, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // Enter acts as OK and Esc acts as Cancel.
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }
    }
}
