/*
 * Defines the option values and callback signatures for the native conversion library's wrapper.
 * The enums are plain numbers that callers cast to the int or uint parameters of the imports. Flag
 * enums are built by OR-ing powers of two. The delegates describe the shape of print-job event
 * handlers that receive a job id and a device-context handle.
 */
namespace CDIntf
{
    using System;
    using System.Runtime.CompilerServices;

    public enum acDocSaveOptions
    {
        acFileSaveAll = 0,
        acFileSaveDefault = -1,
        acFileSaveDesign = 2,
        acFileSavePDF14 = 5,
        acFileSavePDFA = 4,
        acFileSavePDFA_7 = 3,
        acFileSaveView = 1
    }

    public enum acExcelExportOptions
    {
        acExcelExportDecimalSeparator_Comma = 2,
        acExcelExportOptionsMultipleSheets = 1,
        acExcelExportOptionsSingleSheet = 0
    }

    /// <summary>
    /// The enum is based on uint because acAutoImageCompression is 0x80000000, which does not fit
    /// in a signed int. Members are single bits meant to be OR-ed, with a few exceptions noted
    /// below.
    /// </summary>
    public enum acFileNameOptions : uint
    {
        /// <summary>
        /// 12288 is 0x3000, the same bits as acConfirmOverwrite (0x1000) plus acAppendExisting
        /// (0x2000). A mask test for acAddDateTime therefore also succeeds when both of those are
        /// set.
        /// </summary>
        acAddDateTime = 12288,
        acAddIdNumber = 16384,
        acAppendExisting = 8192,
        acAutoImageCompression = 2147483648,
        acBroadcastMessages = 0x20,
        acCCITTCompression = 536870912,
        acColor256Compression = 8388608,
        acColors2GrayScale = 524288,
        acConcatenate = 4,
        acConfirmOverwrite = 4096,
        acConvertHyperlinks = 1048576,
        acDisableCompression = 8,
        acEmbedFonts = 0x10,
        acEmbedLicensedFonts = 4194304,
        acEmbedStandardFonts = 2097152,
        acEncryptDocument = 0x100,
        acEncryptDocument128 = 1073741824,
        acExportToHTML = 67108864,
        acExportToJPEG = 268435456,
        acExportToRTF = 134217728,
        acFullEmbed = 0x200,
        acJpeg2000Compression = 16777216,
        /// <summary>
        /// 393216 is 0x60000, which equals acJpegLevelLow (0x20000) OR acJpegLevelMedium (0x40000).
        /// The three JPEG levels share those two bits and are chosen as one value, not combined.
        /// </summary>
        acJpegLevelHigh = 393216,
        acJpegLevelLow = 131072,
        acJpegLevelMedium = 262144,
        acLinearizeForWeb = 0x8000,
        acMultilingualSupport = 0x80,
        acNoPrompt = 1,
        acPostProcessing = 0x10000,
        acPrintWatermark = 0x40,
        acSendByEmail = 0x800,
        acSendToCreator = 33554432,
        acUseFileName = 2,
        acUseTcpIpServer = 0x400
    }

    public enum acHTML5ExportOptions
    {
        /// <summary>
        /// 7 is IncludeHeader (1) | EmbedImages (2) | UTF8Encoding (4), so the default includes a
        /// header, embeds images and uses UTF-8.
        /// </summary>
        acHtml5ExportOptionsDefault = 7,
        acHtml5ExportOptionsEmbedImages = 2,
        acHtml5ExportOptionsIncludeHeader = 1,
        acHtml5ExportOptionsUTF16Encoding = 8,
        acHtml5ExportOptionsUTF8Encoding = 4
    }

    public enum acHtmlExportOptions
    {
        acHtmlExportOptionsForceImagesToJpg = 8,
        acHtmlExportOptionsForceImagesToPng = 0x10,
        acHtmlExportOptionsLayers = 1,
        /// <summary>
        /// 3 is Layers (1) | SinglePage (2), so mask tests against either of those bits also match
        /// MultiplePages.
        /// </summary>
        acHtmlExportOptionsMultiplePages = 3,
        acHtmlExportOptionsSinglePage = 2,
        acHtmlExportOptionsVectorGraphics = 4
    }

    public enum acJpegExportOptions
    {
        acJPegExportOptionsHigh = 0x2580009,
        acJPegExportOptionsLow = 0x960003,
        acJpegExportOptionsDefault = 0,
        acJpegExportOptionsMedium = 0x12C0007
    }

    public enum acPDFOptimizeXPSLevels
    {
        acLineOptimization = 1,
        acNoOptimization = 0,
        acParagraphOptimization = 2,
        acTableOptimization = 3
    }

    public enum acResolutionOptions
    {
        /// <summary>
        /// Each value equals its dots per inch: 0x4b0 is 1200 and 0x48 is 72.
        /// </summary>
        acDots1200PerInch = 0x4b0,
        acDots150PerInch = 150,
        acDots300PerInch = 300,
        acDots600PerInch = 600,
        acDots72PerInch = 0x48
    }

    public enum acRtfExportOptions
    {
        /// <summary>
        /// No explicit values, so these run from 0 (AdvancedRTF) to 4 (TextANSI) in declaration
        /// order.
        /// </summary>
        acRtfExportOptionsAdvancedRTF,
        acRtfExportOptionsFullRTF,
        acRtfExportOptionsRTFText,
        acRtfExportOptionsText,
        acRtfExportOptionsTextANSI
    }

    public enum acScalingOptions
    {
        acScaleBoth = 3,
        acScaleHorizontal = 1,
        acScaleNone = 0,
        acScaleRotatePage = 4,
        acScaleVertical = 2
    }

    public enum acTIFFExportOptions
    {
        acTiffExportOptionsCCITTHigh = 0x258000A,
        acTiffExportOptionsCCITTLow = 0x96000A,
        acTiffExportOptionsCCITTMedium = 0x12C000A,
        acTiffExportOptionsDefault = 0xC8000A
    }

    public enum acXPSExportOptions
    {
        acXPSExportOptionsNone
    }

    /// <summary>
    /// The pre-start and enabled handlers take no arguments. The other handlers receive the job id
    /// and a device-context handle whose lifetime belongs to the caller of the handler.
    /// </summary>
    public delegate void eveEnabledPre();

    public delegate void eveEndDocPost(int nJobId, IntPtr hDC);

    public delegate void eveEndDocPre(int nJobId, IntPtr hDC);

    public delegate void eveEndPage(int nJobId, IntPtr hDC);

    public delegate void eveStartDocPost(int nJobId, IntPtr hDC);

    public delegate void eveStartDocPre();

    public delegate void eveStartPage(int nJobId, IntPtr hDC);
}
