/*
 * Tests for the emulated task dialog, its details expander, the unhandled-exception and
 * file-system dialogs, and the threaded progress dialog. Dialog tests register their reaction
 * through the statically imported Dialogs helpers before calling the blocking Show. The reaction
 * then runs while the form is up, and Show returns its result afterwards. The progress form runs
 * on its own thread instead, so those tests poll the helper with WaitFor.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DorriVia.Diagnostics;
using DorriVia.IO;
using Sage.IO;
using Sage.Messaging;
using Sage.UserInteraction.Progress;
using Sage.UserInteraction.TaskDialog;
using Sage.UserInteraction.TaskDialog.Internal;
using Xunit;
using static TestSupport.Dialogs;

namespace Sage.Tests
{
    /// <summary>
    /// The emulated task dialogs and the progress dialog, shown under Xvfb and answered by a click.
    /// </summary>
    public class DialogTests
    {
        [Fact]
        public void TaskDialogIndirect_ShowsEmulatedDialog_AndReturnsTheClickedButton()
        {
            AnswerWith("No");
            TaskDialogResult result = TaskDialogIndirect.Show("Save the estimate?", "Estimating", TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No);
            Assert.Equal(TaskDialogResult.IDNO, result);
        }

        [Fact]
        public void TaskDialog_WithDetails_AppendsHintsAndReturnsCustomButtonId()
        {
            var setup = new TaskDialogSetup { MainInstructionText = "Import failed.", ContentText = "The file is locked.  ", ExpandedInformationText = "IOException" };
            setup.Buttons.Add(new TaskDialogButton(100, "Retry later"));
            AnswerWith("Retry later");
            // The custom button's id of 100 comes back as the result, cast to int for the
            // comparison.
            Assert.Equal(100, (int)TaskDialogIndirect.Show(setup));
            // The trailing spaces of the content are gone, and a blank line plus the show-details
            // hint follows it; the collapsed-control text is set to the hint constant.
            Assert.Equal("The file is locked." + Environment.NewLine + Environment.NewLine + "Show detailed information", setup.ContentText);
            Assert.Equal(TaskDialogSetup.ShowDetailsText, setup.CollapsedControlText);
        }

        [Fact]
        public void TaskDialog_ShowDetails_GrowsTheDialogByTheDetailsText()
        {
            var setup = new TaskDialogSetup { MainInstructionText = "Import failed.", ExpandedInformationText = "line 1\nline 2\nline 3" };
            int collapsed = 0, expanded = 0;
            // WhileShown takes several callbacks here. The first records the height and clicks the
            // expander, the second reads the height after it, and the third closes the dialog with
            // Close.
            WhileShown(
                form =>
                {
                    collapsed = form.Height;
                    // The clickable expander is taken as the second child of the container that
                    // holds the show-details label.
                    Control details = FindControl(form, TaskDialogSetup.ShowDetailsText).Parent.Controls[1];
                    // OnClick is protected, so reflection raises the click as a user would.
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(details, new object[] { EventArgs.Empty });
                },
                form => expanded = form.Height,
                form => FindButton(form, "Close").PerformClick());
            Assert.Equal(TaskDialogResult.IDCLOSE, TaskDialogIndirect.Show(setup));
            Assert.True(expanded > collapsed, $"{expanded} > {collapsed}");
        }

        [Fact]
        public void TaskDialog_ClosedWhileTheDetailsGrow_LeavesNoResizeRunning()
        {
            var setup = new TaskDialogSetup { MainInstructionText = "Import failed.", ExpandedInformationText = "line 1\nline 2\nline 3" };
            WhileShown(form =>
            {
                Control details = FindControl(form, TaskDialogSetup.ShowDetailsText).Parent.Controls[1];
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(details, new object[] { EventArgs.Empty });
                form.Close();
            });
            TaskDialogIndirect.Show(setup);
            // Pumps messages for about half a second (10 × 50 ms) after the dialog has closed
            // mid-expansion, so any resize still scheduled runs now; the test passes if nothing
            // throws.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void TaskDialog_Closed_LeavesNoControlOnTheSharedDetailsHandler()
        {
            // ShowHideCompleted is a private event of the shared DetailsFormHandler, read by
            // reflection to count its subscribers; a null delegate counts as 0.
            FieldInfo completed = typeof(DetailsFormHandler).GetField("ShowHideCompleted", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<int> handlers = () => ((Delegate)completed.GetValue(TaskDialogSetup.DetailsHandler))?.GetInvocationList().Length ?? 0;
            int before = handlers();
            AnswerWith("Close");
            TaskDialogIndirect.Show(new TaskDialogSetup { MainInstructionText = "Import failed.", ExpandedInformationText = "IOException" });
            // An equal count means the dialog removed its handler when it closed.
            Assert.Equal(before, handlers());
        }

        [Fact]
        public void UnhandledExceptionTaskDialog_OptionalShutdown_ShowsTheCloseQuestion()
        {
            string texts = null;
            Func<Control, string> allTexts = null;
            // Declared as null first so the lambda can call itself; it joins the text of a control
            // and of all its descendants.
            allTexts = control => control.Text + "\n" + string.Concat(control.Controls.Cast<Control>().Select(allTexts));
            WhileShown(form =>
            {
                texts = allTexts(form);
                form.Close();
            });
            // Closing the form without choosing a button is expected to give false.
            Assert.False(UnhandledExceptionTaskDialog.ShowUnhandledException("Estimating", "Boom", "at Main()", ApplicationShutdownOption.OptionalShutdown));
            Assert.Contains(DorriVia.Strings.CloseApplicationOptionMsg, texts);
        }

        [Fact]
        public void FileSystemTaskDialog_DirectoryNotFound_AnsweredYes_CreatesDirectory()
        {
            string directory = Path.Combine(Path.GetTempPath(), "SageTests", Guid.NewGuid().ToString("N"));
            var options = new PathCheckOptions();
            options.SetFlagValue(PathCheckFlags.CanCreateDirectory, true);
            AnswerWith("Yes");
            // Answering Yes yields IDOK, and because CanCreateDirectory was set, the directory
            // exists afterwards.
            Assert.Equal(TaskDialogResult.IDOK, FileSystemTaskDialog.ShowDirectoryNotFound(directory, options));
            Assert.True(Directory.Exists(directory));
        }

        [Fact]
        public void FileSystemTaskDialog_InvalidFileExtension_AnsweredRetry_SetsTryAgain()
        {
            var options = new PathCheckOptions();
            AnswerWith("Retry");
            FileSystemTaskDialog.ShowInvalidFileExtension(".txt", "Estimates (*.est)|*.est", options);
            Assert.True(options.GetFlagValue(PathCheckFlags.TryAgain));
        }

        [Fact]
        public void ThreadedProgressHelper_ShowsMarqueeDialog_UpdatesTextAndCloses()
        {
            var helper = new ThreadedProgressHelper();
            helper.Show(new SageMarqueeProgressDlg(helper) { ProgressTitle = "Recalculating" });
            // Show starts the form on another thread, so the test waits until the form exists and
            // is visible before sending text.
            Assert.True(WaitFor(() => helper.MainForm != null && helper.MainForm.Visible));
            helper.SetProgressText("Item 3 of 10");
            Assert.True(WaitFor(() => helper.MainForm?.ProgressText == "Item 3 of 10"));
            helper.Close();
            Assert.True(WaitFor(() => !helper.IsThreadRunning));
        }

        [Fact]
        public void ThreadedProgressHelper_FormClosedBeforeTheThreadStarts_StopsRunning()
        {
            var helper = new ThreadedProgressHelper();
            var closed = new SageMarqueeProgressDlg(helper);
            // The form is disposed before Show, so the thread must notice this and end by itself.
            closed.Dispose();
            helper.Show(closed);
            Assert.True(WaitFor(() => !helper.IsThreadRunning));
        }

        /// <summary>
        /// Tries up to 100 times with 100 ms pauses, about 10 seconds, then checks once more so the
        /// result reflects the state at the end.
        /// </summary>
        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }

            return condition();
        }
    }
}
