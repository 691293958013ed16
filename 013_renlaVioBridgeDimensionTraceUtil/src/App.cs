/*
 * Starts the WPF trace utility: the constructor hooks the unhandled-exception handler and merges
 * the shared UI library styles, OnStartup composes the container through the bootstrapper and then
 * asks the service locator for the application controller, and OnExit releases the container. The
 * locator works only after BootStrapper.Run has set its provider, so the controller must be
 * fetched after it.
 */
namespace renlaVio.Bridge.DimensionTraceUtility
{
    using System;
    using System.Windows;
    using System.Windows.Threading;
    using renlaVio.Bridge.Core.Services;
    using CommonServiceLocator;

    /// <summary>
    /// The trace utility's start: builds the MEF container, then hands over to the application
    /// controller, which shows the shell.
    /// </summary>
    public class App : Application
    {
        private readonly BootStrapper _bootStrapper = new BootStrapper();
        private IApplicationController _controller;

        [STAThread]
        public static void Main(string[] args)
        {
            new App().Run();
        }

        public App()
        {
            DispatcherUnhandledException += Dispatcher_UnhandledException;
            // Absolute pack URI into the referenced UI library assembly, so its styles are
            // application resources before any window loads.
            Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/renlaVio.Bridge.UILib;component/Styles/Generic.xaml", UriKind.Absolute)
            });
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // The shell closes the application itself (Shutdown) once it allows the exit.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            _bootStrapper.Run();
            _controller = ServiceLocator.Current.GetInstance<IApplicationController>();
            _controller.Run(e.Args);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            _bootStrapper.OnExit();
            base.OnExit(e);
        }

        private static void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ServiceLocatorHelper.Instance.Logger.LogError(e.Exception);
            ServiceLocatorHelper.Instance.MessageService.ShowError(null, e.Exception.Message, "Error");
            // Marks the exception handled so the dispatcher keeps running instead of the
            // application ending.
            e.Handled = true;
        }
    }
}
