/*
 * Tracks the chosen value for one code together with its list of allowed values. Setting
 * SelectedValue or replacing Values raises a change notice; the other properties raise none.
 */
using System.Collections.ObjectModel;
using System.Linq;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class WbsSelectedValue: ModelBase
    {
        public string Id { get; set; }

        public string Guid { get; set; }

        public int MaxLength { get; set; }

        public string Description { get; set; }

        public string OldSelectedValue { get; set; }

        #region SelectedValue

        private string _selectedValue;

        public string SelectedValue
        {
            get
            {
                return _selectedValue;
            }
            set
            {
                _selectedValue = value;
                OnPropertyChanged("SelectedValue");
            }
        }

        #endregion

        #region Values

        private ObservableCollection<WbsCodeValue> _values;

        public ObservableCollection<WbsCodeValue> Values
        {
            get
            {
                return _values;
            }
            set
            {
                _values = value;
                OnPropertyChanged("Values");
            }
        }

        #endregion

        /// <summary>
        /// Values must already be non-null before this call. The new item is added to the current
        /// collection, and then Values is replaced by a new collection sorted by Name with the
        /// default string comparer. The setter therefore raises a notice, and bindings move over to
        /// the sorted copy.
        /// </summary>
        public void AddValue(WbsCodeValue value)
        {
            Values.Add(value);
            Values = new ObservableCollection<WbsCodeValue>(Values.OrderBy(a => a.Name));
        }
    }
}
