/*
 * A popup window placed in the bottom-right corner of the work area. Its checkbox starts from the
 * user's close-warning setting. OK writes the checkbox state back to that setting and closes the
 * popup.
 */
using System.Windows;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Settings;

namespace renlaVio.Bridge.UILib
{
    public partial class NotifyMessageView : Window
    {
        readonly IBridgeSettings _bridgeSettings;
        public NotifyMessageView()
        {
            InitializeComponent();
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
            displayHintCheckBox.IsChecked = _bridgeSettings.User.ShowWarningonClosingBridgewithRedCloseButton;
            Rect workingArea = SystemParameters.WorkArea;
            // Uses Width and Height, so these need explicit values, because an Auto size is NaN
            // here.
            this.Left = workingArea.Right - this.Width;
            this.Top = workingArea.Bottom - this.Height;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The checkbox must not be left indeterminate, since Value throws when IsChecked is
            // null.
            _bridgeSettings.User.ShowWarningonClosingBridgewithRedCloseButton = displayHintCheckBox.IsChecked.Value;
            Close();
        }
    }
}
