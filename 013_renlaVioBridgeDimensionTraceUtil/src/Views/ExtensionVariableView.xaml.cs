/*
 * Modal window that shows one extension's variables, owned by the main window. When it closes, it
 * clears the shell's ShowExtensionVariables flag, calls the view model's OnClose, and gives focus
 * back to the owner. It shows or hides the detail grid for each import source and forwards edits
 * of a variable's name to its view model.
 */
using System.ComponentModel.Composition;
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using renlaVio.Bridge.DimensionTraceUtility.ViewModels;

namespace renlaVio.Bridge.DimensionTraceUtility.Views
{
    /// <summary>
    /// Window with the variables of the extension selected in the shell's extension list.
    /// </summary>
    [Export(typeof(IExtensionVariableView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ExtensionVariableView : DXWindow, IExtensionVariableView
    {
        public ExtensionVariableView()
        {
            InitializeComponent();
            // Setting the owner keeps this dialog above the main window, and it lets
            // Owner.Activate bring the main window back to the front on close.
            Owner = Application.Current.MainWindow;
            // The shell flag is cleared before the view model's OnClose, so the shell already
            // considers the window hidden when the closed message goes out.
            Closing += (s, args) =>
            {
                (Owner.DataContext as ShellViewModel).ShowExtensionVariables = false;
                (DataContext as ExtensionVariableViewModel).OnClose();
                Owner.Activate();
            };
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        public void UpdateTitle(string extensionName)
        {
            Title = string.IsNullOrEmpty(extensionName) ? "Extension" : $"Extension - {extensionName}";
        }

        /// <summary>
        /// Extension variables come only from a .tsx file; the other sources have none to show.
        /// </summary>
        public void ActivateTsxImportView()
        {
            gvDetails.Visibility = Visibility.Visible;
        }

        public void ActivateJsonImportView()
        {
            gvDetails.Visibility = Visibility.Collapsed;
        }

        public void ActivateExcelImportView()
        {
            gvDetails.Visibility = Visibility.Collapsed;
        }

        public void RevertTsxViewGridChanges()
        {
            // Discards the edit in progress on the focused row, restoring the values it had before
            // that edit began.
            gvDetailsView.CancelRowEdit();
        }

        private void gvDetailsView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Only edits to the Name column are forwarded, with the old and new values as text; a
            // null cell value is passed as null.
            if (e.Column.FieldName == "Name")
                (DataContext as ExtensionVariableViewModel).OnExtensionVariableNameUpdated(e.OldValue?.ToString(), e.Value?.ToString());
        }
    }
}
