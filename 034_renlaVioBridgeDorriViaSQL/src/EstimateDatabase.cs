/*
 * Bindable standard-database entry; Load fills Id and Name with the same database name, and
 * setting Name raises a change notification.
 */
using System.Waf.Applications;

namespace renlaVio.Bridge.DorriVia.SQL
{
    public class EstimateDatabase : ModelBase
    {
        private string _name;

        public string Id { get; set; }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }
    }
}
