using System.Waf.Applications;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Interface for the SelectEstimateView.
    /// </summary>
    public interface ISelectEstimateView : IModalView
    {
        #region methods

        /// <summary>
        /// Expands the root of the estimate tree.
        /// </summary>
        void ExpandRootNode();

        #endregion
    }
}
