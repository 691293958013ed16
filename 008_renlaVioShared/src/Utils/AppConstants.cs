/*
 * Static read-only settings shared across the assembly. They cover Win32 window-message and
 * show-state codes, timeout and step counts, and the format strings FormatStrUtility uses. They
 * also hold file extensions and names, registry paths that FilePathHelper walks in array order
 * (earlier entries win), and user-facing error texts. A map from message-box icon to display
 * settings for exceptions closes the list. The fields are static readonly, not const, so they get
 * their values when the type initializes and cannot serve as switch case labels or attribute
 * arguments.
 */
namespace renlaVio.Shared.Utils
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Every member shown is static; FilePathHelper reaches them unqualified through a using static
    /// directive.
    /// </summary>
    public class AppConstants
    {
        // Bridge Plugin database version.
        public static readonly string PluginDbVersion = "1";

        // Windows messages.
        public static readonly int WM_COPYDATA = 0x004A;
        /// <summary>
        /// Win32 MessageBox style flag that keeps the message box above other windows.
        /// </summary>
        public static readonly int MB_TOPMOST = 0x00040000;
        /// <summary>
        /// WINDOWPLACEMENT.flags bit: a minimized window restores to maximized instead of to its
        /// normal rectangle.
        /// </summary>
        public static readonly int WPF_RESTORETOMAXIMIZED = 0x0002;
        /// <summary>
        /// Show-state codes for WINDOWPLACEMENT.showCmd as used with GetWindowPlacement and
        /// SetWindowPlacement.
        /// </summary>
        public static readonly int SW_SHOWMINIMIZED = 2;
        /// <summary>
        /// 3 means the window is shown maximized.
        /// </summary>
        public static readonly int SW_SHOWMAXIMIZED = 3;
        /// <summary>
        /// 6 minimizes the window; 9 below restores it to its prior size and position.
        /// </summary>
        public static readonly int SW_MINIMIZE = 6;
        public static readonly int SW_RESTORE = 9;

        // Networking.
        public static readonly double ObjectSelectionPause = 180;
        /// <summary>
        /// Units are not stated here. The products ResponseTimeout × WaitStepsCount (10 × 18000)
        /// and LoadingTimeout × LoadingStepsCount (100 × 1800) both equal 180000, so changing one
        /// factor changes that total.
        /// </summary>
        public static readonly int ResponseTimeout = 10;
        /// <summary>
        /// Per-step value paired with LoadingStepsCount.
        /// </summary>
        public static readonly int LoadingTimeout = 100;
        /// <summary>
        /// Step count paired with LoadingTimeout.
        /// </summary>
        public static readonly int LoadingStepsCount = 1800;
        /// <summary>
        /// Step count paired with ResponseTimeout.
        /// </summary>
        public static readonly int WaitStepsCount = 18000;

        // Format number.
        public static readonly int NumberFractionalDigits = 3;

        // String length.
        public static readonly int MaxStringLength = 200;

        // Wait for notify ExceptionMessage.
        public static readonly int ExceptionNotifyTimeout = 3000;

        // Wait for last message.
        public static readonly int NavisworksStartTimeout = 2000;

        // Exception message map keys.
        public static readonly string ExceptionMsgKey = "ExceptionMsgInfo";

        // Sender window name.
        public static readonly string SenderHeader = "SenderWindow";
        /// <summary>
        /// Name of the receiving window, the counterpart of SenderHeader; the spelling is kept as
        /// it stands.
        /// </summary>
        public static readonly string ReciverHeader = "ReciverWindow";

        // Default exeptions.
        public static readonly string ErrorHeader = "Error";
        /// <summary>
        /// These captions must stay declared above ExceptionMsgsMap: static initializers run in
        /// textual order, and a map built first would read null Header values.
        /// </summary>
        public static readonly string WarningHeader = "Warning";
        /// <summary>
        /// Caption for the Information entry of ExceptionMsgsMap.
        /// </summary>
        public static readonly string InfoHeader = "Information";

        // Guid number fromat.
        public static readonly string GuidFormat = "D";

        // Number number fromat.
        public static readonly string NumberFormat = "N03";

        // Data and time constants
        public static readonly string DateTimePrefixFormat = "[yyyy.MM.dd] [HH.mm.ss]";

        // Navisworks file extension.
        public static readonly string FileExtensionNWF = ".nwf";
        /// <summary>
        /// IsSavedFileFormat compares extensions by exact string equality, so "model.NWD" does not
        /// match this lowercase value.
        /// </summary>
        public static readonly string FileExtensionNWD = ".nwd";

        // renlaVio file extension.
        public static readonly string JsonFileExtension = ".smbjsn";

        // File names.
        public static readonly string NavisworksApplication = "roamer.exe";
        /// <summary>
        /// Executable file name; the process-name arrays below hold names without the ".exe"
        /// extension.
        /// </summary>
        public static readonly string BridgeApplication = "raldaVo.exe";

        // Transferable variable names.
        public static readonly string ObjectVariableName = "Object";

        // Transferable variable description.
        public static readonly string ObjectVariableDescription1 = "Description1";
        /// <summary>
        /// Second transferable description variable, the partner of Description1.
        /// </summary>
        public static readonly string ObjectVariableDescription2 = "Description2";

        // Transferable column names.
        public static readonly string Description1ColumnName = "Description1_Value";
        /// <summary>
        /// Column holding the value of Description2, named as the variable plus the "_Value"
        /// suffix.
        /// </summary>
        public static readonly string Description2ColumnName = "Description2_Value";

        // Registry key for installed Navisworks.
        public static readonly string NWRegistryKeySubName = "Path";

        // Registry key for installed Bridge.
        public static readonly string BridgeRegistryKeySubName = "InstallLocation";

        // renlaVio Source ID.
        public static readonly string TkoSystemId = "Naviswork";

        // Serialization.
        public static readonly string PointDelimiter = ".";

        // Navis settings.
        public static readonly string NWSettingsFileName = "Settings.xml";

        // Help file.
        public static readonly string HelpDocPath = @"Plugins\renlaVio.CYTEREL.Addin\raldaVoNWHelp.chm";

        /// <summary>
        /// User-facing text shown when a required operation cannot run.
        /// </summary>
        public static readonly string ExceptionPluginNotFoundMsg =
            "Required operation can not be executed. Please check the installation of renlaVio Bridge - Navisworks Interface components.";

        /// <summary>
        /// User-facing text shown when more than one viewer instance is open.
        /// </summary>
        public static readonly string ExceptionMultipleInstancesMsg =
            "Only one instance of Navisworks can be opened when interacting with renlaVio Bridge. Please close unused instances of the program.";

        /// <summary>
        /// Format string whose {0} slot takes the expected data source name, filled through
        /// string.Format or similar.
        /// </summary>
        public static readonly string ExceptionWrongDataSourceMsg =
            "The required data cannot be loaded. Please make sure that you use correct data source: \"{0}\".";

        /// <summary>
        /// The text tells the user to choose OK or Cancel, so it needs an OK/Cancel dialog, unlike
        /// the map entries below, which all use OK only.
        /// </summary>
        public static readonly string ExceptionTooLongNWLoadingMsg =
            "It took too long for Navisworks to respond. Required operation can not be executed. If Nawisworks is running and you still seeing this error please check the installation of renlaVio Bridge - Navisworks Interface components. \n\nClick OK if you want to try continue the operation, or Cancel to interrupt waiting process.";

        /// <summary>
        /// Process names without extension, one entry.
        /// </summary>
        public static readonly string[] BridgeProcessesNames = new[] {"raldaVo"};

        /// <summary>
        /// Viewer process names without extension; a single entry.
        /// </summary>
        public static readonly string[] NavisworksProcessesNames = new[]
        {
            "Roamer"
        };

        // Navisworks Recent File List registry key
        public static readonly string[] RecentFilesNWx64 = new[]
        {
            @"Software\Autodesk\Navisworks Manage\21.0\Recent File List",
            @"Software\Autodesk\Navisworks Simulate\21.0\Recent File List",
            @"Software\Autodesk\Navisworks Manage\20.0\Recent File List",
            @"Software\Autodesk\Navisworks Simulate\20.0\Recent File List",
            @"Software\Autodesk\Navisworks Manage x64\19.0\Recent File List",
            @"Software\Autodesk\Navisworks Simulate x64\19.0\Recent File List",
            @"Software\Autodesk\Navisworks Manage x64\19.0\Recent File List",
            @"Software\Autodesk\Navisworks Simulate x64\19.0\Recent File List",
            @"Software\Autodesk\Navisworks Manage x64\17.0\Recent File List",
            @"Software\Autodesk\Navisworks Simulate x64\17.0\Recent File List",
            @"Software\Autodesk\Navisworks Manage x64\16.0\Recent File List",
            @"Software\Autodesk\Navisworks Simulate x64\16.0\Recent File List",
            @"Software\Autodesk\Navisworks Manage x64\15.0\Recent File List",
            @"Software\Autodesk\Navisworks Simulate x64\15.0\Recent File List",
            @"Software\Autodesk\Navisworks Manage x64\14.0\Recent File List",
            @"Software\Autodesk\Navisworks Simulate x64\14.0\Recent File List",
            @"Software\Autodesk\Navisworks Manage x64\13.0\Recent File List",
            @"Software\Autodesk\Navisworks Simulate x64\13.0\Recent File List"
        };

        // Registry key location for Navisworks.
        public static readonly string[] NavisworksRegistryInstall = new string[]
        {
            @"SOFTWARE\Autodesk\Navisworks Manage\21.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Simulate\21.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Manage\20.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Simulate\20.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Manage x64\19.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Simulate x64\19.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Manage x64\19.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Simulate x64\19.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Manage x64\17.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Simulate x64\17.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Manage x64\16.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Simulate x64\16.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Manage x64\15.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Simulate x64\15.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Manage x64\14.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Simulate x64\14.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Manage x64\13.0\Location",
            @"SOFTWARE\Autodesk\Navisworks Simulate x64\13.0\Location"
        };

        // Registry key location for plugin.
        public static readonly string[] BridgeRegistryInstall = new string[]
        {
            @"SOFTWARE\WOW6432Node\renlaVio\raldaVo"
        };

        // Exceptions proccessing messages map.
        public static readonly Dictionary<MessageBoxIcon, ExceptionMsgInfo> ExceptionMsgsMap = new Dictionary<MessageBoxIcon, ExceptionMsgInfo>
        {
            {
                MessageBoxIcon.Error,
                new ExceptionMsgInfo
                {
                    Header = ErrorHeader,
                    IconType = MessageBoxIcon.Error,
                    ButtonsType = MessageBoxButtons.OK,
                    IsDisplayMsg = true,
                    IsTransferException = false
                }
            },
            {
                MessageBoxIcon.Warning,
                new ExceptionMsgInfo
                {
                    Header = WarningHeader,
                    IconType = MessageBoxIcon.Warning,
                    ButtonsType = MessageBoxButtons.OK,
                    IsDisplayMsg = true,
                    IsTransferException = false
                }
            },
            {
                MessageBoxIcon.Information,
                new ExceptionMsgInfo
                {
                    Header = InfoHeader,
                    IconType = MessageBoxIcon.Information,
                    ButtonsType = MessageBoxButtons.OK,
                    IsDisplayMsg = true,
                    IsTransferException = false
                }
            }
        };
    }
}
