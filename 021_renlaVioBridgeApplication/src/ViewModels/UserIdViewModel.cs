/*
 * Backs the view that asks for a user ID. PromptForUserId and NewUserId raise change notifications
 * for binding. OnUserIdEntered checks the entered value before the caller accepts it.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.Services;

namespace renlaVio.Bridge.Application.ViewModels
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(UserIdViewModel))]
    public class UserIdViewModel : ViewModelBase<IUserIdView>
    {
        private readonly IMessageService _messageService;
        private bool _promptForUserId;
        private string _newUserId;

        [ImportingConstructor]
        public UserIdViewModel(IUserIdView view) : base(view)
        {
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            IsApplicationLoading = false;
        }

        /// <summary>
        /// A plain auto-property that raises no notification, so a bound view does not see later
        /// changes.
        /// </summary>
        public bool IsApplicationLoading { get; set; }

        public bool PromptForUserId
        {
            get => _promptForUserId;
            set
            {
                _promptForUserId = value;
                RaisePropertyChanged(() => PromptForUserId);
            }
        }

        public string NewUserId
        {
            get => _newUserId;
            set
            {
                _newUserId = value;
                RaisePropertyChanged(() => NewUserId);
            }
        }

        /// <summary>
        /// Only a null or empty ID is rejected, with warning W034. A whitespace-only entry such as
        /// "  " passes, because IsNullOrEmpty does not trim. The result tells the caller whether to
        /// accept the entry.
        /// </summary>
        public bool OnUserIdEntered()
        {
            if (string.IsNullOrEmpty(NewUserId))
            {
                _messageService.ShowWarning(Messages.W034);
                return false;
            }

            return true;
        }
    }
}
