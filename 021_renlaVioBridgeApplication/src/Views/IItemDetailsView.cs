/*
 * Item details view contract: commits pending grid edits and returns a column width by name.
 */
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    public interface IItemDetailsView : IView
    {
        void CommitAnyPendingInItemDetailGrid();

        double GetColumnWidth(string columnName);
    }
}
