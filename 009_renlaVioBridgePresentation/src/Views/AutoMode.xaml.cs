/*
 * A modal auto-mode help window. ShowDialogEx shows it, and the OK button only closes it.
 */
#region References

using System.ComponentModel.Composition;
using System.Waf.Applications;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Application.Views;

#endregion

namespace renlaVio.Bridge.Presentation.Views
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAutoModeHelpTextView))]

    /// <summary>
    ///     Interaction logic for AutoModeHelpText.xaml
    /// </summary>
    public partial class HelpText : DXWindow, IAutoModeHelpTextView
    {
        #region Constructors

        public HelpText()
        {
            this.InitializeComponent();
        }

        #endregion

        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        #region MainMenu

        private void BtnOk_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // No DialogResult is set before closing, so ShowDialog returns false here.
            this.Close();
        }

        #endregion
    }
}
