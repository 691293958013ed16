// Stand-in for the product's WAF fork's System.Waf.Applications.NotificationEventArgs family: message-bus payloads, with a reply callback in the two-type form.
namespace System.Waf.Applications
{
    public class NotificationEventArgs : EventArgs
    {
        public NotificationEventArgs() { }

        public NotificationEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }

    public class NotificationEventArgs<TOutgoing> : NotificationEventArgs
    {
        public NotificationEventArgs(TOutgoing data)
        {
            Data = data;
        }

        public NotificationEventArgs(string message, TOutgoing data) : base(message)
        {
            Data = data;
        }

        public TOutgoing Data { get; }

        /// <summary>The same payload as Data (callers read it under both names).</summary>
        public TOutgoing Value => Data;
    }

    public class NotificationEventArgs<TOutgoing, TIncoming> : NotificationEventArgs<TOutgoing>
    {
        public NotificationEventArgs(string message, TOutgoing data, Action<TIncoming> completed) : base(message, data)
        {
            Completed = completed;
        }

        /// <summary>The receiver answers the sender through this callback.</summary>
        public Action<TIncoming> Completed { get; }
    }
}
