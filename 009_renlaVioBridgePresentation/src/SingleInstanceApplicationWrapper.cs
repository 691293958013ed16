/*
 * Runs the WPF App inside the Visual Basic single-instance application model, so a second launch
 * is routed to the process already running instead of starting a new one. OnStartup creates the
 * App, checks its lock and runs it. Later launches reach OnStartupNextInstance, which hands their
 * arguments to App.Activate.
 */
namespace renlaVio.Bridge.Presentation
{
    using System.Windows;
    using Vb = Microsoft.VisualBasic.ApplicationServices;

    internal class SingleInstanceApplicationWrapper : Vb.WindowsFormsApplicationBase
    {
        private App _application;

        public SingleInstanceApplicationWrapper()
        {
            // Makes the base class look for a running instance; a later launch then raises
            // OnStartupNextInstance in the first process.
            this.IsSingleInstance = true;
        }

        protected override bool OnStartup(Vb.StartupEventArgs eventArgs)
        {
            base.OnStartup(eventArgs);

            this._application = new App();

            // cant open co-running application
            if (!_application.AcquireLock())
            {
                MessageBox.Show("BRIDGE application cannot start.\nThere is already an existing instance running.\n\nIf the application is hosted on CITRIX environment, ensure that it is configured to run each application instance in a separate session.", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                // Exit code 0 ends the process at once, before Run is reached.
                System.Environment.Exit(0);
            }

            this._application.Run();

            // Run blocks until the WPF application ends; returning false then keeps the base class
            // from going on to its own run phase.
            return false;
        }

        protected override void OnStartupNextInstance(Vb.StartupNextInstanceEventArgs eventArgs)
        {
            base.OnStartupNextInstance(eventArgs);
            this._application.Activate(eventArgs);
        }
    }
}
