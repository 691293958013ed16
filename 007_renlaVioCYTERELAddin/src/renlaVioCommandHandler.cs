/*
 * Defines a Navisworks ribbon plugin whose commands are declared in attributes. Each call is
 * forwarded to the command objects held by the ControlCommandManager singleton, keyed by command
 * id. Executing a command runs the matching object. State queries copy that object's enabled,
 * checked and display-name values into a CommandState, and also refresh whether the docked panel
 * is enabled. Help requests map each id to a page in the file at AppConstants.HelpDocPath.
 * Exceptions from executing a command or querying its state are shown in a message box instead of
 * reaching the host.
 */
using System;
using System.Windows.Forms;

using Autodesk.Navisworks.Api.Plugins;

using renlaVio.Shared.Utils;
using renlaVio.CYTEREL.Addin.CommandHandling;
using renlaVio.CYTEREL.Addin.Utils;

namespace renlaVio.CYTEREL.Addin
{
    [Plugin("renlaVio", "CYTERELAddin", DisplayName = "renlaVio")]
    [Strings("renlaVioRibbon.name")]
    [RibbonLayout("renlaVioRibbon.xaml")]
    [RibbonTab("ID_renlaVio", DisplayName = "renlaVio - non-localised")]
    [ Command("ID_RunBridge", DisplayName = "Run renlaVio Bridge non-localized", ToolTip = "Run Bridge - non-localized", LoadForCanExecute = true)]
    [ Command("ID_ShowHidePanel", DisplayName = "Show / Hide renlaVio Panel non-localized", ToolTip = "Show / Hide Panel - non-localized", CanToggle = true)]
    [ Command("ID_SyncQWorkbook", DisplayName = "Sync non-localized", ToolTip = "Sync - non-localized", CanToggle = true)]
    [ Command("ID_AssignedHide", DisplayName = "Hide Assigned non-localized", ToolTip = "Hide Assigned - non-localized", CanToggle = true)]
    [ Command("ID_SelectedShow", DisplayName = "Hide Unselected non-localized", ToolTip = "Hide Unselected - non-localized", CanToggle = true)]
    [ Command("ID_CompareModels", DisplayName = "Compare Models non-localized", ToolTip = "Compare Models - non-localized")]
    [ Command("ID_HelpButton", DisplayName = "Help non-localized", ToolTip = "Help non-localized")]
    [ Command("ID_AboutButton", DisplayName = "About non-localized", ToolTip = "About non-localized")]
    public class renlaVioCommandHandler : CommandHandlerPlugin
    {        
        private ControlCommandManager commandManager;

        public renlaVioCommandHandler()
        {
            // The manager is a shared singleton, so command state set elsewhere is what this
            // handler reads and runs.
            commandManager = ControlCommandManager.Instance;
        }

        public override int ExecuteCommand(string name, params string[] parameters)
        {
            try
            {
                // Unknown ids are ignored, and 0 is returned in every case, including after an
                // error.
                if (commandManager.ControlCommands.ContainsKey(name))
                    commandManager.ControlCommands[name].Execute();                
            }
            catch (Exception error)
            {
                // MessageBoxIcon.Hand shows the error icon.
                System.Windows.Forms.MessageBox.Show(error.Message, AppConstants.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return 0;
        }

        public override CommandState CanExecuteCommand(string name)
        {
            var result = new CommandState();
            // Every command stays visible. For unknown ids, or when an exception occurs, the other
            // fields keep the values of a new CommandState.
            result.IsVisible = true;

            try
            {
                //hiding and showing the panel
                ControlCommandHelper.SetDocPanelEnabled(ControlCommandHelper.IsTakeoffSetup);

                if (commandManager.ControlCommands.ContainsKey(name))
                {
                    var command = commandManager.ControlCommands[name];
                    result.IsEnabled = command.IsEnabled;
                    result.IsChecked = command.IsChecked;
                    // Replaces the non-localized name from the attribute with the command's own
                    // text.
                    result.OverrideDisplayName = command.DisplayName;
                }                
            }
            catch (Exception error)
            {
                System.Windows.Forms.MessageBox.Show(error.Message, AppConstants.ErrorHeader, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return result;
        }

        public override bool TryShowCommandHelp(string commandId)
        {
            try
            {
                string helpPage = string.Empty;
                // ID_AboutButton and any unknown id have no page and return false.
                switch (commandId)
                {
                    case "ID_RunBridge":
                        helpPage = "StartBridge.html";
                        break;
                    case "ID_ShowHidePanel":
                        helpPage = "ShowPanel.html";
                        break;
                    case "ID_SyncQWorkbook":
                        helpPage = "SyncTakeoff.html";
                        break;
                    case "ID_AssignedHide":
                        helpPage = "HideAssigned.html";
                        break;
                    case "ID_SelectedShow":
                        helpPage = "ShowSelected.html";
                        break;
                    case "ID_CompareModels":
                        helpPage = "CompareModels.html";
                        break;
                    case "ID_HelpButton":
                        helpPage = "Help.html";
                        break;
                    default:
                        return false;
                }

                // The add-in's control parents the help window, and HelpNavigator.Topic opens the
                // chosen page inside the help file.
                Help.ShowHelp(ControlCommandHelper.GetrenlaVioControl(), AppConstants.HelpDocPath, HelpNavigator.Topic, helpPage);
            }
            catch (Exception)
            {
                // Any failure while opening help is reported as false instead of being thrown.
                return false;
            }

            return true;          
        }
    }
}
