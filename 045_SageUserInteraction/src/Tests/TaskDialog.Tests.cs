/*
 * NUnit tests that drive TaskDialog through its Show overloads, a default configuration with an
 * emulation mode, and setup construction. None of them assert anything, so each passes when its
 * calls return without throwing, and any check of what the dialogs look like is left to the person
 * watching.
 */
using NUnit.Framework;

namespace Sage.UserInteraction.Tests
{
    [TestFixture]
    public class TaskDialogTests
    {
        [Test]
        public void ExecTests()
        {
            // Runs the SimpleTaskDialog body again, so a full fixture run shows its dialogs twice.
            SimpleTaskDialog();
        }

        [Test]
        public void SimpleTaskDialog()
        {
            // Each later call adds one more argument to the one before it: title, buttons, main
            // icon, then a second icon with text.
            TaskDialog.TaskDialogIndirect.Show("This is just a test.");
            TaskDialog.TaskDialogIndirect.Show("This is just a test with a title.", "Some Title");
            TaskDialog.TaskDialogIndirect.Show("This is just a test with a title and custom buttons",
                                               "Some Title", TaskDialog.TaskDialogCommonButtons.Yes |
                                                             TaskDialog.TaskDialogCommonButtons.No);
            TaskDialog.TaskDialogIndirect.Show("This is just a test with a title, custom buttons, and an icon.",
                                               "Some Title",
                                               TaskDialog.TaskDialogCommonButtons.Yes |
                                               TaskDialog.TaskDialogCommonButtons.No,
                                               TaskDialog.TaskDialogIcon.Shield);
            TaskDialog.TaskDialogIndirect.Show("This is just a test with a title, custom buttons, and an icon.",
                                               "Some Title",
                                               TaskDialog.TaskDialogCommonButtons.Yes |
                                               TaskDialog.TaskDialogCommonButtons.No,
                                               TaskDialog.TaskDialogIcon.Shield, TaskDialog.TaskDialogIcon.Question,
                                               "This should have a question mark.");
        }

        [Test]
        public void ConfigTaskDialog()
        {
            // A default-constructed config paired with Emulate mode.
            TaskDialog.TaskDialogIndirect.Show(new TaskDialog.TaskDialogConfig(), TaskDialog.TaskDialogEmulationMode.Emulate);
        }

        [Test]
        public void SetupTaskDialog()
        {
            // Passes if the TaskDialogSetup constructor completes without throwing.
            var setup =
                new TaskDialog.TaskDialogSetup();
        }
    }
}
