/*
 * A modal window for entering a one-time item. It hands OK, phase browsing and new-unit entry to
 * the OneTimeItemViewModel held in its DataContext. It is owned by the application's main window.
 * It restores its saved layout when built, then saves the layout and reactivates the owner when
 * closing. The quantity box selects all its text on the first click after it gains focus.
 */
using DevExpress.Xpf.Core;
using renlaVio.Bridge.DorriVia.SQL.Properties;
using renlaVio.Bridge.UILib;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Input;

namespace renlaVio.Bridge.DorriVia.SQL
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IOneTimeItemView))]
    public partial class OneTimeItemView : DXWindow, IOneTimeItemView
    {
        #region FIELDS

        /// <summary>
        /// True once the quantity box has done its select-all for the current focus; LostFocus
        /// clears it so the next click selects all again.
        /// </summary>
        private bool _txtQuantityFocused;

        #endregion

        #region CONSTRUCTORS

        readonly ModalWindowLayoutHelper _windowLayoutHelper;

        public OneTimeItemView()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            _windowLayoutHelper = new ModalWindowLayoutHelper(this);
            _windowLayoutHelper.RestoreLayout();
            // Set after RestoreLayout, so this fixed height replaces any height that call applied.
            Height = 455;
            Closing += (object sender, CancelEventArgs args) =>
            {
                _windowLayoutHelper.SaveLayout();
                Owner?.Activate();
            };
        }
        #endregion


        private void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var vm = (DataContext as OneTimeItemViewModel);
            // The window closes with DialogResult true only when the callback gets true; a false
            // result, or no callback at all when the database add fails, leaves it open.
            vm.Validate((result) =>
            {
                if (result)
                {
                    DialogResult = true;
                    Close();
                }
            });
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        private void btnBrowse_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var vm = (DataContext as OneTimeItemViewModel);
            vm.SelectPhaseCode();

        }

        private void txtQuantity_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            this._txtQuantityFocused = false;
        }

        private void txtQuantity_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A selection the user has already made by dragging is left alone.
            if (!this._txtQuantityFocused && this.txtQuantity.SelectionLength == 0)
            {
                this._txtQuantityFocused = true;
                this.txtQuantity.SelectAll();
            }
        }

        /// <summary>
        /// Raised for text not in the unit list; AddUnit stores that text as a unit and selects it
        /// on the item.
        /// </summary>
        private void ComboBoxEdit_ProcessNewValue(DependencyObject sender, DevExpress.Xpf.Editors.ProcessNewValueEventArgs e)
        {
            var newValue = e.DisplayText;
            (DataContext as OneTimeItemViewModel).AddUnit(newValue);
        }
    }

    internal interface IOneTimeItemView : IModalView
    {
    }
}
