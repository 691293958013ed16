/*
 * Turns hex text such as "0xFF" into a WPF Color, returning null when parsing fails or anything
 * throws, null input included.
 */
using System;
using System.Windows;
using System.Windows.Media;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.Core;

namespace renlaVio.Bridge.DimensionTraceUtility.Core
{
    public class Utils
    {

        public static Color? GetColorFromHexString(string hexString)
        {
            try
            {
                int hex = 0;

                if (int.TryParse(hexString.Replace("0x", string.Empty), System.Globalization.NumberStyles.HexNumber, null, out hex))
                {
                    // FromWin32 reads the value as a Win32 COLORREF, with red in the lowest byte,
                    // so 0x0000FF yields opaque red.
                    var color = System.Drawing.ColorTranslator.FromWin32(hex);

                    return Color.FromArgb(color.A, color.R, color.G, color.B);
                }
            }
            catch
            { }

            return null;
        }

    }
}
