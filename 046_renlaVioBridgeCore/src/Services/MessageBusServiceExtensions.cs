/*
 * Extension method that receives a message bus and a method name, does nothing with them, and so
 * has no effect.
 */
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.Core.Services
{
    public static class MessageBusServiceExtensions
    {
        public static void NotifyMethodInvocation(this IMessageBusService messageBusService, string methodName)
        {
        }
    }
}
