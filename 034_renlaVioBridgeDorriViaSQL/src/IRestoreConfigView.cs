using System.Collections.Generic;
using System.Waf.Applications;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Interface for the RestoreConfig file view.
    /// </summary>
    public interface IRestoreConfigView : IView
    {
        #region methods

        /// <summary>
        /// Fills the view with the estimate project names to choose from.
        /// </summary>
        void Init(IEnumerable<string> estimateProjectNameCollection);

        #endregion
    }
}
