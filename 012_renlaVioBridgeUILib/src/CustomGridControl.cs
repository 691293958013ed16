/*
 * A GridControl subclass with an AutoExpandNewRows dependency property, false by default. When it
 * is on, OnListChanged expands the detail of each newly added row. The expansion is queued at
 * ApplicationIdle priority, so it runs after pending dispatcher work.
 */
using System;
using System.ComponentModel;
using System.Windows;
using DevExpress.Xpf.Grid;

namespace renlaVio.Bridge.UILib
{
    public class CustomGridControl : DevExpress.Xpf.Grid.GridControl
    {
        public static readonly DependencyProperty AutoExpandNewRowsProperty =
            DependencyProperty.Register("AutoExpandNewRows", typeof(bool), typeof(CustomGridControl),
                new UIPropertyMetadata(false));

        public bool AutoExpandNewRows
        {
            get => (bool)GetValue(AutoExpandNewRowsProperty);
            set => SetValue(AutoExpandNewRowsProperty, value);
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (!AutoExpandNewRows) return;

            if (e.ListChangedType == ListChangedType.ItemAdded)
                Dispatcher.BeginInvoke(
                    new Action(() => { DetailExpandHelper.ChangeRowState((TableView)View, e.NewIndex, true); }),
                    System.Windows.Threading.DispatcherPriority.ApplicationIdle, null);
        }
    }
}
