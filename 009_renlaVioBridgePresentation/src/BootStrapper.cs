using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Windows;
using renlaVio.Bridge.Application.Controllers;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Common.Properties;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using CommonServiceLocator;
using Message = CommonServiceLocator.ActivationException;

namespace renlaVio.Bridge.Presentation
{
    public class BootStrapper
    {
        private CompositionContainer _container;
        private AggregateCatalog _catalog;

        /// <summary>
        /// Safely shut down
        /// </summary>
        public void OnExit()
        {
            //Dispose of the composition container because it holds the imports
            _container.Dispose();
            // Disposed after the container, because the container's export provider still reads
            // from this catalog.
            _catalog.Dispose();
        }

        /// <summary>
        /// bSB Start up
        /// </summary>
        public void Run()
        {

            // The plugins folder is created if it is missing, so the DirectoryCatalog below does
            // not fail on a fresh install.
            var plugInPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugins");
            if (!Directory.Exists(plugInPath))
                Directory.CreateDirectory(plugInPath);

            // Runs before the catalog is built, so the warning appears before any plugin assembly
            // is loaded.
            VerifyPluginCompatibility(plugInPath);

            //Note: Make sure none of the assemblies reference this startup assembly, otherwise it will be loaded twice.
            //Create the MEF AggregateCatalog that is based on a DirectoryCatalog and several AssemblyCatalogs:
            _catalog = new AggregateCatalog();
            // Every DLL in the plugins folder is scanned. A plugin that fails to load shows up
            // later, when a part is resolved in MefServiceLocatorAdapter.DoGetInstance.
            _catalog.Catalogs.Add(new DirectoryCatalog(plugInPath, "*.dll"));
            _catalog.Catalogs.Add(new AssemblyCatalog(typeof(IBridgeSettings).Assembly));
            _catalog.Catalogs.Add(new AssemblyCatalog(typeof(UILib.MessageService).Assembly));
            _catalog.Catalogs.Add(new AssemblyCatalog(typeof(System.Waf.Applications.Controller).Assembly) /* System.Waf.Applications */ );
            _catalog.Catalogs.Add(new AssemblyCatalog(typeof(EstimatingEngineFactory).Assembly));
            _catalog.Catalogs.Add(new AssemblyCatalog(typeof(ApplicationController).Assembly));
            _catalog.Catalogs.Add(new AssemblyCatalog(typeof(ShellView).Assembly));

            //Create the CompositionContainer with the AggregateCatalog:
            var mefCatalog = new CatalogExportProvider(_catalog, true);
            // .NET 4's MEF supplies ExportFactory imports itself. The provider needs the
            // container as its SourceProvider before any part is resolved.
            _container = new CompositionContainer(mefCatalog);

            mefCatalog.SourceProvider = _container;

            //Fill the imports of this object:
            var batch = new CompositionBatch();
            // Registers the container itself as an export, so parts can import it.
            batch.AddExportedValue(_container);
            _container.Compose(batch);

            //// prepare log
            var textFileLogger = new TextFileLogger(Path.Combine(Path.Combine(Path.GetTempPath(), "raldaVoLog"), $"Log {DateTime.Now.ToString("d MMM")}.txt"));
            // The log file is named by day and month, for example "Log 5 Mar.txt", so logs from
            // the same date in different years go to one file.
            AttributedModelServices.ComposeExportedValue<ILogger>(_container, textFileLogger);

            //Note: Creating and using a service locator was not really necessary. It only exists to 
            //      simplify converting from Unity to MEF. ApplicationController can get converted without this service locator.
            var mefAdapter = new MefServiceLocatorAdapter(_container);
            // Must be set before anything calls ServiceLocator.Current, including App.OnStartup
            // and the static helper used by HandleException.
            ServiceLocator.SetLocatorProvider(() => mefAdapter);
        }

        /// <summary>
        /// Warns when a Navisworks plugin is found in the plugin folder,
        /// as it is not compatible with this version.
        /// </summary>
        /// <param name="pluginPath"></param>
        private static void VerifyPluginCompatibility(string pluginPath)
        {
            //Look for a Navisworks plugin
            var xNavisworksPlugin = Directory.GetFiles(pluginPath).ToList().FirstOrDefault(a => a.Contains("renlaVio.Bridge.BPI.dll"));

            if (xNavisworksPlugin != null)
            {
                var xVersion = FileVersionInfo.GetVersionInfo(xNavisworksPlugin);

                System.Windows.Forms.MessageBox.Show($"Navisworks Plugin {xVersion.FileVersion} is not compatible with the installed BRIDGE version. " +
                     "Please install a compatible version of Navisworks Plugin",
                     "Error",
                     System.Windows.Forms.MessageBoxButtons.OK,
                     System.Windows.Forms.MessageBoxIcon.Error,
                     System.Windows.Forms.MessageBoxDefaultButton.Button1,
                     System.Windows.Forms.MessageBoxOptions.ServiceNotification);
            }
        }
    }
}
