/*
 * State shared through one object: flags marking long operations in progress (fill column, apply
 * all changes, mapping deletion, bridge load), gates for external requests and review-node focus
 * requests with enable and disable methods, collected error messages, and message checks by id.
 */
using System;
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.Core.Services
{
    public interface IApplicationContext
    {
        bool DeleteItemVariableMappingInProgress { get; set; }
        bool FillColumnInProgress { get; set; }
        bool ApplyAllChangesInProgress { get; set; }
        bool MessageW056DisplayedDuringFillColumnProcess { get; set; }
        bool FillColumnRequestCancelled { get; set; }
        Collection<string> ErrorMessages { get; set; }
        Boolean AllowExternalRequests { get; set; }
        Boolean AllowSendingReviewNodeFocusRequest { get; set; }
        bool LoadBridgeFromEstimatingSystemRequestInProgress { get; set; }
        void EnableExternalRequests();
        void DisableExternalRequests();
        void DisableSendingReviewNodeFocusRequest();
        void EnableSendingReviewNodeFocusRequest();
        void InitiateMessage(string messageId);
        Boolean CanShowMessage(string messageId, params string[] value);
    }
}
