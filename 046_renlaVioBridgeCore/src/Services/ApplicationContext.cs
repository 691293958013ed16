/*
 * Holds process-wide workflow state: flags marking operations in progress, two gates for external
 * requests and review-node focus requests, a lazily created error list, and per-message-id records
 * that stop the same message from being shown twice. Any code that imports it through the
 * container shares this state. For a message id to be tracked, InitiateMessage must be called
 * first. After that, CanShowMessage returns true once for each distinct combination of arguments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using renlaVio.Bridge.Infrastructure;

namespace renlaVio.Bridge.Core.Services
{
    /// <summary>
    /// The shared creation policy makes the container hand out one instance, so every importer
    /// reads and writes the same flags.
    /// </summary>
    [Export(typeof(IApplicationContext))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ApplicationContext:IApplicationContext
    {
        private Collection<string> _errorMessages;
        /// <summary>
        /// Maps a message id to the id-plus-arguments strings already allowed since the last
        /// InitiateMessage call for that id.
        /// </summary>
        private readonly Dictionary<string, List<string>> _messageRecords = new Dictionary<string, List<string>>();

        /// <summary>
        /// Both request gates start open.
        /// </summary>
        public ApplicationContext()
        {
            AllowExternalRequests = true;
            AllowSendingReviewNodeFocusRequest = true;
        }

        public bool DeleteItemVariableMappingInProgress { get; set; }
        public bool FillColumnInProgress { get; set; }
        public bool ApplyAllChangesInProgress { get; set; }
        public bool MessageW056DisplayedDuringFillColumnProcess { get; set; }
        public bool FillColumnRequestCancelled { get; set; }

        public Collection<string> ErrorMessages
        {
            get
            {
                // The list is created on first read, so if a caller assigns null, the next read
                // returns a fresh empty collection.
                if (_errorMessages == null)
                {
                    _errorMessages = new Collection<string>();
                }
                return _errorMessages;
            }
            set { _errorMessages = value; }
        }

        public Boolean AllowExternalRequests { get; set; }

        public Boolean AllowSendingReviewNodeFocusRequest { get; set; }


        public void EnableExternalRequests()
        {
            AllowExternalRequests = true;
        }

        public void DisableExternalRequests()
        {
            AllowExternalRequests = false;
        }

        public void DisableSendingReviewNodeFocusRequest()
        {
            AllowSendingReviewNodeFocusRequest = false;
        }

        public void EnableSendingReviewNodeFocusRequest()
        {
            AllowSendingReviewNodeFocusRequest = true;
        }

        public void InitiateMessage(string messageId)
        {
            if (_messageRecords.ContainsKey(messageId))
            {
                // Re-initiating an id discards its history, so messages already shown for it can
                // show again.
                _messageRecords[messageId] = new List<string>();
            }
            else
            {
                _messageRecords.Add(messageId, new List<string>());
            }
        }

        public Boolean CanShowMessage(string messageId, params string[] value)
        {
            // The key joins the id and the arguments with no separator, e.g. "W1" with ("A","BC")
            // gives "W1ABC", the same key as ("AB","C").
            var newMessage = messageId;
            for (var i = 0; i < value.Length; i++)
            {
                newMessage += value[i];
            }
            // An id that was never initiated is not tracked: the call always returns true and
            // records nothing.
            if (!_messageRecords.ContainsKey(messageId))
            {
                return true;
            }
            //If message already displayed
            var existingMsgs = _messageRecords[messageId];
            if(existingMsgs.Any(a => a == newMessage))
            {
                return false;
            }
            else
            {
                // The first time a combination is seen it is recorded, so repeating it returns
                // false until InitiateMessage resets the id.
                existingMsgs.Add(newMessage);
                return true;
            }
        }

        public bool LoadBridgeFromEstimatingSystemRequestInProgress { get; set; }
    }
}
