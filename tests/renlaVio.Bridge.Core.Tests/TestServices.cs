/*
 * Serves Core tests their services through CommonServiceLocator. The first read of `Current` runs
 * `Install` once. `Install` makes this object the locator provider and registers a logger, a data
 * service on its own temporary database, and a preference service. Services are kept by exact type
 * in a dictionary, and tests can add or replace entries with `Set`. An unregistered type gives
 * null or an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Waf.Applications.Services;
using CommonServiceLocator;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.Infrastructure.Logging;

namespace renlaVio.Bridge.Core.Tests
{
    /// <summary>
    /// The service locator the product's classes ask for their services, with a logger and one
    /// bridge database in a temporary folder shared by the test run.
    /// </summary>
    internal sealed class TestServices : ServiceLocatorImplBase
    {
        /// <summary>
        /// `Lazy` with a factory runs `Install` only once, even if tests start on several threads.
        /// </summary>
        private static readonly Lazy<TestServices> _current = new Lazy<TestServices>(Install);
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public static TestServices Current => _current.Value;

        /// <summary>
        /// The key is the compile-time `T`, so `Set(new X())` registers under `X` unless `T` is
        /// given explicitly, as for the logger.
        /// </summary>
        public void Set<T>(T service) => _services[typeof(T)] = service;

        /// <summary>
        /// Each call creates a new uniquely named folder under the temporary path.
        /// </summary>
        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "bridgecore-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The first of the three names is the file `ProgramConfigTests` expects in the client data
        /// folder.
        /// </summary>
        public static PConnection Connection(string folder) => new PConnection(folder, "raldaVo.421Data.ctr", "raldaVo.216Data.ctr", "raldaVo.0Data.ctr");

        private static TestServices Install()
        {
            var services = new TestServices();
            // The provider is set before any service is built, and the logger is registered before
            // the data service, so the data service can resolve the logger through the locator.
            ServiceLocator.SetLocatorProvider(() => services);
            services.Set<ILogger>(new TextFileLogger(Path.Combine(NewFolder(), "bridge.log")));
            var dataService = new BridgeDataService(null, new MessageBusService());
            dataService.Initialize(Connection(NewFolder()));
            services.Set<IBridgeDataService>(dataService);
            services.Set<IBridgePreferenceService>(new BridgePreferenceService());
            return services;
        }

        /// <summary>
        /// The key is ignored; only the type is looked up, and null is returned when it is missing.
        /// </summary>
        protected override object DoGetInstance(Type serviceType, string key)
        {
            object service;
            return _services.TryGetValue(serviceType, out service) ? service : null;
        }

        /// <summary>
        /// There is at most one service per type, so the result holds one item or none.
        /// </summary>
        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            object service;
            return _services.TryGetValue(serviceType, out service) ? new[] { service } : new object[0];
        }
    }
}
