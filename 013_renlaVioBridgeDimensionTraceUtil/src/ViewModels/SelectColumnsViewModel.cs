/*
 * Backs a dialog where the user ticks which optional columns or display options to show. Init
 * copies each nullable flag from the app config service's UISetings into a bindable boolean,
 * reading a missing value as false. The view binds to those properties. SaveCommand calls Save,
 * which writes every flag back, closes the view with true and then broadcasts
 * "ColumnCollectionChanged" on the message bus. Init has to run before the dialog is shown, or
 * every flag stays at the field default of false.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Waf.Applications.Services;

using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Views;

using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;


namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    /// <summary>
    /// NonShared creation gives each import a fresh instance, so flags held here carry nothing over
    /// between openings except what Init reads from the settings.
    /// </summary>
    [Export(typeof(SelectColumnsViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SelectColumnsViewModel : ViewModelBase<ISelectColumnsView>
    {
        #region Fields 

        private IMessageService _messageService;
        private readonly IAppConfigService _appConfigService;

        bool _closeLineSelected;
        bool _showSegmentLenghtSelected;
        bool _curvedLineSelected;

        bool _pointTextSelected;
        bool _pointTextSizeSelected;
        bool _pointTextColorSelected;

        bool _leaderSizeSelected;
        bool _displayNegativeAreaWarningSelected;
        bool _descQtySelected;
        bool _bidCodeSelected;

        bool _dataType2Selected;
        bool _dataType3Selected;
        bool _dataType4Selected;
        /// <summary>
        /// Taken from the global service locator in the constructor rather than passed in; Save
        /// uses it to announce the column change.
        /// </summary>
        private readonly IMessageBusService _messageBusService;

        /// <summary>
        /// Set only through Init from its argument and never written back by Save.
        /// </summary>
        bool _tsxDatabaseSource;
        #endregion

        #region Constructors 
        [ImportingConstructor]
        public SelectColumnsViewModel(ISelectColumnsView view, IAppDataService appDataService, IAppConfigService appConfigService) : base(view)
        {
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _appConfigService = appConfigService;
            // The command is always executable because CanSave returns true; RefreshSaveCommand
            // makes bound controls query it again.
            SaveCommand = new DelegateCommand(() => Save(), CanSave);

            _messageBusService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IMessageBusService>();
        }
        #endregion

        #region Properties 

        /// <summary>
        /// Each flag uses HasValue &amp;&amp; Value, so an unset setting reads as false: null gives
        /// false, false gives false and true gives true. Assigning the properties rather than the
        /// fields raises PropertyChanged, so a view that is already bound picks up the loaded
        /// values.
        /// </summary>
        public void Init(bool tsxDatabasesource)
        {
            TsxDatabaseSource = tsxDatabasesource;

            PointTextSelected = _appConfigService.Settings.UISetings.PointTextSelected.HasValue && _appConfigService.Settings.UISetings.PointTextSelected.Value;
            PointTextSizeSelected = _appConfigService.Settings.UISetings.PointTextSizeSelected.HasValue && _appConfigService.Settings.UISetings.PointTextSizeSelected.Value;
            PointTextColorSelected = _appConfigService.Settings.UISetings.PointTextColorSelected.HasValue && _appConfigService.Settings.UISetings.PointTextColorSelected.Value;

            CloseLineSelected = _appConfigService.Settings.UISetings.CloseLineSelected.HasValue && _appConfigService.Settings.UISetings.CloseLineSelected.Value;
            CurvedLineSelected = _appConfigService.Settings.UISetings.CurvedLineSelected.HasValue && _appConfigService.Settings.UISetings.CurvedLineSelected.Value;
            // The view-model property is spelled Lenght while the setting is
            // ShowSegmentLengthSelected; the two are paired here and again in Save.
            ShowSegmentLenghtSelected = _appConfigService.Settings.UISetings.ShowSegmentLengthSelected.HasValue && _appConfigService.Settings.UISetings.ShowSegmentLengthSelected.Value;
            LeaderSizeSelected = _appConfigService.Settings.UISetings.LeaderSizeSelected.HasValue && _appConfigService.Settings.UISetings.LeaderSizeSelected.Value;
            this.DisplayNegativeAreaWarningSelected = _appConfigService.Settings.UISetings.DisplayNegativeAreaWarningSelected.HasValue && _appConfigService.Settings.UISetings.DisplayNegativeAreaWarningSelected.Value;
            DescQtySelected = _appConfigService.Settings.UISetings.DescQtySelected.HasValue && _appConfigService.Settings.UISetings.DescQtySelected.Value;
            BidCodeSelected = _appConfigService.Settings.UISetings.BidCodeSelected.HasValue && _appConfigService.Settings.UISetings.BidCodeSelected.Value;

            DataType2Selected = _appConfigService.Settings.UISetings.DataType2Selected.HasValue && _appConfigService.Settings.UISetings.DataType2Selected.Value;
            DataType3Selected = _appConfigService.Settings.UISetings.DataType3Selected.HasValue && _appConfigService.Settings.UISetings.DataType3Selected.Value;
            DataType4Selected = _appConfigService.Settings.UISetings.DataType4Selected.HasValue && _appConfigService.Settings.UISetings.DataType4Selected.Value;

        }
        #endregion 

        #region Methods 

        internal void OnLoaded()
        {
        }

        #endregion


        /// <summary>
        /// Copies every flag back as a non-null bool, so after a save a setting that was unset
        /// becomes an explicit false. The settings are assigned first, then the view closes, then
        /// the message is sent, so a listener that reads UISetings when the message arrives sees
        /// the new choices.
        /// </summary>
        internal void Save()
        {
            // Nothing in this method can fail, so the dialog result is always true.
            bool result = true;

            _appConfigService.Settings.UISetings.PointTextSelected = PointTextSelected;
            _appConfigService.Settings.UISetings.PointTextSizeSelected = PointTextSizeSelected;
            _appConfigService.Settings.UISetings.PointTextColorSelected = PointTextColorSelected;
                
            _appConfigService.Settings.UISetings.CloseLineSelected = CloseLineSelected;
            _appConfigService.Settings.UISetings.CurvedLineSelected = CurvedLineSelected;
            _appConfigService.Settings.UISetings.ShowSegmentLengthSelected = ShowSegmentLenghtSelected;
            _appConfigService.Settings.UISetings.LeaderSizeSelected = LeaderSizeSelected;
            _appConfigService.Settings.UISetings.DisplayNegativeAreaWarningSelected = this.DisplayNegativeAreaWarningSelected;
            _appConfigService.Settings.UISetings.DescQtySelected = DescQtySelected;
            _appConfigService.Settings.UISetings.BidCodeSelected = BidCodeSelected;
            _appConfigService.Settings.UISetings.DataType2Selected = DataType2Selected;
            _appConfigService.Settings.UISetings.DataType3Selected = DataType3Selected;
            _appConfigService.Settings.UISetings.DataType4Selected = DataType4Selected;                       
            
            ViewCore.Close(result);

            // The message carries no data; receivers learn of the change only through the shared
            // settings.
            _messageBusService.SendMessage("ColumnCollectionChanged", new NotificationEventArgs());
        }

        #region LineColor Methods 

        internal void OnCancel()
        { 
        }

        /// <summary>
        /// Raises CanExecuteChanged so command sources re-query CanSave.
        /// </summary>
        public void RefreshSaveCommand()
        {
            SaveCommand.RaiseCanExecuteChanged();
        }

        private bool CanSave()
        {
            return true;
        }
        #endregion

        #region Properties 
        #endregion

        #region ICommand 

        /// <summary>
        /// The public setter lets the command be replaced later; the constructor assigns it before
        /// any binding can read it.
        /// </summary>
        public DelegateCommand SaveCommand { get; set; }
        #endregion

        /// <summary>
        /// Exposed for binding only; Save does not persist it.
        /// </summary>
        public bool TsxDatabaseSource
        {
            get
            {
                return _tsxDatabaseSource;
            }
            set
            {
                _tsxDatabaseSource = value;
                RaisePropertyChanged(() => TsxDatabaseSource);
            }
        }

        /// <summary>
        /// Like every flag below, the setter raises PropertyChanged on each assignment, even when
        /// the value is unchanged, because it does not compare the old value with the new one.
        /// </summary>
        public bool CloseLineSelected
        {
            get
            {
                return _closeLineSelected;
            }

            set
            {
                _closeLineSelected = value;
                RaisePropertyChanged(() => CloseLineSelected);
            }
        }

        public bool CurvedLineSelected
        {
            get { return _curvedLineSelected; }
            set
            {
                _curvedLineSelected = value;
                RaisePropertyChanged(() => CurvedLineSelected);
            }
        }

        public bool ShowSegmentLenghtSelected
        {
            get
            {
                return _showSegmentLenghtSelected;
            }

            set
            {
                _showSegmentLenghtSelected = value;
                RaisePropertyChanged(() => ShowSegmentLenghtSelected);
            }
        }

        public bool PointTextSelected
        {
            get
            {
                return _pointTextSelected;
            }

            set
            {
                _pointTextSelected = value;
                RaisePropertyChanged(() => PointTextSelected);
            }
        }

        public bool PointTextSizeSelected
        {
            get
            {
                return _pointTextSizeSelected;
            }

            set
            {
                _pointTextSizeSelected = value;
                RaisePropertyChanged(() => PointTextSizeSelected);
            }
        }

        public bool PointTextColorSelected
        {
            get
            {
                return _pointTextColorSelected;
            }

            set
            {
                _pointTextColorSelected = value;
                RaisePropertyChanged(() => PointTextColorSelected);
            }
        }

        public bool LeaderSizeSelected
        {
            get
            {
                return _leaderSizeSelected;
            }

            set
            {
                _leaderSizeSelected = value;
                RaisePropertyChanged(() => LeaderSizeSelected);
            }
        }

        public bool DisplayNegativeAreaWarningSelected
        {
            get { return _displayNegativeAreaWarningSelected; }
            set { _displayNegativeAreaWarningSelected = value; RaisePropertyChanged(() => DisplayNegativeAreaWarningSelected); }
        }

        public bool DescQtySelected
        {
            get
            {
                return _descQtySelected;
            }

            set
            {
                _descQtySelected = value;
                RaisePropertyChanged(() => DescQtySelected);
            }
        }

        public bool BidCodeSelected
        {
            get
            {
                return _bidCodeSelected;
            }
            set
            {
                _bidCodeSelected = value;
                RaisePropertyChanged(() => BidCodeSelected);
            }
        }

        /// <summary>
        /// The three DataType flags map one-to-one onto the UISetings entries DataType2Selected,
        /// DataType3Selected and DataType4Selected, both in Init and in Save.
        /// </summary>
        public bool DataType2Selected
        {
            get
            {
                return _dataType2Selected;
            }
            set
            {
                _dataType2Selected = value;
                RaisePropertyChanged(() => DataType2Selected);
            }
        }

        public bool DataType3Selected
        {
            get
            {
                return _dataType3Selected;
            }
            set
            {
                _dataType3Selected = value;
                RaisePropertyChanged(() => DataType3Selected);
            }
        }

        public bool DataType4Selected
        {
            get
            {
                return _dataType4Selected;
            }
            set
            {
                _dataType4Selected = value;
                RaisePropertyChanged(() => DataType4Selected);
            }
        }
    }
}
