using System.Waf.Applications;
using System.Windows;

namespace renlaVio.Bridge.DorriVia
{
    // The PECom dialogs' views. They are this engine's own MEF contracts: the SQL engine (034) exports
    // its views under its own interfaces, and both engines are loaded from the plugins folder.

    public interface IAddItemView : IModalView
    {
    }

    public interface ISubstituteItemView : IModalView
    {
    }

    public interface ISelectItemAtTakeoffView : IModalView
    {
    }

    public interface IPhaseListingView : IModalView
    {
    }

    public interface ICreateEstimateView : IModalView
    {
        void SetOwner(Window parentWindow);
        void SetProgressManagerValue(double value);
        void UpdateProgressManagerType(bool isInderminateProgress);
    }
}
