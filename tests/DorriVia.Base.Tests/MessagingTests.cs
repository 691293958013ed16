/*
 * Checks the TaskDialogHelper functions from DorriVia.Messaging. The tests cover how a setup is
 * built, how error text is added to the expanded area and trimmed, and how a shutdown dialog's
 * result becomes a close decision. One test actually shows a dialog through TaskDialogIndirect and
 * dismisses it with an answer queued by AnswerWith before the Show call.
 */
using System;
using DorriVia.Diagnostics;
using DorriVia.Messaging;
using Sage.UserInteraction.TaskDialog;
using Xunit;
using static TestSupport.Dialogs;

namespace DorriVia.Base.Tests
{
    /// <summary>
    /// The DorriVia task dialog helpers, shown emulated under Xvfb and answered by a click.
    /// </summary>
    public class MessagingTests
    {
        [Fact]
        public void TaskDialogHelper_SetupWithErrorInfo_IsShownAndClosed()
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(IntPtr.Zero);
            setup.MainInstructionText = "The estimate could not be saved.";
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            // The technical text is trimmed of its trailing spaces. It follows the error line
            // after a blank line, behind a fixed help-desk label.
            TaskDialogHelper.AddErrorInfoToExpandedArea(setup, "Disk full", "IOException   ");

            Assert.Equal("Error: Disk full" + Environment.NewLine + Environment.NewLine
                + "Technical Description (For Help Desk, Please include file version number from Help->About): IOException", setup.ExpandedInformationText);
            // The answer must be queued before Show, because Show does not return until the dialog
            // is closed.
            AnswerWith("Close");
            Assert.Equal(TaskDialogResult.IDCLOSE, TaskDialogIndirect.Show(setup));
        }

        [Fact]
        public void AddErrorInfoToExpandedArea_KeepsEarlierTextAndTrimsTheWhole()
        {
            var setup = new TaskDialogSetup { ExpandedInformationText = new string('x', 990) };
            // The new entry goes on a new line after the existing text, and the combined text is
            // then trimmed as a whole. The length 1003 is 1000 kept characters plus "...", so only
            // "Error: D" of the new entry survives.
            TaskDialogHelper.AddErrorInfoToExpandedArea(setup, "Disk full", null);
            Assert.Equal(1003, setup.ExpandedInformationText.Length);
            Assert.EndsWith(Environment.NewLine + "Error: D...", setup.ExpandedInformationText);
        }

        [Theory]
        [InlineData(null, 5, "")]
        [InlineData("abc  \r\n", 5, "abc")]
        [InlineData("abcde", 5, "abcde")]
        [InlineData("abcdef", 5, "abcde...")]
        public void TrimErrorMessage_CutsAtMaxLengthAndAddsEllipsis(string message, int maxLength, string expected)
        {
            // Trailing whitespace and line breaks are removed first, and null gives an empty
            // string. A message exactly maxLength long is returned unchanged; a longer one is cut
            // to maxLength and given "...".
            Assert.Equal(expected, TaskDialogHelper.TrimErrorMessage(message, maxLength));
        }

        [Theory]
        [InlineData(ApplicationShutdownOption.OptionalShutdown, 100, true)]
        [InlineData(ApplicationShutdownOption.OptionalShutdown, 101, false)]
        [InlineData(ApplicationShutdownOption.ForcedShutdown, (int)TaskDialogResult.IDCANCEL, true)]
        [InlineData(ApplicationShutdownOption.None, 100, false)]
        public void ConvertShutdownResult_OnlyTheCloseLinkOrAForcedShutdownCloses(ApplicationShutdownOption option, int result, bool expected)
        {
            // Under OptionalShutdown only result 100 closes, and 101 does not. ForcedShutdown
            // closes even when the result is Cancel. None with 100 does not close.
            Assert.Equal(expected, TaskDialogHelper.ConvertShutdownResult(option, (TaskDialogResult)result));
        }
    }
}
