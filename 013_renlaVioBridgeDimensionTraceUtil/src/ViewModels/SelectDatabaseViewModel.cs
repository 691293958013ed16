using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using CommonServiceLocator;

namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    /// <summary>
    /// Lists the Sage standard databases for the user to open one.
    /// </summary>
    [Export(typeof(SelectDatabaseViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class SelectDatabaseViewModel : ViewModelBase<ISelectDatabaseView>
    {
        private readonly ISageEstimateDbContext _standardDbContext;
        private ObservableCollection<string> _dbNameCollection;
        private string _selectedDbNameItem;

        [ImportingConstructor]
        public SelectDatabaseViewModel(ISelectDatabaseView view) : base(view)
        {
            _standardDbContext = ServiceLocator.Current.GetInstance<ISageEstimateDbContext>();
            ApplicationConfigService = ServiceLocator.Current.GetInstance<IAppConfigService>();
        }

        public IAppConfigService ApplicationConfigService { get; }

        public ObservableCollection<string> DbNameCollection
        {
            get { return _dbNameCollection; }
            set { _dbNameCollection = value; RaisePropertyChanged(() => DbNameCollection); }
        }

        public string SelectedDbNameItem
        {
            get { return _selectedDbNameItem; }
            set { _selectedDbNameItem = value; RaisePropertyChanged(() => SelectedDbNameItem); }
        }

        /// <summary>
        /// The database chosen with OK; null when the dialog was cancelled.
        /// </summary>
        public string SelectedMasterDatabase => ViewCore.DialogResult == true ? SelectedDbNameItem : null;

        /// <summary>
        /// Lists the databases with the one opened last preselected. A failure to list them is
        /// shown to the user and leaves the list empty.
        /// </summary>
        public void Init()
        {
            string error;
            DbNameCollection = new ObservableCollection<string>(_standardDbContext.GetAllStandardDbNameCollection(out error) ?? new List<string>());
            if (!string.IsNullOrEmpty(error))
                ServiceLocatorHelper.Instance.MessageService.ShowError(error, "Error");
            SelectedDbNameItem = DbNameCollection.FirstOrDefault(a => a == ApplicationConfigService.Settings.LastSelectedDbName);
        }
    }
}
