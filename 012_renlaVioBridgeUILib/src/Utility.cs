/*
 * Tells whether a rectangle lies fully within the working area of any connected screen. The double
 * overload rounds each value with Convert.ToInt32 and delegates to the int version.
 */
using System.Drawing;
using System.Windows.Forms;

namespace renlaVio.Bridge.UILib
{
    public class Utility
    {
        public static bool IsOnScreen(int left, int top, int width, int height) {
            foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens) {
                System.Drawing.Rectangle formRectangle = new System.Drawing.Rectangle(left, top, width, height);

                // Contains needs the whole rectangle, so a window that straddles two monitors
                // returns false.
                if (screen.WorkingArea.Contains(formRectangle)) {
                    return true;
                }
            }

            return false;
        }

        public static bool IsOnScreen(double left, double top, double width, double height) {
            // Convert.ToInt32 rounds halves to even: 2.5 becomes 2 and 3.5 becomes 4.
            return IsOnScreen(System.Convert.ToInt32(left), System.Convert.ToInt32(top), System.Convert.ToInt32(width), System.Convert.ToInt32(height));
        }
    }
}
