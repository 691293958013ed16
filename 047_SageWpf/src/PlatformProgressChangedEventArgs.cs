/*
 * Event data for progress changes, carrying a progress state and an optional text label.
 */
using System.Windows;

namespace Sage.Wpf
{
  public class PlatformProgressChangedEventArgs : RoutedEventArgs
  {
    /// <summary>
    /// The shorter constructors chain to the full one, giving Idle and an empty label by default.
    /// </summary>
    public PlatformProgressChangedEventArgs(RoutedEvent routedEvent)
      : this(PlatformProgressState.Idle, string.Empty, routedEvent)
    {
    }

    public PlatformProgressChangedEventArgs(PlatformProgressState state, RoutedEvent routedEvent)
      : this(state, string.Empty, routedEvent)
    {
    }

    public PlatformProgressChangedEventArgs(PlatformProgressState state, string label, RoutedEvent routedEvent)
      : base(routedEvent)
    {
      State = state;
      Label = label;
    }

    public PlatformProgressState State { get; }
    public string Label { get; }
  }
}
