/*
 * Registers four bubbling routed events, for progress, server-offline, database reconnect and busy
 * queries, and offers static helpers to raise and subscribe to them. Each Raise method rejects a
 * null element, builds the matching event args tied to the registered RoutedEvent, and raises it
 * on that element, so the event travels up the element tree to ancestor handlers. The add and
 * remove helpers take any DependencyObject but act only on a UIElement.
 */
using System;
using System.Windows;

namespace Sage.Wpf
{
  public static class PlatformEvents
  {
    /// <summary>
    /// The registration runs once, in the static initializer. Bubble routing means a handler on any
    /// ancestor, such as the hosting window, receives events raised on nested controls.
    /// </summary>
    public static readonly RoutedEvent PlatformProgressChangedEvent =
      EventManager.RegisterRoutedEvent(
        "PlatformProgressChanged",
        RoutingStrategy.Bubble,
        typeof(EventHandler<PlatformProgressChangedEventArgs>),
        typeof(PlatformEvents));

    public static readonly RoutedEvent ServerOfflineEvent =
      EventManager.RegisterRoutedEvent(
        "ServerOffline",
        RoutingStrategy.Bubble,
        typeof(EventHandler<ServerOfflineEventArgs>),
        typeof(PlatformEvents));

    public static readonly RoutedEvent ReconnectDBEvent =
      EventManager.RegisterRoutedEvent(
        "ReconnectDB",
        RoutingStrategy.Bubble,
        typeof(EventHandler<ReconnectDBEventArgs>),
        typeof(PlatformEvents));

    /// <summary>
    /// Unlike the other events, this one is a query: handlers write their answer back into the
    /// event args, and the raiser reads it.
    /// </summary>
    public static readonly RoutedEvent QueryApplicationBusyEvent =
      EventManager.RegisterRoutedEvent(
        "QueryApplicationBusy",
        RoutingStrategy.Bubble,
        typeof(EventHandler<QueryApplicationBusyEventArgs>),
        typeof(PlatformEvents));

    public static void RaiseStartProgress(UIElement element, string label)
    {
      if (element == null)
      {
        throw new ArgumentNullException(nameof(element));
      }

      // The progress is marked Running, and the label is carried as given, including null.
      var e = new PlatformProgressChangedEventArgs(PlatformProgressState.Running, label, PlatformProgressChangedEvent);
      element.RaiseEvent(e);
    }

    public static void RaiseStopProgress(UIElement element)
    {
      if (element == null)
      {
        throw new ArgumentNullException(nameof(element));
      }

      // Stop uses the two-argument constructor, so the label becomes an empty string and the state
      // becomes Idle.
      var e = new PlatformProgressChangedEventArgs(PlatformProgressState.Idle, PlatformProgressChangedEvent);
      element.RaiseEvent(e);
    }

    public static void RaiseServerOffline(UIElement element, string server, string detailedMessage, bool notifiedUser)
    {
      if (element == null)
      {
        throw new ArgumentNullException(nameof(element));
      }

      var e = new ServerOfflineEventArgs(server, detailedMessage, notifiedUser, ServerOfflineEvent);
      element.RaiseEvent(e);
    }

    public static void RaiseReconnectDB(UIElement element, string connectionString)
    {
      if (element == null)
      {
        throw new ArgumentNullException(nameof(element));
      }

      var e = new ReconnectDBEventArgs(connectionString, ReconnectDBEvent);
      element.RaiseEvent(e);
    }

    public static bool RaiseQueryApplicationBusy(UIElement element)
    {
      if (element == null)
      {
        throw new ArgumentNullException(nameof(element));
      }

      // IsBusy starts true, so the application is reported busy unless some handler sets it to
      // false. Handled is also set to false explicitly so that handlers run.
      var e = new QueryApplicationBusyEventArgs(QueryApplicationBusyEvent)
      {
        Handled = false,
        IsBusy = true
      };
      element.RaiseEvent(e);
      // The result is whatever the last handler left. With no handlers attached, it stays true.
      return e.IsBusy;
    }

    /// <summary>
    /// The as cast means a non-UIElement dependency object gets no handler and causes no error. The
    /// same holds for every add and remove helper below.
    /// </summary>
    public static void AddPlatformProgressChangedHandler(DependencyObject dependency, EventHandler<PlatformProgressChangedEventArgs> handler)
    {
      (dependency as UIElement)?.AddHandler(PlatformProgressChangedEvent, handler);
    }

    public static void RemovePlatformProgressChangedHandler(DependencyObject dependency, EventHandler<PlatformProgressChangedEventArgs> handler)
    {
      (dependency as UIElement)?.RemoveHandler(PlatformProgressChangedEvent, handler);
    }

    public static void AddServerOfflineHandler(DependencyObject dependency, EventHandler<ServerOfflineEventArgs> handler)
    {
      (dependency as UIElement)?.AddHandler(ServerOfflineEvent, handler);
    }

    public static void RemoveServerOfflineHandler(DependencyObject dependency, EventHandler<ServerOfflineEventArgs> handler)
    {
      (dependency as UIElement)?.RemoveHandler(ServerOfflineEvent, handler);
    }

    public static void AddReconnectDBHandler(DependencyObject dependency, EventHandler<ReconnectDBEventArgs> handler)
    {
      (dependency as UIElement)?.AddHandler(ReconnectDBEvent, handler);
    }

    public static void RemoveReconnectDBHandler(DependencyObject dependency, EventHandler<ReconnectDBEventArgs> handler)
    {
      (dependency as UIElement)?.RemoveHandler(ReconnectDBEvent, handler);
    }

    public static void AddQueryApplicationBusyHandler(DependencyObject dependency, EventHandler<QueryApplicationBusyEventArgs> handler)
    {
      (dependency as UIElement)?.AddHandler(QueryApplicationBusyEvent, handler);
    }

    public static void RemoveQueryApplicationBusyHandler(DependencyObject dependency, EventHandler<QueryApplicationBusyEventArgs> handler)
    {
      (dependency as UIElement)?.RemoveHandler(QueryApplicationBusyEvent, handler);
    }
  }
}
