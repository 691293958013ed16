using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.UserInteraction
{
    /// <summary>
    /// Utility Class for saving and setting up window positions in WinForms.
    /// </summary>
    public static class WinFormSettingsUtility
    {
        /// <summary>
        /// The minimum exposure in pixels required to deem a window location suitable.
        /// </summary>
        private const int MinimumExposure = 10;

        /// <summary>
        /// Saves the window position and size of the Form represented by the passed Form paramenter without saving the data.
        /// </summary>
        /// <param name="settings">The set of settings to be used.</param>
        /// <param name="mainForm">A Form to save the window location from.</param>
        /// <exception cref="ArgumentNullException">Is thrown if either settings or mainForm are null.</exception>
        public static void SaveFormSettings(IConfigurableWinFormSettings settings, Form mainForm)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");

            if (mainForm == null)
                throw new ArgumentNullException("mainForm");

            // Clearing the flag makes SetupFormSettings restore this position next time.
            settings.IsFirstRun = false;
            settings.WindowLocation = mainForm.Location;
            settings.WindowSize = mainForm.Size;
            settings.Save();
        }

        /// <summary>
        /// Sets up the initial Form state from the settings passed.
        /// </summary>
        /// <param name="settings">The settings to use to set up the form.</param>
        /// <param name="mainForm">The form to use.</param>
        /// <exception cref="ArgumentNullException">Is thrown if either settings or mainForm are null.</exception>
        public static void SetupFormSettings(IConfigurableWinFormSettings settings, Form mainForm)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");

            if (mainForm == null)
                throw new ArgumentNullException("mainForm");

            if (!settings.IsFirstRun)
            {
                // With no screens reported, the stored location is not checked and is used below
                // as is.
                if (Screen.AllScreens.Any())
                {
                    // look at several areas of the upper left of this window to see if there is a screen that
                    // contains the data and if so, move the window to this location:
                    Point topLeftTestPoint = settings.WindowLocation;
                    // Both test points lie MinimumExposure pixels inside the top edge. For a
                    // location of (100,50) and a width of 400, the points are (110,60) and
                    // (490,60).
                    topLeftTestPoint.X += MinimumExposure;
                    topLeftTestPoint.Y += MinimumExposure;

                    Point topRightTestPoint = settings.WindowLocation;
                    topRightTestPoint.X += settings.WindowSize.Width - MinimumExposure;
                    topRightTestPoint.Y += MinimumExposure;

                    // if this window location can be placed on the screen, then restore it.
                    if (Screen.AllScreens.Any(screen => screen.WorkingArea.Contains(topLeftTestPoint)) ||
                        Screen.AllScreens.Any(screen => screen.WorkingArea.Contains(topRightTestPoint)))
                    {
                        mainForm.Location = settings.WindowLocation;
                        // An empty stored size keeps the form's own size.
                        if (settings.WindowSize != Size.Empty)
                        {
                            mainForm.Size = settings.WindowSize;
                        }
                    }
                    else
                    {
                        // The screen no longer contains the window, so don't attempt to move it.
                        settings.WindowLocation = Point.Empty;
                    }
                }
            }
            else
            {
                // The cleared location is saved so later runs take the restore path.
                settings.IsFirstRun = false;
                settings.WindowLocation = Point.Empty;
                settings.Save();
            }

            // Point.Empty, (0,0), means "no saved location", so a window saved exactly at 0,0 is
            // centred rather than placed.
            if (settings.WindowLocation != Point.Empty)
            {
                mainForm.StartPosition = FormStartPosition.Manual;
                mainForm.Location = settings.WindowLocation;
            }
            else
            {
                mainForm.StartPosition = FormStartPosition.CenterParent;
            }
        }
    }
}
