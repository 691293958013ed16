/*
 * Routes a user's selection of review items to one of two message-bus requests. LoadRequest is the
 * entry point. It does nothing while the shell reports an assignment as busy, and it shows the
 * validator's message when the selection is invalid. If every item is of an automatic type, it
 * sends the whole selection as an auto-assignment request. Otherwise it sends only the first item
 * as an assignment review request, and only when that item is a modified or unmodified assignment.
 * The class is exported as a shared part, so importers share one instance.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Application.Services;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Core.Validation;
using renlaVio.Bridge.EstimatingInterface;

namespace renlaVio.Bridge.Application.ViewModels
{
    [Export(typeof(ReviewItemRequestHandlerViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ReviewItemRequestHandlerViewModel : ViewModelBase<IReviewItemRequestHandlerView>
    {
        #region Fields
        private readonly IMessageBusService _messageBusService;
        private readonly IMessageService _messageService;
        private readonly IShellService _shellService;
        #endregion


        #region Constructors
        [ImportingConstructor]
        public ReviewItemRequestHandlerViewModel(IReviewItemRequestHandlerView view, IShellService shellService)
            : base(view)
        {
            _messageBusService = ServiceLocatorHelper.Instance.MessageBusService;
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _shellService = shellService;
        }
        #endregion


        #region Methods
        public void LoadAssignmentReviewRequest(ReviewItemNodeDto reviewItem)
        {
            // Sends a single item, and the callback in the event args is empty, so no reply is
            // handled here.
            _messageBusService.SendMessage("LoadAssignmentReviewRequest",
               new NotificationEventArgs<ReviewItemNodeDto,bool>("LoadAutoAssignmentRequest", reviewItem, args => { }));            
        }

        public void LoadAutoAssignment(Collection<ReviewItemNodeDto> reviewItemCollection)
        {
            // The whole collection goes out in one message, again with a callback that does
            // nothing.
            _messageBusService.SendMessage("LoadAutoAssignmentRequest",
               new NotificationEventArgs<Collection<ReviewItemNodeDto>, bool>("LoadAutoAssignmentRequest", reviewItemCollection, args => { }));
        }

        public void LoadRequest(Collection<ReviewItemNodeDto> reviewItemCollection)
        {
            // A busy shell makes the call a silent no-op, with no error and no notification.
            if(_shellService.IsAssignmentBusy)
                return;
            string validationMessage;
            if (!ReviewItemValidator.IsValidSelection(reviewItemCollection, out validationMessage))
            {
                _messageService.ShowError(validationMessage, "Error");
                return;
            }
            // This is raised before the type checks, so it fires even when the selection leads to
            // no request at all.
            ServiceLocatorHelper.Instance.MessageBusService.NotifyMethodInvocation("LoadRequest");
            // Handling Auto-Assignment functionality
            if (reviewItemCollection.All(item => item.ReviewItemType == ReviewItemType.FullAutomaticAssignment || item.ReviewItemType == ReviewItemType.SemiAutomaticAssignment))
            {
                // All returns true for an empty collection, so an empty selection that passes
                // validation would take this path.
                LoadAutoAssignment(reviewItemCollection);
                return;
            }

            // Handling ManualAssignment functionality
            var firstFile = reviewItemCollection.FirstOrDefault();
            if (firstFile != null)
            {
                // Only the first item decides the manual path. For [SemiAutomaticAssignment,
                // ModifiedAssignment] the check above fails, and the first item is automatic, so
                // nothing is sent.
                if (firstFile.ReviewItemType == ReviewItemType.UnModifiedAssignment ||
                    firstFile.ReviewItemType == ReviewItemType.ModifiedAssignment)
                {
                    LoadAssignmentReviewRequest(firstFile);
                }                             
            }

        }
        #endregion
    }
}
