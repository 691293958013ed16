namespace renlaVio.Bridge.DimensionTraceUtility
{
    using System;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.IO;
    using renlaVio.Bridge.CatalogConverter;
    using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
    using renlaVio.Bridge.Infrastructure.Logging;
    using renlaVio.Bridge.Infrastructure.Settings;
    using CommonServiceLocator;

    /// <summary>
    /// Composes the program from this assembly, the trace core (039), the UI library (012), the
    /// Bridge infrastructure and WAF, and the estimating source (044) found in the plugins folder.
    /// </summary>
    public class BootStrapper
    {
        private CompositionContainer _container;
        private AggregateCatalog _catalog;

        public void Run()
        {
            // 044 is a plug-in that no project references; like the Bridge's plug-ins it is found
            // in the plugins folder beside the program.
            var plugInPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugins");
            if (!Directory.Exists(plugInPath))
                Directory.CreateDirectory(plugInPath);

            _catalog = new AggregateCatalog();
            _catalog.Catalogs.Add(new DirectoryCatalog(plugInPath, "*.dll"));
            _catalog.Catalogs.Add(new AssemblyCatalog(typeof(IBridgeSettings).Assembly));
            _catalog.Catalogs.Add(new AssemblyCatalog(typeof(UILib.MessageService).Assembly));
            _catalog.Catalogs.Add(new AssemblyCatalog(typeof(System.Waf.Applications.Controller).Assembly));
            _catalog.Catalogs.Add(new AssemblyCatalog(typeof(IAppDataService).Assembly));
            _catalog.Catalogs.Add(new AssemblyCatalog(typeof(ShellView).Assembly));

            _container = new CompositionContainer(_catalog);
            var batch = new CompositionBatch();
            batch.AddExportedValue(_container);
            _container.Compose(batch);

            var logger = new TextFileLogger(Path.Combine(Path.Combine(Path.GetTempPath(), "raldaVoLog"), $"TraceUtility {DateTime.Now.ToString("d MMM")}.txt"));
            AttributedModelServices.ComposeExportedValue<ILogger>(_container, logger);

            var mefAdapter = new MefServiceLocatorAdapter(_container);
            ServiceLocator.SetLocatorProvider(() => mefAdapter);
        }

        public void OnExit()
        {
            _container.Dispose();
            _catalog.Dispose();
        }
    }
}
