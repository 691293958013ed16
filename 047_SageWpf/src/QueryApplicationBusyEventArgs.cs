/*
 * A busy query whose handlers may set IsBusy, which defaults to true.
 */
using System.Windows;

namespace Sage.Wpf
{
  public class QueryApplicationBusyEventArgs : RoutedEventArgs
  {
    public bool IsBusy { get; set; } = true;

    public QueryApplicationBusyEventArgs(RoutedEvent routedEvent)
      : base(routedEvent)
    {
    }
  }
}
