using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Threading;

namespace Sage.JobCostIntegration.MVVMInfrastructure.ViewModels
{
    /// <summary>
    /// Provides additional functionality for a class that can be used to create a viewmodel.
    /// </summary>
    public class ExtendedViewModelBase : ViewModelBase, INotifyDataErrorInfo
    {
        #region public members

	    /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ExtendedViewModelBase"]/ErrorsChanged/*'/>
	    public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        #region Properties

	    /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ExtendedViewModelBase"]/HasErrors/*'/>
	    public bool HasErrors
        {
            // True only when some property holds a non-empty message; entries that contain only
            // null or empty messages do not count.
            get
            {
                // Cycle thru the properties
                foreach (string strKey in _dictPropertyErrors.Keys)
                {
                    // Cycle thru the error lines
                    foreach (string strText in _dictPropertyErrors[strKey])
                    {
                        // If the line is not empty
                        if (string.IsNullOrEmpty(strText) == false)
                        {
                            // Return error state
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Gets the validation errors for a specified property or for the entire entity.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ExtendedViewModelBase"]/GetErrors/*'/>
        public IEnumerable GetErrors(string propertyName)
		{
			// An unknown name returns null, not an empty list; a null name throws
			// ArgumentNullException from the dictionary.
			_dictPropertyErrors.TryGetValue(propertyName, out List<string> listErrors);
			return listErrors;
		}

	    /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ExtendedViewModelBase"]/PropertyHasErrors/*'/>
	    public bool PropertyHasErrors(string strPropertyName)
        {
            // Get the errors for the property name
            if (GetErrors(strPropertyName) is List<string> listErrors)
            {
                // Return whether the property has any errors
                return listErrors.Any(m => !string.IsNullOrEmpty(m));
            }
            else
            {
                // Also reached when the property has no entry at all.
                return false;
            }
        }

        #endregion //Methods

        #endregion //public members

        #region protected members

	    /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ExtendedViewModelBase"]/_dictPropertyErrors/*'/>
	    protected Dictionary<string, List<string>> _dictPropertyErrors = new Dictionary<string, List<string>>();

        #region Methods

	    /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ExtendedViewModelBase"]/GetMemberName/*'/>
	    /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ExtendedViewModelBase"]/strName/*'/>
	    protected static string GetMemberName([CallerMemberName] string strName = "")
        {
            // With no argument, CallerMemberName supplies the calling member's name, so a property
            // setter gets its own property name.
            return strName;
        }

	    /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ExtendedViewModelBase"]/UpdateErrorStates/*'/>
	    protected void UpdateErrorStates(Dictionary<string, List<string>> dictChangedErrors)
        {
            // Execute the update error processing on the dispatcher thread
            Dispatcher.CurrentDispatcher.BeginInvoke(new System.Action(() =>
            {
                // Cycle thru the changes
                foreach (string strName in dictChangedErrors.Keys)
                {
                    // This lambda runs later on Dispatcher.CurrentDispatcher, which is the calling
                    // thread's dispatcher. HasErrors and GetErrors still return the old state
                    // until it runs.
                    List<string> listErrors = dictChangedErrors[strName];

                    // Remove an error without messages
                    if (listErrors.Count == 0 || listErrors.All(m => string.IsNullOrEmpty(m)))
                    {
                        // A list is removed only when none of its entries hold text.
                        _dictPropertyErrors.Remove(strName);
                    }
                    else
                    {
                        // The caller's list is stored by reference, so later edits to it show up
                        // in GetErrors without any ErrorsChanged event.
                        _dictPropertyErrors[strName] = listErrors;
                    }

                    // Raise the error change state
                    RaiseErrorsChanged(strName);
                }
            }));
        }

        /// <summary>
        /// Raise the ErrorsChanged event.
        /// </summary>
        /// <param name="strPropertyName">Name of the property.</param>
        /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ExtendedViewModelBase"]/RaisePropertyErrorChanged/*'/>
        protected void RaiseErrorsChanged(string strPropertyName)
        {
            // Raise the event if there are listeners
            ErrorsChanged?.Invoke(this,
                                        new DataErrorsChangedEventArgs(strPropertyName));
        }

        #endregion //Methods

        #endregion //protected members
    }
}
