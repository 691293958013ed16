using System;
using System.Windows;
using System.Windows.Threading;

using Point = System.Windows.Point;
using SystemParameters = System.Windows.SystemParameters;
using Size = System.Windows.Size;

namespace Sage.Wpf
{
  /// <summary>
  /// Window that restores its saved size, position and state at startup, and writes them back to
  /// the settings as the user moves, resizes or changes its state.
  /// </summary>
  public abstract class ConfigurableWindow : Window
  {
    private readonly IConfigurableWindowSettings settings;

    protected abstract IConfigurableWindowSettings CreateSettings();

    protected ConfigurableWindow()
    {
      // CreateSettings runs from this base constructor, before the derived constructor body, so it
      // must not rely on anything that body sets. A null result throws.
      settings = CreateSettings();
      if (settings == null)
      {
        throw new InvalidOperationException(Strings.ConfigurableWindowSettingsNull);
      }

      ApplySettings();
    }

    protected override void OnLocationChanged(EventArgs e)
    {
      base.OnLocationChanged(e);

      // Deferred to Background priority, so the WindowState check runs only after higher-priority
      // queued work has been processed.
      Dispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.ThreadStart(() =>
      {
        // Only need to save the location when the window is in the normal state. If the window is
        // maximized or minimized we don't want to save the location because we want to remember the
        // last normal location of the window.
        if (IsInitialized && WindowState == WindowState.Normal)
        {
          var location = new Point(Left, Top);
          settings.WindowLocation = location;
        }
      }));
    }

    protected override void OnRenderSizeChanged(SizeChangedInfo info)
    {
      base.OnRenderSizeChanged(info);

      // Only need to save the size when the window is in the normal state. If the window is
      // maximized or minimized we don't want to save the size because we want to remember the last
      // normal size of the window.

      if (IsInitialized && WindowState == WindowState.Normal)
      {
        settings.WindowSize = RenderSize;
      }
    }

    protected override void OnStateChanged(EventArgs e)
    {
      base.OnStateChanged(e);

      if (IsInitialized)
      {
        // Minimized is stored as Normal so that a restart does not reopen the window minimized.
        settings.WindowState = (WindowState == WindowState.Minimized) ? WindowState.Normal : WindowState;
      }
    }

    private void ApplySettings()
    {
      var size = settings.WindowSize;
      Width = size.Width;
      Height = size.Height;

      // On first run only the saved size is applied and the window is centered; the saved location
      // is ignored.
      if (settings.IsFirstRun)
      {
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
        return;
      }

      // The size is clamped first, because the position checks below use the clamped size.
      var location = settings.WindowLocation;

      // Fit to virtual screen if width/height are bigger than the virtual screen.

      if (size.Height > SystemParameters.VirtualScreenHeight)
      {
        size.Height = SystemParameters.VirtualScreenHeight;
      }

      if (size.Width > SystemParameters.VirtualScreenWidth)
      {
        size.Width = SystemParameters.VirtualScreenWidth;
      }

      // Adjust top position.

      if (location.Y < SystemParameters.VirtualScreenTop)
      {
        location.Y = SystemParameters.VirtualScreenTop;
      }
      else if (location.Y + size.Height > SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight)
      {
        // Example: the virtual screen has top 0 and height 1080, and the saved Y is 900 with
        // height 400. Y becomes 680, so the bottom edge stays on screen.
        location.Y = SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight - size.Height;
      }

      // Adjust left position.

      if (location.X < SystemParameters.VirtualScreenLeft)
      {
        location.X = SystemParameters.VirtualScreenLeft;
      }
      else if (location.X + size.Width > SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth)
      {
        location.X = SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth - size.Width;
      }

      // Manual is needed for Left and Top to take effect.
      WindowStartupLocation = WindowStartupLocation.Manual;
      Left = location.X;
      Top = location.Y;

      // Ensure that we set the width and height again after the window is initialized.
      // Setting the Left and Top property above forces us to delay.
      SourceInitialized += (sender, e) =>
      {
        // Width and Height were first set from the unclamped size; the clamped size is applied
        // here, and only when both dimensions are nonzero.
        if (size.Width != 0 && size.Height != 0)
        {
          Width = size.Width;
          Height = size.Height;
        }

        // The saved state is applied last, once the window handle exists.
        WindowState = settings.WindowState;
      };
    }
  }
}
