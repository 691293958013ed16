/*
 * Bindable branch record in which Id is a plain property, while setting Name raises a change
 * notification so bound views refresh.
 */
using System.Waf.Applications;

namespace renlaVio.Bridge.DorriVia.SQL
{
    public class EstimateBranch : ModelBase
    {
        private string _name;

        public string Id { get; set; }

        public string Name {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }
    }
}
