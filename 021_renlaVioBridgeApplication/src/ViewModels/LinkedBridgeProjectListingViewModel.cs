/*
 * Holds the linked bridge projects shown by an ILinkedBridgeProjectListing view. Load sorts the
 * given projects by BridgeName and swaps in a new collection, and the property setter then
 * notifies a bound view of the change.
 */
using renlaVio.Bridge.Core.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using renlaVio.Bridge.Application.Views;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// NonShared gives each import its own instance, so every listing keeps separate data.
    /// </summary>
    [Export(typeof(LinkedBridgeProjectListingViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class LinkedBridgeProjectListingViewModel : ViewModelBase<ILinkedBridgeProjectListing>
    {
        #region Properties

        private ObservableCollection<LinkedBridgeProjectInfo> _linkedBridgeProjectInfoCollection;

        [ImportingConstructor]
        public LinkedBridgeProjectListingViewModel(ILinkedBridgeProjectListing view)
            : base(view) { }


        /// <summary>
        /// Bridge Info collection 
        /// </summary>
        public ObservableCollection<LinkedBridgeProjectInfo> LinkedBridgeProjectInfoCollection
        {
            get { return _linkedBridgeProjectInfoCollection; }
            set
            {
                _linkedBridgeProjectInfoCollection = value;
                // Load replaces the collection object itself, so without this notification a
                // binding would keep showing the old collection.
                RaisePropertyChanged(() => LinkedBridgeProjectInfoCollection);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Load linked bridge projects, sorted by name
        /// </summary>
        /// <param name="bridgeCollection">Bridge collection</param>
        public void Load(IEnumerable<LinkedBridgeProjectInfo> bridgeCollection)
        {
            // Sorting is ascending, so names "Beta" and "Alpha" load as "Alpha", "Beta"; a null
            // argument throws.
            LinkedBridgeProjectInfoCollection = new ObservableCollection<LinkedBridgeProjectInfo>(bridgeCollection.OrderBy(a => a.BridgeName).ToList());
        }

        #endregion
    }
}
