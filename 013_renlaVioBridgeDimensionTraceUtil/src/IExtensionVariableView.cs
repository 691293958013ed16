/*
 * Modal view that can be retitled with an extension name, switch among its JSON, TSX and Excel
 * import views, and undo TSX grid edits.
 */
namespace renlaVio.Bridge.DimensionTraceUtility
{
    using System.Waf.Applications;

    public interface IExtensionVariableView : IModalView
    {
        void UpdateTitle(string extensionName);
        void ActivateJsonImportView();
        void ActivateTsxImportView();
        void ActivateExcelImportView();
        void RevertTsxViewGridChanges();
    }
}
