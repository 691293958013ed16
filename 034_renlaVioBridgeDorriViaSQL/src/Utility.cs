/*
 * Reports whether a rectangle given by left, top, width and height lies wholly inside the working
 * area of at least one screen, so a rectangle that spans two monitors counts as not on screen.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;

namespace renlaVio.Bridge.DorriVia.SQL
{
    public class Utility
    {
        public static bool IsOnScreen(int left, int top, int width, int height)
        {
            foreach (var screen in Screen.AllScreens)
            {
                var screenRectangle = new Rectangle(left, top, width, height);
                if (screen.WorkingArea.Contains(screenRectangle))
                {
                    return true;
                }
            }
            return false;
        }

    }
}
