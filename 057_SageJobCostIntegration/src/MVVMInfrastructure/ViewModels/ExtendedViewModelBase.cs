namespace Sage.JobCostIntegration.MVVMInfrastructure.ViewModels
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Threading;

    /// <summary>
    ///     ViewModels should all derive from this class.
    /// </summary>
    public class ExtendedViewModelBase : ViewModelBase, INotifyDataErrorInfo
    {
        // dictionary of all properties and their associated error lists
        protected Dictionary<string, List<string>> _dictPropertyErrors = new Dictionary<string, List<string>>();


        // utility function that allows callers to use GetMemberName() without passing a param.  This function sends the string
        // name of the method that called it
        protected static string GetMemberName([CallerMemberName] string strName = "")
        {
            // The compiler fills in the caller's name; called from a Name property setter, this
            // returns "Name".
            return strName;
        }

        // update error lists and notify data binding of changes
        protected void UpdateErrorStates(Dictionary<string, List<string>> dictChangedErrors)
        {
            // Changes are queued on the dispatcher, so HasErrors and GetErrors return the old
            // state until the queued work runs.
            Dispatcher.CurrentDispatcher.BeginInvoke((Action) delegate()
            {
                foreach (var strProperty in dictChangedErrors.Keys)
                {
                    var listErrors = dictChangedErrors[strProperty];

                    // An empty list, or one none of whose entries hold text, clears the
                    // property's errors.
                    if (listErrors.Count == 0 || listErrors.All(m => String.IsNullOrEmpty(m)))
                    {
                        _dictPropertyErrors.Remove(strProperty);
                    }
                    else
                    {
                        // The caller's list is stored as is, not copied.
                        _dictPropertyErrors[strProperty] = listErrors;
                    }

                    RaiseErrorsChanged(strProperty);
                }
            });
        }


        // INotifyDataErrorInfo members
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// True only if at least one stored entry is non-empty.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                // go through each property and check for any errors
                foreach (string strProperty in _dictPropertyErrors.Keys)
                {
                    // go through each item in list and check if error
                    foreach (string strError in _dictPropertyErrors[strProperty])
                    {
                        if (!String.IsNullOrEmpty(strError))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }


        // fires event for a particular property.
        protected void RaiseErrorsChanged(string strPropertyName)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(strPropertyName));
            }
        }

        public IEnumerable GetErrors(string strPropertyName)
        {
            List<string> listErrors = null;
            _dictPropertyErrors.TryGetValue(strPropertyName, out listErrors);
            // A property with no errors yields null rather than an empty sequence.
            return listErrors;
        }

        // Find out if a specific property has errors
        public bool PropertyHasErrors(string strPropertyName)
        {
            List<string> listErrors = GetErrors(strPropertyName) as List<string>;
            if (listErrors != null)
            {
                return listErrors.Where(m => !String.IsNullOrEmpty(m)).Any();
            }
            return false;
        }
    }
}
