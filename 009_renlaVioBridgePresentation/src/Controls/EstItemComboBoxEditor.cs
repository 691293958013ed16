/*
 * An empty subtype of ComboBoxEditSettings, used by the custom combo box and the generated markup.
 */
using DevExpress.Xpf.Editors.Settings;

namespace renlaVio.Bridge.Presentation.Controls
{
    public class EstItemComboBoxEditor : ComboBoxEditSettings { }
}
