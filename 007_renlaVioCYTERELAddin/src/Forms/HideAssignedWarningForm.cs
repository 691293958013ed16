/*
 * Builds a warning dialog in code with a "Do not show again" check box, and stores that choice as
 * XML in a settings file in the add-in assembly's folder. ShowWarningDialog reads the file first.
 * If the file holds the flag, the method returns OK without showing anything. Otherwise it shows
 * the dialog modally over the Navisworks main window and saves the flag only when OK is chosen
 * with the box checked.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using renlaVio.CYTEREL.Addin.Settings;
using renlaVio.CYTEREL.Addin.Utils;
using renlaVio.Shared.Utils;

namespace renlaVio.CYTEREL.Addin.Forms
{
    /// <summary>
    /// Asks before assigned objects are hidden. "Do not show again" is kept in the settings file
    /// beside the add-in, after which the warning answers OK without showing.
    /// </summary>
    public class HideAssignedWarningForm : Form
    {
        private readonly CheckBox checkBoxDoNotShowAgain;

        /// <summary>
        /// The path is built from the add-in assembly's own location, not from the working
        /// directory.
        /// </summary>
        private static string SettingsPath => Path.Combine(Path.GetDirectoryName(typeof(HideAssignedWarningForm).Assembly.Location), AppConstants.NWSettingsFileName);

        public HideAssignedWarningForm()
        {
            var label = new Label { Text = Resources.AssignedHideHelp, Location = new Point(12, 12), Size = new Size(330, 45) };
            checkBoxDoNotShowAgain = new CheckBox { Name = "checkBoxDoNotShowAgain", Text = "Do not show again", Location = new Point(12, 62), AutoSize = true };
            var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(186, 90) };
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(267, 90) };
            Controls.AddRange(new Control[] { label, checkBoxDoNotShowAgain, buttonOk, buttonCancel });
            Text = Resources.WarningHeader;
            ClientSize = new Size(354, 125);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        public DialogResult ShowWarningDialog()
        {
            // A missing file, or one whose DoNotShowAgain is false, leads to the dialog being
            // shown.
            if (File.Exists(SettingsPath) && XmlSerializerHelper.DeserializeFromXmlFile<StoredData>(SettingsPath).DoNotShowAgain)
            {
                return DialogResult.OK;
            }
            var result = ShowDialog(Autodesk.Navisworks.Api.Application.Gui.MainWindow);
            // Cancel with the box checked saves nothing, so the warning appears again next time.
            if (result == DialogResult.OK && checkBoxDoNotShowAgain.Checked)
            {
                // Writes a new StoredData with only DoNotShowAgain set, replacing whatever the
                // file held before.
                XmlSerializerHelper.SerializeToXmlFile(new StoredData { DoNotShowAgain = true }, SettingsPath);
            }
            return result;
        }
    }
}
