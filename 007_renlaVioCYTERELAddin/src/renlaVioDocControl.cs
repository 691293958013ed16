using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using renlaVio.CYTEREL.Addin.IPC;

namespace renlaVio.CYTEREL.Addin
{
    /// <summary>
    /// Content of the add-in's dock pane: the takeoff objects of the current selection, and the
    /// send and copy buttons the pane labels by name.
    /// </summary>
    public class renlaVioDocControl : UserControl
    {
        private readonly ListBox listBoxObjects;

        public renlaVioDocControl()
        {
            listBoxObjects = new ListBox { Name = "listBoxObjects", Dock = DockStyle.Fill, IntegralHeight = false };
            var buttonSendTorenlaVio = new Button { Name = "buttonSendTorenlaVio", Dock = DockStyle.Bottom };
            var buttonCopyPaste = new Button { Name = "buttonCopyPaste", Dock = DockStyle.Bottom };
            Controls.AddRange(new Control[] { listBoxObjects, buttonSendTorenlaVio, buttonCopyPaste });
            Size = new Size(250, 250);
        }

        /// <summary>
        /// Lists the takeoff objects under the viewer's current selection by their display
        /// description.
        /// </summary>
        public void ShowSelected()
        {
            var selection = Autodesk.Navisworks.Api.Application.ActiveDocument.CurrentSelection.SelectedItems;
            var views = BridgeProjectContext.Instance.GetSelectedViewModelsObject(selection);
            listBoxObjects.Items.Clear();
            listBoxObjects.Items.AddRange(views.Select(x => (object)x.DisplayDescription).ToArray());
        }
    }
}
