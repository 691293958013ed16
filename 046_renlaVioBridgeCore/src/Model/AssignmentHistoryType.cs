/*
 * Holds a one-character id and a name for an assignment history type, raising a change
 * notification named after each property whenever it is set.
 */
using FluentValidation;

namespace renlaVio.Bridge.Core.Model
{
    public class AssignmentHistoryType : ModelBase
    {
        private char _id;
        public char Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
    }
}
