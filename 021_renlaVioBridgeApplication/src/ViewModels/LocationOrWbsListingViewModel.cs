/*
 * Lets the user pick a location or WBS value for one column from a sorted list of combo box items,
 * and checks the choice against that column's length limit. Load must be called first. It keeps
 * the ColumnInfo used later, sets the item list, builds the title from the column's field name and
 * passes the maximum length to the view. IsLocationOrWbsSelected shows a warning and returns false
 * when nothing is selected or the selected name is too long, and returns true otherwise.
 */
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.Application.ViewModels
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(LocationOrWbsListingViewModel))]
    public class LocationOrWbsListingViewModel : ViewModelBase<ILocationOrWbsListingView>
    {
        private SortedObservableCollection<ComboboxItem> _itemVariableDropDownValueCollection;
        private ComboboxItem _selectedItem;
        private readonly IMessageService _messageService;
        private ColumnInfo _columnInfo;

        [ImportingConstructor]
        public LocationOrWbsListingViewModel(ILocationOrWbsListingView view) : base(view)
        {
            _messageService = ServiceLocatorHelper.Instance.MessageService;
        }

        public SortedObservableCollection<ComboboxItem> ItemVariableDropDownValueCollection
        {
            get { return _itemVariableDropDownValueCollection; }
            set
            {
                _itemVariableDropDownValueCollection = value;
                RaisePropertyChanged(() => ItemVariableDropDownValueCollection);
            }
        }

        public ComboboxItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                RaisePropertyChanged(() => SelectedItem);
            }
        }

        public string LocationOrWbsColumnName { get; set; }

        /// <summary>
        /// IsLocationOrWbsSelected reads the column kept here, so Load must run before it.
        /// </summary>
        public void Load(SortedObservableCollection<ComboboxItem> comboboxItemCollection, ColumnInfo columnInfo)
        {
            _columnInfo = columnInfo;
            ItemVariableDropDownValueCollection = comboboxItemCollection;
            
            // The title is a formatted resource string with the column's field name filled in.
            LocationOrWbsColumnName = string.Format(Resources.SelectLocationOrWbsTitle, columnInfo.FieldName);

            (View as ILocationOrWbsListingView)?.SetMaxAllowedLength(columnInfo.MaxLength);
        }

        public bool IsLocationOrWbsSelected()
        {
            if (SelectedItem == null)
            {
                _messageService.ShowWarning(Messages.W017);
                return false;
            }

            // The limit is inclusive: with MaxLength 10, a 10-character name passes and an
            // 11-character one is rejected.
            if (SelectedItem.Name.Length > _columnInfo.MaxLength)
            {
                _messageService.ShowWarning("The value entered exceeds the maximum length allowed.");
                return false;
            }

            return true;
        }
    }
}
