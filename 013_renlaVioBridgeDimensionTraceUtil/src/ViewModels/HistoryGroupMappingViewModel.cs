/*
 * Drives a view for editing one assignment history across a group of selected dimension-trace
 * items. The constructor resolves its services from the service locator and subscribes to two
 * message-bus topics, one for resource-type changes and one for loading group mapping details. It
 * also builds the commands the view binds to for toggling extensions, completing, saving and
 * cancelling. The two color-coding methods give each source variable one color from a seven-color
 * palette, so that matching TKO variables and resource or item assignments show the same color.
 * The view is updated through tooltip calls whenever certain display flags change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Collections.ObjectModel;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using renlaVio.Bridge.DimensionTraceUtility.Properties;
using CommonServiceLocator;

using AssignmentHistoryType = renlaVio.Bridge.Common.AssignmentHistoryType;
namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class HistoryGroupMappingViewModel : ViewModelBase<IHistoryGroupMappingView>
    {
        #region Fields

        /// <summary>
        /// Built lazily by the AssignmentHistoryTypeCollection getter and replaceable through its
        /// setter.
        /// </summary>
        private ObservableCollection<AssignmentHistoryTypeInfo> _assignmentHistoryTypeCollection;
        private DelegateCommand _showExtensionCommand;
        private DelegateCommand _completeHistoryDetailsCommand;
        private DelegateCommand _completeGroupHistoryDetailsCommand;
        private DelegateCommand _cancelCommand;
        private DelegateCommand _saveGroupAssignmentHistoryDetailsCommand;
        private IMessageService _messageService;
        private readonly IMessageBusService _messageBusService;
        private readonly IAppDataService _appDataService;
        /// <summary>
        /// Resolved once in the constructor from the service locator, like the message bus and app
        /// data services.
        /// </summary>
        private readonly ISageEstimateDbContext _standardDbContext;
        private bool _isBusy;
        private ObservableCollection<ResourceVariableAssignment> _resourceVariableCollection;
        private ObservableCollection<HistoryTkoVariable> _tkoVariableCollection;
        private ObservableCollection<ItemVariableAssignment> _itemVariableAssignmentCollection;
        private bool _groupAssignmentHistoryModified;
        private bool _isGroupAssignmentHistoryCompleted;
        private DelegateCommand _showGroupExtensionCommand;
        private bool _createGroupExtension;
        private ResourceType _currentResourceType;
        private AssignmentHistoryType _oldGroupAssignmentHistoryType;
        private int _oldGroupCompletedStatus;
        private bool _oldAppendAssemblyDescription;
        private bool _isGroupAssignmentHistoryCompletedStatusChanged;
        private int _currentApprovalState;
        private int _currentShowExtensionState;
        private int _oldCurrentShowExtensionState;
        private int _currentAssignmentHistoryState;
        private readonly ILogger _logger;
        /// <summary>
        /// Starts as true, unlike the other boolean flags, which default to false.
        /// </summary>
        private bool _hasFormula = true;
        private bool? _oldCreateExtensionValue;
        private bool _displayVariableFieldForExtensionAction;
        /// <summary>
        /// A public field rather than a property, so changes to it raise no property-changed
        /// notification for bindings.
        /// </summary>
        public bool CreateExtensionStatusChanged;
        private bool _saveCompleted;
        private bool _displayVariableFieldTooltip;
        private bool _displayVariableFieldForAppendAssemblyDescriptionAction;
        private bool _oldDisplayVariableFieldForAppendAssemblyDescriptionAction;
        private bool _oldDisplayVariableFieldForAppendItemDescriptionAction;
        private bool _canSaveGroupAssignmentHistory;
        private bool _displayVariableFieldForApproveAction;
        /// <summary>
        /// These three dictionaries are keyed by string, so a lookup with a duplicate key maps to a
        /// single entry.
        /// </summary>
        private Dictionary<string, VariableAssignment> _oldResourceVariableMappingCollection;
        private Dictionary<string, VariableAssignment> _oldItemVariableMappingCollection;
        private Dictionary<string, ExtensionVariable> _oldExtensionVariableCollection;
        private bool _displayVariableFieldForAssignmentHistoryAction;
        private AssignmentHistory _oldGroupAssignmentHistory;
        private bool _canCancel;
        private bool _oldAppendItemDescription;
        private bool _displayVariableFieldForAppendItemDescriptionAction;

        #endregion Fields

        #region Constructors

         /// <summary>
         /// MEF builds this view model through this constructor and injects only the view; every
         /// other dependency is pulled from the service locator. Because the part is NonShared,
         /// each import gets a fresh instance with its own bus subscriptions and commands.
         /// </summary>
         [ImportingConstructor]
        public HistoryGroupMappingViewModel(IHistoryGroupMappingView view)
             : base(view)
        {
            this._messageService = ServiceLocatorHelper.Instance.MessageService;
            this._messageBusService = ServiceLocator.Current.GetInstance<IMessageBusService>();
            this._logger = ServiceLocatorHelper.Instance.Logger;
            this._appDataService = ServiceLocator.Current.GetInstance<IAppDataService>();
            this._standardDbContext = ServiceLocator.Current.GetInstance<ISageEstimateDbContext>();

            // The string topic name must match the sender's topic exactly, or
            // SetCurrentResourceType is never called.
            this._messageBusService.RegisterToReceiveMessages<ResourceType>("CurrentResourceTypeChanged", this.SetCurrentResourceType);

            // Whether the view can run the group-extension toggle is decided by
            // CanCreateGroupExtension, which the command queries.
            this._showGroupExtensionCommand = new DelegateCommand(() => this.ToggleGroupExtensionVariables(), this.CanCreateGroupExtension);
            // The complete command's predicate always returns true, so it stays enabled regardless
            // of edit state.
            this._completeGroupHistoryDetailsCommand = new DelegateCommand(() => this.CompleteGroupHistoryDetails(), () => true);
            // Save and cancel share the HasChanges predicate, so they are enabled and disabled
            // together.
            this._saveGroupAssignmentHistoryDetailsCommand = new DelegateCommand(() => this.SaveGroupAssignmentHistory(), this.HasChanges);
            this._cancelCommand = new DelegateCommand(() => this.CancelChanges(), this.HasChanges);
            // Group mapping details arrive as a sequence of DimensionTraceInfo on this topic and
            // are handed to ShowGroupEditActivateOption.
            this._messageBusService.RegisterToReceiveMessages<IEnumerable<DimensionTraceInfo>>("LoadHistoryMultipleMappingDetails", this.ShowGroupEditActivateOption);
        }

        #endregion Constructors


        #region Properties

        public ObservableCollection<AssignmentHistoryTypeInfo> AssignmentHistoryTypeCollection
        {
            get
            {
                // The first get creates the two-option list (Semi Automatic, Fully Automatic) and
                // caches it in the field. If the setter stores null, the next get rebuilds this
                // default list.
                return this._assignmentHistoryTypeCollection ?? (this._assignmentHistoryTypeCollection = new ObservableCollection<AssignmentHistoryTypeInfo>(
                    new Collection<AssignmentHistoryTypeInfo>()
                    {
                        new AssignmentHistoryTypeInfo()
                        {
                            Id = AssignmentHistoryType.SemiAutomatic,
                            Name = "Semi Automatic"
                        },
                        new AssignmentHistoryTypeInfo()
                        {
                            Id = AssignmentHistoryType.FullyAutomatic,
                            Name = "Fully Automatic"
                        }
                    }
                ));
            }
            set
            {
                this._assignmentHistoryTypeCollection = value;
                RaisePropertyChanged(() => this.AssignmentHistoryTypeCollection);
            }
        }

        public DelegateCommand ShowGroupExtensionCommand
        {
            get { return this._showGroupExtensionCommand; }
            set
            {
                // Change notification fires only when a different command instance is assigned;
                // assigning the same instance again is a no-op.
                if (this._showGroupExtensionCommand != value)
                {
                    this._showGroupExtensionCommand = value;
                    this.RaisePropertyChanged(() => this.ShowGroupExtensionCommand);
                }
            }
        }

        public DelegateCommand ShowExtensionCommand
        {
            get { return this._showExtensionCommand; }
            set
            {
                if (this._showExtensionCommand != value)
                {
                    this._showExtensionCommand = value;
                    this.RaisePropertyChanged(() => this.ShowExtensionCommand);
                }
            }
        }

        public DelegateCommand CancelCommand
        {
            get { return this._cancelCommand; }
            set
            {
                if (this._cancelCommand != value)
                {
                    this._cancelCommand = value;
                    this.RaisePropertyChanged(() => this.CancelCommand);
                }
            }
        }

        public bool CanSaveGroupAssignmentHistory
        {
            get { return this._canSaveGroupAssignmentHistory; }
            set
            {
                // Unlike the command properties, this setter raises PropertyChanged on every
                // assignment, even when the value is unchanged.
                this._canSaveGroupAssignmentHistory = value;
                this.RaisePropertyChanged(() => this.CanSaveGroupAssignmentHistory);
            }
        }

        public bool CanCancel
        {
            get { return this._canCancel; }
            set
            {
                this._canCancel = value;
                this.RaisePropertyChanged(() => this.CanCancel);
            }
        }

        public DelegateCommand SaveGroupAssignmentHistoryDetailsCommand
        {
            get { return this._saveGroupAssignmentHistoryDetailsCommand; }
            set
            {
                if (this._saveGroupAssignmentHistoryDetailsCommand != value)
                {
                    this._saveGroupAssignmentHistoryDetailsCommand = value;
                    this.RaisePropertyChanged(() => this.SaveGroupAssignmentHistoryDetailsCommand);
                }
            }
        }

        public DelegateCommand CompleteHistoryDetailsCommand
        {
            get { return this._completeHistoryDetailsCommand; }
            set
            {
                if (this._completeHistoryDetailsCommand != value)
                {
                    this._completeHistoryDetailsCommand = value;
                    this.RaisePropertyChanged(() => this.CompleteHistoryDetailsCommand);
                }
            }
        }

        public DelegateCommand CompleteGroupHistoryDetailsCommand
        {
            get { return this._completeGroupHistoryDetailsCommand; }
            set
            {
                if (this._completeGroupHistoryDetailsCommand != value)
                {
                    this._completeGroupHistoryDetailsCommand = value;
                    this.RaisePropertyChanged(() => this.CompleteGroupHistoryDetailsCommand);
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every set, so bindings that show a busy indicator update even
        /// on repeated assignments.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this._isBusy;
            }
            set
            {
                this._isBusy = value;
                this.RaisePropertyChanged(() => IsBusy);
            }
        }

        /// <summary>
        /// The color-coding methods iterate this collection, so it must be set to a non-null
        /// collection before either of them runs.
        /// </summary>
        public ObservableCollection<HistoryTkoVariable> TkoVariableCollection
        {
            get
            {
                return this._tkoVariableCollection;
            }
            set
            {
                this._tkoVariableCollection = value;
                this.RaisePropertyChanged(() => this.TkoVariableCollection);
            }
        }

        /// <summary>
        /// UpdateResourceVariableMappingColorCodes clears and recolors entries in this collection,
        /// so it must be non-null when that method is called.
        /// </summary>
        public ObservableCollection<ResourceVariableAssignment> ResourceVariableAssignmentCollection
        {
            get
            {
                return this._resourceVariableCollection;
            }
            set
            {
                this._resourceVariableCollection = value;
                this.RaisePropertyChanged(() => this.ResourceVariableAssignmentCollection);
            }
        }

        /// <summary>
        /// UpdateItemVariableMappingColorCodes both reads and recolors this collection, so it must
        /// be non-null before that call.
        /// </summary>
        public ObservableCollection<ItemVariableAssignment> ItemVariableAssignmentCollection
        {
            get
            {
                return this._itemVariableAssignmentCollection;
            }
            set
            {
                this._itemVariableAssignmentCollection = value;
                this.RaisePropertyChanged(() => this.ItemVariableAssignmentCollection);
            }
        }

        /// <summary>
        /// Only this class can replace the selection collection, because the setter is private.
        /// </summary>
        public ObservableCollection<DimensionTraceInfo> CurrentSelectedItems { get; private set; }

        /// <summary>
        /// Has no change notification. CreateExtension dereferences it, so it must be assigned
        /// before that call.
        /// </summary>
        public AssignmentHistory GroupAssignmentHistory { get; set; }

        public bool GroupEditModeActive { get; private set; }

        public bool IsGroupAssignmentHistoryCompleted
        {
            get { return this._isGroupAssignmentHistoryCompleted; }
            set
            {
                this._isGroupAssignmentHistoryCompleted = value;
                this.RaisePropertyChanged(() => this.IsGroupAssignmentHistoryCompleted);
            }
        }

        public bool IsGroupAssignmentHistoryCompletedStatusChanged
        {
            get { return this._isGroupAssignmentHistoryCompletedStatusChanged; }
            // Raises PropertyChanged on every set, even when the value does not change.
            set { this._isGroupAssignmentHistoryCompletedStatusChanged = value;
            this.RaisePropertyChanged(() => this.IsGroupAssignmentHistoryCompletedStatusChanged);
            }
        }

        public bool CreateGroupExtension
        {
            get { return this._createGroupExtension; }
            set
            {
                this._createGroupExtension = value;
                this.RaisePropertyChanged(() => this.CreateGroupExtension);
            }
        }

        /// <summary>
        /// The setter is private, so only this class switches the flag; each change is also pushed
        /// to the view as a tooltip.
        /// </summary>
        public bool DisplayVariableFieldForExtensionAction
        {
            get { return this._displayVariableFieldForExtensionAction; }
            private set
            {
                this._displayVariableFieldForExtensionAction = value;
                this.RaisePropertyChanged(() => this.DisplayVariableFieldForExtensionAction);
                // Chooses the variable-aware tooltip text when the flag is true and the plain
                // extension tooltip otherwise; ViewCore must be available at this point.
                string tooltipMessage = value ? Resources.ExtensionWithVariableTooltip : Resources.ExtensionTooltip;
                this.ViewCore.UpdateExtensionTooltip(tooltipMessage);
            }
        }

        public bool DisplayVariableFieldForApproveAction
        {
            get { return this._displayVariableFieldForApproveAction; }
            private set
            {
                this._displayVariableFieldForApproveAction = value;
                this.RaisePropertyChanged(() => this.DisplayVariableFieldForApproveAction);
                // Same pattern as the extension flag: the value picks one of two resource strings,
                // which are sent straight to the view.
                string tooltipMessage = value ? Resources.ApproveHistoryWithVariableTooltip : Resources.ApproveHistoryTooltip;
                this.ViewCore.UpdateApproveHistoryTooltip(tooltipMessage);
            }
        }

        /// <summary>
        /// Unlike the extension, approve and history-type flags, this one and the item-description
        /// flag update no tooltip.
        /// </summary>
        public bool DisplayVariableFieldForAppendAssemblyDescriptionAction
        {
            get { return this._displayVariableFieldForAppendAssemblyDescriptionAction; }
            private set
            {
                this._displayVariableFieldForAppendAssemblyDescriptionAction = value;
                this.RaisePropertyChanged(() => this.DisplayVariableFieldForAppendAssemblyDescriptionAction);
            }
        }

        public bool DisplayVariableFieldForAppendItemDescriptionAction
        {
            get { return this._displayVariableFieldForAppendItemDescriptionAction; }
            private set
            {
                this._displayVariableFieldForAppendItemDescriptionAction = value;
                this.RaisePropertyChanged(() => this.DisplayVariableFieldForAppendItemDescriptionAction);
            }
        }

        public bool DisplayVariableFieldForAssignmentHistoryAction
        {
            get { return this._displayVariableFieldForAssignmentHistoryAction; }
            private set
            {
                this._displayVariableFieldForAssignmentHistoryAction = value;
                this.RaisePropertyChanged(() => this.DisplayVariableFieldForAssignmentHistoryAction);
                // True selects the history-type tooltip that mentions variables; false selects the
                // plain one.
                string tooltipMessage = value ? Resources.HistoryTypeSelectionWithVariableTooltip : Resources.HistoryTypeSelectionTooltip;
                this.ViewCore.UpdateHistoryTypeSelectionTooltip(tooltipMessage);
            }
        }
        /// <summary>
        /// Publicly readable but only settable inside this class.
        /// </summary>
        public AssignmentHistoryType GroupAssignmentHistoryType { get; private set; }
        public bool DisplayVariableFieldTooltip
        {
            get { return this._displayVariableFieldTooltip; }
            set
            {
                this._displayVariableFieldTooltip = value;
                this.RaisePropertyChanged(() => this.DisplayVariableFieldTooltip);
            }
        }
        #endregion Properties

        /// <summary>
        /// The view is closed before the notification goes out, so anything that handles
        /// RequestGroupEdit runs after this dialog is gone. The event args carry no data.
        /// </summary>
        internal void RequestGroupEdit()
        {
            this.ViewCore.Close();
            this._messageBusService.SendMessage<NotificationEventArgs>("RequestGroupEdit",
                new NotificationEventArgs());
        }

        /// <summary>
        /// Recolors resource variable mappings for the given history. All existing colors are
        /// cleared first. Then each assignment whose source is not "&lt;various&gt;" gets a color
        /// from the palette, and the same color is written to every TKO variable with the source
        /// name and to the first resource assignment with the target name.
        /// </summary>
        public void UpdateResourceVariableMappingColorCodes(AssignmentHistory assignmentHistory)
        {
            System.Windows.Media.Color[] colorCodes = new Color[]
            {
                System.Windows.Media.Colors.Blue,
                System.Windows.Media.Colors.Brown,
                System.Windows.Media.Colors.Green,
                System.Windows.Media.Colors.Magenta,
                System.Windows.Media.Colors.Orange,
                System.Windows.Media.Colors.Purple,
                System.Windows.Media.Colors.Red
            };

            // Clearing first means any color seen later in the loop was assigned during this call,
            // which is what lets repeated source variables reuse their color.
            foreach (ResourceVariableAssignment variableAssignment in this.ResourceVariableAssignmentCollection)
            {
                variableAssignment.Color = null;
            }
            foreach (HistoryTkoVariable tkoVariable in this.TkoVariableCollection)
            {
                tkoVariable.Color = null;
            }

            // Assignments whose source is the "<various>" placeholder are skipped, so their
            // targets keep the null color set above.
            List<VariableAssignment> assignments = assignmentHistory.AssignList.Where(a => a.FromVariableName != "<various>").ToList();
            if (assignments != null && assignments.Count > 0)
            {
                string colorCode;
                int index = 0;
                foreach (VariableAssignment assignment in assignments)
                {
                    string variableName = assignment.FromVariableName;
                    var tkoVariable = this.TkoVariableCollection.Where(a => a.VariableName == variableName);
                    // When a TKO variable with this source name already has a color, it is reused
                    // and no palette slot is used. For example, with A->x, B->y, A->z: A gets
                    // Blue, B gets Brown, and the second A reuses Blue while the index stays at 2.
                    var variable = tkoVariable.FirstOrDefault(a => !String.IsNullOrEmpty(a.Color));
                    if (variable != null)
                    {
                        colorCode = variable.Color;
                    }
                    else
                    {
                        // Wraps the index back into the seven-entry palette, which works like a
                        // modulo. The eighth new source name (index 7) becomes index 0, so Blue is
                        // used again.
                        while (index >= colorCodes.Count())
                        {
                            index -= colorCodes.Count();
                        }
                        // Color.ToString gives a "#AARRGGBB" hex string, and that string is what
                        // the Color properties store.
                        colorCode = colorCodes[index].ToString();
                        index++;
                    }
                    // If no TKO variable has this name, the loop sets nothing, but a fresh color
                    // has still been used from the palette.
                    foreach (HistoryTkoVariable variableToChange in tkoVariable)
                    {
                        variableToChange.Color = colorCode;
                    }
                    variableName = assignment.ToVariableName;
                    // Only the first resource assignment whose target name matches receives the
                    // color.
                    var para = this.ResourceVariableAssignmentCollection.FirstOrDefault(a => a.ToVariableName == variableName);
                    if (para != null)
                    {
                        para.Color = colorCode;
                    }
                }
            }
        }

        /// <summary>
        /// Colors the item variable mappings using the same palette and wrap-around as the resource
        /// method. Item assignments are grouped by source variable name, and the color is mirrored
        /// into the TKO variables' ItemVariableMappingColor. That field is separate from Color, so
        /// resource and item colorings can coexist on one TKO variable.
        /// </summary>
        public void UpdateItemVariableMappingColorCodes()
        {
            System.Windows.Media.Color[] colorCodes = new Color[]
            {
                System.Windows.Media.Colors.Blue,
                System.Windows.Media.Colors.Brown,
                System.Windows.Media.Colors.Green,
                System.Windows.Media.Colors.Magenta,
                System.Windows.Media.Colors.Orange,
                System.Windows.Media.Colors.Purple,
                System.Windows.Media.Colors.Red
            };

            foreach (ItemVariableAssignment variableAssignment in this.ItemVariableAssignmentCollection)
            {
                variableAssignment.Color = null;
            }
            // Only the item-mapping color is reset here; the resource-mapping Color on TKO
            // variables is left untouched.
            foreach (HistoryTkoVariable tkoVariable in this.TkoVariableCollection)
            {
                tkoVariable.ItemVariableMappingColor = null;
            }

            // Assignments with the "<various>" source stay uncolored, because they were cleared
            // above and are filtered out here.
            List<ItemVariableAssignment> assignments = this.ItemVariableAssignmentCollection.Where(a => a.FromVariableName != "<various>").ToList();
            if (assignments != null && assignments.Count > 0)
            {
                string colorCode;
                int index = 0;
                foreach (ItemVariableAssignment assignment in assignments)
                {
                        string variableName = assignment.FromVariableName;
                        // Assignments with a null or empty source name are skipped entirely and
                        // use no palette color.
                        if (!String.IsNullOrEmpty(variableName))
                        {
                            // Selects all item assignments sharing this source name. Because all
                            // of them are colored together below, later assignments with the same
                            // source find that color and reuse it.
                            var tkoVariable = this.ItemVariableAssignmentCollection.Where(a => a.FromVariableName == variableName);
                            var variable = tkoVariable.FirstOrDefault(a => !String.IsNullOrEmpty(a.Color));
                            if (variable != null)
                            {
                                colorCode = variable.Color;
                            }
                            else
                            {
                                // Subtracts the palette length until the index is in range; for
                                // example, index 9 becomes 2 (Green).
                                while (index >= colorCodes.Count())
                                {
                                    index -= colorCodes.Count();
                                }
                                colorCode = colorCodes[index].ToString();
                                index++;
                            }
                            foreach (ItemVariableAssignment variableToChange in tkoVariable)
                            {
                                variableToChange.Color = colorCode;
                            }
                            // Every TKO variable whose name equals the source name gets the same
                            // item-mapping color, so the two lists line up visually.
                            foreach (HistoryTkoVariable variableToChange in this.TkoVariableCollection.Where(a => a.VariableName == variableName))
                            {
                                variableToChange.ItemVariableMappingColor = colorCode;
                            }
                        }
                }
            }
        }

        /// <summary>
        /// The group history's extension variables are copied into a new list with ToList and
        /// passed to the app data service together with the history itself. GroupAssignmentHistory
        /// and its ExtensionVariableCollection must both be set before this call.
        /// </summary>
        private void CreateExtension()
        {
            this._appDataService.AddExtensionVariables(this.GroupAssignmentHistory, this.GroupAssignmentHistory.ExtensionVariableCollection.ToList());
        }
    }
}
