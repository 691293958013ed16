/*
 * Shows notification content. When the view has loaded, it navigates to the URL from the
 * notification service and records the current local time in the user's settings as the date the
 * newsletter was last displayed.
 */
using System;
using System.ComponentModel.Composition;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Settings;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.ViewModels
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(NotificationViewModel))]
    public class NotificationViewModel : ViewModelBase<INotificationView>
    {
        private readonly INotificationService _notificationService;
        private readonly IBridgeSettings _bridgeSettings;

        [ImportingConstructor]
        public NotificationViewModel(INotificationView view) : base(view)
        {
            _notificationService = ServiceLocatorHelper.Instance.NotificationService;
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
        }

        public void OnLoaded()
        {
            string notificationUrl = _notificationService.GetNotificationUrl();

            ViewCore.Navigate(notificationUrl);

            // Stamped on every load, after navigation has started, so it holds the latest time the
            // view was opened.
            _bridgeSettings.User.NewsLetterDisplayedOn = DateTime.Now;
        }

        public void UpdateNewsLetterDisplayedDate()
        {
        }
    }
}
