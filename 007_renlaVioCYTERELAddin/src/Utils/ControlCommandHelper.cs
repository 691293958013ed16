/*
 * Static helpers that read the active Navisworks document and find, load and toggle the add-in's
 * dock pane. Every pane member goes through GetDocPanel, so reading IsPanelVisible or calling
 * GetrenlaVioControl can load the plugin on first use.
 */
namespace renlaVio.CYTEREL.Addin.Utils {
    using System.Linq;
    using System.Windows;
    using System.Windows.Forms;
    using Autodesk.Navisworks.Api.Plugins;
    using Autodesk.Navisworks.Api.Takeoff;
    using Autodesk.Navisworks.Api.DocumentParts;
    using Autodesk.Navisworks.Api;
    using Autodesk.Navisworks.Api.Interop;
    using Autodesk.Navisworks.Api.Data;

    public class ControlCommandHelper {
        public static string CurrentNWDocFileName {
            get {
                // An open document is not required: with none, an empty string is returned instead
                // of null.
                if(Autodesk.Navisworks.Api.Application.ActiveDocument is null)
                {
                    return string.Empty;
                }
                return Autodesk.Navisworks.Api.Application.ActiveDocument.FileName;
            }
        }
        public static bool IsTakeoffSetup
        {
            get
            {
                // The && order matters: GetTakeoff is reached only once a document exists and
                // holds at least one model, so an empty document reports false without touching
                // the takeoff.
                return Autodesk.Navisworks.Api.Application.ActiveDocument is not null &&
                        Autodesk.Navisworks.Api.Application.ActiveDocument.Models.Any() &&
                        Autodesk.Navisworks.Api.Application.ActiveDocument.GetTakeoff().GetHasSetUp();
            }
        }
        public static bool IsPanelVisible{
            get
            {
                // GetDocPanel runs twice here, repeating the plugin lookup each time; a null pane
                // counts as not visible.
                return GetDocPanel() is not null && GetDocPanel().Visible;
            }
        }

        public static void SetDocPanelEnabled(bool enabled)
        {
            DockPanePlugin dockPanePlugin = GetDocPanel();
            if (dockPanePlugin is not null)
            {
                if (dockPanePlugin is renlaVioDocPanel)
                {
                    (dockPanePlugin as renlaVioDocPanel).IsEnabled = enabled;
                }
                else
                {
                    dockPanePlugin.Visible = !enabled;
                }
            }
        }
        public static DockPanePlugin GetDocPanel() {
            // if specific dock panel is registered in ribbon, we might load it since user has access to it. Otherwise we might have not valid take off assignments etc.
            var renlaVioDockPanelGuid = "renlaVio.IntegrationPlugin.CYTERELAddin";
            var plugin = Autodesk.Navisworks.Api.Application.Plugins.FindPlugin(renlaVioDockPanelGuid);
            // The record must exist, be a dock pane record and be enabled; otherwise null is
            // returned and nothing is loaded.
            if (plugin is not null && plugin is DockPanePluginRecord && plugin.IsEnabled) {
                // Loads only on the first request; later calls reuse LoadedPlugin.
                if (plugin.LoadedPlugin is null) {
                    plugin.LoadPlugin();
                }
                // The as cast gives null if the loaded instance is not a DockPanePlugin.
                return plugin.LoadedPlugin as DockPanePlugin;
            }
            return null;
        }

        public static Control GetrenlaVioControl() {
            // Null when the pane is missing or is another DockPanePlugin type, which makes this
            // method return null.
            var pane = GetDocPanel() as renlaVioDocPanel;
            if (pane is not null) {
                return pane.GetrenlaVioControl();
            }
            return null;
        }
    }
}
