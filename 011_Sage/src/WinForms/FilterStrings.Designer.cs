namespace Sage.WinForms {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class FilterStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FilterStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Sage.WinForms.FilterStrings", typeof(FilterStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Files (*.*)|*.*.
        /// </summary>
        internal static string AllFiles {
            get {
                return ResourceManager.GetString("AllFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image Files (*.jpg;*.gif;*.png;*.bmp)|*.jpg;*.gif;*.png;*.bmp.
        /// </summary>
        internal static string AllImagesFilter {
            get {
                return ResourceManager.GetString("AllImagesFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bitmap Files (*.bmp)|*.bmp.
        /// </summary>
        internal static string BMPFilter {
            get {
                return ResourceManager.GetString("BMPFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Common Attachment Files (*.exe;*.pwx;*.bow;*.psx;...)|*.exe;*.pwx;*.bow;*.psx;*.exd;*.psd;*.bod;*.mid;*.mit;*.dat;*.mim;*.misx;*.mi3x;*.mribx;*.opt;*.bop;*.pei;*.pev;*.doc;*.docx;*.pdf;*.txt;*.rtf.
        /// </summary>
        internal static string CommonAttachmentsFilter {
            get {
                return ResourceManager.GetString("CommonAttachmentsFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estimating Database (*.bos.dat) - BOWin Database.
        /// </summary>
        internal static string Desc_BoWinDb {
            get {
                return ResourceManager.GetString("Desc_BoWinDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options Database File (*.bop) - BOWin Options Database.
        /// </summary>
        internal static string Desc_BoWinOptionsDb {
            get {
                return ResourceManager.GetString("Desc_BoWinOptionsDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bidding Workfile (*.bow) - BOWin Workfile.
        /// </summary>
        internal static string Desc_BoWinWorkfile {
            get {
                return ResourceManager.GetString("Desc_BoWinWorkfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parts Database (*.mim) - MIWin Database.
        /// </summary>
        internal static string Desc_MiWinDb {
            get {
                return ResourceManager.GetString("Desc_MiWinDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Audit Database File (*.pwt) - PEWin Audit Database.
        /// </summary>
        internal static string Desc_PeWinAuditDb {
            get {
                return ResourceManager.GetString("Desc_PeWinAuditDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Assemblies Database (*.dat) - PEWin Database.
        /// </summary>
        internal static string Desc_PeWinDb {
            get {
                return ResourceManager.GetString("Desc_PeWinDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estimates (*.pee) - PEWin Estimate.
        /// </summary>
        internal static string Desc_PeWinEstimate {
            get {
                return ResourceManager.GetString("Desc_PeWinEstimate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options Database File (*.opt) - PEWin Options Database.
        /// </summary>
        internal static string Desc_PeWinOptionsDb {
            get {
                return ResourceManager.GetString("Desc_PeWinOptionsDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All EXE Files (*.exe;*.com)|*.exe;*.com|All Files (*.*)|*.*.
        /// </summary>
        internal static string EXE {
            get {
                return ResourceManager.GetString("EXE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files (*.exe;*.pwx;*.bow;*.psx;...)|*.exe;*.pwx;*.bow;*.psx;*.exd;*.psd;*.bod;*.mid;*.mit;*.dat;*.mim;*.opt;*.bop;*.pei;*.pev.
        /// </summary>
        internal static string FileToolsFilter {
            get {
                return ResourceManager.GetString("FileToolsFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exported Parts Files (*.exd;*.psd;*.bod;*.mit)|*.exd;*.psd;*.bod;*.mit.
        /// </summary>
        internal static string MeansIntegratorFilter {
            get {
                return ResourceManager.GetString("MeansIntegratorFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microsoft Access Database (*.mdb)|*.mdb|All Files|*.*.
        /// </summary>
        internal static string MicrosoftAccessDbFilter {
            get {
                return ResourceManager.GetString("MicrosoftAccessDbFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microsoft Access Database (*.exe)|*.exe|All Files|*.*.
        /// </summary>
        internal static string MicrosoftAccessEXEFilter {
            get {
                return ResourceManager.GetString("MicrosoftAccessEXEFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microsoft Project Files (*.mpp;*.mpt;*.mppx)|*.mpp;*.mpt;*.mppx.
        /// </summary>
        internal static string MicrosoftProjectFilter {
            get {
                return ResourceManager.GetString("MicrosoftProjectFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PDF Files (*.pdf)|*.pdf.
        /// </summary>
        internal static string PDFFilter {
            get {
                return ResourceManager.GetString("PDFFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estimating Database Files (*.bos.dat;*.dat)|*.bos.dat;*.dat.
        /// </summary>
        internal static string PeWinDatabaseEstimateFilter {
            get {
                return ResourceManager.GetString("PeWinDatabaseEstimateFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PEWin Databases (*.dat)|*.dat.
        /// </summary>
        internal static string PeWinDatabaseFilter {
            get {
                return ResourceManager.GetString("PeWinDatabaseFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estimates (*.pee)|*.pee.
        /// </summary>
        internal static string PeWinEstimatesFilter {
            get {
                return ResourceManager.GetString("PeWinEstimatesFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options Database Files (*.opt;*.bop)|*.opt;*.bop.
        /// </summary>
        internal static string PeWinOptionsFilter {
            get {
                return ResourceManager.GetString("PeWinOptionsFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PE Insight Databases (*.pei)|*.pei.
        /// </summary>
        internal static string PeWinPeiDatabaseFilter {
            get {
                return ResourceManager.GetString("PeWinPeiDatabaseFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estimating Report (*.pev)|*.pev.
        /// </summary>
        internal static string PeWinReportFilter {
            get {
                return ResourceManager.GetString("PeWinReportFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report Files (*.pev;*.bov)|*.pev;*.bov.
        /// </summary>
        internal static string ReportFilter {
            get {
                return ResourceManager.GetString("ReportFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report Files (*.rpt;*.prt)|*.rpt;*.prt|All Files (*.*)|*.*.
        /// </summary>
        internal static string ReportManagerFilter {
            get {
                return ResourceManager.GetString("ReportManagerFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rich Text Format Files (*.rtf)|*.rtf.
        /// </summary>
        internal static string RTFFilter {
            get {
                return ResourceManager.GetString("RTFFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scheduling Files (*.mim)|*.mim.
        /// </summary>
        internal static string SchedulingFilter {
            get {
                return ResourceManager.GetString("SchedulingFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text Files (*.txt)|*.txt.
        /// </summary>
        internal static string TextFilter {
            get {
                return ResourceManager.GetString("TextFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XML Documents (*.xml)|*.xml.
        /// </summary>
        internal static string XMLFilter {
            get {
                return ResourceManager.GetString("XMLFilter", resourceCulture);
            }
        }
    }
}
