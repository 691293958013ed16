/*
 * Pairs an assignment history type with a display name; each setter stores the value and then
 * raises a change notification carrying the property name.
 */
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class AssignmentHistoryTypeInfo:ModelBase
    {
        private Bridge.Common.AssignmentHistoryType _id;
        public Bridge.Common.AssignmentHistoryType Id 
        {
            get{ return _id; }
            set { _id = value; OnPropertyChanged("Id");}
        }

        private string _name;
        public string Name 
        {
            get{ return _name; }
            set { _name = value; OnPropertyChanged("Name");}
        }
    }
}
