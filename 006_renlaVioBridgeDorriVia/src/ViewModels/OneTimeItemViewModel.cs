using System.ComponentModel.Composition;
using System.Waf.Applications;

namespace renlaVio.Bridge.DorriVia.ViewModels
{
    /// <summary>
    /// The one-time item dialog.
    /// </summary>
    public interface IOneTimeItemView : IModalView
    {
    }

    /// <summary>
    /// A one-time item as entered: phase, category letters (ItemCode), description, quantity and
    /// unit.
    /// </summary>
    public class OneTimeItemDto
    {
        public string Phase { get; set; }
        public string ItemCode { get; set; } = string.Empty;
        public string Description { get; set; }
        public double Quantity { get; set; }
        public string Unit { get; set; }
    }

    /// <summary>
    /// Backs the one-time item dialog that the item and assembly takeoff handlers open.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class OneTimeItemViewModel : ViewModelBase<IOneTimeItemView>
    {
        [ImportingConstructor]
        public OneTimeItemViewModel(IOneTimeItemView view) : base(view)
        {
            OneTimeItem = new OneTimeItemDto();
        }

        public OneTimeItemDto OneTimeItem { get; private set; }

        /// <summary>
        /// The category letters, which the PECom takeoff takes with a one-time item.
        /// </summary>
        public string Categories => OneTimeItem.ItemCode;

        /// <summary>
        /// True once the entry has been accepted by Save.
        /// </summary>
        public bool IsSaved { get; private set; }

        /// <summary>
        /// Starts a new, empty entry for the estimate the context has open.
        /// </summary>
        internal void Load(SageEstimateContext estimateContext)
        {
            OneTimeItem = new OneTimeItemDto();
            IsSaved = false;
        }

        /// <summary>
        /// Accepts the entry when it has a phase, a description and a unit.
        /// </summary>
        public bool Save(out string error)
        {
            error = string.IsNullOrWhiteSpace(OneTimeItem.Phase) ? "Please specify the phase"
                : string.IsNullOrWhiteSpace(OneTimeItem.Description) ? "Please specify the description"
                : string.IsNullOrWhiteSpace(OneTimeItem.Unit) ? "Please specify the unit" : string.Empty;
            IsSaved = error.Length == 0;
            return IsSaved;
        }
    }
}
