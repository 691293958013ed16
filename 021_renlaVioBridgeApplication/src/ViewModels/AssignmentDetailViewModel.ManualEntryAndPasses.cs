/*
 * Handles manual edits typed into the estimating item grid and the commands that move between, add
 * and delete assignment passes. A manual edit enters through SetItemVariableFromManualEntry, which
 * picks a path by line type and item-table membership. It then calls
 * AssignmentManager.SetItemVariableFromManualEntry for one row or for every matching row of a
 * table, and clears header drop info on success. Pass commands first commit pending resource-grid
 * edits and reject invalid mappings before calling AssignmentManager to change passes. They then
 * refresh the assignment context and reset the last-accessed estimating variable. Pass position,
 * queued new-pass requests and the assignment data itself live in AssignmentManager and
 * BridgeAssignment, so this code mostly reads and forwards that shared state.
 */
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Settings;
using System;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using System.Windows.Input;
using ETP = renlaVio.Bridge.Core;
using COMMON = renlaVio.Bridge.Common;
using CORE = renlaVio.Bridge.Core;
using EST = renlaVio.Bridge.EstimatingInterface;
using System.Collections.ObjectModel;
using CommonServiceLocator;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using renlaVio.Bridge.Infrastructure;
using System.Windows.Documents;
using System.Diagnostics.Eventing.Reader;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;

namespace renlaVio.Bridge.Application.ViewModels
{
    public partial class AssignmentDetailViewModel : MainRegionViewModelBase<IAssignmentDetailView>
    {
        #region Public members

        /// <summary>
        /// Returns true when the edit was applied and false when it was rejected, a row refused
        /// manual entry, or no branch handled the row. rowIndex indexes ItemDetailCollection. There
        /// are three paths. The first edits one row: a plain item outside any table, or a table
        /// line whose cell is not mapped to a takeoff variable or gets a non-empty value. The
        /// second handles a LineType.ItemTable row and edits every line of that table. The third
        /// handles a mapped table line with an empty value and edits either this row or all rows
        /// mapped from the same list variable.
        /// </summary>
        public virtual bool SetItemVariableFromManualEntry(int rowIndex, string columnName, string newValue, string oldValue, bool isFillAllColumnEntry)
        {
            var applicationContext = ServiceLocator.Current.GetInstance<IApplicationContext>();
            var estimateContext = BridgeContext.Instance.Bridge?.Estimate?.EstimateContext;

            // While a fill-column run is active, every call is treated as a fill-all entry
            // whatever the caller passed, so AssignmentManager receives the fill flag for each
            // row.
            if (applicationContext.FillColumnInProgress)
            {
                isFillAllColumnEntry = true;
            }

            BridgeAssignmentEstItem assignmentItem = this.BridgeAssignment.ItemDetailCollection[rowIndex];
            // tableName starts as the row's Description, which is the name used when the row is
            // the item-table row itself; table lines overwrite it with ItemTableName further down.
            string tableName = assignmentItem.Description;
            // The cell for the edited column is found by ToVariableName; FirstOrDefault yields
            // null when the row has no such variable.
            VariableAssignment variableAssignment = assignmentItem.VariableAssignmentList.FirstOrDefault(i => i.ToVariableName == columnName);
            // For a table line the single-row path is taken unless the cell is mapped to a takeoff
            // variable and the new value is empty. For example, a mapped cell cleared by a
            // fill-column run goes to the else branch, while a mapped cell given "12" is edited
            // here alone.
            if ((assignmentItem.LineType == EST.LineType.Item && !assignmentItem.IsItemTableLineItem) ||
                (assignmentItem.IsItemTableLineItem && (!variableAssignment.IsMappedToTakeoffVariable || !string.IsNullOrEmpty(newValue))))
            {
                //Item without table or resource under table line item : manual edit should work and drop info should be getting cleared
                if (CanPerformManualEntryForEstItemVariable(variableAssignment, oldValue))
                {
                    string warningMessage;
                    //In case of fill column operation , newValue is empty for item so fetch newName from item.
                    if (Equals(columnName, EST.KnownFieldType.Item) && string.IsNullOrEmpty(newValue))
                    {
                        // A fill-column run passes an empty value for the Item column, so the
                        // display name of this row's estimating resource is used instead; if the
                        // resource is not found, newValue stays empty.
                        var item = estimateContext.GetResourceItem(assignmentItem.EstItemId);
                        if (item != null)
                        {
                            newValue = item.DisplayName;
                        }
                    }
                    // On failure the warning is shown at once in normal editing. During a
                    // fill-column run it is appended to applicationContext.ErrorMessages instead,
                    // which is created on first use, so no dialog appears per row.
                    if (!AssignmentManager.SetItemVariableFromManualEntry(rowIndex, columnName, newValue, oldValue, out warningMessage, isFillAllColumnEntry))
                    {
                        if (!applicationContext.FillColumnInProgress)
                            MessageService.ShowError(warningMessage, "Error");
                        else
                        {
                            if (applicationContext.ErrorMessages == null)
                                applicationContext.ErrorMessages = new Collection<string>();
                            applicationContext.ErrorMessages.Add(warningMessage);
                        }
                        return false;
                    }
                    else
                    {
                        // A successful single-row edit replaces whatever was dropped onto the item
                        // header for this variable, so that drop info is cleared. For a table
                        // line, the table header's drop info for the same column is cleared too.
                        AssignmentManager.ClearItemHeaderDropInfo(variableAssignment);
                        //Remove drops when they are in table
                        if (assignmentItem.IsItemTableLineItem)
                        {
                            tableName = assignmentItem.ItemTableName;
                            AssignmentManager.ClearItemTableHeaderDropInfo(tableName, columnName);
                        }

                        return true;
                    }
                }
            }
            //Else if under item table line item variable is mapped and manual edit is allowed when either tr isn't mapped or manual edit for tr needs to be allowed
            else
            {
                bool isPerformed = true;
                //Item is Line item in item table, manual edit is not allowed if there are other column entries mapped to the same list variable
                if (assignmentItem.LineType == EST.LineType.ItemTable)
                {
                    // For the item-table row itself, tableName keeps the Description value. It is
                    // replaced only when the row is also a table line.
                    if (assignmentItem.IsItemTableLineItem)
                    {
                        tableName = assignmentItem.ItemTableName;
                    }
                    // column records whether every line of the table accepted the edit. It starts
                    // true, so a table with no matching lines still reaches the header clearing
                    // below and returns true.
                    bool column = true;
                    variableAssignment = assignmentItem.VariableAssignmentList.FirstOrDefault(i => i.ToVariableName == columnName);
                    if (variableAssignment != null)
                    {
                        // An empty-mapping colour on the table row's cell is reset to null before
                        // the lines are edited.
                        if (variableAssignment.MapIndicationColor == Constants.EmptyMappingColor)
                        {
                            variableAssignment.MapIndicationColor = null;
                        }
                    }
                    // rowIndex is reused as a running position in ItemDetailCollection. It starts
                    // at -1 and is incremented at the top of each pass, so the first row is 0 and
                    // each AssignmentManager call gets the true index of the line it edits.
                    rowIndex = -1;
                    foreach (var item in this.BridgeAssignment.ItemDetailCollection)
                    {
                        rowIndex++;
                        //Item Table
                        if (item.IsItemTableLineItem && item.ItemTableName == tableName)
                        {
                            // variableAssignment is replaced per line. After the loop it holds the
                            // cell of the last matching line, and that is the cell whose header
                            // drop info is cleared below.
                            variableAssignment = item.VariableAssignmentList.FirstOrDefault(i => i.ToVariableName == columnName);
                            // If any line of the table refuses manual entry, the loop stops with
                            // column false and no header info is cleared. Lines earlier in the
                            // collection have already been updated by then.
                            if (CanPerformManualEntryForEstItemVariable(variableAssignment, oldValue))
                            {
                                // Each line's own current value becomes oldValue, so the manager
                                // compares against that line's previous value rather than the
                                // value from the edited cell.
                                oldValue = variableAssignment.VariableValue;
                                //In case of fill column operation , newValue is empty for item so fetch newName from item.
                                string warningMessage;
                                if (Equals(columnName, EST.KnownFieldType.Item) && string.IsNullOrEmpty(newValue))
                                {

                                    // The name comes from assignmentItem's resource, not the
                                    // looped line's. Once newValue is filled it is no longer
                                    // empty, so later lines keep that same name without looking it
                                    // up again.
                                    var item1 = estimateContext.GetResourceItem(assignmentItem.EstItemId);
                                    if (item1 != null)
                                    {
                                        newValue = item1.DisplayName;
                                    }
                                }
                                // Each matching line is written through AssignmentManager. The
                                // first failure is reported the same way as in the single-row path
                                // and ends the method with false.
                                column = AssignmentManager.SetItemVariableFromManualEntry(rowIndex, columnName, newValue, oldValue, out warningMessage, isFillAllColumnEntry);

                                if (!column)
                                {
                                    if (!applicationContext.FillColumnInProgress)
                                        MessageService.ShowError(warningMessage, "Error");
                                    else
                                    {
                                        if (applicationContext.ErrorMessages == null)
                                            applicationContext.ErrorMessages = new Collection<string>();
                                        applicationContext.ErrorMessages.Add(warningMessage);
                                    }
                                    return false;
                                }
                            }
                            else
                            {
                                column = false;
                                break;
                            }
                        }
                    }
                    // Only when every matching line accepted the edit are the header drop infos
                    // cleared. For fill-all entries, the new value is also recorded as a
                    // fill-column entry under the table name.
                    if (column)
                    {
                        AssignmentManager.ClearItemHeaderDropInfo(variableAssignment);
                        AssignmentManager.ClearItemTableHeaderDropInfo(tableName, columnName);
                        if (isFillAllColumnEntry)
                        {
                            AssignmentManager.AddFillColumnEntry(columnName, newValue, tableName);
                        }
                    }

                    return column;
                }
                else if (assignmentItem.IsItemTableLineItem)
                {
                    //TR is mapped to list , need to evaluate other column entries where the list variable is mapped                    
                    if (assignmentItem.IsItemTableLineItem)
                    {
                        // Reaching here means the row is a table line whose cell is mapped to a
                        // takeoff variable and the new value is empty.
                        tableName = assignmentItem.ItemTableName;
                    }
                    // allowManualEdit is what this path returns. It becomes false only when a line
                    // refuses or a manager call fails, so when neither happens the path returns
                    // true.
                    bool allowManualEdit = true;
                    bool areOtherColEntriesMappedToSameList = false;
                    var toVarName = string.Empty;
                    // Only the out value is used here; the bool result is discarded. toVarName is
                    // compared with each cell's FromVariableName to decide which rows share the
                    // list mapping.
                    AssignmentManager.CanClearItemTableHeaderDropInfo(tableName, columnName, out toVarName);

                    // A non-empty toVarName that differs from this cell's source variable means
                    // this cell is mapped from a different list than the column's other entries,
                    // so only this row is edited. An empty toVarName, or a matching one, sends
                    // control to the loop over all table lines.
                    if (!string.IsNullOrEmpty(toVarName) && variableAssignment.FromVariableName != toVarName)
                    {
                        areOtherColEntriesMappedToSameList = true;
                    }
                    if (areOtherColEntriesMappedToSameList)
                    {
                        if (CanPerformManualEntryForEstItemVariable(variableAssignment, oldValue))
                        {
                            string warningMessage;
                            //In case of fill column operation , newValue is empty for item so fetch newName from item.
                            if (Equals(columnName, EST.KnownFieldType.Item))
                            {
                                var item = estimateContext.GetResourceItem(assignmentItem.EstItemId);
                                if (item != null)
                                {
                                    newValue = item.DisplayName;
                                }
                            }
                            allowManualEdit =
                                 AssignmentManager.SetItemVariableFromManualEntry(rowIndex, columnName, newValue, oldValue, out warningMessage, isFillAllColumnEntry);

                            if (!allowManualEdit)
                            {
                                if (!applicationContext.FillColumnInProgress)
                                    MessageService.ShowError(warningMessage, "Error");
                                else
                                {
                                    if (applicationContext.ErrorMessages == null)
                                        applicationContext.ErrorMessages = new Collection<string>();
                                    applicationContext.ErrorMessages.Add(warningMessage);
                                }
                                return false;
                            }
                            else
                            {
                                // After a successful edit of the Item column, the resource is
                                // fetched again and its display name compared with newValue,
                                // ignoring case in the current culture. Only when they match is
                                // the link marked for re-evaluation and the item collection
                                // rebuilt with InitializeItemCollection(true).
                                AssignmentManager.ClearItemHeaderDropInfo(variableAssignment);
                                if (Equals(columnName, EST.KnownFieldType.Item))
                                {
                                    // If the resource is not found, itemName stays empty, so the
                                    // match below holds only when newValue is also empty.
                                    var itemName = string.Empty;
                                    //if update from manual edit fails, item will still be of old resource id due to which name value will be old and not equal to one in variable , hence we are refreshing item 
                                    var item = estimateContext.GetResourceItem(assignmentItem.EstItemId);
                                    if (item != null)
                                    {
                                        itemName = item.DisplayName;
                                    }
                                    if (string.Equals(itemName, newValue, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        variableAssignment.ReEvaluateLink = true;
                                        InitializeItemCollection(true);
                                    }
                                }
                                return true;
                            }
                        }
                    }
                    else  //this piece of code will perform manual edit  for other rows under table
                    {
                        // Same running-index scheme as the item-table path: -1 before the loop,
                        // incremented first, so each manager call receives the real collection
                        // index.
                        rowIndex = -1;
                        foreach (var item in this.BridgeAssignment.ItemDetailCollection)
                        {
                            rowIndex++;
                            //Item Table
                            if (item.IsItemTableLineItem && item.ItemTableName == tableName)
                            {
                                variableAssignment = item.VariableAssignmentList.FirstOrDefault(i => i.ToVariableName == columnName);
                                // Only lines whose cell is mapped from toVarName are edited; other
                                // lines of the same table are skipped. When toVarName is empty,
                                // this matches cells whose FromVariableName is the empty string.
                                if (variableAssignment.FromVariableName == toVarName)
                                {
                                    if (CanPerformManualEntryForEstItemVariable(variableAssignment, oldValue))
                                    {
                                        oldValue = variableAssignment.VariableValue;
                                        string warningMessage;
                                        //In case of fill column operation , newValue is empty for item so fetch newName from item.
                                        if (Equals(columnName, EST.KnownFieldType.Item))
                                        {
                                            // Unlike the item-table path, the Item name here comes
                                            // from each looped line's own resource.
                                            var item1 = estimateContext.GetResourceItem(item.EstItemId);
                                            if (item1 != null)
                                            {
                                                newValue = item1.DisplayName;
                                            }
                                        }
                                        allowManualEdit = AssignmentManager.SetItemVariableFromManualEntry(rowIndex, columnName, newValue, oldValue, out warningMessage, isFillAllColumnEntry);

                                        // A successful line continues to the next row. A failed
                                        // one reports its warning the same way as the other paths
                                        // and returns false at once.
                                        if (allowManualEdit)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            if (!applicationContext.FillColumnInProgress)
                                                MessageService.ShowError(warningMessage, "Error");
                                            else
                                            {
                                                if (applicationContext.ErrorMessages == null)
                                                    applicationContext.ErrorMessages = new Collection<string>();
                                                applicationContext.ErrorMessages.Add(warningMessage);
                                            }
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        // A line that refuses manual entry stops the loop. The
                                        // header drop info is then left in place and false is
                                        // returned.
                                        allowManualEdit = false;
                                        break;
                                    }
                                }
                            }
                        }
                        // The header drop info is cleared only after every line mapped from the
                        // same variable was updated. The cell used is the last one edited.
                        if (allowManualEdit)
                        {
                            AssignmentManager.ClearItemHeaderDropInfo(variableAssignment);
                            AssignmentManager.ClearItemTableHeaderDropInfo(tableName, columnName);
                        }
                    }
                    return allowManualEdit;

                }
            }
            // Reached when the single-row path's CanPerformManualEntryForEstItemVariable refuses.
            // Also reached for a row that is neither a plain item, the item-table row nor a table
            // line.
            return false;
        }
        public void RefreshItemDetails()
        {            
            // Delegates entirely to AssignmentManager.AddNewItems; the view model adds no work of
            // its own.
            AssignmentManager.AddNewItems();
        }

        /// <summary>
        /// While an assignment is in progress, returns the default notes of the first resource in
        /// ResourceCollection, asking for item notes when the assignment's resource type is Item.
        /// Otherwise returns an empty string.
        /// </summary>
        public object GetResourceDefaultNotes()
        {
            if (AssignmentInProgress)
            {
                var resourceTree = BridgeAssignment.ResourceCollection.FirstOrDefault();
                var assemblyResourceTreeId = resourceTree.ResourceId;

                return renlaVio.Bridge.Core.BridgeContext.Instance.Bridge.Estimate.EstimateContext.GetResourceDefaultNotes(assemblyResourceTreeId,
                    BridgeAssignment.ResourceType == COMMON.ResourceType.Item);
            }

            return string.Empty;
        }
        /// <summary>
        /// Answers a notification request by completing it with the result of
        /// CanClearItemTableHeaderDropInfo for the requested table and column.
        /// </summary>
        void OnCanClearItemTableHeaderDropInfo(object sender, NotificationEventArgs<CanClearItemTableHeaderDropInfoRequest, bool> e)
        {
            if (CanClearItemTableHeaderDropInfo(e.Data.ItemTableName, e.Data.ColumnName))
                e.Completed(true);
            else
                e.Completed(false);
        }
        public bool CanClearItemTableHeaderDropInfo(string itemTableName, string columnName)
        {
            string firstEntryVarName = string.Empty;
            // The out variable name is discarded; callers here only need the yes/no answer.
            return AssignmentManager.CanClearItemTableHeaderDropInfo(itemTableName, columnName, out firstEntryVarName);
        }

        #endregion

        #region Navigation

        #region Public properties

        public DelegateCommand GoToFirstPassCommand { get; set; }
        public DelegateCommand GoToPreviousPassCommand { get; set; }
        public DelegateCommand GoToNextPassCommand { get; set; }
        public DelegateCommand GoToLastPassCommand { get; set; }
        public DelegateCommand AddPassCommand { get; set; }
        public DelegateCommand DeletePassCommand { get; set; }

        /// <summary>
        /// True only when the assignment has two or more passes; with zero or one pass it is false.
        /// </summary>
        public bool CanDisplayPaginator
        {
            get
            {
                if (this.BridgeAssignment.AssignmentPassCollection.Count > 1)
                {
                    return true;
                }
                return false;
            }
        }

        public virtual string DeletePassToolTip
        {
            get
            {
                // The text matches DeletePass: holding Ctrl while deleting removes all passes, or
                // cancels the assignment outside review mode.
                return (@"Delete this pass – If you hold the CTRL key down while pressing this button ALL PASSES will be deleted and the assignment will be canceled.");
            }
        }

        /// <summary>
        /// Stored in AssignmentManager, not in this view model, so other users of the manager see
        /// the same setting.
        /// </summary>
        public bool IncludeLastPass
        {
            get { return AssignmentManager.IncludeLastPass; }
            set
            {
                AssignmentManager.IncludeLastPass = value;
            }
        }

        protected int CurrentPassIndex
        {
            get { return AssignmentManager.CurrentPassIndex; }
        }

        /// <summary>
        /// With no queued new-pass requests, a collection of three or more passes counts one less
        /// and one or two passes count as they are. For example, 3 passes give 2 and 2 passes give
        /// 2. With queued requests, the count is passes plus queued, so 2 passes and 1 queued
        /// request give 3. A missing assignment or pass collection gives 0.
        /// </summary>
        public virtual int SubmittedPassCount
        {
            get
            {
                if (this.BridgeAssignment != null && this.BridgeAssignment.AssignmentPassCollection != null)
                {
                    if (AssignmentManager.NewPassRequestInQueue.Count == 0)
                    {
                        if (this.BridgeAssignment.AssignmentPassCollection.Count > 2)
                        {
                            return this.BridgeAssignment.AssignmentPassCollection.Count - 1;
                        }
                        else
                        {
                            return this.BridgeAssignment.AssignmentPassCollection.Count;
                        }
                    }
                    else
                    {
                        return this.BridgeAssignment.AssignmentPassCollection.Count + AssignmentManager.NewPassRequestInQueue.Count;
                    }
                }
                else
                {
                    return 0;
                }
            }
        }

        public virtual string PageInfo
        {
            get
            {
                // A missing assignment or pass collection falls back to the fixed one-of-one
                // label.
                if (this.BridgeAssignment == null || this.BridgeAssignment.AssignmentPassCollection == null)
                {
                    return renlaVio.Bridge.Common.Properties.Resources.Pass1of1Label;
                }
                else
                {
                    int totalCount;
                    // The total shown depends on the queue. With a single pass that uses a queued
                    // pending takeoff, the total is 1 + queued - 1, so 2 queued requests give 2.
                    // With a single pass and queued requests, it is 1 + queued. With a single pass
                    // and no queue, it is 0. With several passes, no queue and a last pass not
                    // pending, it is count - 1, so 4 passes show 3. Any other case gives count +
                    // queued.
                    if(AssignmentManager.BridgeAssignment.AssignmentPassCollection.Count == 1)
                    {                        
                        if (CurrentPass.UsesQueueudTkoPendingForSubmission)
                        {
                            totalCount = AssignmentManager.BridgeAssignment.AssignmentPassCollection.Count + AssignmentManager.NewPassRequestInQueue.Count-1;
                        }
                        else if(AssignmentManager.NewPassRequestInQueue.Count > 0)
                        {
                            totalCount = AssignmentManager.BridgeAssignment.AssignmentPassCollection.Count + AssignmentManager.NewPassRequestInQueue.Count;
                        }
                        else
                        {
                            totalCount = 0;
                        }
                    }
                    else
                    {       
                        if (AssignmentManager.NewPassRequestInQueue.Count == 0 && !AssignmentManager.BridgeAssignment.AssignmentPassCollection[AssignmentManager.BridgeAssignment.AssignmentPassCollection.Count-1].UsesQueueudTkoPendingForSubmission)
                        {
                            totalCount = AssignmentManager.BridgeAssignment.AssignmentPassCollection.Count + AssignmentManager.NewPassRequestInQueue.Count-1;
                        }
                        else
                        {
                            totalCount = AssignmentManager.BridgeAssignment.AssignmentPassCollection.Count + AssignmentManager.NewPassRequestInQueue.Count;
                        }
                    }    
                    // CurrentPassIndex is zero-based, so one is added for the displayed position:
                    // index 0 with a total of 3 formats as the first of 3.
                    return string.Format(renlaVio.Bridge.Common.Properties.Resources.Pass0of1Label, CurrentPassIndex + 1, totalCount);
                }
            }
        }

        public BridgeAssignmentPass CurrentPass
        {
            get { return AssignmentManager.CurrentPass; }
        }

        #endregion

        protected virtual bool CanAddPass
        {
            get
            {
                return AssignmentManager.CanAddPass;
            }
        }

        #region Private Navigation Methods

        //command method
        bool CanGoToFirstPass()
        {
            // Without an assignment or pass collection the command is disabled. Otherwise it is
            // enabled whenever the manager is not already at index 0.
            if (this.BridgeAssignment == null || this.BridgeAssignment.AssignmentPassCollection == null)
            {
                return false;
            }
            else
            {
                return AssignmentManager.CurrentPassIndex != 0;
            }
        }

        //command method
        protected virtual void GoToFirstPass()
        {
            // Every navigation command follows this order. Pending resource-grid edits are
            // committed first, and a failed commit cancels the move. Navigation is blocked when
            // the current pass has invalid resource mappings, or when the assignment has invalid
            // item mappings outside review mode. After the move, the context is refreshed, the
            // last-accessed variable index is reset and the focused takeoff object is updated.
            if (!CommitResourceVarPendingChanges()) return;

            if ((CurrentPass.InvalidResourceVariableMappingExists()) ||
                (this.BridgeAssignment.InvalidItemVariableMappingExists() && !IsAssignmentInReviewMode))
            {
                MessageService.ShowError(renlaVio.Bridge.Common.Properties.Messages.E057,
                                            renlaVio.Bridge.Common.Properties.Messages.C016);
                return;
            }


            // The move itself is done by AssignmentManager, which owns the current pass index that
            // CurrentPass and CurrentPassIndex read.
            AssignmentManager.NavigateToPass(0);

            this.OnAssignmentContextChanged();
            // (-1, -1) resets the remembered estimating variable position, because its row and
            // column belonged to the pass just left.
            SetLastAccessedEstVariableIndex(-1, -1);
            this.UpdateFocusingTakeoffObject();
        }

        //command method
        bool CanGoToLastPass()
        {
            if (this.BridgeAssignment == null || this.BridgeAssignment.AssignmentPassCollection == null)
            {
                return false;
            }

            // With an empty collection there is no last pass, so the command is disabled. With 3
            // passes it is enabled unless the current index is already 2.
            var count = this.BridgeAssignment.AssignmentPassCollection.Count;
            if (count == 0) return false;

            return !(AssignmentManager.CurrentPassIndex == count - 1);
        }

        //command method
        protected virtual  bool GoToLastPass()
        {
            if (!CommitResourceVarPendingChanges()) return false;

            if ((CurrentPass.InvalidResourceVariableMappingExists()) ||
                (this.BridgeAssignment.InvalidItemVariableMappingExists() && !IsAssignmentInReviewMode))
            {
                MessageService.ShowError(renlaVio.Bridge.Common.Properties.Messages.E057,
                                            renlaVio.Bridge.Common.Properties.Messages.C016);
                return false;
            }

            var count = this.BridgeAssignment.AssignmentPassCollection.Count;
            AssignmentManager.NavigateToPass(count - 1);


            this.OnAssignmentContextChanged();
            SetLastAccessedEstVariableIndex(-1, -1);
            this.UpdateFocusingTakeoffObject();
            return true;
        }

        //command method
        bool CanGoToNextPass()
        {
            if (this.BridgeAssignment == null || this.BridgeAssignment.AssignmentPassCollection == null)
            {
                return false;
            }
            else
            {
                var count = this.BridgeAssignment.AssignmentPassCollection.Count;
                if (count == 0) return false;

                // Enabled only while a later pass exists: with 3 passes, indexes 0 and 1 allow it
                // and index 2 does not.
                return AssignmentManager.CurrentPassIndex < count - 1;
            }
        }

        //command method
        protected virtual void GoToNextPass()
        {
            if (!CommitResourceVarPendingChanges()) return;

            if ((CurrentPass.InvalidResourceVariableMappingExists()) ||
                (this.BridgeAssignment.InvalidItemVariableMappingExists() && !IsAssignmentInReviewMode))
            {
                MessageService.ShowError(renlaVio.Bridge.Common.Properties.Messages.E057,
                                            renlaVio.Bridge.Common.Properties.Messages.C016);
                return;
            }

            // The bound is checked again here, so a direct call at the last pass passes validation
            // but then does nothing.
            if (this.CurrentPassIndex < this.BridgeAssignment.AssignmentPassCollection.Count - 1)
            {
                AssignmentManager.NavigateToPass(this.CurrentPassIndex + 1);
                this.OnAssignmentContextChanged();
                SetLastAccessedEstVariableIndex(-1, -1);
                this.UpdateFocusingTakeoffObject();
            }
        }

        //command method
        bool CanGoToPreviousPass()
        {
            if (this.BridgeAssignment == null || this.BridgeAssignment.AssignmentPassCollection == null)
            {
                return false;
            }
            else
            {
                var count = this.BridgeAssignment.AssignmentPassCollection.Count;
                if (count == 0) return false;

                // Enabled for any index other than 0 in a non-empty collection.
                return AssignmentManager.CurrentPassIndex != 0;
            }
        }

        //command method
        protected virtual void GoToPreviousPass()
        {
            if (!CommitResourceVarPendingChanges()) return;

            if ((CurrentPass.InvalidResourceVariableMappingExists()) ||
                (this.BridgeAssignment.InvalidItemVariableMappingExists() && !IsAssignmentInReviewMode))
            {
                MessageService.ShowError(renlaVio.Bridge.Common.Properties.Messages.E057,
                                            renlaVio.Bridge.Common.Properties.Messages.C016);
                return;
            }
            // Guards direct calls at the first pass, which would otherwise ask for index -1.
            if (this.CurrentPassIndex > 0)
            {
                AssignmentManager.NavigateToPass(this.CurrentPassIndex - 1);
                this.OnAssignmentContextChanged();
                SetLastAccessedEstVariableIndex(-1, -1);
                this.UpdateFocusingTakeoffObject();
            }
        }

        protected bool GoToPassByIndex(int passIndex, bool loadingAssignment = false)
        {
            // An empty collection or an index past the end returns false without any commit. With
            // 3 passes, index 3 is rejected.
            if ((BridgeAssignment.AssignmentPassCollection.Count == 0) || (passIndex > BridgeAssignment.AssignmentPassCollection.Count - 1))
            {
                return false;
            }

            // A failed commit returns true here even though no navigation happened.
            if (!CommitResourceVarPendingChanges()) return true;
            //New requirement for preview assignment scenario
            if (IsAssignmentInReviewMode && CurrentPass.InvalidResourceVariableMappingExists())
            {
                MessageService.ShowError(renlaVio.Bridge.Common.Properties.Messages.E057,
                                            renlaVio.Bridge.Common.Properties.Messages.C016);
                return false;
            }

            AssignmentManager.NavigateToPass(passIndex);

            this.OnAssignmentContextChanged();
            SetLastAccessedEstVariableIndex(-1, -1);
            return true;
        }
        #endregion

        #region Public Methods
        //command method
        protected virtual bool AddPass()
        {
            // A wait cursor is shown through both the WinForms cursor and
            // Application.UseWaitCursor, and DoEvents lets it paint before the work starts. Every
            // exit from this method restores the saved cursor and clears UseWaitCursor the same
            // way.
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            System.Windows.Forms.Application.UseWaitCursor = true;
            System.Windows.Forms.Application.DoEvents();
            if (!CommitResourceVarPendingChanges())
            {
                Cursor.Current = current;
                System.Windows.Forms.Application.UseWaitCursor = false;
                System.Windows.Forms.Application.DoEvents();
                return false;
            }

            // Adding a pass commits pending edits in both the resource grid and the item grid.
            // Either failure cancels the add.
            if (!CommitItemVarPendingChanges())
            {
                Cursor.Current = current;
                System.Windows.Forms.Application.UseWaitCursor = false;
                System.Windows.Forms.Application.DoEvents();
                return false;
            }

            string errorMessage;
            // Holding either Ctrl key submits every queued pass instead of adding a new one.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                bool isPassAdded = AssignmentManager.SubmitAllQueuedPasses(out errorMessage);
                if (isPassAdded)
                {
                    //All passes are submitted , after submission we just needed to remove the Queued Passes from grid .So go to previous pass.
                    this.GoToPreviousPass();
                }
                // A submission error refreshes the context and shows the manager's message wrapped
                // in E046, then returns false. This happens even when some passes were submitted
                // and the view already moved back a pass.
                if (!String.IsNullOrEmpty(errorMessage))
                {
                    this.OnAssignmentContextChanged();
                    MessageService.ShowError(String.Format(renlaVio.Bridge.Common.Properties.Messages.E046, Environment.NewLine, errorMessage), "Error");
                    Cursor.Current = current;
                    System.Windows.Forms.Application.UseWaitCursor = false;
                    System.Windows.Forms.Application.DoEvents();
                    return false;
                }
            }
            else
            {
                // Here the item mapping check applies in every mode, unlike navigation, which
                // skips it in review mode.
                if (CurrentPass.InvalidResourceVariableMappingExists() || this.BridgeAssignment.InvalidItemVariableMappingExists())
                {
                    MessageService.ShowError(renlaVio.Bridge.Common.Properties.Messages.E057, renlaVio.Bridge.Common.Properties.Messages.C016);
                    Cursor.Current = current;
                    System.Windows.Forms.Application.UseWaitCursor = false;
                    System.Windows.Forms.Application.DoEvents();
                    return false;
                }

                // AddPass reports problems only through errorMessage. On an error the view is told
                // which resource variable to mark, using the index the manager recorded, before
                // the message is shown.
                AssignmentManager.AddPass(out errorMessage);
                this.UpdateFocusingTakeoffObject();
                if (!String.IsNullOrEmpty(errorMessage))
                {
                    base.ViewCore.SetErrorVariableIndex(AssignmentManager.ErrorResourceVariableIndex);
                    MessageService.ShowError(errorMessage, "Error");
                    Cursor.Current = current;
                    System.Windows.Forms.Application.UseWaitCursor = false;
                    System.Windows.Forms.Application.DoEvents();
                    return false;
                }

                // The warning is shown only when all of these hold: an assembly assignment,
                // select-at-takeoff items present, the manager reporting they cannot be selected
                // at takeoff, and the user setting still enabled. Choosing the do-not-show option
                // turns that setting off, so the warning does not appear again.
                if (AssignmentManager.BridgeAssignment.ResourceType == COMMON.ResourceType.Assembly && AssignmentManager.HasSelectAtTakeoffItems() && !AssignmentManager.CanSelectItemsAtTakeoff() && BridgeContext.Instance.BridgeSettings.User.ShowWarningForSelectAtTakeoffDefaults)
                {

                    MessageService.ShowWarning(this, COMMON.Properties.Messages.W066, "Warning", true, String.Empty, MessageBoxButton.OK, false, true);
                    if (MessageService.IsDoNotShowMessageOptionSelected)
                    {
                        BridgeContext.Instance.BridgeSettings.User.ShowWarningForSelectAtTakeoffDefaults = false;
                    }
                }

            }



            // Both the normal add and a successful Ctrl submission end here with a context refresh
            // and the cursor restored.
            this.OnAssignmentContextChanged();
            Cursor.Current = current;
            System.Windows.Forms.Application.UseWaitCursor = false;
            System.Windows.Forms.Application.DoEvents();
            return true;
        }

        
        protected virtual bool CanDeletePass
        {
            get
            {
                return AssignmentManager.CanDeletePass;
            }
        }

        //command method
        public virtual void DeletePass(bool all = false)
        {
            bool isPassDeleted = false;
            if (all ||
                (Keyboard.IsKeyDown(global::System.Windows.Input.Key.LeftCtrl) || Keyboard.IsKeyDown(global::System.Windows.Input.Key.RightCtrl)))
            {
                if (IsAssignmentInReviewMode)
                {
                    CommitResourceVarPendingChanges();
                    CommitItemVarPendingChanges();

                    isPassDeleted = AssignmentManager.DeleteAllPasses();
                }
                else
                {
                    CancelAssignment(false);
                    return;//No need to raise assignment context chanegd as it will be taken care in cancel method

                }

            }
            else
            {
                CommitResourceVarPendingChanges();
                CommitItemVarPendingChanges();

                isPassDeleted = AssignmentManager.DeletePass(false);
            }

            // The context and the secondary takeoff collection are refreshed only when the manager
            // reports that a deletion happened.
            if (isPassDeleted)
            {
                this.OnAssignmentContextChanged();
                this.OnSecondaryTkoCollectionChanged();
            }


        }
        #endregion


        # region [ Commit changes in resource & item grid ]


        protected bool CommitResourceVarPendingChanges()
        {
            // The failure flag is cleared, then read right after the view commits. Only a failure
            // recorded while that commit runs makes this return false.
            _isEditingResourceVariableFailed = false;

            this.ViewCore.CommitAnyPendingInResourceGrid();

            if (_isEditingResourceVariableFailed)
            {
                return false;
            }

            return true;
        }



        #endregion

        #region [ Duplicate Assembly Check ]

        /// <summary>
        /// Returns true when no past assignment exists for this resource and type on the current
        /// primary takeoff object. Otherwise the user is asked, and true is returned only for a Yes
        /// answer.
        /// </summary>
        public bool CanAddNewResource(ResourceItemTreeRecord resourceItem)
        {
            var resourceId = resourceItem.ResourceId;
            var itemType = resourceItem.IsItem ? COMMON.ResourceType.Item : COMMON.ResourceType.Assembly;
            if (AssignmentManager.CheckIfPastAssignmentExists(CurrentPass.PrimaryTakeoffObject, resourceId, itemType, false))
            {

                MessageBoxResult result = MessageBoxResult.No;
                // W076 names the primary takeoff object in the question. When there is none, W030
                // is used with only the resource kind, "Item" or "Assembly".
                if (CurrentPass.PrimaryTakeoffObject != null)
                {
                    result = MessageService.ShowYesNoQuestion(System.Windows.Application.Current.MainWindow, string.Format(COMMON.Properties.Messages.W076, CurrentPass.PrimaryTakeoffObject.Description, itemType == COMMON.ResourceType.Item ? "Item" : "Assembly"), renlaVio.Bridge.Common.Properties.Messages.C009, false, MessageBoxButton.YesNo, MessageBoxImage.Question);
                }
                else
                {
                    result = MessageService.ShowYesNoQuestion(System.Windows.Application.Current.MainWindow, string.Format(COMMON.Properties.Messages.W030, itemType == COMMON.ResourceType.Item ? "Item" : "Assembly"), renlaVio.Bridge.Common.Properties.Messages.C009, false, MessageBoxButton.YesNo, MessageBoxImage.Question);
                }

                return result == MessageBoxResult.Yes;
            }

            return true;
        }

        #endregion
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, including when the value does not
        /// change.
        /// </summary>
        public bool IsEstResourceGridHeaderInEditMode
        {
            get
            {
                return this._isEstResourceGridHeaderInEditMode;
            }
            set
            {
                this._isEstResourceGridHeaderInEditMode = value;
                this.RaisePropertyChanged(() => IsEstResourceGridHeaderInEditMode);
            }
        }
        /// <summary>
        /// Read-only exposure of the stored id; nothing in this part of the class changes it.
        /// </summary>
        public int CurrentAssemblyResourceTreeId
        {
            get
            {
                return this._currentAssemblyResourceTreeId;
            }
        }
        public bool IsAssemblyTakeoffInProgress
        {
            get { return this._isAssemblyTakeoffInProgress; }
            // Turning takeoff off also leaves header edit mode. The CanEditAssemblyName change is
            // raised alongside so bindings on it re-read its value.
            set
            {
                this._isAssemblyTakeoffInProgress = value;
                if (!value)
                    IsEstResourceGridHeaderInEditMode = false;
                RaisePropertyChanged(() => IsAssemblyTakeoffInProgress);
                RaisePropertyChanged(() => CanEditAssemblyName);
            }
        }

        /// <summary>
        /// Always true at this level. It is virtual, so derived view models can restrict editing of
        /// resource variable values.
        /// </summary>
        public virtual bool CanEditResourceVariableValue
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
