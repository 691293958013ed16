using System.ComponentModel;

namespace Sage.JobCostIntegration.MVVMInfrastructure.ViewModels
{
    /// <summary>
    /// Provides basic functionality for a class that can be used to create a viewmodel.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        #region public members

        #region Methods

        /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ViewModelBase"]/RaisePropertyChanged/*'/>
        protected void RaisePropertyChanged(string propertyName)
        {
            // Raise the property change event
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion //Methods

        #region events

        /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ViewModelBase"]/PropertyChanged/*'/>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion //events

        #endregion //public members
    }
}
