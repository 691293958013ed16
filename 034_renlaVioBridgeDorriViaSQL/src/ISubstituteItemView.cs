/*
 * Modal view for substituting an item; its tree can select or expand the node with a given integer
 * key.
 */
using System.Waf.Applications;

namespace renlaVio.Bridge.DorriVia.SQL
{
    /// <summary>
    /// Interface for the SubstituteItemView.
    /// </summary>
    public interface ISubstituteItemView : IModalView
    {
        #region Methods

        void SelectTreeNode(int keyId);
        void ExpandTreeNode(int keyId);
        #endregion
    }
}
