// Stand-in for DevExpress.Xpf.Grid.v14.1.Extensions: SelectionView, a table view for row selection, as 009's listing views use it.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]

namespace DevExpress.Xpf.Grid
{
    public class SelectionView : TableView { }
}
