/*
 * Shows a modal warning with the system warning icon and a fixed message, and lets the user choose
 * between two toggle buttons that set the public Truncate flag. The constructor reads the user
 * setting "TruncateWBSInFullAutoMode" to preselect a button. A Closing handler writes the choice
 * back to that setting and stores whether the warning should appear again. On load, the window
 * hides an element named "stackPanel" and its close button, so OK, Cancel or the Enter key close
 * it.
 */
#region Imports

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using System.ComponentModel.Composition;
using System.Drawing;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

#endregion

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for FullAutoWarningDialog.xaml
    /// </summary>
    [Export(typeof(IFullAutoWarningDialog))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class FullAutoWarningDialog : DXWindow, IFullAutoWarningDialog
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FullAutoWarningDialog"/> class.
        /// </summary>
        public FullAutoWarningDialog()
        {
            this.InitializeComponent();

            // Turns the native warning icon handle into a WPF BitmapSource so the Image control
            // can display it.
            this.Image_MessageBox.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Warning.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            this.TextBlock_Message.Text = Messages.W2093;

            var bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();

            // Default is false; it stays false when the setting is missing, empty or not a valid
            // bool (for example "yes").
            this.Truncate = false;
            if(!string.IsNullOrEmpty(bridgeSettings.User.Get("TruncateWBSInFullAutoMode")))
            {
                bool truncate;
                if (bool.TryParse(bridgeSettings.User.Get("TruncateWBSInFullAutoMode"), out truncate))
                    this.Truncate = truncate;
            }

            // Checks the button matching the saved value, so the dialog opens showing the last
            // choice.
            if (this.Truncate)
            {
                this.btnTruncate.IsChecked = true;
            }
            else
            {
                this.btnDoNotTruncate.IsChecked = true;
            }

            this.Owner = System.Windows.Application.Current.MainWindow;
            // Runs on every close, whether by OK, Cancel or Enter, so the truncate choice is saved
            // even when the dialog is cancelled.
            this.Closing += (sender, args) =>
                {
                    bridgeSettings.User.Save("TruncateWBSInFullAutoMode", this.Truncate.ToString());
                    // The warning stays enabled unless the checkbox is explicitly checked; an
                    // unchecked or null (indeterminate) state keeps it on.
                    BridgeContext.Instance.BridgeSettings.User.ShowWarningforItemDetailTruncationInFullAuto = !this.ckDoNotShowMessage.IsChecked.HasValue || !this.ckDoNotShowMessage.IsChecked.Value;
                    this.Owner?.Activate();
                };
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Starts from the saved setting, follows the two Checked handlers, and is read by callers
        /// after the dialog returns.
        /// </summary>
        public bool Truncate { get; private set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Shows the dialog ex.
        /// </summary>
        public void ShowDialogEx()
        {
            this.ShowDialog();
        }

        #endregion

        #region Methods

        private void BtnTruncate_OnChecked(object sender, RoutedEventArgs e)
        {
            this.Truncate = true;
        }

        private void BtnDoNotTruncate_OnChecked(object sender, RoutedEventArgs e)
        {
            this.Truncate = false;
        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it, which also runs
            // the Closing handler.
            this.DialogResult = true;
        }

        private void FullAutoWarningDialog_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Searches the visual tree for an element named "stackPanel" and collapses it only if
            // one is found.
            var stackPanel = LayoutHelper.FindElementByName(sender as FrameworkElement, "stackPanel") as StackPanel;
            if (stackPanel != null)
                stackPanel.Visibility = Visibility.Collapsed;

            // The predicate guards against null elements and matches only the element named
            // "PART_CloseButton"; if no match is found, the button stays visible.
            var closeButton = LayoutHelper.FindElement(sender as FrameworkElement, frameworkElement =>
            {
                if (frameworkElement != null)
                {
                    if(frameworkElement.Name.Contains("Close") || frameworkElement.Name.Contains("close"))
                        Console.WriteLine(frameworkElement.Name);
                    return frameworkElement.Name == "PART_CloseButton";
                }
                return false;
            }) as Button;
            if (closeButton != null)
            {
                closeButton.Visibility = Visibility.Collapsed;
            }
        }

        private void FullAutoWarningDialog_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Enter is treated like OK: the dialog closes with a true result.
            if (e.Key == Key.Enter)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        #endregion
    }
}
