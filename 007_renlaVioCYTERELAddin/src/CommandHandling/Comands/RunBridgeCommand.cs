/*
 * Toolbar command that tries to open the jalnoro bridge through the shared BridgeProjectContext
 * singleton. Its enabled state is recomputed from takeoff setup, the version check and the
 * duplicate check. Running it raises CommandExecuting, asks the context whether the bridge opened,
 * enables or disables the docked panel to match, warns the user if the bridge did not open, and
 * then raises CommandExecuted.
 */
using renlaVio.CYTEREL.Addin.IPC;
using renlaVio.CYTEREL.Addin.Utils;
using System.Windows.Forms;
using Application = Autodesk.Navisworks.Api.Application;

namespace renlaVio.CYTEREL.Addin.CommandHandling.Comands
{
    /// <summary>
    /// Toolbar command that tries to open the jalnoro and enables the docked panel only when
    /// the bridge opened.
    /// </summary>
    public class RunBridgeCommand : IControlCommand
    {
        private bool isEnabled;
        private bool isChecked;

        public RunBridgeCommand()
        {
            isEnabled = ControlCommandHelper.IsTakeoffSetup && BridgeProjectContext.Instance.NotSetVersionOrMatch() && BridgeProjectContext.Instance.NotDuplicatedObjects;
            isChecked = false;
        }

        public event System.Action<object> CommandExecuting;
        public event System.Action<object> CommandExecuted;

        public event System.Action<object> EnabledChanged;
        public event System.Action<object> CheckedChanged;

        public bool IsEnabled
        {
            get
            {
                // Recomputed on every read, so a value stored through the setter lasts only until
                // the next read.
                isEnabled = ControlCommandHelper.IsTakeoffSetup && BridgeProjectContext.Instance.NotSetVersionOrMatch() && BridgeProjectContext.Instance.NotDuplicatedObjects;
                return isEnabled;
            }
            set
            {
                EnabledChanged?.Invoke(TargetObject);
                isEnabled = value;
            }
        }

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                CheckedChanged?.Invoke(TargetObject);
            }
        }

        public bool Execute()
        {
            // TargetObject always returns BridgeProjectContext.Instance, so this is the shared
            // context.
            BridgeProjectContext bridgeProjectContext = TargetObject as BridgeProjectContext;
            CommandExecuting?.Invoke(bridgeProjectContext);

            if (!bridgeProjectContext.WasBridgeOpened())
            {
                // The panel is turned off here as well, so an earlier successful run cannot leave
                // it enabled.
                ControlCommandHelper.SetDocPanelEnabled(false);
                // Passing the main window as owner makes the warning modal over Navisworks.
                MessageBox.Show(Application.Gui.MainWindow, Resources.CanConnectToCyterelMsg, Resources.CanConnectToCyterelTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                ControlCommandHelper.SetDocPanelEnabled(true);
            }

            CommandExecuted?.Invoke(bridgeProjectContext);
            // Returns true whether or not the bridge opened; the outcome shows only in the panel
            // state.
            return true;

        }

        public object TargetObject => BridgeProjectContext.Instance;
        public string DisplayName => Resources.StartBridge;
    }
}
