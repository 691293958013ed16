// Stand-in for Microsoft.Office.Interop.Outlook, the type-library import of Outlook's COM server (Outlook itself is not here).
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }

    public enum OlBodyFormat
    {
        olFormatUnspecified = 0,
        olFormatPlain = 1,
        olFormatHTML = 2,
        olFormatRichText = 3
    }

    public enum OlAttachmentType
    {
        olByValue = 1,
        olByReference = 4,
        olEmbeddeditem = 5,
        olOLE = 6
    }

    /// <summary>Outlook.Application; created from its CLSID, so it runs only where Outlook is installed. Members are bound by name through IDispatch.</summary>
    [ComImport, Guid("00063001-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Application
    {
        dynamic CreateItem(OlItemType ItemType);
    }

    [ComImport, Guid("00063034-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface MailItem
    {
        Attachments Attachments { get; }

        OlBodyFormat BodyFormat { get; set; }

        string Subject { get; set; }

        void Display(object Modal);
    }

    [ComImport, Guid("0006303C-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Attachments
    {
        Attachment Add(object Source, object Type, object Position, object DisplayName);
    }

    [ComImport, Guid("00063007-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Attachment
    {
        string FileName { get; }
    }
}
