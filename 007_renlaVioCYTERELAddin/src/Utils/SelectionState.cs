/*
 * Coordinates selection changes between the takeoff selection and handlers that react to them.
 * CanExecuteHandler acts as a gate for those handlers. It refuses while
 * QuantificationWorkbookSelectionSync is rewriting the takeoff selection. It also refuses a
 * different sender that arrives within ObjectSelectionPause milliseconds of the last accepted
 * call, so two selection sources do not keep answering each other. The sync sets the busy flag,
 * empties the takeoff selection, refills it from the given object views and then clears the flag.
 */
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Takeoff;
using renlaVio.Shared.Utils;
using renlaVio.CYTEREL.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace renlaVio.CYTEREL.Addin.Utils
{
    public class SelectionState
    {
        private bool isSelectionChanging;
        private DateTime momentOfChoice;
        private SelectionSenderType selectionSender;

        public TakeoffSelection TakeoffCurrentSelection
        {
            get
            {
                return Application.ActiveDocument.GetTakeoff().CurrentSelection;
            }
        }
        public ModelItemCollection SelectedModelItem { get { return Application.ActiveDocument.CurrentSelection.SelectedItems; } }

        public SelectionSenderType SenderType
        {
            get { return selectionSender; }
        }

        public bool CanExecuteHandler(SelectionSenderType senderType)
        {
            if (isSelectionChanging)
            {
                return false;
            }
            // The same sender as last time passes at any moment. A different sender passes only
            // once the pause has elapsed since the last accepted call.
            if ((DateTime.Now - momentOfChoice).TotalMilliseconds <= AppConstants.ObjectSelectionPause
                && selectionSender != senderType)
            {
                return false;
            }
            // Only an accepted call restarts the pause window and records who sent it.
            momentOfChoice = DateTime.Now;
            selectionSender = senderType;
            return true;
        }

        public void QuantificationWorkbookSelectionSync(IList<ObjectEntityView> tkoObjectsView)
        {
            var currentSelection = TakeoffCurrentSelection;
            // Set before the edits so that handlers fired by this selection change are refused by
            // CanExecuteHandler.
            isSelectionChanging = true;

            currentSelection.BeginEdit();
            currentSelection.Items.Clear();
            currentSelection.Objects.Clear();
            currentSelection.ItemGroups.Clear();
            currentSelection.EndEdit();

            if (tkoObjectsView.Any())
            {
                var tkoItemIdList = tkoObjectsView
                    .Select(x => x.ParentId)
                    .Distinct();

                // On a distinct sequence, equal first and last ids mean there is exactly one
                // parent, so Single below cannot fail. In that case the individual quantity
                // objects are selected as well. With several parents, only the parent items are
                // selected.
                if (tkoItemIdList.First() == tkoItemIdList.Last())
                {
                    currentSelection.Items.Add(tkoItemIdList.Single());
                    currentSelection.Objects.AddRange(tkoObjectsView.Select(x => x.QuantityId));
                }
                else
                {
                    currentSelection.Items.AddRange(tkoItemIdList);
                }
            }
            isSelectionChanging = false;
        }
    }
}
