/*
 * Registers a 250 by 250 Navisworks dock pane whose content is a renlaVioDocControl.
 * CreateControlPane builds that control, sets its localized texts and keeps it in m_Control.
 * IsEnabled, ShowSelected and GetrenlaVioControl forward to it; before the pane exists they return
 * false or null, or do nothing.
 */
using System.Windows.Forms;
using Autodesk.Navisworks.Api.Plugins;

namespace renlaVio.CYTEREL.Addin
{
    [Plugin("renlaVio.IntegrationPlugin", "CYTERELAddin",
        DisplayName = "renlaVio Integration Plugin",
        ToolTip = "renlaVio Integration Plugin"
    )]
    [DockPanePlugin(250, 250)]
    [Strings("renlaVioRibbon.name")]
    public class renlaVioDocPanel : DockPanePlugin
    {

        private Control m_Control;
        public override Control CreateControlPane()
        {
            m_Control = new renlaVioDocControl() {Dock = DockStyle.Fill, Text = TryGetString("IntegrationPanel.Text") };
            // Controls indexed by name returns null when no direct child has that name, so these
            // lines need buttonSendTorenlaVio and buttonCopyPaste to be direct children, or they
            // throw.
            m_Control.Controls["buttonSendTorenlaVio"].Text = TryGetString("Text.SendTorenlaVio");
            m_Control.Controls["buttonCopyPaste"].Text = TryGetString("Text.CopyAndPaste");
            // Forces the control and its visible children to be created before Navisworks hosts
            // the pane.
            m_Control.CreateControl();
            return m_Control;
        } 

        public override void DestroyControlPane(Control pane)
        {
            base.DestroyControlPane(pane);
        }

        public bool IsEnabled
        {
            get { return m_Control != null ? m_Control.Enabled : false; }
            set { if (m_Control != null) m_Control.Enabled = value; }
        }

        public void ShowSelected()
        {
            if (m_Control is renlaVioDocControl)
            {
                ((renlaVioDocControl) m_Control).ShowSelected();
            }
        }

        public Control GetrenlaVioControl()
        {
            return m_Control as renlaVioDocControl;
        }
    }
}
