/*
 * Lists the entries that can be placed on the quick access toolbar, and the subset shown by
 * default. Each entry pairs an identifier, display text and a pack URI to a 16x16 icon. Items
 * builds the full catalogue on every read. DefaultItems reads Items once and picks seven entries
 * by identifier, in a fixed order of its own. Neither property keeps any static state.
 */
using System.Collections.Generic;
using System.Linq;
using renlaVio.Bridge.Infrastructure.Settings;

namespace renlaVio.Bridge.UILib
{
    /// <summary>
    /// Class to all bridge ribbon bar items
    /// </summary>
    public static class QuickAccessToolbarItemCollection
    {
        /// <summary>
        /// Method to get all ribbon items
        /// </summary>
        public static IEnumerable<BarItemInfo> Items
        {
            // Each read allocates new BarItemInfo objects, so a caller that changes a returned
            // entry does not affect later reads or other callers.
            get
            {
                // The catalogue holds twenty entries. Their identifiers are distinct, which
                // DefaultItems relies on because it takes the first match for each identifier.
                // Every icon resolves from this assembly's resources except Exit's, which comes
                // from the DevExpress images assembly.
                return new List<BarItemInfo>()
                {
                    new BarItemInfo(){Id="btnNew2",Text="New Bridge",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnBridgeNew-16x16.png"},
                    new BarItemInfo(){Id="btnOpen2",Text="Open Bridge",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnBridgeOpen-16x16.png"},
                    new BarItemInfo(){Id="btnEdit2",Text="Edit Bridge",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnBridgeEdit-16x16.png"},
                    new BarItemInfo(){Id="btnCloseBridge2",Text="Close Bridge",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnBridgeClose-16x16.png"},
                    new BarItemInfo(){Id="btnOpenEstimate2",Text="Open Estimate",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnBridgeClose-16x16.png"},
                    new BarItemInfo(){Id="chkManualAssignment2",Text="Manual Assignment",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnManual-16x16.png"},
                    new BarItemInfo(){Id="chkAutomaticAssignment2",Text="Automatic Assignment",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnAutomatic-16x16.png"},
                    new BarItemInfo(){Id="chkReviewAssignment2",Text="Review Assignment",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnReview-16x16.png"},
                    new BarItemInfo(){Id="subItemDrillDown2",Text="Drill Down",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnDrillDown-16x16.png"},
                    new BarItemInfo(){Id="chkTopmost",Text="Float",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnFloat-16x16.png"},
                    new BarItemInfo(){Id="btnUserPreferences",Text="Preferences",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnUserPrefs-16x16.png"},
                    new BarItemInfo(){Id="btnBackUpBridge",Text="Backup Bridge",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnFileBackup-16x16.png"},
                    new BarItemInfo(){Id="btnRestoreBridge",Text="Restore Bridge",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnFileRecent-16x16.png"},
                    new BarItemInfo(){Id="btnImportAssignmentHistory",Text="Import Assignment History",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnHistoryImport-16x16.png"},
                    new BarItemInfo(){Id="btnExportAssignmentHistory",Text="Export Assignment History",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnHistoryExport-16x16.png"},
                    new BarItemInfo(){Id="btnClearAssignmentCountBarItem",Text="Clear All Assignment Counts",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/AssignCountClear-16x16.png"},
                    new BarItemInfo(){Id="btnRefreshAssignmentCount",Text="Refresh Assignment Counts",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/AssignCountRefresh-16x16.png"},
                    new BarItemInfo(){Id="btnRecentBridge",Text="Recent Bridges",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnFileRecent-16x16.png"},
                    new BarItemInfo(){Id="btnHelp2",Text="Help",ImageUrl="pack://application:,,,/renlaVio.Bridge.UILib;Component/Images/Icons/RbnFileHelp-16x16.png"},
                    new BarItemInfo(){Id="btnExit",Text="Exit",ImageUrl="pack://application:,,,/DevExpress.Images.v14.1;component/Images/Actions/Close_16x16.png"}
                   };
            }
        }

        /// <summary>
        /// Method to get default ribbon items
        /// </summary>
        public static IEnumerable<BarItemInfo> DefaultItems
        {
            // Entries returned here are instances created by this read of Items, not shared with
            // the result of any other read.
            get
            {
                // Turning the catalogue into a list once means it is built a single time for the
                // seven lookups below, instead of being rebuilt for each lookup.
                var items = Items.ToList();
                // First throws InvalidOperationException when no entry has the given identifier.
                // Renaming or removing any of these seven identifiers in Items would therefore
                // make every read of DefaultItems throw. The list order sets the default toolbar
                // order, from Help first to Exit last, and it differs from the catalogue order.
                return new List<BarItemInfo>()
                      {
                          items.First(a=>a.Id=="btnHelp2"),
                          items.First(a=>a.Id=="btnUserPreferences"),
                          items.First(a=>a.Id=="btnExportAssignmentHistory"),
                          items.First(a=>a.Id=="btnClearAssignmentCountBarItem"),
                          items.First(a=>a.Id=="btnRecentBridge"),
                          items.First(a=>a.Id=="btnOpenEstimate2"),
                          items.First(a=>a.Id=="btnExit")
                      };
            }
        }

    }
}
