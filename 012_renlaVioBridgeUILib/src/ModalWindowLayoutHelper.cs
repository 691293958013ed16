/*
 * Saves and restores a modal window's position and size in user settings. Each value is stored
 * under the window's full type name with Top, Left, Height or Width appended. RestoreLayout
 * applies the values only when all four are usable and the rectangle is on screen. Otherwise it
 * can center the window instead.
 */
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;

namespace renlaVio.Bridge.UILib
{
    public class ModalWindowLayoutHelper
    {
        private readonly DXWindow _window;
        private string _windowId = string.Empty;
        private readonly IBridgeSettings _bridgeSettings;

        public ModalWindowLayoutHelper(DXWindow window)
        {
            _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();
            _window = window;
            // The key prefix is per window type, so all instances of one window class share one
            // saved layout.
            _windowId = _window.GetType().FullName;
        }

        /// <summary>
        /// Returns true only when the saved bounds were applied; callers can then choose their own
        /// placement when it returns false.
        /// </summary>
        public bool RestoreLayout(bool useDefault = true)
        {
            string strVal;

            // saved layout could be null
            strVal = _bridgeSettings.User.Get(_windowId + "Top");

            double? top = null;
            double? left = null;
            double? height = null;
            double? width = null;
            // An empty saved Height is treated as no saved layout at all, and none of the four
            // values are read.
            if (!string.IsNullOrEmpty(_bridgeSettings.User.Get(_windowId + "Height")))
            {
                double topParsed;
                if (!string.IsNullOrEmpty(strVal) && double.TryParse(strVal, out topParsed))
                {
                    // Negative coordinates are rejected. For example, a saved Top of -8 leaves top
                    // null, so nothing is restored.
                    if (topParsed >= 0)
                        top = topParsed;
                }

                strVal = _bridgeSettings.User.Get(_windowId + "Left");
                double leftParsed;
                if (!string.IsNullOrEmpty(strVal) && double.TryParse(strVal, out leftParsed))
                {
                    if (leftParsed >= 0)
                        left = leftParsed;
                }
                strVal = _bridgeSettings.User.Get(_windowId + "Height");
                double heightParsed;
                if (!string.IsNullOrEmpty(strVal) && double.TryParse(strVal, out heightParsed))
                {
                    // Zero size is rejected, while any other parsed value, even a negative one, is
                    // kept.
                    if (heightParsed != 0)
                        height = heightParsed;
                }
                strVal = _bridgeSettings.User.Get(_windowId + "Width");
                double widthParsed;
                if (!string.IsNullOrEmpty(strVal) && double.TryParse(strVal, out widthParsed))
                {
                    if (widthParsed != 0)
                        width = widthParsed;

                }
            }
            // All four values must be present, and Utility.IsOnScreen must accept the rectangle,
            // before any property is set.
            if (left.HasValue && top.HasValue && width.HasValue && height.HasValue &&
                Utility.IsOnScreen(left.Value, top.Value, width.Value, height.Value))
            {
                _window.Top = top.Value;
                _window.Left = left.Value;
                _window.Height = height.Value;
                _window.Width = width.Value;
                return true;
            }

            if (useDefault)
            {
                // CenterScreen only affects placement if it is set before the window is shown.
                _window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            }
            return false;
        }

        public void SaveLayout()
        {
            // Values are stored as plain double strings, which RestoreLayout reads back with
            // double.TryParse.
            _bridgeSettings.User.Save(_windowId + "Top", _window.Top.ToString());
            _bridgeSettings.User.Save(_windowId + "Left", _window.Left.ToString());
            _bridgeSettings.User.Save(_windowId + "Height", _window.Height.ToString());
            _bridgeSettings.User.Save(_windowId + "Width", _window.Width.ToString());
        }
    }
}
