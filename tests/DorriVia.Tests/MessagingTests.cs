/*
 * Tests for the notices shown by the data-source, address-book, estimating and job-cost dialog
 * helpers, plus the reset of a do-not-ask flag. Each dialog test first calls AnswerWith, which
 * registers a callback through Dialogs.WhileShown and then calls the blocking show method. The
 * callback walks the visible controls, collects their texts into the static shownText and clicks
 * the one whose text matches, so the show method returns the result tied to that button.
 * Assertions read shownText afterwards. xUnit runs the tests of one class one after another, which
 * keeps this shared field from being overwritten mid-test.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DorriVia.JobCost;
using DorriVia.Messaging;
using Sage.Configuration;
using Sage.UserInteraction.TaskDialog;
using TestSupport;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Jobs: the data-source, address-book, estimating and job-cost notices, shown as emulated task
    /// dialogs under Xvfb and answered by a click on a button or command link.
    /// </summary>
    public class MessagingTests
    {
        /// <summary>
        /// Holds the texts of the dialog answered last, one line per visible control; AnswerWith's
        /// callback sets it and the assertions read it after the show call returns.
        /// </summary>
        private static string shownText;

        [Theory]
        [InlineData(true, "You do not have authorization to edit 'Estimates; SRV01\\EST; Estimate Name=Main Street'")]
        [InlineData(false, "edit 'No Database'. To edit this database")]
        public void DataSource_EditNotAuthorized_NamesTheEstimateOrTheDatabase(bool estimate, string expected)
        {
            var instance = new InstanceConnectionInfo(@"SRV01\EST");
            // A null connection is what produces the 'No Database' wording expected in the second
            // case.
            ConnectionInfo connection = estimate
                ? new EstimateConnectionInfo(new EstimateDBConnectionInfo(instance, "Estimates"), Guid.NewGuid()) { Identity = 7, Name = "Main Street" }
                : null;
            AnswerWith("OK");
            DataSourceTaskDialog.ShowEditNotAuthorized(connection, "Permission denied", IntPtr.Zero);
            Assert.Contains(expected, shownText);
        }

        [Theory]
        [InlineData("Replace the company", true)]
        [InlineData("Exit this window", false)]
        public void AddressBook_CompanyNotFoundAndReplace_OnlyTheReplaceLinkReplaces(string link, bool expected)
        {
            AnswerWith(link);
            // Only the link text 'Replace the company' leads to true; leaving through 'Exit this
            // window' gives false.
            Assert.Equal(expected, AddressBookTaskDialog.ShowCompanyNotFoundAndReplace("Acme Supply", EstimatingDBKind.Estimate, IntPtr.Zero));
            Assert.Contains("The company 'Acme Supply' in this estimate was not found", shownText);
        }

        [Theory]
        [InlineData("Recalculate the totals now", TaskDialogResult.IDYES)]
        [InlineData("Return to Estimating and save and process first", TaskDialogResult.IDNO)]
        public void Estimating_RecalcRequired_MapsTheLinkToYesOrNo(string link, TaskDialogResult expected)
        {
            AnswerWith(link);
            // Each of the two command links is expected to map to a standard IDYES or IDNO result.
            Assert.Equal(expected, EstimatingTaskDialog.ShowRecalcRequired("Main Street", IntPtr.Zero));
            Assert.Contains("Estimate 'Main Street' has unsaved detail data.", shownText);
        }

        [Theory]
        [InlineData(ValidationState.InvalidFormat, "Job number '12-34' is not a valid Sage 100 job number. The required format is:")]
        [InlineData(ValidationState.NotFound, "Job number '12-34' could not be found in Sage 100.")]
        [InlineData(ValidationState.ValidationError, "Error occurred while validating job number '12-34' in Sage 100:")]
        public void JobCost_ValidationError_ShowsTheTextOfItsState(ValidationState state, string expected)
        {
            AnswerWith("OK");
            JobCostTaskDialog.ShowJobCostValidationError("Sage 100", "12-34", new ValidationInfo { State = state, Message = "00-000" }, IntPtr.Zero);
            Assert.Contains(expected, shownText);
        }

        [Fact]
        public void ResetDoNotAsk_ClearsTheJobCostExtensionLoadFailureFlagLikeTheOthers()
        {
            var settings = new DataMessagesSettings();
            settings["DoNotAskJobCostExtensionLoadFailureTaskDialog"] = true;
            // The job-cost load-failure flag is set first, so only this reset can turn it back to
            // false.
            SageDotNetSettingsHelper.ResetDoNotAskSettings(settings, false);
            Assert.Equal(false, settings["DoNotAskJobCostExtensionLoadFailureTaskDialog"]);
        }

        /// <summary>
        /// Once the dialog shown next is up, keeps its texts in shownText and clicks the visible
        /// button or command link with this text.
        /// </summary>
        private static void AnswerWith(string text)
        {
            // Cleared first so that a dialog which never appears leaves null here, and the later
            // Contains check fails instead of matching a previous test's texts.
            shownText = null;
            Dialogs.WhileShown(form =>
            {
                var texts = new StringBuilder();
                // One walk of the control tree both records every shown text and picks the control
                // to click.
                Control target = Find(form, text, texts);
                shownText = texts.ToString();
                if (target is Button button)
                {
                    button.PerformClick();
                }
                else
                {
                    // Command links are not Button controls, so their protected OnMouseUp is
                    // called by reflection with a single left click at (0, 0) to act as a click.
                    typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(target, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                }
            });
        }

        /// <summary>
        /// Searches the visible controls depth-first. A control's own match counts only while
        /// nothing has been found yet, but a match inside any child's subtree replaces what was
        /// found, so a nested match wins over its container. A hidden control is skipped together
        /// with everything inside it.
        /// </summary>
        private static Control Find(Control parent, string text, StringBuilder texts)
        {
            Control found = null;
            foreach (Control control in parent.Controls)
            {
                if (!control.Visible)
                {
                    continue;
                }

                // A command link paints its button's text and keeps it in the mbutton field.
                FieldInfo field = control.GetType().GetField("mbutton", BindingFlags.NonPublic | BindingFlags.Instance);
                // For ordinary controls the Text property is what is shown; for a command link the
                // text comes from the private mbutton field, read by reflection.
                string shown = field != null ? ((TaskDialogButton)field.GetValue(control)).ButtonText : control.Text;
                texts.AppendLine(shown);
                found = found ?? (shown == text ? control : null);
                found = Find(control, text, texts) ?? found;
            }

            return found;
        }
    }
}
