/*
 * Shows read-only text with an OK button in a fixed-size window that stays on top of other
 * windows. Callers pass the text through SetTextBoxText after construction, and the title comes
 * from the resources.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace renlaVio.CYTEREL.Addin
{
    public class DuplicateMessageDialog : System.Windows.Forms.Form
    {
        private IContainer components;
        private RichTextBox richTextBox;
        private Button buttonOk;

        public DuplicateMessageDialog()
        {
            this.InitializeComponent();
            this.Text = Resources.DuplicatesOfObjectsHeader;
        }

        /// <summary>
        /// The constructor must run first, since InitializeComponent creates the text box this
        /// writes to.
        /// </summary>
        public void SetTextBoxText(string msg)
        {
            this.richTextBox.Text = msg;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.richTextBox = new RichTextBox();
            this.buttonOk = new Button();
            this.SuspendLayout();

            // 
            // richTextBox
            // 
            this.richTextBox.Location = new System.Drawing.Point(13, 13);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.Size = new System.Drawing.Size(330, 123);
            this.richTextBox.TabIndex = 1;
            this.richTextBox.Text = "";
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(268, 142);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // DuplicateMessageDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 177);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.richTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DuplicateMessageDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TopMost = true;
            ResumeLayout(false);
        }
    }
}
