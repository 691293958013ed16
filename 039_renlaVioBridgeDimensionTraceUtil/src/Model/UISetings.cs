/*
 * Holds a flat set of layout values and option flags, with no logic of its own; every member is an
 * auto-property with a public getter and setter. The numeric members are nullable doubles and most
 * flags are nullable bools, so null marks a value never set and stays distinct from 0 or false.
 * MainWindowMaximized is the one plain bool and reads false until set. LastUsedUserPrefTab is the
 * only string member.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class UISetings
    {
        /// <summary>
        /// Each width here is independent: setting one leaves the others null, so any consumer must
        /// check each value for null on its own rather than assume the group is complete.
        /// </summary>
        public double? ResourceListingGridLengthWidth { get; set; }

        public double? ColStatusWidth { get; set; }

        public double? ColExportWidth { get; set; }

        public double? ColNameWidth { get; set; }

        public double? ColCreateExtensionWidth { get; set; }

        public double? ColSageUnitWidth { get; set; }

        public double? ColDataTypeWidth { get; set; }

        public double? ColDataType2Width { get; set; }

        public double? ColDataType3Width { get; set; }

        public double? ColDataType4Width { get; set; }

        public double? ColPointColorWidth { get; set; }

        public double? ColPointStyleWidth { get; set; }

        public double? ColPointSizeWidth { get; set; }

        public double? ColPointTextWidth { get; set; }

        public double? ColPointTextSizeWidth { get; set; }

        public double? ColPointTextColorWidth { get; set; }

        public double? ColLineColorWidth { get; set; }

        public double? ColLineStyleWidth { get; set; }

        public double? ColFillColorWidth { get; set; }

        public double? ColFillStyleWidth { get; set; }

        public double? ColShowQuantitiesWidth { get; set; }

        public double? ColPointTransparencyWidth { get; set; }

        public double? ColLineTransparencyWidth { get; set; }

        public double? ColFillTransparencyWidth { get; set; }

        public double? ColLayerWidth { get; set; }

        public double? ColExtensionWidth { get; set; }

        public double? ColDescQtyWidth { get; set; }

        public double? ColLeaderSizeWidth { get; set; }

        public double? ColBidCodeWidth { get; set; }

        /// <summary>
        /// ColDisplayNegativeAreaWarning is a double? like the width members around it, even though
        /// its name lacks the Width suffix; it has no link to DisplayNegativeAreaWarningSelected
        /// below.
        /// </summary>
        public double? ColDisplayNegativeAreaWarning { get; set; }

        public double? ColLineCloseWidth { get; set; }

        public double? ColCurvedLineWidth { get; set; }

        public double? ColShowSegmentLengthsWidth { get; set; }

        #region Extended Seg Setup

        /// <summary>
        /// These five members form a separate set from the Col widths above; writing one set never
        /// changes the other.
        /// </summary>
        public double? ExtensionGridColDescriptionWidth { get; set; }

        public double? ExtensionGridColUomWidth { get; set; }

        public double? ExtensionGridColCalcByGrpWidth { get; set; }

        public double? ExtensionGridColHelpLinkWidth { get; set; }

        public double? ExtensionGridColHelpExtWidth { get; set; }

        #endregion

        /// <summary>
        /// The Selected flags are bool?, so each has three states; a check written as == true
        /// treats null the same as false, while GetValueOrDefault gives false for null as well.
        /// </summary>
        public bool? PointTextSelected { get; set; }

        public bool? PointTextSizeSelected { get; set; }

        public bool? PointTextColorSelected { get; set; }

        public bool? CloseLineSelected { get; set; }

        public bool? CurvedLineSelected { get; set; }

        public bool? ShowSegmentLengthSelected { get; set; }

        public bool? LeaderSizeSelected { get; set; }

        public bool? DisplayNegativeAreaWarningSelected { get; set; }

        public bool? DescQtySelected { get; set; }

        public bool? BidCodeSelected { get; set; }

        public bool? DataType2Selected { get; set; }

        public bool? DataType3Selected { get; set; }

        public bool? DataType4Selected { get; set; }

        /// <summary>
        /// Top, Left, Height and Width are four separate nullables, so a reader may find some of
        /// them set and others still null.
        /// </summary>
        public double? SelectColumnWindowTop { get; set; }

        public double? SelectColumnWindowLeft { get; set; }

        public double? SelectColumnWindowHeight { get; set; }

        public double? SelectColumnWindowWidth { get; set; }

        public double? MainWindowTop { get; set; }

        public double? MainWindowLeft { get; set; }

        public double? MainWindowHeight { get; set; }

        public double? MainWindowWidth { get; set; }

        /// <summary>
        /// Unlike the members around it, this flag cannot be null and defaults to false, so "never
        /// stored" and "not maximized" read the same.
        /// </summary>
        public bool MainWindowMaximized { get; set; }

        /// <summary>
        /// HistoryMappingWindow has its placement values here and its grid widths in the region
        /// further down; the two groups are set and read independently.
        /// </summary>
        public double? HistoryMappingWindowTop { get; set; }

        public double? HistoryMappingWindowLeft { get; set; }

        public double? HistoryMappingWindowHeight { get; set; }

        public double? HistoryMappingWindowWidth { get; set; }

        public double? ExtensionVariableViewTop { get; set; }

        public double? ExtensionVariableViewLeft { get; set; }

        public double? ExtensionVariableViewHeight { get; set; }

        public double? ExtensionVariableViewWidth { get; set; }

        #region Trace Extension Variable View
        /// <summary>
        /// This Trace set of four is distinct from the ExtensionVariableView set just above; values
        /// stored under one name are not shared with the other.
        /// </summary>
        public double? TraceExtensionVariableViewTop { get; set; }
        public double? TraceExtensionVariableViewLeft { get; set; }
        public double? TraceExtensionVariableViewHeight { get; set; }
        public double? TraceExtensionVariableViewWidth { get; set; }
        #endregion

        #region Trace Default Wbs Code View
        /// <summary>
        /// TraceWbsDefaultView and WBSDefaultView further down are two separate groups of four
        /// values; writing one group leaves the other untouched.
        /// </summary>
        public double? TraceWbsDefaultViewTop { get; set; }
        public double? TraceWbsDefaultViewLeft { get; set; }
        public double? TraceWbsDefaultViewHeight { get; set; }
        public double? TraceWbsDefaultViewWidth { get; set; }
        #endregion

        #region Select Assembly Mapping Window
        /// <summary>
        /// Same four-value pattern as the other windows, each value null until assigned.
        /// </summary>
        public double? SelectAssemblyMappingTypeWindowTop { get; set; }
        public double? SelectAssemblyMappingTypeWindowLeft { get; set; }
        public double? SelectAssemblyMappingTypeWindowHeight { get; set; }
        public double? SelectAssemblyMappingTypeWindowWidth { get; set; }
        #endregion

        public double? UserPreferenceWindowTop { get; set; }

        public double? UserPreferenceWindowLeft { get; set; }

        public double? UserPreferenceWindowHeight { get; set; }

        public double? UserPreferenceWindowWidth { get; set; }

        /// <summary>
        /// A plain string, so an unset value is null, and an empty string is a separate value that
        /// a reader must handle as well.
        /// </summary>
        public string LastUsedUserPrefTab { get; set; }

        #region HistoryMappingWindow

        /// <summary>
        /// Layout widths and grid column widths of this window live together; each is optional and
        /// independent of the others.
        /// </summary>
        public double? HistoryMappingWindowResourceLayoutWidth { get; set; }
        public double? HistoryMappingWindowTkoLayoutWidth { get; set; }
        public double? HistoryMappingWindowResourceGridFromVarColumnWidth { get; set; }
        public double? HistoryMappingWindowResourceGridToVarColumnWidth { get; set; }
        public double? HistoryMappingWindowItemGridFromVarColumnWidth { get; set; }
        public double? HistoryMappingWindowItemGridToVarColumnWidth { get; set; }
        public double? HistoryMappingWindowTkoGridFromVarColumnWidth { get; set; }
        public double? HistoryMappingWindowTkoGridToVarColumnWidth { get; set; }

        #endregion

        #region WBS Default View
        public double? WBSDefaultViewTop { get; set; }
        public double? WBSDefaultViewLeft { get; set; }
        public double? WBSDefaultViewHeight { get; set; }
        public double? WBSDefaultViewWidth { get; set; }
        #endregion

        #region ExtensionVariableView

        /// <summary>
        /// Column widths of this grid share no members with the Extension grid widths in the
        /// Extended Seg Setup region.
        /// </summary>
        public double? ColExtensionVariableNameWidth { get; set; }
        public double? ColExtensionVariableDescriptionWidth { get; set; }
        public double? ColTypeWidth { get; set; }
        public double? ColUomWidth { get; set; }
        public double? ColIsRequiredWidth { get; set; }
        public double? ColFormattedDefaultValueWidth { get; set; }
        public double? ColMinValueWidth { get; set; }
        public double? ColMaxValueWidth { get; set; }
        public double? ColNotesWidth { get; set; }

        #endregion

        #region UserPreferenceView

        /// <summary>
        /// Widths named with short forms are kept as they stand; each is a nullable double like the
        /// rest.
        /// </summary>
        public double? ColIncrementKeyWidth { get; set; }
        public double? ColMPTkoWidth { get; set; }
        public double? ColZoneWidth { get; set; }
        public double? ColClrHideWidth { get; set; }
        public double? ColQtyTxtWidth { get; set; }
        public double? ColLColWidth { get; set; }
        public double? ColLColTotWidth { get; set; }
        public double? ColProjDfltWidth { get; set; }

        #endregion
    }
}
