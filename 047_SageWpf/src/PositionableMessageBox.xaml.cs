/*
 * Dialog window that shows a message with an optional icon and either one or two buttons, and can
 * be centred on a given owner. Show builds the window, applies the buttons and icon, rebinds the
 * data context and runs it modally. OK returns true and Cancel/No returns false. Escape closes the
 * window without setting a result.
 */
using System.Windows;

using System.Windows.Interop;
using System.Windows.Media;

namespace Sage.Wpf
{
    /// <summary>
    ///     Interaction logic for PositionableMessageBox.xaml
    /// </summary>
    public sealed partial class PositionableMessageBox : Window
    {
        public PositionableMessageBox() :
            base()
        {
            InitializeComponent();
            this.DataContext = this;

            // Focus is requested here so that OK holds the keyboard before any button content or
            // visibility is changed.
            this.okButton.Focus();

            // The title-bar icon is removed on SourceInitialized, when the native window exists;
            // no earlier point is used.
            this.SourceInitialized += (e, s) =>
            {
                Sage.Wpf.WindowCustomizer.WindowHelper.DisableTitleBarIcon(this);
            };
        }

        public ImageSource ImageSource { get; set; }

        public string Message { get; set; }

        public static System.Nullable<bool> Show(Window owner, string message, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            // MaxWidth of 400 caps the width, so long messages wrap rather than widening the
            // dialog.
            PositionableMessageBox w = new PositionableMessageBox { Message = message, Title = caption, MaxWidth = 400 };
            if (null != owner)
            {
                w.Owner = owner;
                // Without an owner the window keeps its default startup location.
                w.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            // ImageSource and Message raise no change notification, so the data context is
            // assigned again after they are set to make the bindings read the current values.
            w.SetButtons(button);
            w.SetIcon(icon);
            w.DataContext = null;
            w.DataContext = w;
            return w.ShowDialog();
        }

        /// <summary>
        /// For OKCancel and YesNo the second button is the default, so Return picks Cancel or No.
        /// Any other value shows only OK, which becomes the default.
        /// </summary>
        public void SetButtons(MessageBoxButton buttons)
        {
            switch (buttons)
            {
                case MessageBoxButton.OKCancel:
                    this.okButton.Content = Strings.Button_OK;
                    this.cancelButton.IsDefault = true;
                    this.cancelButton.Visibility = Visibility.Visible;
                    this.cancelButton.Content = Strings.Button_Cancel;
                    break;
                case MessageBoxButton.YesNo:
                    this.okButton.Content = Strings.Button_Yes;
                    this.cancelButton.IsDefault = true;
                    this.cancelButton.Visibility = Visibility.Visible;
                    this.cancelButton.Content = Strings.Button_No;
                    break;
                default:
                    this.okButton.Content = Strings.Button_OK;
                    this.okButton.IsDefault = true;
                    this.cancelButton.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// None leaves ImageSource untouched, so no image appears. Hand and every value not listed
        /// here get the error image.
        /// </summary>
        public void SetIcon(MessageBoxImage icon)
        {
            switch (icon)
            {
                case MessageBoxImage.None:
                    return;
                case MessageBoxImage.Asterisk:
                    this.ImageSource = ResourceUtilities.GetResourceImage("Sage.Platform.Core.Wpf", "Resources/Images", "Info_32.png");
                    break;
                case MessageBoxImage.Exclamation:
                    this.ImageSource = ResourceUtilities.GetResourceImage("Sage.Platform.Core.Wpf", "Resources/Images", "Warning_32.png");
                    break;
                case MessageBoxImage.Question:
                    this.ImageSource = ResourceUtilities.GetResourceImage("Sage.Platform.Core.Wpf", "Resources/Images", "Help_32.png");
                    break;
                case MessageBoxImage.Hand:
                default:
                    this.ImageSource = ResourceUtilities.GetResourceImage("Sage.Platform.Core.Wpf", "Resources/Images", "Error_32.png");
                    break;
            }
        }

        /// <summary>
        /// This runs after the base handling and only when the key is still unhandled. Closing
        /// without a DialogResult makes ShowDialog return false.
        /// </summary>
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // Close window if escape is received
            if (e != null && e.Handled == false && e.Key == System.Windows.Input.Key.Escape)
            {
                Close();
            }
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }
    }
}
