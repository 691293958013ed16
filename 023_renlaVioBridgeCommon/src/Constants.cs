/*
 * Central string and integer constants: a help file path beside the entry executable, key names
 * for project identifiers, color and font-weight names, status results, file extensions, command
 * names, error markers, template variable names and wait indicator timings. Fields marked const
 * are compiled into calling code, while the static non-const fields are read at runtime and can be
 * reassigned.
 */
using System.IO;
using System.Reflection;

namespace renlaVio.Bridge.Common
{
    public class Constants
    {
        /// <summary>
        /// Resolved once when the class is first used: for an entry executable in an application
        /// folder, this yields that folder joined with the help file name.
        /// </summary>
        public static string HelpFilePath = Path.Combine((Path.GetDirectoryName(
            Assembly.GetEntryAssembly().Location)),
            "raldaVoHelp.chm");

        public const string EstimatingProjectId = "EstimatingProjectId";
        public const string EstimatingProjectName = "EstimatingProjectName";
        public const string TakeoffSystemProjectName = "TakeoffSystemProjectName";
        public const string TakeoffSystemProjectId = "TakeoffSystemProjectId";
        public const string TakeoffSystemAppId = "TakeoffSystemAppId";
        public const string EstimatingSystemAppId = "EstimatingSystemAppId";

        public static string BlackColor = "Black";
        public static string RedColor = "Red";
        public static string TransparentColor = "Transparent";
        public static string ZeroValue = "0";
        public static string NormalFontWeight = "Normal";
        public static string BoldFontWeight = "Bold";

        public const string Success = "Success";
        public const string DuplicateBridgeExists = "DuplicateBridgeExists";
        public const string FileCorrupt = "FileCorrupt";

        public const string TsxModifiedInfoFileExtension = ".tsxdelta";
        public const string TakeoffLoadBridgeRequestFileExtension = ".smbjsn";
        public const string EstimatingDrillDownRequestFileExtension = ".smbdd";
        public const string BridgeExportFileExtension = ".bexp";
        public const string ProjectExportFileExtension = ".betzip";
        /// <summary>
        /// Estimate and takeoff exports share ".zip", so the extension alone cannot tell them
        /// apart.
        /// </summary>
        public const string EstimateExportFileExtension = ".zip";
        public const string TkoExportFileExtension = ".zip";
        public const string AssignmentHistoryFileExtension = ".bpx";

        public const string LoadBridgeCommand = "LoadBridge";
        public const string CheckoutLicenseCommand = "CheckoutLic";
        public const string LicenseUpdatedExternalEvent = "LICENSE_UPDATED";
        public const string DrillDownCommandDescription = "Drill down to renlaVio Bridge";
        /// <summary>
        /// Same value as EstimatingDrillDownRequestFileExtension, so either name matches the same
        /// text.
        /// </summary>
        public const string DrillDownCommand = ".smbdd";

        public const string BuildingElementId = "BuildingElementId";
        public const string BuildingElementName = "BuildingElementName";
        public const string CadProjectId = "CADProjectId";

        public static string ERROR = "ERROR!";
        public static string E010 = "E010";

        public static string AssemblyDescriptionVariableName = "#Description#";
        public static string NotesVariableName = "#Notes#";
        /// <summary>
        /// Holds the same placeholder text as AssemblyDescriptionVariableName.
        /// </summary>
        public static string TkoDescriptionVariableName = "#Description#";
        /// <summary>
        /// A hex color string in #RRGGBB form.
        /// </summary>
        public static string EmptyMappingColor = "#BEBEBE";
        public static string SageSQLEstimateSystemId = "SAGESQL";
        /// <summary>
        /// Item variables that follow the description or the quantity column when those are the
        /// estimate's default columns.
        /// </summary>
        public static string SheetVariableName = "Sheet";
        public static string TakeoffNameVariableName = "TakeoffName";
        public static string QuantityUadjVariableName = "QuantityUadj";

        /// <summary>
        /// Seconds here but milliseconds on the next line: 2 seconds is 2000 ms, under the 5000 ms
        /// maximum.
        /// </summary>
        public const int WaitIndicatorDelayInSeconds = 2;
        public const int MaxWaitIndicatorDelayInMilliSeconds = 5000;
    }

}
