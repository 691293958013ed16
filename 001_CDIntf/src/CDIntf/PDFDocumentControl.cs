using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CDIntfNet;

namespace CDIntf
{

    /// <summary>
    /// PDFDocumentControl class wrapper for the document functions.
    /// </summary>
    public class PDFDocumentControl : System.ComponentModel.Component
    {

        //! Private members.
        private IntPtr hDoc;


        /// Intializes the PDFDocument object using a component
        public PDFDocumentControl(IContainer container)
        {

            container.Add(this);
            hDoc = IntPtr.Zero;
        }

        /// Initializes the PDFDocument object
        public PDFDocumentControl()
        {
            hDoc = IntPtr.Zero;
        }

        
        /// Opens an existing document
        public bool Open(String Filename, String Password)
		{
            // The library writes the new handle through the ref; opening again without Close
            // replaces the earlier handle without releasing it.
            if (CDintfDll.DocOpen(ref hDoc, Filename, Password) < 0)
                return false;
			return true;
		}
		// ---------------------------------------------

		/// Closes a document
        public bool Close()
		{
            // hDoc keeps its old value after closing, so calling any method afterwards passes a
            // released handle.
            if (CDintfDll.DocClose(hDoc) < 0)
                return false;
			return true;
		}

		/// Saves a document
        public bool Save(String Filename)
		{
            if (CDintfDll.DocSave(hDoc, Filename) < 0)
                return false;
			return true;
		}
		// ---------------------------------------------

		/// Saves a document.
        public bool SaveEx(String Filename, acDocSaveOptions SaveOptions)
            {
                if (CDintfDll.DocSaveEx(hDoc, Filename, (uint)SaveOptions) < 0)
                    return false;
                return true;
            }

		/// Appends a document to the current document.
        public bool Append(String Filename, String Password)
		{
            // Append opens the second file itself and always closes it on both the success path
            // and the failure path, so the caller never owns that handle.
            IntPtr hDocToAppend = IntPtr.Zero;

            if (CDintfDll.DocOpen(ref hDocToAppend, Filename, Password) < 0)
                return false;

            if (CDintfDll.DocAppend(hDoc, hDocToAppend)<0)
            {
                CDintfDll.DocClose(hDocToAppend);
                return false;
            }
            CDintfDll.DocClose(hDocToAppend);
			return true;

        }
		// ---------------------------------------------
		/// <summary>
		///Appends a open document.
		///
		///Returns a Boolean
		/// True - Success
		/// False - Error
		/// </summary>
		public bool AppendEx(IntPtr hDocTmp)
		{
            // The caller keeps ownership of hDocTmp and must close it; this method neither closes
            // nor copies it.
            if (CDintfDll.DocAppend(hDoc, hDocTmp) < 0)
                return false;


            return true;
		}
		// ---------------------------------------------

		/// Merges the current document with a new document.
		public bool Merge(String Filename, String Password, Int32 Options)
		{
            IntPtr hDocToMerge = IntPtr.Zero;

            if (CDintfDll.DocOpen(ref hDocToMerge, Filename, Password) < 0)
                return false;

            // Option bit 0x1 is the first flag and bit 0x2 the second, for example Options 3 sets
            // both; higher bits are ignored.
            if (CDintfDll.DocMerge(hDoc, hDocToMerge, (Options & 0x0001) == (0x0001),
                (Options & 0x0002) == (0x0002)) < 0)
            {
                CDintfDll.DocClose(hDocToMerge);
                return false;
            }
            CDintfDll.DocClose(hDocToMerge);
			return true;
		}
		// ---------------------------------------------

		/// <summary>
		///Merges the current document with a open document.
		///
		///Returns a Boolean
		/// True - Success
		/// False - Error
		/// </summary>
		public bool MergeEx(IntPtr hDocTmp, Int32 Options)
		{
			if (CDintfDll.DocMerge(hDoc, hDocTmp, (Options & 0x0001) == 0x0001, 
				(Options & 0x0002) == 0x0002) < 0)
                return false;
			return true;
		}
		// ---------------------------------------------

		/// Encripts a document with the 40bit RC4.
        public bool Encrypt(String OwnerPassword, String UserPassword, Int32 Permissions)
        {
            if (CDintfDll.DocEncrypt(hDoc, OwnerPassword, UserPassword, Permissions) < 0)
                return false;
            return true;
        }
		// ---------------------------------------------

		/// Encrypts a document with the 128bit RC4.
        public bool Encrypt128(String OwnerPassword, String UserPassword, Int32 Permissions)
        {
            if (CDintfDll.DocEncrypt128(hDoc, OwnerPassword, UserPassword, Permissions) < 0)
                return false;
            return true;
        }
		// ---------------------------------------------

		/// Encrypts a document with the 256bit RC4 or AES.
        public bool Encrypt256(String OwnerPassword, String UserPassword, Int32 Permissions)
        {
            if(CDintfDll.DocEncrypt256(hDoc, OwnerPassword, UserPassword, Permissions) < 0)
            return false;
            return true;
        }
		// ---------------------------------------------

		/// Linearises/Lineairzes a document for optimized for viewing on the web.
        public bool Linearize()
        {
            if (CDintfDll.DocLinearize(hDoc) < 0)
                return false;
            return true;
        }
		// ---------------------------------------------

		/// Returns if a document has been modified since it was opened or created in a edit tool
        public bool Modified()
        {
            // Returns true for any result that is not negative, including zero.
            if (CDintfDll.DocModified(hDoc) < 0)
                return false;
            return true;
        }
		// ---------------------------------------------
		
		/// Optimizes a document.
        public void Optimize(Int32 Level)
        {
            CDintfDll.DocOptimize(hDoc, Level);
        }
		// ---------------------------------------------

		/// Sets a document bookmark.
        public Int32 SetBookmarkXY(Int32 Page, Int32 Xpos, Int32 Ypos, String Text, Int32 Level)
        {
            return CDintfDll.SetBookmarkXY(hDoc, Page, Xpos, Ypos, Text, Level);
		}
		//-----------------------------------------------

		/// Adds an ELS licensekey.
        public bool SetLicenseKey(String Company, String Code)
        {
            // Does not use hDoc, so it works before any document is open.
            return CDintfDll.SetLicenseKey(Company, Code);
        }
		// ---------------------------------------------

		/// <summary>
		///Prints a document.
		///
		///Returns a Boolean
		/// True - Success
		/// False - Error
		/// </summary>
        public bool Print(String PrinterName, Int32 StartPage, Int32 EndPage, Int32 Copies)
        {
            if(CDintfDll.DocPrint(hDoc, PrinterName, StartPage, EndPage, Copies) < 0)
            return false;
            return true;
		}

		/// Export to RTF with a delimiter option for the tab
        public bool ExportToRTF(String FileName, acRtfExportOptions RtfOptions, bool UseTabs)
        {
            if (CDintfDll.DocConvertToRTF(hDoc, FileName, (uint)RtfOptions, UseTabs) < 0)
                return false;
            return true;
        }
		// ---------------------------------------------

		/// Export to HTML with options.
        public bool ExportToHTML(String FileName, acHtmlExportOptions HtmlOptions)
        {
            if (CDintfDll.DocConvertToHTML(hDoc, FileName, (uint)HtmlOptions) < 0)
                return false;
            return true;
        }
		// ---------------------------------------------

        public bool ExportToHTMLEx(String FileName, acHtmlExportOptions HtmlOptions, String imageNamingInfo, int downsamplingResolution)
        {
            // imageNamingInfo and downsamplingResolution are not passed on; the call is the same
            // as ExportToHTML.
            if (CDintfDll.DocConvertToHTML(hDoc, FileName, (uint)HtmlOptions) < 0)
                return false;
            return true;
        }
		// --------------------------------------------- 

        /// Export a file o HTML5 format with an option for option page output.
        public bool ExportToHTML5(String FileName, acHTML5ExportOptions Html5Options)
        {
            if (CDintfDll.DocConvertToHTML5(hDoc, FileName, (uint)Html5Options)< 0)
                return false;
            return true;
        }
		// --------------------------------------------- 

        // Export to JPEG with Quality and size options.
        public bool ExportToJPEG(String FileName, acJpegExportOptions JpegOptions)
        {
            uint dwQuality;
            uint dwSize;
            

            // An option value of 0 is replaced with the medium preset before the quality and size
            // are unpacked.
            if (JpegOptions == 0)
                JpegOptions = acJpegExportOptions.acJpegExportOptionsMedium;

            Int32 iTemp = (Int32)JpegOptions;
            // The enum packs two values: quality in the low 16 bits and size in the high 16 bits,
            // for example 0x00020050 gives quality 0x50 and size 2.
            dwQuality = (uint)iTemp & 0x0000FFFF;
            dwSize = ((uint)iTemp >> 16);
            
            if (CDintfDll.DocConvertToJPEG(hDoc, FileName, dwSize, dwQuality) < 0)
                return false;
            return true;
        }
		// --------------------------------------------- 

        //! Export to Excel with an option for the number of pages to convert.
        public bool ExportToEXCEL(String FileName, acExcelExportOptions ExcelOptions)
        {
            if (CDintfDll.DocConvertToEXCEL(hDoc, FileName, (uint)ExcelOptions) < 0)
                return false;
            return true;
        }
		// --------------------------------------------- 

		//! Export to XPS with an option for optimizaiont.
        public bool ExportToXPS(String FileName, acPDFOptimizeXPSLevels XpsLevels)
        {
            if (CDintfDll.DocConvertToXPS(hDoc, FileName, (uint)XpsLevels) < 0)
                return false;
            return true;
        }
		// --------------------------------------------- 

		//! Export to Tiff with TIFF and Resolution options.
        public bool ExportToTIFF(String FileName, acTIFFExportOptions TIFFOptions, acResolutionOptions ResolutionOptions)
        {
            // The default TIFF option is replaced with CCITT medium before the call.
            if (TIFFOptions == acTIFFExportOptions.acTiffExportOptionsDefault)
                TIFFOptions = acTIFFExportOptions.acTiffExportOptionsCCITTMedium;
            if (CDintfDll.DocConvertToTIFF(hDoc, FileName, (uint)ResolutionOptions, (uint)TIFFOptions) < 0)
                return false;
            return true;
        }
		// --------------------------------------------- 

        /// Digitally signs a document, you can also creates markup to make aesthetic changes.
        public bool DigitalSignature(String SignedBy, String Reason, String ImageFile,
            String Location, Int32 PageNumber, Int32 HorzPos, Int32 VertPos, Int32 Width,
            Int32 Height, Int32 Flags)
		{
            if (CDintfDll.DocDigitalSignature(hDoc,
                 SignedBy,
                 Reason,
                 ImageFile,
                 Location,
                 PageNumber,
                 HorzPos,
                 VertPos,
                 Width,
                 Height, Flags) < 0)
                return false;
			return true;
		}
		// ---------------------------------------------

		
		/// AddFileAttachment: Adds a file attachement to a document. Optional.
        public bool AddFileAttachment(String Name, String Filename, String Description, String ContentType)
        {
            // Name is not passed on; the attachment is identified only by Filename, and
            // AddFileAttachmentEx behaves the same way.
            if(CDintfDll.DocAddFileAttachment(hDoc,  Filename, Description, ContentType) < 0)
            return false;

            return true;
        }
		// --------------------------------------------- 

		
		/// AddFileAttachmentEx: Adds a file attachement to a document. With Relationship. Optional.
        public bool AddFileAttachmentEx(String Name, String Filename, String Description, String ContentType, String Relationship)
        {
            if(CDintfDll.DocAddFileAttachmentEx(hDoc, Filename, Description, ContentType, Relationship) < 0)
            return false;

            return true;
        }
		// --------------------------------------------- 

		
		/// DeleteFileAttachment: Deletes a file attachement from a document. Optional.
        public bool DeleteFileAttachment(String Filename)
        {
            if (CDintfDll.DocDeleteFileAttachment(hDoc, Filename) < 0)
                return false;
            return true;
        }
		// --------------------------------------------- 

		/// ExtractFileAttachment: Extracts a file from attachements to a directory. Optional.
        public bool ExtractFileAttachment(String Filename, String Path)
        {
            if (CDintfDll.DocExtractFileAttachment(hDoc, Filename, Path) < 0)
                return false;
            return true;
        }
		// --------------------------------------------- 

        /// AutoPrinting the PDF.
        public bool AutoPrinting()
        {
            if (CDintfDll.DocAutoPrint(hDoc) < 0)
                return false;
            return true;
        }
		// ---------------------------------------------

		    
        /// <summary>
        ///Splits a document into several others (Based on the prefix)
        ///
        ///Returns a Boolean
        /// True - Success
        /// False - Error
        /// </summary>
        public bool Split(String Prefix)
        {
            if (CDintfDll.DocSplit(hDoc, Prefix) < 0)
                return false;
			return true;
		}
		// ---------------------------------------------
		
        /// <summary>
        ///Splits a document into several other (Based on the prefix and X and Y positions)
        ///
        ///Returns a Boolean
        /// True - Success
        /// False - Error
        /// </summary>
        public bool SplitXY(String Prefix, Int32 PosX, Int32 PosY)
        {
            if (CDintfDll.DocSplitXY(hDoc, Prefix, PosX, PosY) < 0)
                return false;
			return true;
		}
		// ---------------------------------------------

		/// Creates a Web hyperlink and associates an Remote URI with it.
        public bool SetHyperLinkURL(Int32 PageNum, Int32 xStart, Int32 yStart, Int32 xEnd, Int32 yEnd, String URL)
        {
            if (CDintfDll.DocSetHyperLinkURL(hDoc, PageNum, xStart, yStart, xEnd, yEnd, URL) < 0)
                return false;
            return true;
        }
		// ---------------------------------------------

		/// <summary>
		///Creates link to an internal page inside PDF document.
		///
		///Returns a Boolean
		/// True - Success
		/// False - Error
		/// </summary>
        public bool SetHyperLinkInternal(Int32 PageNum, Int32 xStart, Int32 yStart, Int32 xEnd, Int32 yEnd, Int32 DestPageNumber, Int32 xDest, Int32 yDest)
        {
			if (CDintfDll.DocSetHyperLinkInternal(hDoc, PageNum, xStart, yStart, xEnd, yEnd, DestPageNumber, xDest, yDest) < 0)
                return false;
			return true;
        }
		// ---------------------------------------------

		/// Creates tagged content.
        public bool SetMarkedContent(Int32 PageNum, Int32 xStart, Int32 yStart, Int32 xEnd, Int32 yEnd, String Attrib)
        {
			if (CDintfDll.DocSetMarkedContent(hDoc, PageNum, xStart, yStart, xEnd, yEnd, Attrib) < 0)
                return false;
			return true;
        }
		// ---------------------------------------------

		/// <summary>
		///Searches and creates a hyperlinks from potential URLs and email addresses.
		/// </summary>
        public void AutoHyperlinks(String Prefix)
        {
			CDintfDll.DocAutoHyperLinks(hDoc, Prefix);
		}
		//-----------------------------------------------

		/// <summary>
		///AutoHyperlinksEx: Searches and creates a hyperlinks from potential URLs and email addresses.
		/// </summary>
        public void AutoHyperlinksEx(String Prefix, bool ClearExistingHyperlinks)
        {
            // ClearExistingHyperlinks is not passed on, so this behaves exactly like
            // AutoHyperlinks.
            CDintfDll.DocAutoHyperLinks(hDoc, Prefix);
        }
		//-----------------------------------------------

		/// Find text contents of a document and then build a bookmark tree based on predefined levels.
        public void AutoBookmarks(Int32 Levels, String Fonts, Int32 StartPage)
        {
            CDintfDll.DocAutoBookmarks(hDoc, Levels, Fonts, StartPage);
        }
		//-----------------------------------------------

		/// Open PDF intermediate file for N-up printing.
        public bool OpenForPrinting(String fileName, String Password, uint Options)
        {
            // Uses the existing hDoc value rather than setting it by ref the way Open does.
            if (CDintfDll.DocPrinting(hDoc, fileName, Password, Options) < 0)
                return false;
            return true;
        }
		// ---------------------------------------------

		/// Gets the page count of a document.
		public Int32 GetPageCount()
		{
			// The raw library result is returned as is, so a negative value is passed through to
			// the caller.
			return CDintfDll.DocGetPageCount(hDoc);
		}
		// ---------------------------------------------

		/// Clears the document of all the bookmarks.
		public void ClearBookmarks()
		{
			CDintfDll.DocClearBookMarks(hDoc);
		}
		// ---------------------------------------------

		/// <summary>
		///Performs a search in an open document.
		///
		///Returns a Boolean
		/// True - Success
		/// False - Error
		/// </summary>
        public bool SearchText(Int32 start, String text, Int32 page, double xPos, double yPos)
		{
			if (CDintfDll.DocSearchText(hDoc, start, text, page, xPos, yPos) < 0)
				return false;
			return true;
		}
		
	}
}
