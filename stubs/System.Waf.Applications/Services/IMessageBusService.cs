// Stand-in for the product's WAF fork's System.Waf.Applications.Services.IMessageBusService: token-addressed messages between view models and services.
namespace System.Waf.Applications.Services
{
    public interface IMessageBusService
    {
        void RegisterToReceiveMessages(string token, EventHandler<NotificationEventArgs> callback);
        void RegisterToReceiveMessages<TOutgoing>(string token, EventHandler<NotificationEventArgs<TOutgoing>> callback);
        void RegisterToReceiveMessages<TOutgoing, TIncoming>(string token, EventHandler<NotificationEventArgs<TOutgoing, TIncoming>> callback);

        void UnregisterToReceiveMessages(string token, EventHandler<NotificationEventArgs> callback);
        void UnregisterToReceiveMessages<TOutgoing>(string token, EventHandler<NotificationEventArgs<TOutgoing>> callback);
        void UnregisterToReceiveMessages<TOutgoing, TIncoming>(string token, EventHandler<NotificationEventArgs<TOutgoing, TIncoming>> callback);

        /// <summary>Plain payload; also takes an explicit type argument (SendMessage&lt;NotificationEventArgs&gt;).</summary>
        void SendMessage<TEventArgs>(string token, TEventArgs e) where TEventArgs : NotificationEventArgs;
        void SendMessage<TOutgoing>(string token, NotificationEventArgs<TOutgoing> e);
        void SendMessage<TOutgoing, TIncoming>(string token, NotificationEventArgs<TOutgoing, TIncoming> e);
    }
}
