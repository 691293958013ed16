/*
 * Tests the add-in inside a running viewer: commands go through ViewerHost.Handler, selections are
 * set on the active document from Items, and the assertions read back command state, doc panel
 * controls, forms or the TransferData that BridgeProjectContext exports.
 * ControlCommandManager.Instance and BridgeProjectContext.Instance are shared across tests, so
 * listeners and timers are always removed in finally blocks. The compare test answers the dialogs
 * it raises with a WinForms timer that polls the open forms. It also clears SQLite pools whenever
 * the document's file name changes, so the saved file can be renamed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Automation;
using renlaVio.CYTEREL.Addin.CommandHandling;
using renlaVio.CYTEREL.Addin.Forms;
using renlaVio.CYTEREL.Addin.IPC;
using renlaVio.CYTEREL.Addin.Models.Entities;
using renlaVio.CYTEREL.Addin.Utils;
using Xunit;
using Application = Autodesk.Navisworks.Api.Application;

namespace renlaVio.CYTEREL.Addin.Tests
{
    public class AddinTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the model is opened again before every
        /// test.
        /// </summary>
        public AddinTests()
        {
            ViewerHost.OpenModel();
        }

        /// <summary>
        /// Tests that select items or read panel controls call this first. The cast throws if
        /// GetDocPanel returns a different panel type.
        /// </summary>
        private static renlaVioDocPanel ShownPanel()
        {
            var panel = (renlaVioDocPanel)ControlCommandHelper.GetDocPanel();
            panel.Visible = true;
            return panel;
        }

        /// <summary>
        /// Guid.Empty means any instance. Items("Layer", Guid.Empty) yields every layer item, while
        /// Items("Wall", ViewerHost.Wall1) yields only the wall with that instance guid.
        /// </summary>
        private static IEnumerable<ModelItem> Items(string classDisplayName, Guid guid)
        {
            return Application.ActiveDocument.Models.RootItemDescendantsAndSelf.Where(x => x.ClassDisplayName == classDisplayName && (guid == Guid.Empty || x.InstanceGuid == guid));
        }

        [Fact]
        public void ShowHidePanelCommandTogglesThePaneAndItsButtonState()
        {
            // The state before executing is kept so the checked flag can be shown to have flipped,
            // whichever way it started.
            var before = ViewerHost.Handler.CanExecuteCommand("ID_ShowHidePanel");

            Assert.Equal(0, ViewerHost.Handler.ExecuteCommand("ID_ShowHidePanel"));

            var after = ViewerHost.Handler.CanExecuteCommand("ID_ShowHidePanel");
            Assert.True(after.IsVisible && after.IsEnabled);
            Assert.Equal(!before.IsChecked, after.IsChecked);
            Assert.Equal(after.IsChecked, ControlCommandHelper.GetDocPanel().Visible);
            // The display name is expected to stay "Show Panel" in both directions of the toggle.
            Assert.Equal("Show Panel", after.OverrideDisplayName);
        }

        [Fact]
        public void SyncQWorkbookListenersOnCheckedChangedReadTheNewCheckedState()
        {
            ShownPanel();
            var command = ControlCommandManager.Instance.ControlCommands["ID_SyncQWorkbook"];
            var before = command.IsChecked;
            bool? seen = null;
            // The listener reads IsChecked while the event is being raised, so it records whether
            // the new state is set before CheckedChanged fires. If the event never fires, seen
            // stays null and the last assert fails.
            Action<object> listener = sender => seen = command.IsChecked;
            command.CheckedChanged += listener;
            try
            {
                Assert.True(command.Execute());
            }
            finally
            {
                // Unsubscribing in finally keeps the listener off the shared command even when
                // Execute throws.
                command.CheckedChanged -= listener;
            }

            Assert.Equal(!before, seen);
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(false, false)]
        public void SelectedShowIsEnabledOnlyWhileSomethingIsSelected(bool select, bool enabled)
        {
            ShownPanel();
            // When select is false, the selection is emptied.
            Application.ActiveDocument.CurrentSelection.CopyFrom(select ? Items("Wall", ViewerHost.Wall1) : Enumerable.Empty<ModelItem>());

            Assert.Equal(enabled, ViewerHost.Handler.CanExecuteCommand("ID_SelectedShow").IsEnabled);
            // ID_RunBridge is expected to be enabled with or without a selection.
            Assert.True(ViewerHost.Handler.CanExecuteCommand("ID_RunBridge").IsEnabled);
        }

        [Theory]
        [InlineData("Wall", new[] { "Wall 200mm" })]
        [InlineData("Layer", new[] { "Wall 200mm", "Wall 300mm" })]
        public void PanelListsTheTakeoffObjectsUnderTheSelection(string selectedClass, string[] expected)
        {
            var panel = ShownPanel();
            var control = panel.GetrenlaVioControl();
            Assert.NotNull(control.Controls["buttonSendTorenlaVio"]);
            Assert.NotNull(control.Controls["buttonCopyPaste"]);
            // Selecting "Wall" picks only Wall1; selecting "Layer" picks every layer, and the two
            // walls beneath them are listed.
            Application.ActiveDocument.CurrentSelection.CopyFrom(Items(selectedClass, selectedClass == "Wall" ? ViewerHost.Wall1 : Guid.Empty));

            panel.ShowSelected();

            // The list is sorted before comparing, so the test does not depend on the order in
            // which the panel fills it.
            Assert.Equal(expected, ((ListBox)control.Controls["listBoxObjects"]).Items.Cast<string>().OrderBy(x => x));
        }

        [Fact]
        public void ImportedStateComesBackFromTheDocumentDatabaseForTakeoffObjectsOnly()
        {
            var context = BridgeProjectContext.Instance;
            var unknown = Guid.NewGuid();
            // One of the imported object states uses a fresh guid that matches no model item. The
            // export at 309 drops it and keeps only Wall1.
            context.ImportData(new TransferData
            {
                ObjectStateEntities = new[] { new ObjectStateEntity(ViewerHost.Wall1, true), new ObjectStateEntity(unknown, true) },
                DescriptionEntities = new[] { new DescriptionEntity(ViewerHost.Wall2, "1", "custom") },
                ColumnDescription1Entities = new[] { Tuple.Create(ViewerHost.Wall1, "north") },
                ColumnDescription2Entities = new Tuple<Guid, string>[0]
            });

            var exported = context.ExportData();

            Assert.Equal(new[] { ViewerHost.Wall1 }, exported.ObjectStateEntities.Where(x => x.IsAssigned).Select(x => x.ModelItemId));
            var description = Assert.Single(exported.DescriptionEntities);
            Assert.Equal((ViewerHost.Wall2, "1", "custom"), (description.ModelItemId, description.DescriptionCode, description.CustomDescription));
            Assert.Equal(new[] { Tuple.Create(ViewerHost.Wall1, "north") }, exported.ColumnDescription1Entities);
            Assert.True(context.NotSetVersionOrMatch());
            // The import is expected to mark the active document as modified.
            Assert.True(Application.ActiveDocument.IsModified);
        }

        [Theory]
        [InlineData(Keys.Return, DialogResult.OK)]
        [InlineData(Keys.Escape, DialogResult.None)]
        public void SetFieldValueFormClosesOnReturnWithOkAndOnEscapeWithout(Keys key, DialogResult expected)
        {
            // FieldValue is preset, and the check at 330 shows that neither key changes it.
            var form = new SetFieldValueForm("Description1", "Value:") { FieldValue = "north" };
            form.Show();
            var textBox = form.Controls["fieldValueTextBox"];

            // OnKeyDown is protected on Control, so reflection calls it on the text box to raise
            // KeyDown without a real key press.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(textBox, new object[] { new KeyEventArgs(key) });

            // Return closes the form with OK; Escape hides it but leaves DialogResult at None.
            Assert.Equal(expected, form.DialogResult);
            Assert.False(form.Visible);
            Assert.Equal("north", form.FieldValue);
        }

        [Fact]
        public void DuplicateMessageDialogShowsTheMessageUnderItsHeaderAndClosesOnOk()
        {
            var dialog = new DuplicateMessageDialog();
            dialog.Show();
            dialog.SetTextBoxText("Wall 200mm (2)");
            Assert.Equal("Wall 200mm (2)", dialog.Controls["richTextBox"].Text);

            ((Button)dialog.Controls["buttonOk"]).PerformClick();

            // The header is checked after the click; the form is expected to be hidden by then.
            Assert.Equal("Duplicated Objects", dialog.Text);
            Assert.False(dialog.Visible);
        }

        [Fact]
        public void CompareModelsSavesTheOpenModelsChangesBeforeItIsRenamedAside()
        {
            // A unique folder per run keeps the file search at 418 from matching files left by
            // earlier runs.
            var directory = Path.Combine(Path.GetTempPath(), "renlaVio-compare-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            var oldFile = Path.Combine(directory, "site.nwd");
            var newFile = Path.Combine(directory, "site-rev2.nwd");
            File.Copy(ViewerHost.ModelFile, oldFile);
            File.Copy(ViewerHost.ModelFile, newFile);
            // The using disposes the automation handle once oldFile is open in the viewer.
            using (var viewer = NavisworksApplication.GetRunningInstance())
            {
                viewer.OpenFile(oldFile);
            }
            var context = BridgeProjectContext.Instance;
            context.ImportData(new TransferData
            {
                ObjectStateEntities = new[] { new ObjectStateEntity(ViewerHost.Wall1, true) },
                DescriptionEntities = new DescriptionEntity[0],
                ColumnDescription1Entities = new Tuple<Guid, string>[0],
                ColumnDescription2Entities = new Tuple<Guid, string>[0]
            });
            // The import leaves unsaved changes, which the command has to save before it renames
            // the old file.
            Assert.True(Application.ActiveDocument.IsModified);

            // Answers the dialogs as the user would: OK to the instructions, the newer file in the
            // file picker, Yes to "Compare ... with ...?". Any other dialog is recorded and closed.
            var unexpected = new List<string>();
            // The timer fires every 100 ms while a form can still be visible, so each form is
            // recorded here and handled only once.
            var answered = new HashSet<Form>();
            var answers = new Timer { Interval = 100 };
            answers.Tick += (sender, e) =>
            {
                // The list is copied first because closing or clicking a form can change OpenForms
                // during the loop.
                foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(x => x.Visible && !answered.Contains(x)).ToList())
                {
                    answered.Add(form);
                    if (form is CompareModelsInfoMessage)
                    {
                        form.DialogResult = DialogResult.OK;
                    }
                    else if (form.GetType().Name == "DialogForm")
                    {
                        var controls = Descendants(form).ToList();
                        // Only a plain ComboBox in DropDown style is editable, so the newer file's
                        // path is typed into it.
                        controls.OfType<ComboBox>().First(x => x.GetType() == typeof(ComboBox) && x.DropDownStyle == ComboBoxStyle.DropDown).Text = newFile;
                        // Removing "&" lets a mnemonic caption such as "&Open" match.
                        controls.OfType<Button>().First(x => x.Text.Replace("&", "") == "Open").PerformClick();
                    }
                    else if (form.GetType().Name == "MessageBoxForm" && form.Text == "Compare Model")
                    {
                        form.DialogResult = DialogResult.Yes;
                    }
                    else
                    {
                        unexpected.Add(form.Text);
                        // Unexpected dialogs are cancelled so the command does not wait on them;
                        // the assert at 416 then fails with their titles.
                        form.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            // The stand-in saves through pooled SQLite connections, which would keep the saved file
            // open while the command renames it; the viewer holds no such handle.
            EventHandler closeSavedFiles = (sender, e) => Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Application.ActiveDocument.FileNameChanged += closeSavedFiles;
            answers.Start();
            try
            {
                ViewerHost.Handler.ExecuteCommand("ID_CompareModels");
            }
            finally
            {
                // The timer and the handler are removed even if the command throws, so later tests
                // are not answered or affected.
                answers.Dispose();
                Application.ActiveDocument.FileNameChanged -= closeSavedFiles;
            }

            Assert.Empty(unexpected);
            Assert.False(File.Exists(newFile));
            // After the compare, the old file remains in the folder under a name that starts with
            // "site" followed by two spaces, and exactly one such file is expected.
            var renamedOldFile = Assert.Single(Directory.GetFiles(directory, "site  *.nwd"));
            using (var viewer = NavisworksApplication.GetRunningInstance())
            {
                viewer.OpenFile(renamedOldFile);
            }
            // Reopening the renamed file and exporting shows Wall1 still assigned, which proves
            // the import was saved before the rename.
            Assert.Equal(new[] { ViewerHost.Wall1 }, context.ExportData().ObjectStateEntities.Where(x => x.IsAssigned).Select(x => x.ModelItemId));
        }

        /// <summary>
        /// Walks the whole control tree depth-first, yielding each parent before its children.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }
    }
}
