// Stand-in for the product's WAF fork's System.Waf.Applications.Services.IMessageService (implemented by 012's and 049's MessageService).
using System.Windows;

namespace System.Waf.Applications.Services
{
    public interface IMessageService
    {
        /// <summary>The "don't show again" / "apply to all" check box state of the last message shown.</summary>
        bool IsDoNotShowMessageOptionSelected { get; }
        bool IsApplyToAllSelected { get; }

        void ShowApplyToAllItemsButton(string description = "Apply to all items");
        bool ShowCriticalWarning(object owner, string message, string caption = "Warning", bool displayDoNotShowMessageOption = false, string hint = "", MessageBoxButton messageBoxButton = MessageBoxButton.OK, bool setDefaultButton = false, bool topMost = true);
        bool ShowError(object owner, string message, string caption = "Error", bool displayDoNotShowMessageOption = false, MessageBoxImage messageBoxImage = MessageBoxImage.Error, MessageBoxButton messageBoxButton = MessageBoxButton.OK);
        bool ShowInformation(object owner, string message, string caption = "Info", bool displayDoNotShowMessageOption = false, MessageBoxButton messageBoxButton = MessageBoxButton.OK);
        bool? ShowQuestion(object owner, string message, string caption, MessageBoxImage messageBoxImage = MessageBoxImage.Question, bool displayDoNotShowMessageOption = false, MessageBoxButton messageBoxButton = MessageBoxButton.YesNoCancel);
        bool ShowWarning(object owner, string message, string caption = "Warning", bool displayDoNotShowMessageOption = false, string hint = "", MessageBoxButton messageBoxButton = MessageBoxButton.OK, bool setDefaultButton = false, bool topMost = true);
        MessageBoxResult ShowYesNoQuestion(object owner, string message, string caption, bool displayDoNotShowMessageOption = false, MessageBoxButton messageBoxButton = MessageBoxButton.YesNoCancel, MessageBoxImage messageBoxImage = MessageBoxImage.Question);
    }

    /// <summary>Owner-less forms for callers that pass only the message (and caption).</summary>
    public static class MessageServiceExtensions
    {
        public static bool ShowError(this IMessageService service, string message) => service.ShowError(null, message);

        public static bool ShowError(this IMessageService service, string message, string caption) => service.ShowError(null, message, caption);

        public static bool ShowWarning(this IMessageService service, string message) => service.ShowWarning(null, message);

        /// <summary>Shows the error, then hands the result to the callback (App's fatal errors end the process there).</summary>
        public static void ShowError(this IMessageService service, string message, Action<bool> callback, string caption) => callback(service.ShowError(null, message, caption));
    }
}
