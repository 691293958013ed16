/*
 * Shows the one-time item dialog, owned by the application's main window, as a non-shared MEF
 * export, so each import gets a new window. The OK handler asks the view model in DataContext to
 * save. On success it closes with a true result; otherwise it shows the returned error through the
 * message service and leaves the dialog open.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications.Services;
using System.Windows;
using CommonServiceLocator;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.DorriVia.ViewModels;

namespace renlaVio.Bridge.DorriVia
{
    /// <summary>
    /// One-time item dialog; it closes with a true result only when the view model accepts the
    /// entry.
    /// </summary>
    [Export(typeof(IOneTimeItemView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class OneTimeItemView : DXWindow, IOneTimeItemView
    {
        public OneTimeItemView()
        {
            InitializeComponent();
            Owner = System.Windows.Application.Current.MainWindow;
        }

        public void ShowDialogEx()
        {
            ShowDialog();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            string error;
            // The cast expects DataContext to be a OneTimeItemViewModel; any other object makes
            // the click throw.
            if (((OneTimeItemViewModel)DataContext).Save(out error))
            {
                DialogResult = true;
                Close();
            }
            else
            {
                ServiceLocator.Current.GetInstance<IMessageService>().ShowError(this, error, "Error");
            }
        }
    }
}
