/*
 * Event data for a database reconnect request, carrying the connection string to use.
 */
using System.Windows;

namespace Sage.Wpf
{
  public class ReconnectDBEventArgs : RoutedEventArgs
  {
    public ReconnectDBEventArgs(string connectionString, RoutedEvent routedEvent)
      : base(routedEvent)
    {
      ConnectionString = connectionString;
    }

    public string ConnectionString { get; }
  }
}
