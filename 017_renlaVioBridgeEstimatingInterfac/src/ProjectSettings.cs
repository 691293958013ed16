using System.Windows;
using System.Windows.Controls;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// WPF control that each engine supplies for project connection settings, returned by
    /// GetProjectSettingsWindow.
    /// </summary>
    public abstract class ProjectSettings : UserControl
    {
        public OperationMode ViewMode { get; set; }

        /// <summary>
        /// Returns false and fills error when the entered settings cannot be saved.
        /// </summary>
        public abstract bool IsValid(out string error);
        public abstract void HideAddNewOption();

        /// <summary>
        /// Restores the project associated estimate so that
        /// it can be selected when the project associated estimate list is updated.
        /// </summary>
        /// <param name="estimateId">The id of the estimate to select.</param>
        public abstract void SelectEstimate(string estimateId);

        /// <summary>
        /// This is used for cancel the changes after connection.Derived class can override this method whenever required
        /// </summary>
        public virtual void Cancel()
        {

        }

        //Virtual method to give control to CS derived class to give handler to handle any call, 
        //once the estimate is loaded
        public virtual void OnSaveCompleted(bool newBridge) { }
    }

}
