/*
 * Holds the choice of measured quantity from a fixed list of Length, Area, Perimeter and Count,
 * with Length preselected. IsCancel starts true on construction, and nothing in this class sets it
 * to false.
 */
using System.Collections.ObjectModel;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using renlaVio.Bridge.Core.Services;

using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.Infrastructure.Logging;
using System.Waf.Applications.Services;
using System.Windows;

namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    [Export(typeof(VariableSelectionViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class VariableSelectionViewModel : ViewModelBase<IVariableSelectionView>
    {
        #region Fields 

        private readonly IMessageService _messageService;
        private readonly ILogger _logger;

        private ObservableCollection<string> _variableCollection;
        private string _selectedVariable;
        #endregion

        #region Constructors

        [ImportingConstructor]
        public VariableSelectionViewModel(IVariableSelectionView view)
            : base(view)
        {
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _logger = ServiceLocatorHelper.Instance.Logger;
            VariableCollection = new ObservableCollection<string>() {"Length","Area","Perimeter","Count" };
            // The default selection is the first entry in the list.
            SelectedVariable = "Length";
			IsCancel = true;
        }

        #endregion

        #region Properties
        public ObservableCollection<string> VariableCollection  {
            get { return _variableCollection; }
            set { _variableCollection = value; RaisePropertyChanged(() => VariableCollection); }
        }
		/// <summary>
		/// A plain auto-property, unlike the other two properties, so assigning it raises no
		/// PropertyChanged and a bound view is not told when it changes.
		/// </summary>
		public bool IsCancel  {
            get; set;
        }
        public string SelectedVariable
        {
            get { return _selectedVariable; }
            set { _selectedVariable = value; RaisePropertyChanged(() => SelectedVariable); }
        }
        #endregion
    }
}
