/*
 * Tko object listing view contract: loading, grid refresh and drill-down submission, plus data and
 * selection flags.
 */
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    public interface ITkoObjectListing : IView
    {
        bool HasData { get; }

        bool HasSelection { get; }

        void Load();

        void RefreshTkoGrid();

        void SubmitDrillDownRequest();
    }
}
