/*
 * A link control that adds a pressed border state for submenus whose owning BarSubItemEx reports a
 * checked child link.
 */
using DevExpress.Xpf.Bars;

namespace renlaVio.Bridge.UILib
{
    public class BarSubItemLinkControlEx : BarSubItemLinkControl
    {
        public BarSubItemLinkControlEx(BarSubItemLinkEx link)
            : base(link)
        {
        }

        /// <summary>
        /// Public entry point that lets BarSubItemEx force a redraw when its flag changes.
        /// </summary>
        public void UpdateAppearance()
        {
            UpdateItemVisualState();
        }

        /// <summary>
        /// Checks run in priority order, and the first match wins: customization, disabled, pressed
        /// or checked, hot, checked child, then normal.
        /// </summary>
        protected override void UpdateItemVisualState()
        {
            BarSubItemEx barSubItemEx = this.Item as BarSubItemEx;
            if (LayoutPanel == null)
                return;
            if (ShowCustomizationBorder)
            {
                LayoutPanel.BorderState = BorderState.Customization;
                return;
            }
            if (!IsEnabled && !IsChecked)
            {
                LayoutPanel.BorderState = BorderState.Disabled;
                return;
            }
            // A checked link shows as pressed outside menus; inside a menu it falls through to the
            // later checks.
            if (ShowPressedBorder || (IsChecked && !IsLinkControlInMenu))
            {
                LayoutPanel.BorderState = BorderState.Pressed;
                return;
            }
            if (ShowHotBorder)
            {
                // While hovered, a checked child still shows pressed rather than hover.
                if (barSubItemEx != null)
                    if (barSubItemEx.HasCheckedItemLinks)
                    {
                        LayoutPanel.BorderState = BorderState.Pressed;
                        return;
                    }

                LayoutPanel.BorderState = BorderState.Hover;
                return;
            }
            // With no hover, a checked child gives pressed; otherwise the border is normal.
            if (barSubItemEx != null)
                if (barSubItemEx.HasCheckedItemLinks)
                {
                    LayoutPanel.BorderState = BorderState.Pressed;
                    return;
                }

            LayoutPanel.BorderState = BorderState.Normal;
        }
    }

}
