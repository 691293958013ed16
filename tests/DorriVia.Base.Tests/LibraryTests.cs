/*
 * Exercises DorriVia's path checker, file-dialog filters, user preferences, colour parsing and
 * registry sound events through xUnit. The tests share one folder under the system temp path, and
 * each test that must create a folder puts it under a fresh GUID name there. The checker's dialogs
 * are handled by the TestSupport Dialogs helper: AnswerWith is called before the check that raises
 * the dialog, and WhileShown's callback works on the open form. The preference and registry tests
 * write through one call or instance and read back through another, so each one checks what was
 * stored rather than what is held in memory.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DorriVia.IO;
using DorriVia.Preferences;
using DorriVia.WinForms;
using WindowSettings = Sage.Preferences.WindowSettings;
using TestSupport;
using Xunit;

namespace DorriVia.Base.Tests
{
    /// <summary>
    /// Path checks on a temporary folder, file filters, preferences and registry settings.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// The same folder serves every test and every run. Tests that need a folder which does not
        /// exist yet add a GUID beneath it, so an earlier run cannot leave a folder that makes a
        /// create look unnecessary.
        /// </summary>
        private static readonly string Temp = Path.Combine(Path.GetTempPath(), "DorriViaBaseTests");

        [Fact]
        public void EstimatingPathChecker_MissingFolder_UserAgreesToCreateIt()
        {
            // A new GUID name guarantees the folder is missing, so CheckFolder has to go down its
            // create path.
            string folder = Path.Combine(Temp, Guid.NewGuid().ToString("N"));
            var options = PathCheckOptions.Empty;
            // Notify makes the checker ask before acting, and CanCreateDirectory allows it to
            // create the folder once the user agrees.
            options.SetFlagValue(PathCheckFlags.Notify, true);
            options.SetFlagValue(PathCheckFlags.CanCreateDirectory, true);

            // The answer is queued before CheckFolder, because the question is asked during that
            // call.
            Dialogs.AnswerWith("Yes");
            Assert.True(EstimatingPathChecker.CheckFolder(folder, options));
            Assert.True(Directory.Exists(folder));
        }

        [Fact]
        public void EstimatingPathChecker_EmptyPath_ShowsThePathBlankDialog()
        {
            var options = PathCheckOptions.Empty;
            options.SetFlagValue(PathCheckFlags.Notify, true);
            string title = null;
            Control content = null;

            // The callback reads the dialog's title and message while it is open, then clicks
            // Close to dismiss it so CheckPath can return.
            Dialogs.WhileShown(form =>
            {
                title = form.Text;
                content = Dialogs.FindControl(form, "You should supply a path name and file name, or a directory name.");
                Dialogs.FindButton(form, "Close").PerformClick();
            });
            // With Notify set, an empty path fails the check and is reported in a dialog titled
            // "Path Blank".
            Assert.False(EstimatingPathChecker.CheckPath(string.Empty, options));
            Assert.Equal("Path Blank", title);
            Assert.NotNull(content);
        }

        /// <summary>
        /// Without Notify no dialog appears, and the result comes straight from the check. The
        /// existing temp folder passes, a missing folder fails, and a missing folder is created
        /// only when CanCreateDirectory is set.
        /// </summary>
        [Theory]
        [InlineData("", false, false)]
        [InlineData("/", false, false)]
        [InlineData("estimate.pee", false, false)]
        [InlineData("{temp}", false, true)]
        [InlineData("{temp}/missing", false, false)]
        [InlineData("{temp}/created", true, true)]
        public void CheckFolder_WithoutNotify_FailsQuietlyOrCreatesWhenAllowed(string path, bool canCreate, bool expected)
        {
            // The {temp} case expects true, so the shared folder has to exist before the check.
            Directory.CreateDirectory(Temp);
            // Path.Combine with an empty second part gives Temp itself, so "{temp}/missing" names
            // a folder directly under Temp. With canCreate set, "{temp}/created" becomes
            // Temp/<guid>/created, where neither the GUID folder nor the one below it exists
            // beforehand.
            path = path.Replace("{temp}", Path.Combine(Temp, canCreate ? Guid.NewGuid().ToString("N") : string.Empty)).TrimEnd('/');
            var options = PathCheckOptions.Empty;
            options.SetFlagValue(PathCheckFlags.CanCreateDirectory, canCreate);
            Assert.Equal(expected, EstimatingPathChecker.CheckFolder(path, options));
        }

        [Fact]
        public void EstOpenFileDialog_FilterFromFlags_AcceptsOnlyItsExtensions()
        {
            var dialog = new EstOpenFileDialog();
            // Each set flag adds a description|pattern pair to the filter string, in flag order.
            dialog.SetFilter(DefaultFileFilters.Text | DefaultFileFilters.Pdf);
            Assert.Equal("Text Files (*.txt)|*.txt|PDF Files (*.pdf)|*.pdf", dialog.Filter);
            // The extension is matched without regard to case, so ".PDF" passes the "*.pdf"
            // filter.
            Assert.True(EstFileDialogHelper.PerformFilterCheck(dialog.Filter, "/data/Report.PDF", PathCheckOptions.Empty));
            Assert.False(EstFileDialogHelper.PerformFilterCheck(dialog.Filter, "/data/Report.doc", PathCheckOptions.Empty));
            // Jpeg has no filter string of its own and adds no empty pair.
            dialog.SetFilter(DefaultFileFilters.Text | DefaultFileFilters.Jpeg | DefaultFileFilters.Pdf);
            Assert.Equal("Text Files (*.txt)|*.txt|PDF Files (*.pdf)|*.pdf", dialog.Filter);
            // The all-files filter also accepts a name that has no extension.
            Assert.True(EstFileDialogHelper.PerformFilterCheck(EstFileDialogHelper.MakeDefaultFileFilter((int)DefaultFileFilters.AllFiles), "/data/readme", PathCheckOptions.Empty));
            dialog.Dispose();
        }

        [Fact]
        public void UserGeneralPreferences_WriteThenReadBack_ResetsAnEmptyWindow()
        {
            var preferences = new UserGeneralPreferences();
            preferences.SetColorSettings("Settings", "Grid Color", new ColorSettings { Red = 255, Green = 128, Blue = 0 });
            preferences.SetWindowSettings("Settings", "Main", new WindowSettings { Left = 10, Top = 20, Right = 810, Bottom = 620 });
            // This window has Right equal to Left, so it has zero width.
            preferences.SetWindowSettings("Settings", "Empty", new WindowSettings { Left = 10, Top = 20, Right = 10, Bottom = 620 });

            // A second instance reads back what the first one wrote. A zero-width window is
            // returned as WindowSettings.Empty rather than as the stored numbers.
            var reread = new UserGeneralPreferences();
            Assert.Equal(new ColorSettings { Red = 255, Green = 128, Blue = 0 }, reread.GetColorSettings("Settings", "Grid Color"));
            Assert.Equal(810, reread.GetWindowSettings("Settings", "Main").Right);
            Assert.Equal(WindowSettings.Empty, reread.GetWindowSettings("Settings", "Empty"));
        }

        [Theory]
        [InlineData("255,128,0", 255, 128, 0)]
        [InlineData("Red=1,Green=2,Blue=3", 0, 0, 0)]
        [InlineData("10,x,5", 10, 0, 0)]
        public void ColorSettings_Parse_KeepsWhatConvertedBeforeABadPart(string text, int red, int green, int blue)
        {
            // The parts are read in order as red, green and blue, and parsing stops at the first
            // part that does not convert. "Red=1,..." fails on its first part, so all three are 0.
            // "10,x,5" keeps 10 and stops at "x", so blue stays 0 even though 5 follows.
            Assert.Equal(new ColorSettings { Red = red, Green = green, Blue = blue }, ColorSettings.Parse(text));
        }

        [Fact]
        public void WindowsRegistrySettings_SoundEvent_WriteThenReadBack()
        {
            // A unique application name means no earlier run's registry key can be found.
            string app = "DorriViaBaseTests" + Guid.NewGuid().ToString("N");
            // Checking the key creates the event entry with an empty value, which reads back as an
            // empty string.
            WindowsRegistrySettings.CheckSoundEventKey(app, "Estimating", "Takeoff Done");
            Assert.Equal(string.Empty, WindowsRegistrySettings.GetSoundEvent(app, "Takeoff Done"));
            WindowsRegistrySettings.SetSoundEvent(app, "Takeoff Done", "/sounds/done.wav");
            Assert.Equal("/sounds/done.wav", WindowsRegistrySettings.GetSoundEvent(app, "Takeoff Done"));
        }
    }
}
