/*
 * After each dock operation on the DockLayoutManager, writes the panel's current rendered size
 * back into the stored size for its new state. For Dock this is ItemWidth or ItemHeight, following
 * the parent's orientation. For AutoHide it is the auto-hide size along the group's edge, and for
 * Float it is FloatSize. Other operations are ignored. The handler is added on attach and removed
 * on detach.
 */
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Mvvm.UI.Interactivity;

namespace renlaVio.Bridge.UILib
{
    public class UnifiedDockSizeBehavior : Behavior<DockLayoutManager>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.DockOperationCompleted += OnDockOperationCompleted;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DockOperationCompleted -= OnDockOperationCompleted;
            base.OnDetaching();
        }

        private void OnDockOperationCompleted(object sender, DockOperationCompletedEventArgs eventArgs)
        {
            BaseLayoutItem layoutPanel = eventArgs.Item;
            if (eventArgs.DockOperation == DockOperation.Dock)
                AdjustDockSize(layoutPanel);
            else if (eventArgs.DockOperation == DockOperation.AutoHide)
                AdjustAutoHideSize(layoutPanel);
            else if (eventArgs.DockOperation == DockOperation.Float)
                layoutPanel.FloatSize = new System.Windows.Size(layoutPanel.ActualWidth, layoutPanel.ActualHeight);
        }

        private void AdjustDockSize(BaseLayoutItem layoutPanel)
        {
            // A horizontal parent lays panels side by side, so only the width is fixed there. A
            // zero ActualWidth is skipped.
            if(layoutPanel.Parent.Orientation == System.Windows.Controls.Orientation.Horizontal)
            {
                if (layoutPanel.ActualWidth > 0)
                    layoutPanel.ItemWidth = new System.Windows.GridLength(layoutPanel.ActualWidth);
            }
            else
            {
                layoutPanel.ItemHeight = new System.Windows.GridLength(layoutPanel.ActualHeight);
            }
        }

        private void AdjustAutoHideSize(BaseLayoutItem layoutPanel)
        {
            // A panel whose parent is not an AutoHideGroup is left unchanged.
            var parent = layoutPanel.Parent as AutoHideGroup;
            if (parent != null)
            {
                var size = AutoHideGroup.GetAutoHideSize(layoutPanel);
                // Groups on the left and right slide out horizontally and take the width, while
                // top and bottom take the height. An absolute ItemWidth of 250 gives 250, and a
                // star width falls back to ActualWidth.
                if (parent.DockType == System.Windows.Controls.Dock.Left || parent.DockType == System.Windows.Controls.Dock.Right)
                    size.Width = layoutPanel.ItemWidth.IsAbsolute ? layoutPanel.ItemWidth.Value : layoutPanel.ActualWidth;
                else
                    size.Height = layoutPanel.ItemHeight.IsAbsolute ? layoutPanel.ItemHeight.Value : layoutPanel.ActualHeight;
                // Size is a struct, so the changed copy must be stored back.
                AutoHideGroup.SetAutoHideSize(layoutPanel, size);
            }
        }
    }
}
