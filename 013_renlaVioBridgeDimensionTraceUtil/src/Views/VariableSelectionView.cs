/*
 * Lets the user pick one variable name from a list box; the window is owned by the first open
 * HistoryMapping window. Choosing with the OK button or a double-click writes the item's string
 * form to VariableSelectionViewModel.SelectedVariable, sets IsCancel to false and closes. Escape
 * closes without touching either property. The list also acts as a drag source, starting a move
 * drag with the item under the mouse while the left button is held.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    /// <summary>
    /// Interaction logic for VariableSelection.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared), Export(typeof(IVariableSelectionView))]
    public partial class VariableSelectionView : DevExpress.Xpf.Core.DXWindow, IVariableSelectionView
    {
        private System.Drawing.Point _position;

        public VariableSelectionView()
        {
            this.InitializeComponent();

            // Visibility is not checked here; if no HistoryMapping window is open, Owner stays
            // null.
            foreach (var window in Application.Current.Windows)
            {
                if (window is HistoryMapping)
                {
                    this.Owner = window as Window;
                    break;
                }
            }

            this.Closing += (s, args) =>
            {
                if (this.Owner != null)
                {
                    this.Owner.Activate();
                }
            };
            // PreviewKeyDown tunnels, so Escape reaches this handler before any focused child
            // control can handle it.
            this.PreviewKeyDown += new KeyEventHandler(HandleEsc);
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.Close();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as VariableSelectionViewModel;
            // With nothing selected, OK does nothing and the dialog stays open.
            if (this.lstVariableCollection.SelectedItem == null)
                return;
            viewModel.SelectedVariable = this.lstVariableCollection.SelectedItem.ToString();
            viewModel.IsCancel = false;
            this.Close();
        }
        
        public void ShowDialogEx()
        {
            ShowDialog();
        }

        private void btnSendErrorLogs_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext;
        }

        private void LstVariableCollection_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The current selection, not the clicked point, decides which variable is returned;
            // with no selection the dialog stays open.
            if (e.Source is ListBox)
            {
                ListBox list = e.Source as ListBox;

                if (list.SelectedItem != null)
                {
                    var viewModel = this.DataContext as VariableSelectionViewModel;
                    viewModel.SelectedVariable = list.SelectedItem.ToString();
                    viewModel.IsCancel = false;
                    this.Close();
                }
            }
        }

        public void SetPosition(System.Drawing.Point point)
        {
            _position = point;
        }

        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            SetPosition(_position);
            // Preselects the entry equal to "Length" each time the window loads.
            this.lstVariableCollection.SelectedItem = "Length";
        }

        /// <summary>
        /// This code fetches the item being dragged
        /// </summary>
        private object GetDataFromListBox(ListBox source, Point point)
        {
            // Hit-tests the point, then walks up the visual parents from the hit element until
            // ItemContainerGenerator maps one of them to a data item. Reaching the ListBox itself
            // means the point is not over an item, for example empty space below the last row, and
            // null is returned.
            if (source.InputHitTest(point) is UIElement element)
            {
                object data = DependencyProperty.UnsetValue;
                while (data == DependencyProperty.UnsetValue)
                {
                    data = source.ItemContainerGenerator.ItemFromContainer(element);

                    if (data == DependencyProperty.UnsetValue)
                    {
                        element = VisualTreeHelper.GetParent(element) as UIElement;
                    }

                    if (element == source)
                    {
                        return null;
                    }
                }

                if (data != DependencyProperty.UnsetValue)
                {
                    return data;
                }
            }

            return null;
        }

        /// <summary>
        /// Initiate a drag drop operation if the left mouse button was clicked
        /// to select an ListBoxItem
        /// </summary>
        private void lstVariableCollection_MouseMove(object sender, MouseEventArgs e)
        {
            // Any move with the left button down over an item starts a drag, with no minimum
            // distance; DoDragDrop blocks until the drop finishes.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (e.Source != null)
                {
                    ListBox lbSender = (ListBox)sender;

                    object data = GetDataFromListBox(lbSender, e.GetPosition(lbSender));

                    if (data != null)
                        DragDrop.DoDragDrop(lbSender, data, DragDropEffects.Move);
                }
            }
        }
    }
}
