/*
 * Holds the text of a resource search and checks that it has at least three characters once
 * trimmed. The error is reported through IDataErrorInfo only while IsValidationEnabled is set.
 */
using System;
using System.ComponentModel;

namespace renlaVio.Bridge.DorriVia.SQL
{
    public class ResourceSearchViewModel: ModelBase, IDataErrorInfo
    {
        private string _searchString;

        public string SearchString
        {
            get { return this._searchString; }
            set { this._searchString = value; this.OnPropertyChanged("SearchString"); }
        }

        public bool IsValidationEnabled { get; set; }
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Raises a change for SearchString on every read, whether it passes or fails, so bound
        /// controls query the indexer again and show or clear the message. For example, '  ab '
        /// trims to 2 characters and fails.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (string.IsNullOrEmpty(this.SearchString) || this.SearchString.Trim().Length < 3)
                {
                    OnPropertyChanged("SearchString");
                    return false;
                }
                OnPropertyChanged("SearchString");
                return true;
            }
        }
        public string this[string columnName]
        {
            get
            {
                // With validation off, every column reports null, meaning no error.
                if (!IsValidationEnabled)
                {
                    return null;
                }
                if (columnName == "SearchString")
                {
                    if (string.IsNullOrEmpty(this.SearchString) || this.SearchString.Trim().Length < 3)
                    {
                        return "Please enter at least 3 characters";

                    }
                }
                return string.Empty;
            }
        }
    }
}
