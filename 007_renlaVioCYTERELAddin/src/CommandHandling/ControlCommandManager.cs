/*
 * Keeps one lazily created registry mapping control id strings to the add-in's command objects,
 * and coordinates two of them. Before the assigned-hide or selected-show command executes, the
 * other one's Execute is run if it is checked, so the two are not left on together. When the
 * active document's file name changes to a different file, the assigned-hide checked state is
 * reloaded from the bridge project context.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Navisworks.Api;
using renlaVio.CYTEREL.Addin.CommandHandling.Comands;
using renlaVio.CYTEREL.Addin.IPC;
using renlaVio.Shared.Utils;
using Application = Autodesk.Navisworks.Api.Application;

namespace renlaVio.CYTEREL.Addin.CommandHandling {

    public class ControlCommandManager {

        /// <summary>
        /// Lazy&lt;T&gt; defaults to thread-safe creation; the constructor runs on first Instance
        /// access and subscribes to Application.ActiveDocument, so a document must exist by then.
        /// </summary>
        private static readonly System.Lazy<ControlCommandManager> lazy = new System.Lazy<ControlCommandManager>(() => {
            return new ControlCommandManager();
        });

        public static ControlCommandManager Instance {
            get { return lazy.Value; }            
        }

        /// <summary>
        /// Looking up an id missing from this table throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, IControlCommand> ControlCommands { get; private set; }

        private ControlCommandManager() {
            ControlCommands = new Dictionary<string, IControlCommand>() {
                { "ID_RunBridge", new RunBridgeCommand()},
                { "ID_ShowHidePanel", new ShowHidePanelCommand()},
                { "ID_SyncQWorkbook", new SyncQWorkbookCommand()},
                { "ID_AssignedHide", new AssignedHideCommand()},
                { "ID_SelectedShow", new SelectedShowCommand()},
                { "ID_CompareModels", new CompareModelsCommand()},
                { "ID_HelpButton", new HelpButtonCommand()},
                { "ID_AboutButton", new AboutButtonCommand()}
            };
            ControlCommands["ID_AssignedHide"].CommandExecuting += AssignedHide_CommandExecuting;
            ControlCommands["ID_SelectedShow"].CommandExecuting += SelectedShow_CommandExecuting;
            Application.ActiveDocument.FileNameChanged += ActiveDocument_FileNameChanged;
        }
        
        private void AssignedHide_CommandExecuting(object sender) {
            if (ControlCommands["ID_SelectedShow"].IsChecked) {
                ControlCommands["ID_SelectedShow"].Execute();                
            }
        }

        /// <summary>
        /// Mirrors the assigned-hide handler so that whichever command starts, the other is
        /// switched off first.
        /// </summary>
        private void SelectedShow_CommandExecuting(object sender) {
            if (ControlCommands["ID_AssignedHide"].IsChecked) {
                ControlCommands["ID_AssignedHide"].Execute();
            }
        }
        /// <summary>
        /// Null at start, so the first file name change always resyncs.
        /// </summary>
        private string loadedFileName = null;

        void ActiveDocument_FileNameChanged(object sender, System.EventArgs e) {
            try {
                Document doc = sender as Document;
                // A repeated event for the same file name is skipped.
                if (doc != null && loadedFileName != doc.CurrentFileName) {
                    ControlCommands["ID_AssignedHide"].IsChecked = BridgeProjectContext.Instance.IsAssignedHideOn();                    
                    loadedFileName = doc.CurrentFileName;
                }
            }
            catch (System.Exception ex) {
                // Failures are shown to the user instead of escaping the event handler.
                MessageBox.Show(ex.Message, AppConstants.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
