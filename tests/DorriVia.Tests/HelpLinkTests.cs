/*
 * Shows the server-offline data-source dialog and checks that its controls' texts include the
 * offline message and the help link footer; the callback given to Dialogs.WhileShown collects the
 * texts and clicks OK so the dialog closes.
 */
using System;
using System.Windows.Forms;
using DorriVia.Messaging;
using TestSupport;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// A data-source notice with a help link in its footer, shown emulated under Xvfb.
    /// </summary>
    public class HelpLinkTests
    {
        [Fact]
        public void DataSource_ServerOffline_ShowsTheHelpLinkFooter()
        {
            string texts = string.Empty;
            Dialogs.WhileShown(form =>
            {
                texts = AllTexts(form);
                Dialogs.FindButton(form, "OK").PerformClick();
            });
            DataSourceTaskDialog.ShowServerOffline(@"SRV01\EST", null, IntPtr.Zero);
            Assert.Contains("'SRV01\\EST' is not available for connections.", texts);
            Assert.Contains("For more info visit the Customer Care community.", texts);
        }

        /// <summary>
        /// Joins the text of a control and all its descendants, depth first, with a newline before
        /// each child's part.
        /// </summary>
        private static string AllTexts(Control parent)
        {
            string texts = parent.Text;
            foreach (Control control in parent.Controls)
            {
                texts += "\n" + AllTexts(control);
            }

            return texts;
        }
    }
}
