/*
 * A ribbon window that restores its size, position and state from an IConfigurableWindowSettings
 * object and writes changes back as the user moves, resizes or maximizes it. The constructor
 * requires settings and hands the window to them through SetClosingDelegate. It then applies the
 * stored values before the window is shown. Position and size are saved only in the normal state,
 * so maximized bounds do not overwrite the bounds to restore to.
 */
using System;
using System.Windows;
using System.Windows.Controls.Ribbon;
using System.Windows.Threading;

namespace Sage.Wpf
{
    /// <summary>
    /// Window that knows how to configure it's size, position and current state
    /// via <see cref="IConfigurableWindowSettings"/>.
    /// </summary>
    public abstract class ConfigurableRibbonWindow : RibbonWindow
    {
        readonly IConfigurableWindowSettings settings;

        protected ConfigurableRibbonWindow(IConfigurableWindowSettings settings)
        {
            this.settings = settings ?? throw new ArgumentNullException("settings");
            this.settings.SetClosingDelegate(this);

            ApplySettings();
        }

        /// <summary>
        /// Save location in settings file
        /// </summary>
        /// <param name="e">Base class event arguments</param>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);

            // Deferred to background priority, so IsInitialized and WindowState are read after the
            // work queued at higher priority has run.
            Action action = () =>
                {
                    // only change settings when the window has been initialized and is in the normal state.
                    if (this.IsInitialized && this.WindowState == WindowState.Normal)
                    {
                        var loc = new Point(this.Left, this.Top);
                        this.settings.WindowLocation = loc;
                    }
                };

            //this action needs to happen when the dispatcher is idle.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(action));
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // Only normal-state sizes are stored, so maximizing does not replace the size to
            // restore to.
            if (this.IsInitialized && this.WindowState == WindowState.Normal)
            {
                this.settings.WindowSize = this.RenderSize;
            }
        }

        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);

            if (this.IsInitialized)
            {
                // A minimized window is recorded as Normal, so the stored state written here is
                // never Minimized.
                this.settings.WindowState = (this.WindowState == WindowState.Minimized)
                                                ? WindowState.Normal
                                                : this.WindowState;
            }
        }

        private void ApplySettings()
        {
            // Width and Height take the stored size before any clamping; the clamped copy is used
            // for the location and in the SourceInitialized handler.
            Size size = this.settings.WindowSize;
            this.Width = size.Width;
            this.Height = size.Height;

            if (this.settings.IsFirstRun)
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
            {
                var loc = this.settings.WindowLocation;

                // Clamps the size to the virtual screen, then shifts the location so the window
                // lies inside it. With a virtual screen from X 0 to 1920, a stored X of 1800 and
                // width 400 give 2200 > 1920, so X becomes 1520.
                if (size.Height > SystemParameters.VirtualScreenHeight)
                    size.Height = SystemParameters.VirtualScreenHeight;

                if (size.Width > SystemParameters.VirtualScreenWidth)
                    size.Width = SystemParameters.VirtualScreenWidth;

                if (loc.Y < SystemParameters.VirtualScreenTop)
                    loc.Y = SystemParameters.VirtualScreenTop;
                else if (loc.Y + size.Height > SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight)
                    loc.Y = (SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight) - size.Height;

                if (loc.X < SystemParameters.VirtualScreenLeft)
                    loc.X = SystemParameters.VirtualScreenLeft;
                else if (loc.X + size.Width > SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth)
                    loc.X = (SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth) - size.Width;

                //set wsl again to user settings
                this.WindowStartupLocation = WindowStartupLocation.Manual;
                this.Left = loc.X;
                this.Top = loc.Y;

                // Size and state are applied again once the window handle exists; the lambda
                // captures the clamped size.
                this.SourceInitialized += (sender, e) =>
                {
                    // A zero width or height is not applied, so the earlier values stand.
                    if (size.Width != 0 && size.Height != 0)
                    {
                        // Set these again to take the DPI into account.
                        this.Width = size.Width;
                        this.Height = size.Height;
                    }

                    // The saved state is restored last, after size and location are in place.
                    this.WindowState = this.settings.WindowState;
                };
            }
        }

        protected abstract IConfigurableWindowSettings CreateSettings();
    }
}
