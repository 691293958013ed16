/*
 * Event data for a server going offline, giving the server, a detailed message, and whether the
 * user was already notified.
 */
using System.Windows;

namespace Sage.Wpf
{
  public class ServerOfflineEventArgs : RoutedEventArgs
  {
    public ServerOfflineEventArgs(string server, string detailedMessage, bool notifiedUser, RoutedEvent routedEvent)
      : base(routedEvent)
    {
      Server = server;
      DetailedMessage = detailedMessage;
      NotifiedUser = notifiedUser;
    }

    public string Server { get; }
    public string DetailedMessage { get; }
    public bool NotifiedUser { get; }
  }
}
