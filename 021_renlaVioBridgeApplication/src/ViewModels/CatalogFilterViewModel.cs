/*
 * Splits a list of catalog filters into a takeoff-system group and an estimating-system group,
 * each sorted by name, for binding in a filter view. A group is shown only when it holds more than
 * one filter. ClearFilterCommandEnabled is true while any filter in either group is unselected.
 * Load must run before RefreshClearFilterActionStatus, because that method reads both group
 * collections. GetFilterCollection returns the list given to Load.
 */
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.ViewModels
{
    [System.ComponentModel.Composition.Export(typeof(CatalogFilterViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class CatalogFilterViewModel : ViewModelBase<ICatalogFilterView>
    {
        /// <summary>
        /// This holds the full list passed to Load, including filters of types that belong to
        /// neither group.
        /// </summary>
        private List<CatalogFilter> _collection;
        private System.Collections.ObjectModel.ObservableCollection<CatalogFilter> _estimatingSystemFilterCollection;
        private System.Collections.ObjectModel.ObservableCollection<CatalogFilter> _takeoffSystemFilterCollection;

        private bool _estimatingSystemFilterVisible;
        private bool _takeoffSystemFilterVisible;
        private bool _clearFilterCommandEnabled;
        private bool _isBusy;

        [ImportingConstructor]
        public CatalogFilterViewModel(ICatalogFilterView view) : base(view)
        {
            
        }
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<CatalogFilter> EstimatingSystemFilterCollection
        {
            get => _estimatingSystemFilterCollection;
            set
            {
                _estimatingSystemFilterCollection = value;
                RaisePropertyChanged(() => EstimatingSystemFilterCollection);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<CatalogFilter> TakeoffSystemFilterCollection
        {
            get => _takeoffSystemFilterCollection;
            set
            {
                _takeoffSystemFilterCollection = value;
                RaisePropertyChanged(() => TakeoffSystemFilterCollection);
            }
        }

        public bool EstimatingSystemFilterVisible
        {
            get => _estimatingSystemFilterVisible;
            set
            {
                _estimatingSystemFilterVisible = value;
                RaisePropertyChanged(() => EstimatingSystemFilterVisible);
            }
        }

        public bool TakeoffSystemFilterVisible
        {
            get => _takeoffSystemFilterVisible;
            set
            {
                _takeoffSystemFilterVisible = value;
                RaisePropertyChanged(() => TakeoffSystemFilterVisible);
            }
        }

        public bool ClearFilterCommandEnabled
        {
            get => _clearFilterCommandEnabled;
            set
            {
                _clearFilterCommandEnabled = value;
                RaisePropertyChanged(() => ClearFilterCommandEnabled);
            }
        }
        /// <summary>
        /// Load replaces both groups on every call and then recomputes the clear-filter state. For
        /// example, two takeoff filters and one estimating filter make the takeoff group visible
        /// and the estimating group hidden.
        /// </summary>
        public void Load(List<CatalogFilter> collection)
        {
            _collection = collection;
            TakeoffSystemFilterCollection = new System.Collections.ObjectModel.ObservableCollection<CatalogFilter>(_collection.Where(a => a.FilterType == CatalogFilterType.TakeoffSystem).OrderBy(a => a.Name));
            // A group with zero or one filter is hidden, since the visibility test requires a
            // count greater than one.
            TakeoffSystemFilterVisible = _collection.Count(a => a.FilterType == CatalogFilterType.TakeoffSystem) > 1;
            EstimatingSystemFilterCollection = new System.Collections.ObjectModel.ObservableCollection<CatalogFilter>(_collection.Where(a => a.FilterType == CatalogFilterType.EstimatingSystem).OrderBy(a => a.Name));
            EstimatingSystemFilterVisible = _collection.Count(a => a.FilterType == CatalogFilterType.EstimatingSystem) > 1;
            RefreshClearFilterActionStatus();
        }

        /// <summary>
        /// This returns the same list reference stored by Load, not a new list.
        /// </summary>
        public List<CatalogFilter> GetFilterCollection()
        {
            return _collection;
        }

        /// <summary>
        /// The command is enabled when at least one filter in either group is unselected. When
        /// every filter is selected, or both groups are empty, it is disabled. Call this after
        /// selections change; Load calls it once itself.
        /// </summary>
        public void RefreshClearFilterActionStatus()
        {
            if (TakeoffSystemFilterCollection.Any(a => !a.Selected) || EstimatingSystemFilterCollection.Any(a => !a.Selected))
            {
                ClearFilterCommandEnabled = true;
            }
            else
            {
                ClearFilterCommandEnabled = false;
            }
        }
    }
}
