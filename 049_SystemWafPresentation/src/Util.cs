using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace System.Waf.Presentation
{
    /// <summary>
    /// Helpers for CustomMessageBoxWindow: button captions and the system icon shown beside the message.
    /// </summary>
    internal static class Util
    {
        /// <summary>
        /// Prefixes "_" so the first letter becomes the button's access key, unless the caption already names one.
        /// </summary>
        internal static string TryAddKeyboardAccellerator(string input)
        {
            const string accellerator = "_";
            if (input == null || input.Contains(accellerator))
            {
                return input;
            }

            return accellerator + input;
        }

        internal static ImageSource ToImageSource(Icon icon)
        {
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
