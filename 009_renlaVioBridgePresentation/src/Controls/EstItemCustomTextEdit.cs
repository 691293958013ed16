/*
 * A TextEdit subclass whose NeedsKey reports Left and Right as needed when the caret is at either
 * end or all the text is selected.
 */
using System.Windows.Input;

namespace renlaVio.Bridge.Presentation.Controls
{
    public class EstItemCustomTextEdit : DevExpress.Xpf.Editors.TextEdit
    {
        /// <summary>
        /// With DisplayText "abc" fully selected, Left returns true. If DisplayText is null, or any
        /// other key is pressed, the decision goes to base.
        /// </summary>
        protected override bool NeedsKey(Key key, ModifierKeys modifiers)
        {
            if (this.DisplayText != null)
            {
                if (this.CaretIndex == 0 || this.CaretIndex == this.DisplayText.Length || this.SelectedText == this.DisplayText)
                {
                    if (key == Key.Left || key == Key.Right)
                    {
                        return true;
                    }
                }
            }

            return base.NeedsKey(key, modifiers);
        }
    }
}
