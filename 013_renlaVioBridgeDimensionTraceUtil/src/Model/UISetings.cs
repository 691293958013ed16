/*
 * Stores remembered layout values: column and pane widths, and the position and size of the main
 * window and three other windows. It also keeps the last chosen preferences tab. Almost every
 * number is a nullable double, so null means no stored value, which is distinct from zero. The
 * class holds no logic.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Model
{
    public class UISetings
    {
        /// <summary>
        /// Column widths. Each one stays null until a value is assigned.
        /// </summary>
        public double? ResourceListingGridLengthWidth { get; set; }
        public double? ColStatusWidth { get; set; }
        public double? ColExportWidth { get; set; }
        public double? ColNameWidth { get; set; }
        public double? ColCreateExtensionWidth { get; set; }
        public double? ColSageUnitWidth { get; set; }
        public double? ColDataTypeWidth { get; set; }
        public double? ColPointColorWidth { get; set; }
        public double? ColPointStyleWidth { get; set; }
        public double? ColPointSizeWidth { get; set; }
        public double? ColLineColorWidth { get; set; }
        public double? ColLineStyleWidth { get; set; }
        public double? ColFillColorWidth { get; set; }
        public double? ColFillStyleWidth { get; set; }
        public double? ColShowQuantitiesWidth { get; set; }
        public double? ColPointTransparencyWidth { get; set; }
        public double? ColLineTransparencyWidth { get; set; }
        public double? ColFillTransparencyWidth { get; set; }
        public double? ColLayerWidth { get; set; }

        /// <summary>
        /// The main window has its own four values (Top, Left, Height and Width), as do the history
        /// mapping, assembly mapping type and user preference windows below.
        /// </summary>
        public double? MainWindowTop { get; set; }
        public double? MainWindowLeft { get; set; }
        public double? MainWindowHeight { get; set; }
        public double? MainWindowWidth { get; set; }
        /// <summary>
        /// A non-nullable bool, so it is false when never set, unlike the nullable sizes around it.
        /// </summary>
        public bool MainWindowMaximized { get; set; }

        public double? HistoryMappingWindowTop { get; set; }
        public double? HistoryMappingWindowLeft { get; set; }
        public double? HistoryMappingWindowHeight { get; set; }
        public double? HistoryMappingWindowWidth { get; set; }

        public double? SelectAssemblyMappingTypeWindowTop { get; set; }
        public double? SelectAssemblyMappingTypeWindowLeft { get; set; }
        public double? SelectAssemblyMappingTypeWindowHeight { get; set; }
        public double? SelectAssemblyMappingTypeWindowWidth { get; set; }

        public double? UserPreferenceWindowTop { get; set; }
        public double? UserPreferenceWindowLeft { get; set; }
        public double? UserPreferenceWindowHeight { get; set; }
        public double? UserPreferenceWindowWidth { get; set; }

        /// <summary>
        /// Holds the last chosen tab as text and stays null until a value is assigned.
        /// </summary>
        public string LastUsedUserPrefTab { get; set; }

        /// <summary>
        /// The history mapping window's two layout widths, followed by From and To column widths
        /// for each of its three grids.
        /// </summary>
        public double? HistoryMappingWindowResourceLayoutWidth { get; set; }
        public double? HistoryMappingWindowTkoLayoutWidth { get; set; }
        public double? HistoryMappingWindowResourceGridFromVarColumnWidth { get; set; }
        public double? HistoryMappingWindowResourceGridToVarColumnWidth { get; set; }
        public double? HistoryMappingWindowItemGridFromVarColumnWidth { get; set; }
        public double? HistoryMappingWindowItemGridToVarColumnWidth { get; set; }
        public double? HistoryMappingWindowTkoGridFromVarColumnWidth { get; set; }
        public double? HistoryMappingWindowTkoGridToVarColumnWidth { get; set; }
    }
}
