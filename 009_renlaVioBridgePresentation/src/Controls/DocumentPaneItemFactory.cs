namespace renlaVio.Bridge.Presentation.Controls
{
    using DevExpress.Xpf.Grid;

    /// <summary>
    /// The document pane item drop target factory.
    /// </summary>
    public class DocumentPaneItemFactory : DragDropManagerBase.DragDropManagerDropTargetFactory
    {
    }
}
