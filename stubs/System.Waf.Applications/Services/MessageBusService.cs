// Stand-in for the product's WAF fork's IMessageBusService implementation (MEF-exported, one shared bus per container).
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace System.Waf.Applications.Services
{
    /// <summary>
    /// Handlers are kept per token and run synchronously, in registration order, on the sending thread. A handler
    /// runs when the sent payload is of its argument type (a plain handler also gets typed payloads).
    /// </summary>
    [Export(typeof(IMessageBusService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MessageBusService : IMessageBusService
    {
        private readonly Dictionary<string, List<KeyValuePair<Delegate, Action<object, NotificationEventArgs>>>> _handlers =
            new Dictionary<string, List<KeyValuePair<Delegate, Action<object, NotificationEventArgs>>>>();

        public void RegisterToReceiveMessages(string token, EventHandler<NotificationEventArgs> callback) =>
            Register(token, callback, (s, e) => callback(s, e));

        public void RegisterToReceiveMessages<TOutgoing>(string token, EventHandler<NotificationEventArgs<TOutgoing>> callback) =>
            Register(token, callback, (s, e) => { if (e is NotificationEventArgs<TOutgoing> typed) callback(s, typed); });

        public void RegisterToReceiveMessages<TOutgoing, TIncoming>(string token, EventHandler<NotificationEventArgs<TOutgoing, TIncoming>> callback) =>
            Register(token, callback, (s, e) => { if (e is NotificationEventArgs<TOutgoing, TIncoming> typed) callback(s, typed); });

        public void UnregisterToReceiveMessages(string token, EventHandler<NotificationEventArgs> callback) => Unregister(token, callback);

        public void UnregisterToReceiveMessages<TOutgoing>(string token, EventHandler<NotificationEventArgs<TOutgoing>> callback) => Unregister(token, callback);

        public void UnregisterToReceiveMessages<TOutgoing, TIncoming>(string token, EventHandler<NotificationEventArgs<TOutgoing, TIncoming>> callback) => Unregister(token, callback);

        public void SendMessage<TEventArgs>(string token, TEventArgs e) where TEventArgs : NotificationEventArgs => Send(token, e);

        public void SendMessage<TOutgoing>(string token, NotificationEventArgs<TOutgoing> e) => Send(token, e);

        public void SendMessage<TOutgoing, TIncoming>(string token, NotificationEventArgs<TOutgoing, TIncoming> e) => Send(token, e);

        private void Register(string token, Delegate callback, Action<object, NotificationEventArgs> invoker)
        {
            if (token == null) throw new ArgumentNullException(nameof(token));
            if (callback == null) throw new ArgumentNullException(nameof(callback));
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(token, out var list)) _handlers[token] = list = new List<KeyValuePair<Delegate, Action<object, NotificationEventArgs>>>();
                list.Add(new KeyValuePair<Delegate, Action<object, NotificationEventArgs>>(callback, invoker));
            }
        }

        /// <summary>Removes the first registration of an equal delegate (same method and target) under the token.</summary>
        private void Unregister(string token, Delegate callback)
        {
            if (token == null || callback == null) return;
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(token, out var list)) return;
                var index = list.FindIndex(h => h.Key.Equals(callback));
                if (index >= 0) list.RemoveAt(index);
                if (list.Count == 0) _handlers.Remove(token);
            }
        }

        /// <summary>Works on a copy, so handlers may register or unregister while a message is delivered.</summary>
        private void Send(string token, NotificationEventArgs e)
        {
            if (token == null) throw new ArgumentNullException(nameof(token));
            KeyValuePair<Delegate, Action<object, NotificationEventArgs>>[] receivers;
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(token, out var list)) return;
                receivers = list.ToArray();
            }
            foreach (var receiver in receivers) receiver.Value(this, e);
        }
    }
}
