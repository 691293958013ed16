/*
 * Keeps one process-wide drill-down CompositeCommand in a static field. A non-shared MEF export
 * reads that static on every get, so each proxy instance sees the same command, even after the
 * static setter replaces it.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Commands
{
    public static class SharedCommands
    {
        #region Attributes

        private static CompositeCommand _drillDownCommand = new CompositeCommand(true);

        #endregion Attributes

        #region Properties

        public static CompositeCommand DrillDownCommand
        {
            get { return _drillDownCommand; }
            set { _drillDownCommand = value; }
        }

        #endregion Properties
    }

    [Export]
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public class SharedCommandsProxy
    {
        #region Constructors

        public SharedCommandsProxy()
        {
        }

        #endregion Constructors

        #region Properties

        public virtual CompositeCommand DrillDownCommand
        {
            get { return SharedCommands.DrillDownCommand; }
        }

        #endregion Properties
    }
}
