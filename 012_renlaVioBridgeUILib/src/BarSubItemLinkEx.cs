/*
 * Link type whose only change is creating BarSubItemLinkControlEx as its visual control.
 */
using DevExpress.Xpf.Bars;

namespace renlaVio.Bridge.UILib
{
    public class BarSubItemLinkEx : BarSubItemLink
    {
        protected override BarItemLinkControlBase CreateBarItemLinkControl()
        {
            return new BarSubItemLinkControlEx(this);
        }
    }
}
