using System.Windows.Input;

namespace Sage.Wpf
{
  /// <summary>
  /// Standard RoutedUICommands for use throughout the Sage Platform.
  /// </summary>
  public static class PlatformCommands
  {
    /// <summary>
    /// New command for application-specific branching.
    /// </summary>
    public static RoutedUICommand NewBranch { get; } = new RoutedUICommand("Creates New Account, Opportunity, or Ticket", "NewBranch", typeof(PlatformCommands));
  }
}
