/*
 * Declares static P/Invoke entry points into the native cdintf550.dll for configuring the virtual
 * printer and working on finished documents. The calls form two handle families. DriverInit or
 * PDFDriverInit return a printer handle for the Set/Get configuration calls, which is handed back
 * to DriverEnd or PDFDriverEnd. DocOpen fills a document handle used by the Doc calls and handed
 * to DocClose. The class keeps no state, so the caller owns every handle and output buffer. Most
 * functions return an int status. Strings use the default ANSI marshaling unless an entry sets
 * CharSet.Unicode.
 */
namespace CDIntfNet
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    public class CDintfDll
    {
        /// <summary>
        /// Every DllImport below repeats the literal instead of using this constant. Changing the
        /// library name therefore means editing each attribute as well.
        /// </summary>
        private const string cdintfdllimport = "cdintf550.dll";

        /// <summary>
        /// szPrinter is marshaled as an ANSI string because no CharSet is given. The returned
        /// IntPtr is an opaque native handle and must not be dereferenced from managed code.
        /// </summary>
        [DllImport("cdintf550.dll", EntryPoint="DriverInit")]
        public static extern IntPtr DriverInit(string szPrinter);
        [DllImport("cdintf550.dll", EntryPoint="DriverEnd")]
        public static extern void DriverEnd(IntPtr hIntf);
        [DllImport("cdintf550.dll", EntryPoint="PDFDriverInit")]
        public static extern IntPtr PDFDriverInit(string szPrinter);
        [DllImport("cdintf550.dll", EntryPoint="PDFDriverEnd")]
        public static extern void PDFDriverEnd(IntPtr hIntf);
        /// <summary>
        /// CharSet.Unicode makes szValue a UTF-16 string to match the W entry point. szParam is
        /// forced back to a narrow ANSI string by its MarshalAs attribute, so the two string
        /// arguments use different encodings in the same call.
        /// </summary>
        [DllImport("cdintf550.dll", CharSet=CharSet.Unicode, EntryPoint="SetPrinterParamStrW")]
        public static extern int SetPrinterParamStr(IntPtr hPrinter, [MarshalAs(UnmanagedType.LPStr)] string szParam, string szValue);
        /// <summary>
        /// The caller allocates szValue, and the native side writes into it; [Out] makes the
        /// marshaler copy the text back after the call. Create the StringBuilder with a capacity of
        /// at least nLen, for example new StringBuilder(256) with nLen 256, so the native code has
        /// that much room.
        /// </summary>
        [DllImport("cdintf550.dll", CharSet=CharSet.Unicode, EntryPoint="GetPrinterParamStrW")]
        public static extern int GetPrinterParamStr(IntPtr hPrinter, [MarshalAs(UnmanagedType.LPStr)] string szParam, [Out] StringBuilder szValue, int nLen);
        /// <summary>
        /// Unlike the string variant, this entry has no CharSet, so szParam is passed as ANSI with
        /// no attribute needed.
        /// </summary>
        [DllImport("cdintf550.dll", EntryPoint="SetPrinterParamInt")]
        public static extern int SetPrinterParamInt(IntPtr hPrinter, string szParam, int nValue);
        [DllImport("cdintf550.dll", EntryPoint="GetPrinterParamInt")]
        public static extern int GetPrinterParamInt(IntPtr hPrinter, string szParam);
        [DllImport("cdintf550.dll", EntryPoint="SetDefaultPrinter")]
        public static extern int SetDefaultPrinter(IntPtr hPrinter);
        [DllImport("cdintf550.dll", EntryPoint="GetImageOptions")]
        public static extern int GetImageOptions(IntPtr hPrinter);
        [DllImport("cdintf550.dll", EntryPoint="SetImageOptions")]
        public static extern void SetImageOptions(IntPtr hPrinter, int nValue);
        [DllImport("cdintf550.dll", EntryPoint="GetPrinterLanguage")]
        public static extern int GetPrinterLanguage(IntPtr hPrinter);
        [DllImport("cdintf550.dll", EntryPoint="SetPrinterLanguage")]
        public static extern void SetPrinterLanguage(IntPtr hPrinter, int nValue);
        [DllImport("cdintf550.dll", EntryPoint="RestoreDefaultPrinter")]
        public static extern int RestoreDefaultPrinter(IntPtr hPrinter);
        /// <summary>
        /// A managed bool parameter is marshaled by default as a 4-byte Win32 BOOL, 1 for true and
        /// 0 for false.
        /// </summary>
        [DllImport("cdintf550.dll", EntryPoint="CaptureEvents")]
        public static extern int CaptureEvents(IntPtr hPrinter, bool bCapture);
        [DllImport("cdintf550.dll", EntryPoint="SendMessagesTo")]
        public static extern int SendMessagesTo(IntPtr hPrinter, string szWndClass);
        /// <summary>
        /// This takes no handle, so the message is not tied to a specific printer or document. Msg
        /// must be a StringBuilder with capacity of at least MaxMsg and is filled as ANSI text.
        /// </summary>
        [DllImport("cdintf550.dll", EntryPoint="GetLastErrorMsg")]
        public static extern void GetLastErrorMsg(StringBuilder Msg, int MaxMsg);
        /// <summary>
        /// Takes a device-context handle rather than a printer or document handle, so it is called
        /// while a page is being drawn.
        /// </summary>
        [DllImport("cdintf550.dll", EntryPoint="SetBookmark")]
        public static extern int SetBookmark(IntPtr hDC, int Parent, string Title);
        [DllImport("cdintf550.dll", EntryPoint="SetBookmarkXY")]
        public static extern int SetBookmarkXY(IntPtr hDC, int Page, int Xpos, int Ypos, string Text, int Level);
        [DllImport("cdintf550.dll", EntryPoint="EnablePrinter")]
        public static extern int EnablePrinter(IntPtr hPrinter, string Company, string Code);
        /// <summary>
        /// phDoc is passed by reference and receives the new document handle. Filename goes as
        /// UTF-16 and password as ANSI because of its LPStr override. The handle is later passed to
        /// the other Doc calls and to DocClose.
        /// </summary>
        [DllImport("cdintf550.dll", CharSet=CharSet.Unicode, EntryPoint="DocOpenW")]
        public static extern int DocOpen(ref IntPtr phDoc, string Filename, [MarshalAs(UnmanagedType.LPStr)] string password);
        [DllImport("cdintf550.dll", EntryPoint="DocClose")]
        public static extern int DocClose(IntPtr hDoc);
        /// <summary>
        /// hDocSrc is a second handle from DocOpen. Both handles stay owned by the caller after the
        /// call.
        /// </summary>
        [DllImport("cdintf550.dll", EntryPoint="DocAppend")]
        public static extern int DocAppend(IntPtr hDoc, IntPtr hDocSrc);
        /// <summary>
        /// Repeat and Above are each marshaled as 4-byte BOOLs.
        /// </summary>
        [DllImport("cdintf550.dll", EntryPoint="DocMerge")]
        public static extern int DocMerge(IntPtr hDoc, IntPtr hDocSrc, bool Repeat, bool Above);
        [DllImport("cdintf550.dll", EntryPoint="DocEncrypt")]
        public static extern int DocEncrypt(IntPtr hDoc, string OwnerPassword, string UserPassword, int Permissions);
        [DllImport("cdintf550.dll", EntryPoint="DocEncrypt128")]
        public static extern int DocEncrypt128(IntPtr hDoc, string OwnerPassword, string UserPassword, int Permissions);
        [DllImport("cdintf550.dll", EntryPoint="DocEncrypt256")]
        public static extern int DocEncrypt256(IntPtr hDoc, string OwnerPassword, string UserPassword, int Permissions);
        [DllImport("cdintf550.dll", EntryPoint="DocLinearize")]
        public static extern int DocLinearize(IntPtr hDoc);
        [DllImport("cdintf550.dll", EntryPoint="DocModified")]
        public static extern int DocModified(IntPtr hDoc);
        [DllImport("cdintf550.dll", EntryPoint="DocSave")]
        public static extern int DocSave(IntPtr hDoc, string Filename);
        /// <summary>
        /// Options is unsigned, so a flag such as acAutoImageCompression (0x80000000) can be passed
        /// without becoming a negative int.
        /// </summary>
        [DllImport("cdintf550.dll", EntryPoint="DocSaveEx")]
        public static extern int DocSaveEx(IntPtr hDoc, string Filename, uint Options);
        [DllImport("cdintf550.dll", EntryPoint="DocOptimize")]
        public static extern int DocOptimize(IntPtr hDoc, int Level);
        [DllImport("cdintf550.dll", EntryPoint="DocConvertToHTML")]
        public static extern int DocConvertToHTML(IntPtr hDoc, string FileName, uint Options);
        [DllImport("cdintf550.dll", EntryPoint="DocConvertToHTML5")]
        public static extern int DocConvertToHTML5(IntPtr hDoc, string FileName, uint Options);
        [DllImport("cdintf550.dll", EntryPoint="DocConvertToRTF")]
        public static extern int DocConvertToRTF(IntPtr hDoc, string FileName, uint Options, bool UseTab);
        /// <summary>
        /// Both Resolution and Level are uint. Enum values must be cast explicitly, for example
        /// (uint)acResolutionOptions.acDots300PerInch gives 300.
        /// </summary>
        [DllImport("cdintf550.dll", EntryPoint="DocConvertToJPEG")]
        public static extern int DocConvertToJPEG(IntPtr hDoc, string FileName, uint Resolution, uint Level);
        [DllImport("cdintf550.dll", EntryPoint="DocConvertToEXCEL")]
        public static extern int DocConvertToEXCEL(IntPtr hDoc, string FileName, uint Options);
        [DllImport("cdintf550.dll", EntryPoint="DocConvertToXPS")]
        public static extern int DocConvertToXPS(IntPtr hDoc, string FileName, uint Options);
        [DllImport("cdintf550.dll", EntryPoint="DocConvertToTIFF")]
        public static extern int DocConvertToTIFF(IntPtr hDoc, string FileName, uint Resolution, uint Options);
        /// <summary>
        /// lStartPage, lEndPage and lCopies are plain ints. The page range is passed through
        /// unchecked.
        /// </summary>
        [DllImport("cdintf550.dll", EntryPoint="DocPrint")]
        public static extern int DocPrint(IntPtr hDoc, string PrinterName, int lStartPage, int lEndPage, int lCopies);
        [DllImport("cdintf550.dll", EntryPoint="DocAutoPrint")]
        public static extern int DocAutoPrint(IntPtr hDoc);
        [DllImport("cdintf550.dll", EntryPoint="DocAddFileAttachment")]
        public static extern int DocAddFileAttachment(IntPtr hDoc, string FileName, string Description, string Content);
        [DllImport("cdintf550.dll", EntryPoint="DocAddFileAttachmentEx")]
        public static extern int DocAddFileAttachmentEx(IntPtr hDoc, string FileName, string Description, string Content, string Relationship);
        [DllImport("cdintf550.dll", EntryPoint="DocDeleteFileAttachment")]
        public static extern int DocDeleteFileAttachment(IntPtr hDoc, string Name);
        [DllImport("cdintf550.dll", EntryPoint="DocExtractFileAttachment")]
        public static extern int DocExtractFileAttachment(IntPtr hDoc, string Name, string Path);
        [DllImport("cdintf550.dll", EntryPoint="DocSplit")]
        public static extern int DocSplit(IntPtr hDoc, string Prefix);
        [DllImport("cdintf550.dll", EntryPoint="DocSplitXY")]
        public static extern int DocSplitXY(IntPtr hDoc, string Prefix, int PosX, int PosY);
        [DllImport("cdintf550.dll", EntryPoint="DocAutoHyperLinks")]
        public static extern int DocAutoHyperLinks(IntPtr hDoc, string Prefix);
        [DllImport("cdintf550.dll", EntryPoint="DocAutoBookmarks")]
        public static extern int DocAutoBookmarks(IntPtr hDoc, int Levels, string Font, int StartPage);
        /// <summary>
        /// Takes a source rectangle on PageNumber plus a destination page and point, all as ints in
        /// the same argument order as DocSetHyperLinkURL's rectangle.
        /// </summary>
        [DllImport("cdintf550.dll", EntryPoint="DocSetHyperLinkInternal")]
        public static extern int DocSetHyperLinkInternal(IntPtr hdhDoc, int PageNumber, int xStart, int yStart, int xEnd, int yEnd, int DestPageNumber, int DestX, int DestY);
        [DllImport("cdintf550.dll", EntryPoint="DocSetHyperLinkURL")]
        public static extern int DocSetHyperLinkURL(IntPtr hdhDoc, int PageNumber, int xStart, int yStart, int xEnd, int yEnd, string URL);
        [DllImport("cdintf550.dll", EntryPoint="DocSetMarkedContent")]
        public static extern int DocSetMarkedContent(IntPtr hdhDoc, int PageNumber, int xStart, int yStart, int xEnd, int yEnd, string Attributes);
        [DllImport("cdintf550.dll", EntryPoint="DocDigitalSignature")]
        public static extern int DocDigitalSignature(IntPtr hDoc, string SignedBy, string Reason, string ImageFile, string Location, int PageNumber, int HorzPos, int VertPos, int Width, int Height, int Flags);
        /// <summary>
        /// Takes no handle. The bool result is marshaled from a 4-byte BOOL return value.
        /// </summary>
        [DllImport("cdintf550.dll", EntryPoint="SetLicenseKey")]
        public static extern bool SetLicenseKey(string Company, string Code);
        [DllImport("cdintf550.dll", EntryPoint="SetSimPostscript")]
        public static extern void SetSimPostscript(IntPtr hPrinter, bool SimPostscriptValue);
        [DllImport("cdintf550.dll", EntryPoint="SetDefaultConfig")]
        public static extern int SetDefaultConfig(IntPtr hPrinter);
        [DllImport("cdintf550.dll", EntryPoint="SetFlateCompression")]
        public static extern void SetFlateCompression(IntPtr hPrinter, int Ratio);
        [DllImport("cdintf550.dll", EntryPoint="SetHorizontalMargin")]
        public static extern int SetHorizontalMargin(IntPtr hPrinter, int Margin);
        [DllImport("cdintf550.dll", EntryPoint="SetVerticalMargin")]
        public static extern int SetVerticalMargin(IntPtr hPrinter, int Margin);
        [DllImport("cdintf550.dll", EntryPoint="GetHorizontalMargin")]
        public static extern int GetHorizontalMargin(IntPtr hPrinter);
        [DllImport("cdintf550.dll", EntryPoint="GetVerticalMargin")]
        public static extern int GetVerticalMargin(IntPtr hPrinter);
        [DllImport("cdintf550.dll", EntryPoint="BatchConvertEx")]
        public static extern int BatchConvertEx(IntPtr hPrinter, string FileName);
        [DllImport("cdintf550.dll", EntryPoint="SetWatermark")]
        public static extern int SetWatermark(IntPtr hPrinter, string szWatermark, string szFont, int fontSize, int Orientation, int color, int xPos, int yPos, bool bForeground);
        [DllImport("cdintf550.dll", EntryPoint="SetPaperSize")]
        public static extern int SetPaperSize(IntPtr hPrinter, int nPaperSize);
        [DllImport("cdintf550.dll", EntryPoint="GetPaperSize")]
        public static extern int GetPaperSize(IntPtr hPrinter);
        [DllImport("cdintf550.dll", EntryPoint="SetOrientation")]
        public static extern int SetOrientation(IntPtr hPrinter, int nOrientation);
        [DllImport("cdintf550.dll", EntryPoint="GetOrientation")]
        public static extern int GetOrientation(IntPtr hPrinter);
        [DllImport("cdintf550.dll", EntryPoint="SetResolution")]
        public static extern int SetResolution(IntPtr hPrinter, int nResolution);
        [DllImport("cdintf550.dll", EntryPoint="GetResolution")]
        public static extern int GetResolution(IntPtr hPrinter);
        [DllImport("cdintf550.dll", EntryPoint="GetJPEGCompression")]
        public static extern int GetJPEGCompression(IntPtr hPrinter);
        [DllImport("cdintf550.dll", EntryPoint="SetJPEGCompression")]
        public static extern int SetJPEGCompression(IntPtr hPrinter, int bCompression);
        [DllImport("cdintf550.dll", EntryPoint="GetJPegLevel")]
        public static extern int GetJPegLevel(IntPtr hPrinter);
        [DllImport("cdintf550.dll", EntryPoint="SetJPegLevel")]
        public static extern int SetJPegLevel(IntPtr hPrinter, int nLevel);
        /// <summary>
        /// Uses Unicode marshaling for LockName with the W entry point. Unlock takes the same
        /// LockName plus a Timeout.
        /// </summary>
        [DllImport("cdintf550.dll", CharSet=CharSet.Unicode, EntryPoint="LockW")]
        public static extern int Lock(IntPtr hPrinter, string LockName);
        [DllImport("cdintf550.dll", CharSet=CharSet.Unicode, EntryPoint="UnlockW")]
        public static extern int Unlock(IntPtr hPrinter, string LockName, long Timeout);
        [DllImport("cdintf550.dll", CharSet=CharSet.Unicode, EntryPoint="SetDocFilePropsW")]
        public static extern int SetDocFileProps(IntPtr hPrinter, string DocTitle, long Options, string FileDir, string FileName);
        /// <summary>
        /// Returns the page count as a plain int for the document handle.
        /// </summary>
        [DllImport("cdintf550.dll", EntryPoint="DocGetPageCount")]
        public static extern int DocGetPageCount(IntPtr hDoc);
        /// <summary>
        /// No CharSet, so fileName is ANSI. password is explicitly LPStr as well, and Options is
        /// unsigned like DocSaveEx.
        /// </summary>
        [DllImport("cdintf550.dll", EntryPoint="DocPrinting")]
        public static extern int DocPrinting(IntPtr hDoc, string fileName, [MarshalAs(UnmanagedType.LPStr)] string password, uint Options);
        /// <summary>
        /// The position arguments are doubles, unlike the int coordinates of the hyperlink and
        /// bookmark calls.
        /// </summary>
        [DllImport("cdintf550.dll", EntryPoint="DocSearchText")]
        public static extern int DocSearchText(IntPtr hDoc, int start, string text, int page, double xPos, double yPos);
        [DllImport("cdintf550.dll", EntryPoint="DocClearBookMarks")]
        public static extern int DocClearBookMarks(IntPtr hDC);
    }
}
