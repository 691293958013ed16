/*
 * A modal dialog for picking or typing a location or WBS value in an editable combo box. It
 * belongs to the main window only when that window is visible. Text typed into the combo that is
 * not in the list is turned into a new item and selected. OK closes the window with a true dialog
 * result only when the view model confirms a selection, and focus then returns to the combo.
 */
using System.ComponentModel.Composition;
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Application.ViewModels;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using System.Waf.Applications;

namespace renlaVio.Bridge.Presentation.Views
{
    [Export(typeof(ILocationOrWbsListingView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class LocationOrWbsListingView : DXWindow, ILocationOrWbsListingView
    {
        public LocationOrWbsListingView()
        {
            InitializeComponent();
            if (System.Windows.Application.Current.MainWindow.IsVisible)
            {
                Owner = System.Windows.Application.Current.MainWindow;
            }
            // Focus is requested during construction so the user can type into the combo as soon
            // as the window opens.
            locationOrWbsComboBoxEdit.Focus();
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        /// <summary>
        /// Limits how many characters can be typed into the combo's text.
        /// </summary>
        public void SetMaxAllowedLength(int maxLength)
        {
            locationOrWbsComboBoxEdit.MaxLength = maxLength;
        }

        /// <summary>
        /// Unlisted text becomes an item whose Id, Name and Description all hold the trimmed text.
        /// The item is added to the sorted collection and selected. The items source is reassigned
        /// and the new item selected only when the source is a SortedObservableCollection of
        /// ComboboxItem; any other source is left as it is.
        /// </summary>
        private void locationOrWbsComboBoxEdit_ProcessNewValue(object sender, ProcessNewValueEventArgs e)
        {
            var editor = sender as ComboBoxEdit;
            if (editor != null && editor.ItemsSource != null)
            {
                var filteredItems = editor.ItemsSource as SortedObservableCollection<ComboboxItem>;
                if (filteredItems != null)
                {
                    var newText = e.DisplayText?.Trim();
                    var newItem = new ComboboxItem
                    {
                        Id = newText,
                        Name = newText,
                        Description = newText
                    };
                    filteredItems.Add(newItem);
                    editor.ItemsSource = filteredItems;
                    editor.SelectedItem = newItem;
                }
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as LocationOrWbsListingViewModel;
            if (viewModel != null)
            {
                if (viewModel.IsLocationOrWbsSelected())
                {
                    DialogResult = true;
                    Close();
                }     
            }
            // Focus goes back to the combo after every OK click, so a rejected entry can be
            // corrected straight away.
            locationOrWbsComboBoxEdit.Focus();
        }
    }
}
