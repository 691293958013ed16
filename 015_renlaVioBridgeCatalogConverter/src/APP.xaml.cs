/*
 * Starts the WPF application in code. The constructor sets the theme and merges a shared style
 * dictionary. It also hooks the dispatcher and AppDomain exception events and names Main.xaml as
 * the first window. OnStartup builds a MEF container, registers a text-file logger named by date,
 * and installs the container as the global service locator. Unhandled exceptions caught by these
 * hooks go to HandleException, which logs them and shows their details in a message box.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;

namespace renlaVio.Bridge.CatalogConverter
{
    public class App : Application
    {
        private static CompositionContainer _container;

        #region Exception Handling
        /// <summary>
        /// Everything a markup file would normally declare is set here in code, before Run is
        /// called on this instance.
        /// </summary>
        public App()
        {
            ThemeManager.ApplicationThemeName = "Seven";
            Current.DispatcherUnhandledException += Dispatcher_UnhandledException;
            Dispatcher.UnhandledException += Dispatcher_UnhandledException;
            Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/renlaVio.Bridge.UILib;component/Styles/Generic.xaml") });
            AppDomain.CurrentDomain.UnhandledException += (o, e) => HandleException((Exception)e.ExceptionObject);
            StartupUri = new Uri("Main.xaml", UriKind.Relative);
        }

        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (!Current.Dispatcher.CheckAccess())
                Current.Dispatcher.Invoke(DispatcherPriority.Normal, () => HandleException(e.Exception), e.Exception);
            else
                HandleException(e.Exception);

            // Marking the exception handled keeps the dispatcher running, so the application
            // continues after the error box is closed.
            e.Handled = true;
        }

        private static void HandleException(Exception ex)
        {
            // Null exceptions and DivideByZeroException are dropped without logging or a message.
            if (ex == null || ex is DivideByZeroException)
                return;

            ServiceLocatorHelper.Instance.Logger.LogError(ex);
            MessageBox.Show(ex.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
        #endregion

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            _container = new CompositionContainer(new AggregateCatalog
            {
                Catalogs =
                    {
                        new AssemblyCatalog(typeof (IBridgeSettings).Assembly),                        
                    }
            });

            var batch = new CompositionBatch();
            // The container exports itself, so composed parts can import it.
            batch.AddExportedValue(_container);
            _container.Compose(batch);

            var logFileFolder = Path.Combine(Path.GetTempPath(), "raldaVoLog");
            // The name carries only the day and the current culture's short month name, so the
            // same file name comes back on the same date each year.
            var logFilePath = Path.Combine(logFileFolder, $"raldaVoCnfgLog {DateTime.Now.ToString("d MMM")}.txt"); //e.g "raldaVoCnfgLog 2 Jan.txt" 
            var logger = new TextFileLogger(logFilePath);

            AttributedModelServices.ComposeExportedValue<ILogger>(_container, logger);

            var serviceLocator = new MefServiceLocatorAdapter(_container);
            // From here on ServiceLocator resolves from this container, which also holds the
            // ILogger exported above.
            ServiceLocator.SetLocatorProvider(() => serviceLocator);
        }

    }
}
