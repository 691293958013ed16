#region using...

using DevExpress.Xpf.Core;
using renlaVio.Bridge.Application.Controllers;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Domain;
using CommonServiceLocator;
using System;
using System.Diagnostics;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using MessageBox = System.Windows.MessageBox;

#endregion

namespace renlaVio.Bridge.Presentation
{
    /// <summary>
    /// bSB Start up point
    /// </summary>
    public class App : System.Windows.Application
    {
        #region Private Variables

        /// <summary>
        /// Named per install folder and Windows user by AcquireLock; kept static so the handle
        /// lives for the whole process, since releasing it would let a second copy start.
        /// </summary>
        private static System.Threading.Mutex singleInstanceMutex;

        private readonly BootStrapper _bootStrapper;
        private IApplicationController _controller;

        /// <summary>
        /// Re-entrancy guard so a second-instance request arriving while one is being handled is
        /// dropped, not run twice.
        /// </summary>
        private bool _processingArguments;

        #endregion

        #region Constructor

        /// <summary>
        /// Intialise Bridge and wire up number of events
        /// </summary>
        public App()
        {
            _bootStrapper = new BootStrapper();
            ThemeManager.ApplicationThemeName = "Seven";

            // Catches exceptions raised on the UI thread; the AppDomain handler below only sees
            // exceptions from other threads and cannot stop the process from ending.
            DispatcherUnhandledException += Dispatcher_UnhandledException;

            var dict = new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/renlaVio.Bridge.UILib;component/Styles/Generic.xaml", UriKind.Absolute)
            };
            Current.Resources.MergedDictionaries.Add(dict);

            // ExceptionObject is typed as object, so the cast assumes every thrown object is an
            // Exception.
            AppDomain.CurrentDomain.UnhandledException += (o, e) => HandleException((Exception)e.ExceptionObject);
        }


        #endregion

        #region Event Handler

        /// <summary>
        /// Global exception handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            if (!Current.Dispatcher.CheckAccess())
            {
                // The dispatcher thread is not the current thread, 
                // so ask the dispatcher thread 
                // to handle the exception by calling this same method.
                Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate { HandleException(e.Exception); }), e.Exception);
            }
            else
                // Dispatcher thread, handle exception.
                HandleException(e.Exception);

            // Puts the cursor back to normal so an error raised during a long operation does not
            // leave the wait cursor on screen.
            if (System.Windows.Forms.Cursor.Current == System.Windows.Forms.Cursors.WaitCursor)
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            // Marks the exception as handled so WPF keeps the application running after the
            // message is shown.
            e.Handled = true;
        }

        /// <summary>
        /// Handling all the exceptions in one place to avoid copying the same logic for the global exception handler and the logic
        /// for the thread exception handler (duplication of code is evil)
        /// </summary>
        private static void HandleException(Exception ex)
        {
            // Null and DivideByZeroException are dropped silently, with no log entry and no
            // message.
            if (ex == null || (ex is DivideByZeroException))
                return;

            var logger = ServiceLocatorHelper.Instance.Logger;
            var messageService = ServiceLocatorHelper.Instance.MessageService;

            logger.LogError(ex);

            // Database size limits are not shown as errors; they are turned into a bus message so
            // another part of the program can offer to raise the limit.
            if (ex is DbSizeExceededException)
            {
                logger.LogError(ex);

                var messageBusService = ServiceLocatorHelper.Instance.MessageBusService;

                // ServerUsed picks which message is sent: one for the local database limit, one
                // for the server limit.
                if (!(ex as DbSizeExceededException).ServerUsed)
                {
                    messageBusService.SendMessage("ExtendLocalDbSizeLimit", new NotificationEventArgs());
                }
                else
                {
                    messageBusService.SendMessage("ExtendServerDbSizeLimit", new NotificationEventArgs());
                }

                return;
            }

            if (ex is AggregateException)
            {
                var ae = ex as AggregateException;
                // Only the first inner exception is reported; the others are ignored. An
                // AggregateException with no inner exceptions goes on to the generic error path.
                if (ae.InnerExceptions.Count > 0)
                {
                    HandleException(ae.InnerExceptions[0]);
                    return;
                }
            }

            // Exceptions whose Source mentions DevExpress are logged but never shown to the user.
            if (!string.IsNullOrEmpty(ex.Source))
            {
                if (ex.Source.Contains("DevExpress"))
                    return;
            }

            var message = Messages.E020;
            // Plugin type-load failures show a message and end the process with code 1 once the
            // user closes it.
            if (ex is TypeInitializationException)
            {
                message = string.Format("There was an error when loading the installed plugin. Please contact support.");
                messageService.ShowError(message, result => Environment.Exit(1), "Error"); //force Exit
            }

            if (ex is FormatException)
            {
                message = "An error occurred while reading the data. If you are using non-English characters, please ensure that your system is updated with the correct Windows Regional settings. Please contact support if the issue persists. " +
                          "Please contact support if the issue persists.";
                messageService.ShowError(message, "Error");
                return;
            }


            // The database error text includes the exception message when there is one. The
            // process ends with code 1 after this message.
            if (ex is DbException)
            {
                if (!string.IsNullOrEmpty(ex.Message))
                    message = string.Format(Messages.E005, ex.Message);
                else
                    message = Messages.E005;

                messageService.ShowError(message, result => Environment.Exit(1), "Error"); //force Exit
            }

            // The fallback for anything not handled above, shown with the generic E020 text.
            messageService.ShowError(message, "Error");
        }

        /// <summary>
        /// Put the application into debug mode
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG2")]
        private void RunInDebugMode()
        {
            System.Waf.WafConfiguration.Debug = true;
        }

        /// <summary>
        /// Put the application into release mode
        /// </summary>
        private void RunInReleaseMode()
        {
            System.Waf.WafConfiguration.Debug = false;
        }

        /// <summary>
        /// Activate the bSB application
        /// </summary>
        /// <param name="eventArgs">Argument contains comas seperated name of local db projects to open </param>
        public void Activate(Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs eventArgs)
        {
            try
            {
                if (_processingArguments)
                    return;

                _processingArguments = true;
                if (eventArgs != null && eventArgs.CommandLine != null)
                {
                    var cmdStr = new string[eventArgs.CommandLine.Count];

                    eventArgs.CommandLine.CopyTo(cmdStr, 0);
                    _controller.HandleNewRunRequest(cmdStr);
                }
                else
                    _controller.HandleNewRunRequest(null);

                // Reset on both paths, including the catch below, so one failed request does not
                // block every later one.
                _processingArguments = false;
            }
            catch
            {
                _processingArguments = false;
                throw;
            }
        }

        /// <summary>
        /// Application exit event handler
        /// </summary>
        /// <param name="e"></param>
        protected override void OnExit(ExitEventArgs e)
        {
            try
            {
                // The controller is shut down before the bootstrapper, because disposing the
                // container releases the parts the controller still uses.
                _controller.OnExit();

                _bootStrapper.OnExit();

                // The new process is passed "/restart" and this process id, which lets it tell a
                // restart apart from a normal launch.
                if (_controller.RestartRequested)
                {
                    //Re-start bSB
                    Process.Start(System.Windows.Forms.Application.ExecutablePath, "/restart " + Process.GetCurrentProcess().Id);
                }

                base.OnExit(e);

                // Releasing the mutex last means the restarted copy cannot pass AcquireLock until
                // this process has finished cleaning up.
                singleInstanceMutex.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// bSB startup event handler
        /// </summary>
        /// <param name="e"></param>
        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Shown first so it is on screen while plugins load and the container is built.
            DXSplashScreen.Show<SplashScreen>();

            // The window count does not end the app, so closing the splash screen or an early
            // window cannot shut it down; shutdown has to be called explicitly.
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            RunInReleaseMode();
            // Must run before the two lines below, which depend on the service locator that Run
            // registers.
            _bootStrapper.Run();
            ServiceLocatorHelper.Instance.BridgeSettings.Load();
            _controller = ServiceLocator.Current.GetInstance<IApplicationController>();
            // If PreInitialize returns false, the process exits with code 0 without showing the
            // shell.
            if (await _controller.PreInitialize())
                _controller.Run(e.Args);
            else
                Environment.Exit(0);
        }

        #endregion

        #region : Internal Methods :

        /// <summary>
        /// Do not allow more than one instance of bSB to be opened
        /// </summary>
        /// <returns>true if lock acquired</returns>
        internal bool AcquireLock()
        {
            bool owned = true;
            bool init;

            // Backslashes and colons are replaced so the install path is a valid mutex name. For
            // example, C:\Apps\B with user jo becomes "C__Apps_B_jo".
            var mutexName = System.Windows.Forms.Application.StartupPath.Replace('\\', '_');
            mutexName = mutexName.Replace(':', '_');
            mutexName = mutexName + "_" + Environment.UserName;

            //Smee for more info about aquireing a lock for Single Instance C# apps
            //Source: http://stackoverflow.com/questions/19147/what-is-the-correct-way-to-create-a-single-instance-application
            singleInstanceMutex = new System.Threading.Mutex(owned, mutexName,
                                                out init);
            // If the mutex was newly created, you're the
            // first instance.
            if (!(owned & init))
            {
                //Comes in here if the mutex is already opened
                // The application is already running
                return false;
            }
            return true;
        }

        #endregion
    }
}
