/*
 * Modal view for choosing an item at takeoff; its tree selects or expands nodes by integer key,
 * and its title can be replaced.
 */
using System.Waf.Applications;

namespace renlaVio.Bridge.DorriVia.SQL
{
    public interface ISelectItemAtTakeoffView : IModalView
    {
        #region Public Methods

        void SelectTreeNode(int keyId);
        void ExpandTreeNode(int keyId);

        void UpdateTitle(string selectAtTakeoffDescription);
        #endregion Public Methods
    }
}
