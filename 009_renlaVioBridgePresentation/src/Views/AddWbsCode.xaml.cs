/*
 * A modal dialog for adding a Wbs code. It puts the keyboard focus in the notes box and attaches
 * itself to an open window titled "Wbs Code". When it closes, it reactivates that owner.
 */
#region References

using System;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Application.Views;

#endregion

namespace renlaVio.Bridge.Presentation.Views
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAddWbsCodeView))]

    /// <summary>
    /// Interaction logic for AddWbsCode.xaml
    /// </summary>
    public partial class AddWbsCode : DXWindow, IAddWbsCodeView
    {
        #region Constructors

        public AddWbsCode()
        {
            this.InitializeComponent();
            this.txtBoxNotes.Focus();
            // Takes the first visible window whose title equals "Wbs Code", ignoring case, as the
            // owner. If no window matches, Owner stays null and the Closing handler does nothing.
            foreach (System.Windows.Window window in System.Windows.Application.Current.Windows)
            {
                if (!window.IsVisible || !string.Equals(window.Title, "Wbs Code", StringComparison.InvariantCultureIgnoreCase))
                    continue;
                this.Owner = window;
                break;
            }
            this.Closing += (sender, args) => this.Owner?.Activate();
        }

        #endregion

        #region Methods

        private void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A true DialogResult makes the ShowDialog call in ShowDialogEx return true to the
            // caller.
            this.DialogResult = true;
            this.Close();
        }

        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        #endregion
    }
}
