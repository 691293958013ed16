/*
 * Declares a drop-target factory derived from DevExpress's manager factory that adds only an empty
 * constructor.
 */
using System.Windows;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace renlaVio.Bridge.Presentation.Controls
{
    public class DragDropManagerFactory : DragDropManagerBase.DragDropManagerDropTargetFactory
    {
        public DragDropManagerFactory()
        {
            
        }

    }
}
