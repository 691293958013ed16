/*
 * Holds a resource search string and validates it through IDataErrorInfo, requiring at least three
 * characters after trimming. IsValid checks the rule regardless of IsValidationEnabled, while the
 * indexer reports the message only when validation is switched on.
 */
using System.ComponentModel;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class ResourceSearchViewModel : ModelBase, IDataErrorInfo
    {
        private string _searchString;
        /// <summary>
        /// SearchString
        /// </summary>
        public string SearchString
        {
            get { return _searchString; }
            set
            {
                _searchString = value;
                OnPropertyChanged("SearchString");
            }
        }

       
        /// <summary>
        /// IsValidationEnabled
        /// </summary>
        public bool IsValidationEnabled { get; set; }
        #region Implementation of IDataErrorInfo

        /// <summary>
        /// Returns null
        /// </summary>
        public string Error => null;

        /// <summary>
        /// Get IsValid property value
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Whitespace is trimmed first: "  ab " has length 2 and fails, while "abc" passes.
                // Both branches raise a SearchString change so bound views query its error text
                // again.
                if (string.IsNullOrEmpty(this.SearchString) ||
                        this.SearchString.Trim().Length < 3)
                    {
                    OnPropertyChanged("SearchString");
                    return false;
                }
                OnPropertyChanged("SearchString");
                return true;
            }
        }

        /// <summary>
        ///     Gets the error message for the property with the given name.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                // With validation off, every column reports null, so no error is shown.
                if (!this.IsValidationEnabled)
                    return null;
                if (columnName == "SearchString")
                {
               
                    if (string.IsNullOrEmpty(this.SearchString) ||
                        this.SearchString.Trim().Length < 3)
                        return "Please enter at least 3 characters";
                }
                // An empty string means no error, both for a valid SearchString and for any other
                // column name.
                return string.Empty;
            }
        }

        #endregion
    }
}
