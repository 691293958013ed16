/*
 * Small dialog that asks for one text value. The caller passes the header and label text, shows
 * the dialog, and reads FieldValue after it closes. Enter accepts the value only when it is
 * shorter than AppConstants.MaxStringLength and then sets DialogResult to OK. Otherwise an error
 * box appears over the Navisworks main window and the dialog stays open.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using renlaVio.Shared.Utils;

namespace renlaVio.CYTEREL.Addin
{
    public class SetFieldValueForm : Form
    {
        private IContainer components;
        private TextBox fieldValueTextBox;
        private Label descriptionLabel;

        public SetFieldValueForm(string formHeader, string fieldLable)
        {
            InitializeComponent();
            Text = formHeader;
            descriptionLabel.Text = fieldLable;
            // Opening at the mouse pointer works only because InitializeComponent sets
            // StartPosition to Manual.
            Location = Cursor.Position;
        }

        public string FieldValue
        {
            get { return fieldValueTextBox.Text; }
            set { fieldValueTextBox.Text = value; }
        }

        private void fieldValueTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // The check is strictly less than, so text exactly MaxStringLength characters long
                // is rejected.
                if (fieldValueTextBox.Text.Length < AppConstants.MaxStringLength)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                    MessageBox.Show(Autodesk.Navisworks.Api.Application.Gui.MainWindow, Resources.TooLongFieldValueMsg,
                        AppConstants.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Closes without setting OK, so a caller using ShowDialog sees a result other than OK
            // and should ignore FieldValue.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            fieldValueTextBox = new TextBox();
            descriptionLabel = new Label();
            SuspendLayout();
            fieldValueTextBox.Location = new Point(86, 6);
            fieldValueTextBox.Name = "fieldValueTextBox";
            fieldValueTextBox.Size = new Size(179, 20);
            fieldValueTextBox.TabIndex = 0;
            fieldValueTextBox.KeyDown += fieldValueTextBox_KeyDown;
            descriptionLabel.AutoSize = true;
            descriptionLabel.Location = new Point(12, 9);
            descriptionLabel.Name = "descriptionLabel";
            descriptionLabel.Size = new Size(51, 13);
            descriptionLabel.TabIndex = 1;
            descriptionLabel.Text = "field lable";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(271, 32);
            Controls.Add(descriptionLabel);
            Controls.Add(fieldValueTextBox);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "SetFieldValueForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "header text";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
