using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Navisworks.Api;
using renlaVio.CYTEREL.Addin.IPC;
using renlaVio.CYTEREL.Addin.Models.Entities;
using renlaVio.CYTEREL.Addin.Utils;
using Xunit;
using Application = Autodesk.Navisworks.Api.Application;

namespace renlaVio.CYTEREL.Addin.Tests
{
    public class AddinTests
    {
        public AddinTests()
        {
            ViewerHost.OpenModel();
        }

        private static renlaVioDocPanel ShownPanel()
        {
            var panel = (renlaVioDocPanel)ControlCommandHelper.GetDocPanel();
            panel.Visible = true;
            return panel;
        }

        private static IEnumerable<ModelItem> Items(string classDisplayName, Guid guid)
        {
            return Application.ActiveDocument.Models.RootItemDescendantsAndSelf.Where(x => x.ClassDisplayName == classDisplayName && (guid == Guid.Empty || x.InstanceGuid == guid));
        }

        [Fact]
        public void ShowHidePanelCommandTogglesThePaneAndItsButtonState()
        {
            var before = ViewerHost.Handler.CanExecuteCommand("ID_ShowHidePanel");

            Assert.Equal(0, ViewerHost.Handler.ExecuteCommand("ID_ShowHidePanel"));

            var after = ViewerHost.Handler.CanExecuteCommand("ID_ShowHidePanel");
            Assert.True(after.IsVisible && after.IsEnabled);
            Assert.Equal(!before.IsChecked, after.IsChecked);
            Assert.Equal(after.IsChecked, ControlCommandHelper.GetDocPanel().Visible);
            Assert.Equal("Show Panel", after.OverrideDisplayName);
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(false, false)]
        public void SelectedShowIsEnabledOnlyWhileSomethingIsSelected(bool select, bool enabled)
        {
            ShownPanel();
            Application.ActiveDocument.CurrentSelection.CopyFrom(select ? Items("Wall", ViewerHost.Wall1) : Enumerable.Empty<ModelItem>());

            Assert.Equal(enabled, ViewerHost.Handler.CanExecuteCommand("ID_SelectedShow").IsEnabled);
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
            Application.ActiveDocument.CurrentSelection.CopyFrom(Items(selectedClass, selectedClass == "Wall" ? ViewerHost.Wall1 : Guid.Empty));

            panel.ShowSelected();

            Assert.Equal(expected, ((ListBox)control.Controls["listBoxObjects"]).Items.Cast<string>().OrderBy(x => x));
        }

        [Fact]
        public void ImportedStateComesBackFromTheDocumentDatabaseForTakeoffObjectsOnly()
        {
            var context = BridgeProjectContext.Instance;
            var unknown = Guid.NewGuid();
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
            Assert.True(Application.ActiveDocument.IsModified);
        }

        [Theory]
        [InlineData(Keys.Return, DialogResult.OK)]
        [InlineData(Keys.Escape, DialogResult.None)]
        public void SetFieldValueFormClosesOnReturnWithOkAndOnEscapeWithout(Keys key, DialogResult expected)
        {
            var form = new SetFieldValueForm("Description1", "Value:") { FieldValue = "north" };
            form.Show();
            var textBox = form.Controls["fieldValueTextBox"];

            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(textBox, new object[] { new KeyEventArgs(key) });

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

            Assert.Equal("Duplicated Objects", dialog.Text);
            Assert.False(dialog.Visible);
        }
    }
}
