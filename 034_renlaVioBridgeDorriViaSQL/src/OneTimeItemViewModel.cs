/*
 * Backs the one-time item dialog. It holds the item being edited, the cost categories taken from
 * its check flags, the unit list, and an optional item code for saving to the standard database.
 * Load must be called with the estimate context first, because LoadUnits, AddUnit, AddItem and
 * SelectPhaseCode all read that context. Validate rebuilds the categories, checks the item code
 * when saving is requested, writes the item through the context and reports the item's validity to
 * a callback. SelectPhaseCode opens the phase listing dialog and copies the chosen phase and group
 * phase codes into the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Waf.Applications.Services;
using System.Waf.Applications;
using System.ComponentModel.Composition;
using CommonServiceLocator;
using DorriVia.Data;
using renlaVio.Bridge.DorriVia.SQL.Properties;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.DorriVia.SQL.Resources;
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.DorriVia.SQL
{

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(OneTimeItemViewModel))]
    internal class OneTimeItemViewModel : ViewModelBase<IOneTimeItemView>
    {
        #region FIELDS

        private OneTimeItemDto _oneTimeItem;
        private readonly List<CostCategory> _categories;
        private readonly IMessageService _messageService;
        /// <summary>
        /// Null until Load assigns it.
        /// </summary>
        private SageEstimateContext _estimateContext;
        private ObservableCollection<EstDropDownItem> _unitCollection;
        private string _itemCode;
        private bool _saveToEstimatingDatabase;

        #endregion



        #region CONSTRUCTORS

        [ImportingConstructor]
        public OneTimeItemViewModel(IOneTimeItemView view)
            : base(view)
        {
            this.OneTimeItem = new OneTimeItemDto();
            this._categories = new List<CostCategory>();
            this._messageService = ServiceLocator.Current.GetInstance<IMessageService>();
        }

        #endregion


        public OneTimeItemDto OneTimeItem
        {
            get { return _oneTimeItem; }
            set
            {
                _oneTimeItem = value;
                RaisePropertyChanged(() => OneTimeItem);
            }
        }

        public bool SaveToEstimatingDatabase
        {
            get { return _saveToEstimatingDatabase; }
            set
            {
                _saveToEstimatingDatabase = value;
                RaisePropertyChanged(() => SaveToEstimatingDatabase);
            }
        }

        public string ItemCode
        {
            get { return _itemCode; }
            set
            {
                _itemCode = value;
                RaisePropertyChanged(() => ItemCode);
            }
        }

        

        /// <summary>
        /// Always the same list instance; GenerateCategoriesCode clears and refills it in place,
        /// and a plain List raises no change notifications.
        /// </summary>
        public List<CostCategory> Categories
        {
            get
            {
                return this._categories;
            }
        }

        public ObservableCollection<EstDropDownItem> UnitCollection
        {
            get { return _unitCollection; }
            set
            {
                _unitCollection = value;
                RaisePropertyChanged(() => UnitCollection);
            }
        }

        #region METHODS


        public void Validate(Action<bool> validated)
        {
            // Validation is switched on before IsValid is read below.
            OneTimeItem.IsValidationEnabled = true;
            GenerateCategoriesCode();

            // The category check comes first. With no cost type ticked, W002 is shown and the
            // result is false even if every other field is valid.
            if (!this._categories.Any())
            {
                _messageService.ShowWarning(Messages.W002, "Warning");
                validated(false);
                return;
            }

            if (OneTimeItem.IsValid && SaveToEstimatingDatabase)
            {
                // A code of only spaces counts as empty. ItemCode is reset to empty so the box
                // shows as cleared.
                if (string.IsNullOrEmpty(ItemCode?.Trim()))
                {
                    _messageService.ShowWarning("Please enter Item Code", "Warning");
                    ItemCode = string.Empty;
                    validated(false);
                    return;
                }
                
            }

            // Stays true when nothing is saved, so the callback then gets just IsValid.
            var addSuccess = true; 

            if (OneTimeItem.IsValid && SaveToEstimatingDatabase)
            {
                addSuccess = AddItem();
            }

            // When AddItem fails, it has already shown the error and the callback is never
            // invoked, so the dialog stays open.
            if (addSuccess)
            { 
                validated(OneTimeItem.IsValid);
            }
        }

        /// <summary>
        /// Set only by a successful AddItem and holds the last item created.
        /// </summary>
        public StandardDBItemEntity NewDbItem { get; private set; }

        /// <summary>
        /// The phase is read using the context's formatted phase code, and the group phase using
        /// the raw code. The item is created with the trimmed item code, unit id, current
        /// categories and description. On success it is stored in NewDbItem and the context's
        /// NewDbItemCollection; on failure the out error text is shown. Returns whether an item was
        /// created.
        /// </summary>
        private bool AddItem()
        {
            var phaseService = new PhaseService(_estimateContext.StandardDbConnectionInfo);
            var formattedPhaseCode = _estimateContext.GetFormattedPhaseCode(OneTimeItem.Phase);

            var phaseEntity = phaseService.ReadPhase(formattedPhaseCode);
            var groupEntity = phaseService.ReadGroupPhase(OneTimeItem.GroupPhase);

            string error = string.Empty;
            var newItem = _estimateContext.AddItemToStandardDatabase(ItemCode?.Trim(), groupEntity, phaseEntity, OneTimeItem.Unit.Id, _categories, OneTimeItem.Description, out error);

            if (newItem != null)
            {
                NewDbItem = newItem;
                _estimateContext.NewDbItemCollection.Add(newItem);
            }
            else
            {
                _messageService.ShowError(error, "Error");
            }
            return newItem != null;
        }

        /// <summary>
        /// Adds categories in a fixed order: Labor, Material, Subcontract, Equipment, Other. For
        /// example, IsMaterial plus IsOther gives [Material, Other].
        /// </summary>
        public void GenerateCategoriesCode()
        {
            this._categories.Clear();
            if (OneTimeItem.IsLabor)
            {
                this._categories.Add(CostCategory.Labor);
            }
            if (OneTimeItem.IsMaterial)
            {
                this._categories.Add(CostCategory.Material);

            }
            if (OneTimeItem.IsSubcontract)
            {
                this._categories.Add(CostCategory.Subcontract);
            }
            if (OneTimeItem.IsEquipment)
            {
                this._categories.Add(CostCategory.Equipment);
            }
            if (OneTimeItem.IsOther)
            {
                this._categories.Add(CostCategory.Other);
            }
        }


        /// <summary>
        /// Replaces UnitCollection with a new collection in which each unit's name is both Name and
        /// Id, so AddUnit's Id comparisons match by name.
        /// </summary>
        public void LoadUnits()
        {
            var unitService = new UnitService(_estimateContext.StandardDbConnectionInfo);
            unitService.ReadOptions = new EntityReadOptions { ReadWithAll = false, LazyReadingEnabled = true };
            var units = unitService.ReadUnits()
                .ToList();

            UnitCollection = new ObservableCollection<EstDropDownItem>();
            units.ForEach(unit => UnitCollection.Add(new EstDropDownItem { Name = unit.Name, Id = unit.Name }));

        }

        /// <summary>
        /// A unit already present under a case-insensitive match does nothing: typing "ea" when
        /// "EA" exists leaves the list and the item's unit unchanged. Otherwise the unit is written
        /// through the context, added, sorted, selected on the item, and the context is flagged
        /// that a standard database item was added. Any exception is logged and shown as an error.
        /// </summary>
        internal void AddUnit(string newValue)
        {
            try
            {
                if (UnitCollection.Any(a => string.Equals(a.Id, newValue, StringComparison.CurrentCultureIgnoreCase)))
                    return;

                // Written before the local list changes, so a throwing write leaves UnitCollection
                // as it was.
                _estimateContext.WriteUnitEntity(newValue);
                UnitCollection.Add(new EstDropDownItem { Name = newValue, Id = newValue });
                // ObservableCollection has no in-place sort, so a sorted copy is assigned through
                // the property; that raises PropertyChanged and the combo picks up the new order.
                UnitCollection = new ObservableCollection<EstDropDownItem>(UnitCollection.OrderBy(a => a.Id));
                // Selected from the new collection so the item refers to an entry the combo now
                // holds.
                OneTimeItem.Unit = UnitCollection.FirstOrDefault(a => string.Equals(a.Id, newValue, StringComparison.CurrentCultureIgnoreCase));
                _estimateContext.NewStandardDbItemAdded = true;
            }
            catch (Exception ex)
            {
                _estimateContext.Logger.LogError(ex);
                IMessageService messageService = ServiceLocator.Current.GetInstance<IMessageService>();
                messageService.ShowError(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Must run before the dialog is used, since every database call goes through this context.
        /// </summary>
        internal void Load(SageEstimateContext estimateContext)
        {
            _estimateContext = estimateContext;
            LoadUnits();
        }

        #endregion


        /// <summary>
        /// Resource search is closed while the phase dialog is open, and the callback turns it back
        /// on only if it was active before.
        /// </summary>
        public void SelectPhaseCode()
        {
            IModalDialogService modalDialogService = ServiceLocator.Current.GetInstance<IModalDialogService>();
            IPhaseListingView phaseListingView = ServiceLocator.Current.GetInstance<IPhaseListingView>();
            PhaseListingViewModel phaseListingViewModel = ServiceLocator.Current.GetInstance<PhaseListingViewModel>();

            var resourceSearchActivated = _estimateContext.ResourceSearchActivated;
            if (resourceSearchActivated)
                _estimateContext.CloseResourceSearch();


            // The listing is filled from the same context before it is shown.
            phaseListingViewModel.Load(_estimateContext);
            modalDialogService.ShowDialog(phaseListingView, phaseListingViewModel, (PhaseListingViewModel data) =>
            {
                if(resourceSearchActivated)
                    _estimateContext.ActivateResourceSearch();

                // Only a true DialogResult with a selected record changes the item; cancelling or
                // closing the window leaves it unchanged.
                if (phaseListingView.DialogResult != null)
                {
                    if (phaseListingView.DialogResult.Value == true)
                    {
                        var record = phaseListingViewModel.SelectedResourceItem;

                        if (record == null)
                            return;

                        var rowData = record.RowData;

                        // The group phase is overwritten only when the listing supplied one;
                        // otherwise the earlier value stays.
                        if (!String.IsNullOrEmpty(phaseListingViewModel.SelectedGroupPhaseCode))
                        {
                            OneTimeItem.GroupPhase = phaseListingViewModel.SelectedGroupPhaseCode;
                        }

                        // The phase code is trimmed for either row type; any other row type leaves
                        // Phase unchanged.
                        if (record.RowData is EstRowDataItem)
                        {
                            OneTimeItem.Phase = ((EstRowDataItem)rowData).PhaseCode.Trim();
                        }
                        else if (record.RowData is EstRowDataIPhase)
                        {
                            OneTimeItem.Phase = ((EstRowDataIPhase)rowData).PhaseCode.Trim();
                        }
                    }
                }
            });
        }


    }
}
