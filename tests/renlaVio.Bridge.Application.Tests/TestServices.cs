using System;
using System.Collections.Generic;
using System.IO;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using CommonServiceLocator;
using renlaVio.Bridge.Application.Views;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;

namespace renlaVio.Bridge.Application.Tests
{
    /// <summary>
    /// The service locator the view models and controllers ask for their services: user settings
    /// kept under a temporary XDG folder, a logger and the message bus. Nothing that shows a
    /// message can be given here: the message service contract names WPF types, which Mono lacks.
    /// </summary>
    internal sealed class TestServices : ServiceLocatorImplBase
    {
        private static readonly Lazy<TestServices> _current = new Lazy<TestServices>(Install);
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public static TestServices Current => _current.Value;

        public BridgeSettings Settings { get; private set; }

        // Mono: ApplicationData follows XDG_CONFIG_HOME and CommonApplicationData is /usr/share;
        // the company and application folders are made beforehand, as the settings helper cannot
        // set access rules.
        private static TestServices Install()
        {
            var services = new TestServices();
            var appData = Path.Combine(Path.GetTempPath(), "bridge-app-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            Directory.CreateDirectory(Path.Combine(appData, "renlaVio", "raldaVo"));
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "renlaVio", "raldaVo"));
            services.Settings = new BridgeSettings();
            services.Settings.Load();
            services._services[typeof(IBridgeSettings)] = services.Settings;
            services._services[typeof(ILogger)] = new TextFileLogger(Path.Combine(appData, "bridge.log"));
            services._services[typeof(IMessageBusService)] = new MessageBusService();
            ServiceLocator.SetLocatorProvider(() => services);
            return services;
        }

        protected override object DoGetInstance(Type serviceType, string key) =>
            _services.TryGetValue(serviceType, out var service) ? service : null;

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType) =>
            _services.TryGetValue(serviceType, out var service) ? new[] { service } : new object[0];
    }

    /// <summary>A dialog view without a window, for view models built the way the program builds them.</summary>
    internal sealed class TestDialogView : ISelectVariableMappingTypeView, IUserPreferencesView
    {
        public object DataContext { get; set; }
        public bool? DialogResult { get; set; }
        public event EventHandler Closed;
        public void Show() { }
        public void ShowDialogEx() { }
        public void Close() => Closed?.Invoke(this, EventArgs.Empty);
        public void SetResourceType(Common.ResourceType resourceType) { }
        public void EnableAsyncPreference() { }
        public void DisableAsyncPreference() { }
        public void SetAssemblyOptionVisibilityState(bool value) { }
        public void UpdateSecondaryMeasurementConfigControls() { }
    }
}
