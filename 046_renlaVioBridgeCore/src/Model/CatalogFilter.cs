/*
 * Filter entry with an id, a name, a selection flag and a CatalogFilterType. Name, Selected and
 * FilterType store the new value and then call OnPropertyChanged with their own name, even when
 * the value is unchanged. Id is a plain auto-property and raises nothing when it changes.
 */
using renlaVio.Bridge.Common;

namespace renlaVio.Bridge.Core.Model
{
    public class CatalogFilter : ModelBase
    {
        private string _name;
        private bool _selected;
        private CatalogFilterType _filterType;

        public string Id { get; set; }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public bool Selected
        {
            get => _selected;
            set
            {
                _selected = value;
                OnPropertyChanged(nameof(Selected));
            }
        }

        public CatalogFilterType FilterType
        {
            get => _filterType;
            set
            {
                _filterType = value;
                OnPropertyChanged(nameof(FilterType));
            }
        }
    }
}
